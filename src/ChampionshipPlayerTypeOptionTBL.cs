/*
 * Loads the ChampionshipPlayerTypeOption table, one row per player mode option, each with a TID, a
 * mode number, a string ID and a sort order. GetData walks the singleton's list for the first TID
 * match, so Initialize must have run first. The mode value is kept as read, without checking it
 * against the three listed modes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChampionshipPlayerTypeOptionData
{
    /// <summary>
    /// 타입 ID
    /// </summary>
    public int TID;
    /// <summary>
    /// 선수 모드 ( OFF:0, DISPLAY:1, MANUAL:2 )
    /// </summary>
    public int playerType;
    /// <summary>
    /// 문자열ID
    /// </summary>
    public int playerTypeStringID;
    /// <summary>
    /// 정렬 순서
    /// </summary>
    public int align;
}
public class ChampionshipPlayerTypeOptionTBL : Singleton<ChampionshipPlayerTypeOptionTBL>, ITable
{
    public List<ChampionshipPlayerTypeOptionData> lst { get; private set; }

    public ChampionshipPlayerTypeOptionTBL()
    {
        lst = new List<ChampionshipPlayerTypeOptionData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipPlayerTypeOption");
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
        // Each line must hold four integers in this order. A bad line throws midway, and the rows
        // before it stay loaded.
        while (reader.ReadLine(out each))
        {
            // 각 열을 파싱합니다.
            ChampionshipPlayerTypeOptionData tmp = new ChampionshipPlayerTypeOptionData();
            int index = 0;

            tmp.TID = int.Parse(each[index++]);
            tmp.playerType = int.Parse(each[index++]);
            tmp.playerTypeStringID = int.Parse(each[index++]);
            tmp.align = int.Parse(each[index++]);

            lst.Add(tmp);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// TID 로 Get
    /// </summary>
    public static ChampionshipPlayerTypeOptionData GetData(int TID)
    {
        foreach (var var in Singleton<ChampionshipPlayerTypeOptionTBL>.Inst.lst)
        {
            // An earlier row wins over a later one with the same TID.
            if (var.TID == TID)
            {
                return var;
            }
        }

        // When no TID matches the result is null, unlike the cost option table, which returns a
        // blank row.
        return null;
    }
}
