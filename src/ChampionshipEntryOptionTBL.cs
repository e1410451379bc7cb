using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 20명, 40명, 80명
/// </summary>
public class ChampionshipEntryOptionData
{
    /// <summary>
    /// 타입 ID
    /// </summary>
    public int TID;
    /// <summary>
    /// 참가 인원 최소
    /// </summary>
    public int entryMin ;
    /// <summary>
    /// 참가 인원 최대
    /// </summary>
    public int entryMax;
    /// <summary>
    /// 최대 라운드
    /// </summary>
    public int maxRound;
    /// <summary>
    /// 정렬 순서
    /// </summary>
    public int align;
}
/// <summary>
/// Entry options are kept in file order; entryMin, entryMax and maxRound are passed through without
/// checks.
/// </summary>
public class ChampionshipEntryOptionTBL : Singleton<ChampionshipEntryOptionTBL>, ITable
{
    public List<ChampionshipEntryOptionData> lst { get; private set; }

    public ChampionshipEntryOptionTBL()
    {
        lst = new List<ChampionshipEntryOptionData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipEntryOption");
    }

    public void Destroy()
    {
        lst.Clear();
    }

    /// <summary>
    /// 테이블 데이터를 로드합니다.
    /// </summary>
    /// <param name="path">테이블 파일위치.</param>
    /// <param name="file">테이블 파일명.</param>
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file, false) == false)
        {
            return false;
        }

        string[] each;
        while (reader.ReadLine(out each))
        {
            // 각 열을 파싱합니다.
            ChampionshipEntryOptionData tmp = new ChampionshipEntryOptionData();
            int index = 0;
            tmp.TID = int.Parse(each[index++]);
            tmp.entryMin = int.Parse(each[index++]);
            tmp.entryMax = int.Parse(each[index++]);
            tmp.maxRound = int.Parse(each[index++]);
            tmp.align = int.Parse(each[index++]);

            lst.Add(tmp);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// TID 로 Get
    /// </summary>
    public static ChampionshipEntryOptionData GetData(int TID)
    {
        foreach (var var in Singleton<ChampionshipEntryOptionTBL>.Inst.lst)
        {
            // Null entries are skipped, though LoadData never adds null.
            if (var == null) { continue; }
            if (var.TID == TID)
            {
                return var;
            }
        }

        // An unknown TID returns null, unlike the cost and interval tables, which return an empty
        // object.
        return null;
    }
}
