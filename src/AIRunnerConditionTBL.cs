/*
 * Loads the AIRunnerCondition table into a list of runner rows, each tying a base and a
 * steal-chance value to speed and steal-try ranges and a situation ID, and finds rows by linear
 * scan. Both lookups return the first row in file order that matches, or null when none does, so
 * callers must handle null.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIRunnerConditionData
{
    public int runnerBase; //주루주소지 1,2,3
    public int runnerSpeedMin; //주루스피드 최소
    public int runnerSpeedMax; //주루스피드 최대
    /// <summary>
    /// Kept as a raw int; the lookups compare it by exact value, so a table value of 2 never
    /// matches a caller passing 1.
    /// </summary>
    public int stealChance; //도루 찬스 참, 거짓
    public float stealTryMin; //도루 최소 확률
    public float stealTryMax; //도루 최대 확률
    public int situationID; //발동 상황
    public AIRunnerConditionData() { }
}

public class AIRunnerConditionTBL : Singleton<AIRunnerConditionTBL>, ITable
{
    #region data
    private List<AIRunnerConditionData> listData;

    public AIRunnerConditionTBL()
    {
        listData = new List<AIRunnerConditionData>();
    }

    public override string ToString()
    {
        return string.Format("AIRunnerConditionTBL({0})", listData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "AIRunnerCondition");
    }

    public void Destroy()
    {
        listData.Clear();
    }
    #endregion

    #region TBL read
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] split;
        while (reader.ReadLine(out split))
        {
            AIRunnerConditionData data = new AIRunnerConditionData();

            int cell = 0;
            data.runnerBase = int.Parse(split[cell++]);
            data.runnerSpeedMin = int.Parse(split[cell++]);
            data.runnerSpeedMax = int.Parse(split[cell++]);
            data.stealChance = int.Parse(split[cell++]);
            // Both steal bounds use invariant culture, so a cell such as 0.35 keeps its decimal
            // point whatever the device locale.
            data.stealTryMin = float.Parse(split[cell++], System.Globalization.CultureInfo.InvariantCulture);
            data.stealTryMax = float.Parse(split[cell++], System.Globalization.CultureInfo.InvariantCulture);
            data.situationID = int.Parse(split[cell++]);

            listData.Add(data);
        }

        reader.Close();

        return true;
    }
    #endregion
    /// <summary>
    /// Ignores situationID: when several rows share base and steal chance, the earliest in the file
    /// wins, e.g. rows for situations 4 then 7 on base 1 both match and the situation 4 row is
    /// returned.
    /// </summary>
    public static AIRunnerConditionData GetData(int runnerBase, int stealChance)
    {
        foreach(AIRunnerConditionData data in Singleton<AIRunnerConditionTBL>.Inst.listData)
        {
            if(data.runnerBase == runnerBase && data.stealChance == stealChance)
            {
                return data;
            }
        }
        return null;
    }
    /// <summary>
    /// Adds situationID to the match, so a row is returned only when all three values are equal;
    /// otherwise the whole list is scanned and null comes back.
    /// </summary>
    public static AIRunnerConditionData GetData(int runnerBase, int stealChance, int situationID)
    {
        foreach (AIRunnerConditionData data in Singleton<AIRunnerConditionTBL>.Inst.listData)
        {
            if (data.runnerBase == runnerBase && data.stealChance == stealChance && data.situationID == situationID)
            {
                return data;
            }
        }
        return null;
    }
    
}
