/*
 * Loads the ChampionshipDefaultOption table and looks a row up by championship type. Each row
 * gives, for one type, the TIDs of its default inning, entry, cost and player options. The lookup
 * reads the singleton's private list, so Initialize must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChampionshipDefaultOptionData
{
    public int championshipType = 0;
    public int inningOptionTID = 0;
    public int entryOptionTID = 0;
    public int costOptionTID = 0;
    public int playerOptionTID = 0;
}

public class ChampionshipDefaultOptionTBL : Singleton<ChampionshipDefaultOptionTBL>, ITable
{
    private List<ChampionshipDefaultOptionData> lst;

    public ChampionshipDefaultOptionTBL()
    {
        lst = new List<ChampionshipDefaultOptionData>();
    }
    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipDefaultOption");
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
        // Each line holds five integer columns in this fixed order. A missing or non-numeric cell
        // throws and stops the load, keeping the rows added before it.
        while (reader.ReadLine(out each))
        {
            // 각 열을 파싱합니다.
            ChampionshipDefaultOptionData tmp = new ChampionshipDefaultOptionData();
            int index = 0;
            tmp.championshipType = int.Parse(each[index++]);
            tmp.inningOptionTID = int.Parse(each[index++]);
            tmp.entryOptionTID = int.Parse(each[index++]);
            tmp.costOptionTID = int.Parse(each[index++]);
            tmp.playerOptionTID = int.Parse(each[index++]);
            lst.Add(tmp);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// 타입 아이디로 
    /// </summary>
    public static ChampionshipDefaultOptionData GetDataByChampionshipType(int championshipType)
    {
        // The first row for a type wins, so a type listed twice never returns its later line.
        foreach (var var in Singleton<ChampionshipDefaultOptionTBL>.Inst.lst)
        {
            if(var.championshipType == championshipType)
            {
                return var;
            }
        }

        // A miss returns null here, not a blank row.
        return null;
    }
}
