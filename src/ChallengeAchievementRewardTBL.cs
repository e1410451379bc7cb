/*
 * Loads the ChallengeAchievementReward table into memory and serves its rows grouped by the pair
 * of tID and groupType. Initialize opens TBL/ChallengeAchievementReward through TableReader.
 * LoadData parses each row into a ChallengeAchievementRewardData with three reward pairs and
 * passes it to ChallengeAchievementDataList.Add, which files it under a Key built from those two
 * fields. The static GetDatas reads through the singleton, so Initialize must have succeeded
 * first. After Destroy the table is unloaded again and lookups yield null.
 */
using System.Collections.Generic;

public struct ChallengeAchievementReward
{
    public int rewardTID;
    public int rewardValue;

    public ChallengeAchievementReward(int rewardTID, int rewardValue)
    {
        this.rewardTID = rewardTID;
        this.rewardValue = rewardValue;
    }
}

public class ChallengeAchievementRewardData
{
    public ChallengeAchievementRewardData()
    {
        rewardList = new List<ChallengeAchievementReward>();
    }

    public int tID;
    public int achievementKind;
    public int groupType;
    public int achievementCount;

    public List<ChallengeAchievementReward> rewardList { get; private set; }

}

public class ChallengeAchievementDataList
{
    /// <summary>
    /// Composite dictionary key. As a struct with only int fields it compares by value through the
    /// default ValueType equality, so two Keys built from the same tID and groupType find the same
    /// entry.
    /// </summary>
    public struct Key
   {
       private int scheduleTID;
       private int groupType;

       public Key(int scheduleTID, int groupType)
       {
           this.scheduleTID = scheduleTID;
           this.groupType = groupType;
       }
   }

    public ChallengeAchievementDataList()
    {
        dic = new Dictionary<ChallengeAchievementDataList.Key, List<ChallengeAchievementRewardData>>();
    }

    public Dictionary<ChallengeAchievementDataList.Key, List<ChallengeAchievementRewardData>> dic { get; private set; }

    /// <summary>
    /// Clears every grouped list before the dictionary. Get returns the stored list instance, so
    /// lists already handed out by Get are emptied as well.
    /// </summary>
    public void Destroy()
    {
        if (dic == null)
            return;
        foreach (var kv in dic)
        {
            kv.Value.Clear();
        }
        dic.Clear();
    }

    public void Add(ChallengeAchievementRewardData data)
    {
        if (data == null)
            return;
        var key = new ChallengeAchievementDataList.Key(data.tID, data.groupType);
        if (!dic.ContainsKey(key))
            dic.Add(key, new List<ChallengeAchievementRewardData>());
        var list = dic[key];
        list.Add(data);
    }

    /// <summary>
    /// Returns the live stored list rather than a copy, or null when no row had this tID and
    /// groupType pair.
    /// </summary>
    public List<ChallengeAchievementRewardData> Get(int tID,int groupType)
    {
        ChallengeAchievementDataList.Key key = new ChallengeAchievementDataList.Key(tID, groupType);

        if (!dic.ContainsKey(key))
            return null;

        return dic[key];
    }
}

public class ChallengeAchievementRewardTBL : Singleton<ChallengeAchievementRewardTBL>, ITable
{
    public ChallengeAchievementRewardTBL()
    {
    }

    public ChallengeAchievementDataList lst { get; private set; }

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
        return LoadData("TBL", "ChallengeAchievementReward");
    }

    bool LoadData(string path, string file)
    {
        var reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        lst = new ChallengeAchievementDataList();

        string[] line;
        while (reader.ReadLine(out line))
        {
            var data = new ChallengeAchievementRewardData();
            // Each row is ten integer cells in order: tID, achievementKind, groupType,
            // achievementCount, then three rewardTID and rewardValue pairs. A non-numeric or
            // missing cell makes int.Parse or the array index throw out of LoadData.
            int column = 0;

            data.tID = int.Parse(line[column++]);
            data.achievementKind = int.Parse(line[column++]);
            data.groupType = int.Parse(line[column++]);
            data.achievementCount = int.Parse(line[column++]);

            for (int index = 0; index < 3; index++)
            {
                data.rewardList.Add(new ChallengeAchievementReward(int.Parse(line[column++]), int.Parse(line[column++])));
            }

            lst.Add(data);
        }

        reader.Close();

        return true;
    }

    public static List<ChallengeAchievementRewardData> GetDatas(int tID, int groupType)
    {
        if (Singleton<ChallengeAchievementRewardTBL>.Inst.lst != null)
            return Singleton<ChallengeAchievementRewardTBL>.Inst.lst.Get(tID, groupType);


        return null;
    }

}
