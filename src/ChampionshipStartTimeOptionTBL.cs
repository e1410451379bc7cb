/*
 * Loads the ChampionshipStartTimeOption table into a public list that callers may read directly,
 * and finds a row by TID. Each row holds a TID, a minute count and a sort order. Initialize must
 * run before GetData, which scans the singleton's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChampionshipStartTimeOptionData
{
    /// <summary>
    /// 타입 ID
    /// </summary>
    public int TID;
    /// <summary>
    /// 분
    /// </summary>
    public int minute ;
    /// <summary>
    /// 정렬 순서
    /// </summary>
    public int align;
}
public class ChampionshipStartTimeOptionTBL : Singleton<ChampionshipStartTimeOptionTBL>, ITable
{
    public List<ChampionshipStartTimeOptionData> lst { get; private set; }

    public ChampionshipStartTimeOptionTBL()
    {
        lst = new List<ChampionshipStartTimeOptionData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipStartTimeOption");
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
        // Each line holds three integer columns in this order. A short or non-numeric line throws,
        // and the rows already added are kept.
        while (reader.ReadLine(out each))
        {
            // 각 열을 파싱합니다.
            ChampionshipStartTimeOptionData tmp = new ChampionshipStartTimeOptionData();
            int index = 0;
            tmp.TID = int.Parse(each[index++]);
            tmp.minute = int.Parse(each[index++]);
            tmp.align = int.Parse(each[index++]);

            lst.Add(tmp);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// TID 로 Get
    /// </summary>
    public static ChampionshipStartTimeOptionData GetData(int TID)
    {
        // A linear scan in which the first row with the TID wins.
        foreach (var var in Singleton<ChampionshipStartTimeOptionTBL>.Inst.lst)
        {
            if (var.TID == TID)
            {
                return var;
            }
        }

        // A miss yields a new row whose fields are all zero rather than null, so an unknown TID
        // reads as a zero-minute option.
        return new ChampionshipStartTimeOptionData();
    }
}
