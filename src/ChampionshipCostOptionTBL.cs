/*
 * Loads the ChampionshipCostOption table from the TBL folder into a public list and finds rows by
 * TID. Each row holds a TID, a cost type, a guest cost and a sort order. Initialize has to run
 * before GetData, which scans the singleton's list, and Destroy empties the list again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 1,115, 2,000, 3000, 5,000
/// </summary>
public class ChampionshipCostOptionData
{
    /// <summary>
    /// 타입 ID
    /// </summary>
    public int TID;
    /// <summary>
    /// 상품권 or 다이아
    /// </summary>
    public int guestCostType;
    /// <summary>
    /// 게스트 비용
    /// </summary>
    public int guestCost;
    /// <summary>
    /// 정렬 순서
    /// </summary>
    public int align;
}
public class ChampionshipCostOptionTBL : Singleton<ChampionshipCostOptionTBL>, ITable
{
    public List<ChampionshipCostOptionData> lst { get; private set; }

    public ChampionshipCostOptionTBL()
    {
        lst = new List<ChampionshipCostOptionData>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipCostOption");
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
        // Each line needs four integer columns in this order. A short or non-numeric line throws,
        // and the rows added before it stay in the list.
        while (reader.ReadLine(out each))
        {
            // 각 열을 파싱합니다.
            ChampionshipCostOptionData tmp = new ChampionshipCostOptionData();
            int index = 0;
            tmp.TID = int.Parse(each[index++]);
            tmp.guestCostType = int.Parse(each[index++]);
            tmp.guestCost = int.Parse(each[index++]);
            tmp.align = int.Parse(each[index++]);

            lst.Add(tmp);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// TID 로 Get
    /// </summary>
    public static ChampionshipCostOptionData GetData(int TID)
    {
        // Returns the first matching row, so when a TID appears twice the earlier line wins.
        foreach (var var in Singleton<ChampionshipCostOptionTBL>.Inst.lst)
        {
            if(var.TID == TID)
            {
                return var;
            }
        }

        // A miss gives a new row with every field zero instead of null, so callers read a cost of
        // 0 rather than failing.
        return new ChampionshipCostOptionData();
    }
}
