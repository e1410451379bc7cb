/*
 * Loads the ChampionshipPlayTypeOption table into a public list and finds rows by TID. Each row
 * holds a TID, a game mode number, a string ID and a sort order. The mode number is stored as
 * read, with no check that it is one of the values listed on playType.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChampionshipPlayTypeOptionData
{
    /// <summary>
    /// 타입 ID
    /// </summary>
    public int TID;
    /// <summary>
    /// 게임 모드 ( Normal:0,  Fever:1 )
    /// </summary>
    public int playType;
    /// <summary>
    /// 문자열ID
    /// </summary>
    public int playTypeStringID;
    /// <summary>
    /// 정렬 순서
    /// </summary>
    public int align;
}
public class ChampionshipPlayTypeOptionTBL : Singleton<ChampionshipPlayTypeOptionTBL>, ITable
{
    public List<ChampionshipPlayTypeOptionData> lst { get; private set; }

    public ChampionshipPlayTypeOptionTBL()
    {
        lst = new List<ChampionshipPlayTypeOptionData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipPlayTypeOption");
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
        // Each line needs four integer columns. A short or non-numeric line throws from the
        // indexer or int.Parse and ends the load.
        while (reader.ReadLine(out each))
        {
            // 각 열을 파싱합니다.
            ChampionshipPlayTypeOptionData tmp = new ChampionshipPlayTypeOptionData();
            int index = 0;
            tmp.TID = int.Parse(each[index++]);
            tmp.playType = int.Parse(each[index++]);
            tmp.playTypeStringID = int.Parse(each[index++]);
            tmp.align = int.Parse(each[index++]);

            lst.Add(tmp);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// TID 로 Get
    /// </summary>
    public static ChampionshipPlayTypeOptionData GetData(int TID)
    {
        foreach (var var in Singleton<ChampionshipPlayTypeOptionTBL>.Inst.lst)
        {
            // The first TID match is returned, so a repeated TID hides its later row.
            if (var.TID == TID)
            {
                return var;
            }
        }

        // A miss returns null, so callers must check before reading playType.
        return null;
    }
}
