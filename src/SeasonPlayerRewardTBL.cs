/*
 * Loads per-player season rewards keyed by season level, award type and ranking, each row carrying
 * one item unit, and serves them through GetData once Initialize has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonPlayerRewardData
{
    public int seasonLevel;
    public int awardType;
    public int ranking;
    public ItemUnit rewardItem;

    public SeasonPlayerRewardData()
    {
    }
}

public class SeasonPlayerRewardTBL : Singleton<SeasonPlayerRewardTBL>, ITable
{
    public static readonly int rewardCount = 3;

    Dictionary<int, SeasonPlayerRewardData> dicData;

    public SeasonPlayerRewardTBL()
    {
        dicData = new Dictionary<int, SeasonPlayerRewardData>();
    }

    public string ToString()
    {
        return string.Format("SeasonPlayerRewardTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonPlayerReward");
    }

    public void Destroy()
    {
        dicData.Clear();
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
            int tkn = 0;
            SeasonPlayerRewardData data = new SeasonPlayerRewardData();
            data.seasonLevel = int.Parse(token[tkn++]);
            data.awardType = int.Parse(token[tkn++]);
            data.ranking = int.Parse(token[tkn++]);

            int itemTID = int.Parse(token[tkn++]);
            int itemCount = int.Parse(token[tkn++]);
            data.rewardItem = new ItemUnit(itemTID, itemCount);

            // A second row with the same level, type and ranking makes Dictionary.Add throw.
            dicData.Add(MakeKey(data.seasonLevel, data.awardType, data.ranking), data);
        }
      
        tb.Close();
        return true;
    }

    /// <summary>
    /// Packs type from bit 16 up, ranking into bits 8 to 15 and level into the low 8 bits, so level
    /// and ranking must each fit in 0 to 255. Level 2, type 1, ranking 3 gives 65536 + 768 + 2 =
    /// 66306.
    /// </summary>
    public static int MakeKey(int level, int type, int ranking)
    {
        return type << 16 | ranking << 8 | level;
    }

    /// <summary>
    /// Casts the award type to int to build the same key as the loader; a missing entry is logged
    /// and null returned.
    /// </summary>
    public static SeasonPlayerRewardData GetData(int level, LeagueSeason.PlayerAwardType type, int ranking)
    {
        SeasonPlayerRewardData data = null;
        if (Singleton<SeasonPlayerRewardTBL>.Inst.dicData.TryGetValue(MakeKey(level, (int)type, ranking), out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : reward({1},{2},{3}) is not exists!", Singleton<SeasonPlayerRewardTBL>.Inst.ToString(), level, type, ranking);
        }
        return data;
    }
}
