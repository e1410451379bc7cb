/*
 * Loads the ChallengeRankReward table and groups reward tiers by tID so a rank point can be mapped
 * to its tier. Each row gives tID, rankType, min, max and three rewardType and rewardValue pairs,
 * ten cells in all. LoadData passes each row to ChallengeRankDataList.Add, which keeps the rows of
 * one tID in file order. GetData then walks that list for the first tier whose range holds the
 * point, and both static lookups return null while lst is unset.
 */
using System.Collections.Generic;

public struct ChallengeRankReawrd
{
    public readonly int rewardType;
    public readonly int rewardValue;

    public ChallengeRankReawrd(int rewardType, int rewardValue)
    {
        this.rewardType = rewardType;
        this.rewardValue = rewardValue;
    }
}

public class ChallengeRankData
{
    public ChallengeRankData()
    {
        rewardList = new List<ChallengeRankReawrd>();
    }

    public int tID;
    public int rankType;
    public int min;
    public int max;

    public List<ChallengeRankReawrd> rewardList { get; private set; }
}

public class ChallengeRankDataList
{
    public ChallengeRankDataList()
    {
        dic = new Dictionary<int, List<ChallengeRankData>>();
    }

    public Dictionary<int, List<ChallengeRankData>> dic { get; private set; }

    public void Destroy()
    {
        if (dic == null )
            return;

        foreach (var kv in dic)
        {
            kv.Value.Clear();
        }

        dic.Clear();
    }

    public void Add(ChallengeRankData data)
    {
        if (data == null)
            return;

        if (!dic.ContainsKey(data.tID))
            dic.Add(data.tID, new List<ChallengeRankData>());

        var list = dic[data.tID];
        list.Add(data);
    }

    public List<ChallengeRankData> Get(int tID)
    {
        if (!dic.ContainsKey(tID))
            return null;

        return dic[tID];
    }

    /// <summary>
    /// Ranges are inclusive at both ends, and the first matching row in file order wins. With tiers
    /// 1..10 and 11..50 under one tID, a rankPoint of 10 selects the first, 11 selects the second,
    /// and 51 returns null. If ranges overlap, the earlier row takes the shared points.
    /// </summary>
    public ChallengeRankData Get(int tID, int rankPoint)
    {
        if (dic.ContainsKey(tID))
        {
            foreach (var data in dic[tID])
            {
                if (data.min <= rankPoint && rankPoint <= data.max)
                    return data;
            }
        }

        return null;
    }
}

public class ChallengeRankRewardTBL : Singleton<ChallengeRankRewardTBL>, ITable
{
    public ChallengeRankRewardTBL()
    {
    }

    public ChallengeRankDataList lst { get; private set; }

    public void Destroy()
    {
        if (lst != null)
        {
            lst.Destroy();
            lst = null;
        }
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChallengeRankReward");
    }

    bool LoadData(string path, string file)
    {
        var reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        lst = new ChallengeRankDataList();

        string[] line;
        while (reader.ReadLine(out line))
        {
            ChallengeRankData data = new ChallengeRankData();
            int column = 0;

            data.tID = int.Parse(line[column++]);
            data.rankType = int.Parse(line[column++]);
            data.min = int.Parse(line[column++]);
            data.max = int.Parse(line[column++]);

            // Exactly three pairs are read per row, so every ChallengeRankData carries three
            // rewards and each row must have ten cells.
            for (int index = 0; index < 3; index++)
            {
                data.rewardList.Add(new ChallengeRankReawrd(int.Parse(line[column++]), int.Parse(line[column++])));
            }

            lst.Add(data);
        }

        reader.Close();

        return true;
    }

    public static List<ChallengeRankData> GetDatas(int tID)
    {
        if (Singleton<ChallengeRankRewardTBL>.Inst.lst != null)
            return Singleton<ChallengeRankRewardTBL>.Inst.lst.Get(tID);


        return null;
    }

    public static ChallengeRankData GetData(int tID, int rankPoint)
    {
        if (Singleton<ChallengeRankRewardTBL>.Inst.lst != null)
            return Singleton<ChallengeRankRewardTBL>.Inst.lst.Get(tID, rankPoint);

        return null;
    }
}
