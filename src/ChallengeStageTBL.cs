/*
 * Loads the ChallengeContentStage table and groups stage rows by tID, with four cells per row:
 * tID, stageMax, stageNo and rewardTID. A lookup that misses returns
 * default(ChallengeContentStageData), whose tID is 0. Callers detect that case through isValid
 * instead of a null check.
 */
using System.Collections.Generic;

public struct ChallengeContentStageData
{
    public readonly int tID;
    public readonly int stageMax;
    public readonly int stageNo;
    public readonly int rewardTID;

    public ChallengeContentStageData(int tID, int stageMax, int stageNo, int rewardTID)
    {
        this.tID = tID;
        this.stageMax = stageMax;
        this.stageNo = stageNo;
        this.rewardTID = rewardTID;
    }

    /// <summary>
    /// A default struct has tID 0, so this is false for the value returned on a miss. It is also
    /// false for any row whose tID is zero or negative.
    /// </summary>
    public bool isValid
    {
        get { return 0 < tID; }
    }
}

public class ChallengeContentStageDataList
{
    Dictionary<int, List<ChallengeContentStageData>> dic = new Dictionary<int, List<ChallengeContentStageData>>();

    public ChallengeContentStageDataList()
    {
    }

    /// <summary>
    /// Sets dic to null after clearing, so this list object cannot be used again.
    /// ChallengeContentStageTBL drops its reference and builds a new one on the next load.
    /// </summary>
    public void Destroy()
    {
        foreach (var kv in dic)
        {
            kv.Value.Clear();
        }

        dic.Clear();
        dic = null;
    }

    public void Add(ChallengeContentStageData data)
    {
        if (!dic.ContainsKey(data.tID))
        {
            dic.Add(data.tID, new List<ChallengeContentStageData>());
        }

        dic[data.tID].Add(data);
    }

    /// <summary>
    /// Counts the rows stored for tID rather than reading stageMax or the largest stageNo. With
    /// rows for stages 1, 2 and 3 it returns 3, and it returns 0 for an unknown tID.
    /// </summary>
    public int GetMaxStage(int tID)
    {
        if (!dic.ContainsKey(tID))
            return 0;

        return dic[tID].Count;
    }

    public List<ChallengeContentStageData> Get(int tID)
    {
        if (!dic.ContainsKey(tID))
            return null;

        return dic[tID];
    }

    public ChallengeContentStageData Get(int tID, int stageNo)
    {
        if (dic.ContainsKey(tID))
        {
            foreach (var data in dic[tID])
            {
                if (data.stageNo == stageNo)
                    return data;
            }
        }

        return default(ChallengeContentStageData);
    }
}

public class ChallengeContentStageTBL : Singleton<ChallengeContentStageTBL>, ITable
{
    ChallengeContentStageDataList lst;

    public ChallengeContentStageTBL()
    {
    }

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
        return LoadData("TBL", "ChallengeContentStage");
    }

    bool LoadData(string path, string file)
    {
        var reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        lst = new ChallengeContentStageDataList();

        string[] line;
        while (reader.ReadLine(out line))
        {
            int column = 0;
            lst.Add(new ChallengeContentStageData(int.Parse(line[column++]), int.Parse(line[column++]), int.Parse(line[column++]), int.Parse(line[column++])));
        }
        reader.Close();

        return true;
    }

    public static List<ChallengeContentStageData> GetDatas(int modeType)
    {
        if (Singleton<ChallengeContentStageTBL>.Inst.lst != null)
            return Singleton<ChallengeContentStageTBL>.Inst.lst.Get(modeType);

        return null;
    }

    /// <summary>
    /// Despite the parameter names, the first argument is matched against the row tID and the
    /// second against stageNo, as Get(tID, stageNo) expects; GetDatas likewise uses its modeType
    /// argument as a tID key.
    /// </summary>
    public static ChallengeContentStageData GetData(int modeType, int tID)
    {
        if (Singleton<ChallengeContentStageTBL>.Inst.lst != null)
            return Singleton<ChallengeContentStageTBL>.Inst.lst.Get(modeType, tID);


        return default(ChallengeContentStageData);
    }
}
