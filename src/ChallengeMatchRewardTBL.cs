/*
 * Loads the ChallengeMatchReward table into a flat list and finds rows by tID. Each row holds tID
 * and ChallegeContentsListTID, then one reward block of conditionType, conditionValue, rewardKind
 * and rewardValue, six integer cells in all.
 */
using System.Collections.Generic;

public struct ChallengeMatchReward
{
    public readonly int conditionType;
    public readonly int conditionValue;
    public readonly int rewardKind;
    public readonly int rewardValue;

    public ChallengeMatchReward(int conditionType, int conditionValue, int rewardKind, int rewardValue)
    {
        this.conditionType = conditionType;
        this.conditionValue = conditionValue;
        this.rewardKind = rewardKind;
        this.rewardValue = rewardValue;
    }

}

public class ChallengeMatchRewardData
{
    public ChallengeMatchRewardData()
    {
        rewardList = new List<ChallengeMatchReward>();
    }

    public int tID;
    public int ChallegeContentsListTID;

    public List<ChallengeMatchReward> rewardList { get; private set; }

}

public class ChallengeMatchRewardTBL : Singleton<ChallengeMatchRewardTBL>, ITable
{
    public ChallengeMatchRewardTBL()
    {        
    }

    public List<ChallengeMatchRewardData> lst { get; private set; }

    public void Destroy()
    {
        if (lst != null)
        {
            lst.Clear();
            lst = null;
        }
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChallengeMatchReward");
    }

    bool LoadData(string path, string file)
    {
        var reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        lst = new List<ChallengeMatchRewardData>();

        string[] line;
        while (reader.ReadLine(out line))
        {
            ChallengeMatchRewardData data = new ChallengeMatchRewardData();
            int column = 0;

            data.tID = int.Parse(line[column++]);
            data.ChallegeContentsListTID = int.Parse(line[column++]);

            // Runs exactly once, so every row's rewardList gets a single ChallengeMatchReward and
            // the row is read as six cells. Raising the bound would consume four more cells per
            // extra reward.
            for (int index = 0; index < 1; index++)
            {
                data.rewardList.Add(new ChallengeMatchReward(int.Parse(line[column++]), int.Parse(line[column++]), int.Parse(line[column++]), int.Parse(line[column++])));
            }

            lst.Add(data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Linear scan that returns the first row with this tID, or null when none matches. It reads
    /// lst without a null check, so Initialize must have succeeded before it is called, and it must
    /// not run after Destroy.
    /// </summary>
    public static ChallengeMatchRewardData GetData(int tID)
    {
        foreach (var data in Singleton<ChallengeMatchRewardTBL>.Inst.lst)
        {
            if (data.tID == tID)
                return data;
        }

        return null;
    }

}
