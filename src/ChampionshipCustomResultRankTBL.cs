/*
 * Loads the ChampionshipCustomResultRank table into a private list. Each row gives a result rate
 * for one combination of championship type, cost option TID and rank. GetData matches all three
 * values at once against the singleton's list, so Initialize must load it first. The rank column
 * is stored by casting its number to RankType.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 대회 커스텀 결과 Rank
/// </summary>
public class ChampionshipCustomResultRankData
{
    /// <summary>
    /// Members count up from None = 0, so Winner is 1, Roundof64 is 6 and Max is 7. A file number
    /// outside that range still casts without error and simply never matches a query.
    /// </summary>
    public enum RankType : int
    {
        None    = 0,
        Winner,         // Rank 1
        Second,         // Rank 2
        Roundof4,       // 토너먼트 4강
        Roundof8,       // 토너먼트 8강
        Roundof16,      // 토너먼트 16강
        Roundof32,      // 토너먼트 32강
        Roundof64,      // 토너먼트 64강
        Max
    }

    public int championshipType;
    public int costTID;
    public RankType rankType;
    public int resultRate;
}

/// <summary>
/// 대회 커스텀 결과 Rank 테이블
/// </summary>
public class ChampionshipCustomResultRankTBL : Singleton<ChampionshipCustomResultRankTBL>, ITable
{
    private List<ChampionshipCustomResultRankData> lst;

    public ChampionshipCustomResultRankTBL()
    {
        lst = new List<ChampionshipCustomResultRankData>();
    }
    public bool Initialize()
    {
        return LoadData("TBL", "ChampionshipCustomResultRank");
    }
    public void Destroy()
    {
        lst.Clear();
    }

    public static ChampionshipCustomResultRankData GetData(int championshipType, int costTID, ChampionshipCustomResultRankData.RankType rankType)
    {
        foreach(var var in Singleton<ChampionshipCustomResultRankTBL>.Inst.lst)
        {
            // Null entries are skipped instead of throwing on the field reads below.
            if(var == null) { continue;}
            if (var.costTID == costTID && var.rankType == rankType && var.championshipType == championshipType)
            {
                return var;
            }
        }

        // When no row matches all three keys the result is null, so callers must check it before
        // reading resultRate.
        return null;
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
            ChampionshipCustomResultRankData tmp = new ChampionshipCustomResultRankData();
            int index = 0;
            tmp.championshipType = int.Parse(each[index++]);
            tmp.costTID = int.Parse(each[index++]);
            tmp.rankType = (ChampionshipCustomResultRankData.RankType)int.Parse(each[index++]);
            tmp.resultRate = int.Parse(each[index++]);

            lst.Add(tmp);
        }
        reader.Close();

        return true;
    }
}
