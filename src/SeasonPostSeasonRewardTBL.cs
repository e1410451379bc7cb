/*
 * Loads postseason rewards as one item unit per season level and team rank, packed into one key
 * the same way as the pennant race reward table, and serves them through GetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SeasonPostSeasonRewardData
{
    public int seasonLV;
    public int teamRank;
    public ItemUnit rewardItem;

    public SeasonPostSeasonRewardData()
    {
    }
};

public class SeasonPostSeasonRewardTBL : Singleton<SeasonPostSeasonRewardTBL>, ITable
{
    Dictionary<int, SeasonPostSeasonRewardData> datas;

    public SeasonPostSeasonRewardTBL()
    {
        datas = new Dictionary<int, SeasonPostSeasonRewardData>();
    }

    public string ToString()
    {
        return string.Format("SeasonPostSeasonRewardTBL({0})", datas.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonPostSeasonReward");
    }

    public void Destroy()
    {
        datas.Clear();
    }
    
    bool LoadData(string path, string file)
    {
        TableReader tb = new TableReader();
        if (tb.Open(path, file) == false)
        {
            return false;
        }

        string[] token;
        while (tb.ReadLine(out token) == true)
        {
            SeasonPostSeasonRewardData data = new SeasonPostSeasonRewardData();
            int tkn = 0;
            // Unlike the pennant race reward file, this table lists the rank before the level.
            data.teamRank = int.Parse(token[tkn++]);
            data.seasonLV = int.Parse(token[tkn++]);
            int itemTID = int.Parse(token[tkn++]);
            int itemCount = int.Parse(token[tkn++]);
            data.rewardItem = new ItemUnit(itemTID, itemCount);

            int key = MakeKey(data.seasonLV, data.teamRank);
            // A repeated level and rank pair makes Dictionary.Add throw and ends the load.
            datas.Add(key, data);
        }
        tb.Close();
        return true;
    }

    /// <summary>
    /// Level goes in the upper 16 bits and rank in the lower 16: level 1, rank 4 gives 65536 | 4 =
    /// 65540. Ranks outside 0 to 65535 would overlap other keys.
    /// </summary>
    int MakeKey(int lv, int rank)
    {
        return lv << 16 | rank;
    }

    /// <summary>
    /// Logs and returns null when no reward exists for the pair.
    /// </summary>
    public static SeasonPostSeasonRewardData GetData(int level, int rank)
    {
        int key = Singleton<SeasonPostSeasonRewardTBL>.Inst.MakeKey(level, rank);
        SeasonPostSeasonRewardData data = null;
        if (Singleton<SeasonPostSeasonRewardTBL>.Inst.datas.TryGetValue(key, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : level({1}), rank({2}) reward is not exists!", Singleton<SeasonPostSeasonRewardTBL>.Inst.ToString(), level, rank);
        }
        return data;
    }
}
