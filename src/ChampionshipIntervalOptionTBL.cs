using UnityEngine;
using System.Collections.Generic;

public class ChampionshipIntervalOptionData
{
    /// <summary>
    /// 타입 ID
    /// </summary>
    public int TID;
    /// <summary>
    /// 분
    /// </summary>
    public int minute;
    /// <summary>
    /// 싱글 게임 시간 제한
    /// </summary>
    public int singlePlayTime;
    /// <summary>
    /// 이닝 종료 시간
    /// </summary>
    public int shutdownTime;
    /// <summary>
    /// 정렬 순서
    /// </summary>
    public int align;
}
/// <summary>
/// Interval options are kept in file order and looked up by TID.
/// </summary>
public class ChampionshipIntervalOptionTBL : Singleton<ChampionshipIntervalOptionTBL>, ITable
{
    public List<ChampionshipIntervalOptionData> lst { get; private set; }

    public ChampionshipIntervalOptionTBL()
    {
        lst = new List<ChampionshipIntervalOptionData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipIntervalOption");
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
            ChampionshipIntervalOptionData tmp = new ChampionshipIntervalOptionData();
            int index = 0;
            tmp.TID = int.Parse(each[index++]);
            tmp.minute = int.Parse(each[index++]);
            tmp.singlePlayTime = int.Parse(each[index++]);
            tmp.shutdownTime = int.Parse(each[index++]);
            tmp.align = int.Parse(each[index++]);

            lst.Add(tmp);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// TID 로 Get
    /// </summary>
    public static ChampionshipIntervalOptionData GetData(int TID)
    {
        foreach (var var in Singleton<ChampionshipIntervalOptionTBL>.Inst.lst)
        {
            if (var.TID == TID)
            {
                return var;
            }
        }

        // A missing TID gives an object with every field 0, so a caller gets a zero-minute
        // interval rather than null.
        return new ChampionshipIntervalOptionData();
    }
}
