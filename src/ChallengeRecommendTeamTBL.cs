/*
 * Loads the ChallengeRecommendTeam table as lists of lineupTIDs grouped by type, with two cells
 * per row read as type then lineupTID. Add creates each type's list the first time that type
 * appears and appends to it afterwards, keeping file order. GetLineupTIDs returns the stored list,
 * or logs an error and returns null when the type has no rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeRecommendTeamData
{
    public int type;

    public int lineupTID;
}

public class ChallengeRecommendTeamTBL : Singleton<ChallengeRecommendTeamTBL>, ITable
{
    Dictionary<int, List<int>> dicData;

    public ChallengeRecommendTeamTBL()
    {
        dicData = new Dictionary<int, List<int>>();
    }

    public new string ToString()
    {
        return string.Format("ChallengeRecommendTeamTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChallengeRecommendTeam");
    }

    /// <summary>
    /// Clears the groups but keeps the dictionary, so the table can be loaded again. Without this,
    /// a repeated Initialize would append the same lineupTIDs a second time.
    /// </summary>
    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            int column = 0;
            int type = int.Parse(line[column++]);
            int lineupTID = int.Parse(line[column++]);

            Add(type, lineupTID);
        }
        reader.Close();

        return true;
    }

    void Add(int type, int lineupTID)
    {
        List<int> list;
        if (dicData.TryGetValue(type, out list))
        {
            list.Add(lineupTID);
            return;
        }

        list = new List<int>();
        list.Add(lineupTID);

        dicData.Add(type, list);
    }

    public static List<int> GetLineupTIDs(int type)
    {
        List<int> data = null;
        if (!Singleton<ChallengeRecommendTeamTBL>.Inst.dicData.TryGetValue(type, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) is not exists!", Singleton<ChallengeRecommendTeamTBL>.Inst.ToString(), type);
        }

        return data;
    }
}
