/*
 * Loads pennant race rewards as one item unit per season level and team rank, stored under a key
 * packed from both numbers and looked up by GetData after Initialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonPennantRaceRewardData
{
    public int seasonLV;
    public int teamRank;
    public ItemUnit rewardItem;

    public SeasonPennantRaceRewardData()
    {
    }
}

public class SeasonPennantRaceRewardTBL : Singleton<SeasonPennantRaceRewardTBL>, ITable
{
    Dictionary<int, SeasonPennantRaceRewardData> datas;

    public SeasonPennantRaceRewardTBL()
    {
        datas = new Dictionary<int, SeasonPennantRaceRewardData>();
    }

    public string ToString()
    {
        return string.Format("SeasonPennantRaceRewardTBL({0})", datas.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonPennantRaceReward");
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
            SeasonPennantRaceRewardData data = new SeasonPennantRaceRewardData();
            int tkn = 0;

            data.seasonLV = int.Parse(token[tkn++]);
            data.teamRank = int.Parse(token[tkn++]);
            int itemTID = int.Parse(token[tkn++]);
            int itemCount = int.Parse(token[tkn++]);

            // The item id and count columns become one ItemUnit rather than being kept separately.
            data.rewardItem = new ItemUnit(itemTID, itemCount);

            int key = MakeKey(data.seasonLV, data.teamRank);
            // Dictionary.Add throws if two rows share a level and rank, which stops the load.
            datas.Add(key, data);
        }
        tb.Close();
        return true;
    }

    /// <summary>
    /// Puts the level in the upper 16 bits and the rank in the lower ones: level 3, rank 2 gives 3
    /// &lt;&lt; 16 | 2 = 196610. Ranks must stay within 0 to 65535 for keys not to overlap.
    /// </summary>
    int MakeKey(int lv, int rank)
    {
        return lv << 16 | rank;
    }

    /// <summary>
    /// Logs and returns null when the pair has no row.
    /// </summary>
    public static SeasonPennantRaceRewardData GetData(int level, int rank)
    {
        int key = Singleton<SeasonPennantRaceRewardTBL>.Inst.MakeKey(level, rank);
        SeasonPennantRaceRewardData data = null;
        if (Singleton<SeasonPennantRaceRewardTBL>.Inst.datas.TryGetValue(key, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : level({1}), rank({2}) reward is not exists!", Singleton<SeasonPennantRaceRewardTBL>.Inst.ToString(), level, rank);
        }
        return data;
    }
}
