/*
 * Loads the TeamDivision table into a dictionary keyed by TID and serves lookups by TID. A missing
 * file makes Initialize return false; a lookup of an unknown TID logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamDivisionData
{
    public int TID;
    public int teamTID;
}

/// <summary>
/// Divisions and the team that stands for each.
/// Loaded from TBL/TeamDivision, one row each: TID, teamTID.
/// </summary>
public class TeamDivisionTBL : Singleton<TeamDivisionTBL>, ITable
{
    private Dictionary<int, TeamDivisionData> dicData = new Dictionary<int, TeamDivisionData>();

    public override string ToString()
    {
        return string.Format("TeamDivisionTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamDivision");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            TeamDivisionData data = new TeamDivisionData();
            int i = 0;
            data.TID = int.Parse(line[i++]);
            data.teamTID = int.Parse(line[i++]);
            // A TID that appears twice makes Add throw ArgumentException, stopping the load.
            dicData.Add(data.TID, data);
        }

        reader.Close();
        return true;
    }

    public static TeamDivisionData GetData(int TID)
    {
        TeamDivisionData data = null;
        // Callers get null, not an exception, for an unknown TID, so each must check the result.
        if (false == Singleton<TeamDivisionTBL>.Inst.dicData.TryGetValue(TID, out data))
            Debug.LogErrorFormat("[TBL] {0} : TID({1}) is not exists!", Singleton<TeamDivisionTBL>.Inst.ToString(), TID);
        return data;
    }
}
