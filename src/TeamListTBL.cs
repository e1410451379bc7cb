/*
 * Loads the TeamList table into a dictionary keyed by teamTID and finds a team either by that key
 * or, by scanning, by its group. Each TeamListData reaches its matching rows in TeamResourceTBL
 * and TeamGroupTBL through properties, so those tables must be loaded before the properties are
 * read.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamListData
{
    public int teamTID;
    public int teamGroupTID;
    public int teamUniform;
    public string[] teamFlag;
    public int teamGround;
    public int foundationYear;
    public int championshipCount;

    /// <summary>
    /// Looks the row up again on every read; a missing row logs an error and gives null.
    /// </summary>
    public TeamResourceData teamResourceData { get { return TeamResourceTBL.GetData(teamTID); } }
    public TeamGroupData teamGroupData { get { return TeamGroupTBL.GetData(teamGroupTID); } }
}

/// <summary>
/// Teams: group, uniform, flags, home stadium and history.
/// Loaded from TBL/TeamList, one row each: teamTID, teamGroupTID, teamUniform, teamFlag x2, teamGround, foundationYear, championshipCount.
/// </summary>
public class TeamListTBL : Singleton<TeamListTBL>, ITable
{
    private Dictionary<int, TeamListData> dicData = new Dictionary<int, TeamListData>();

    public override string ToString()
    {
        return string.Format("TeamListTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamList");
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
            TeamListData data = new TeamListData();
            int i = 0;
            data.teamTID = int.Parse(line[i++]);
            data.teamGroupTID = int.Parse(line[i++]);
            data.teamUniform = int.Parse(line[i++]);
            // The two flag cells are kept as text, unparsed, so teamGround comes from the sixth
            // cell: for a row 1 2 3 a b 4 7 5, teamGround is 4 and foundationYear 7.
            data.teamFlag = new string[2];
            for (int k = 0; k < 2; k++)
                data.teamFlag[k] = line[i++];
            data.teamGround = int.Parse(line[i++]);
            data.foundationYear = int.Parse(line[i++]);
            data.championshipCount = int.Parse(line[i++]);
            dicData.Add(data.teamTID, data);
        }

        reader.Close();
        return true;
    }

    public static TeamListData GetData(int teamTID)
    {
        TeamListData data = null;
        if (false == Singleton<TeamListTBL>.Inst.dicData.TryGetValue(teamTID, out data))
            Debug.LogErrorFormat("[TBL] {0} : teamTID({1}) is not exists!", Singleton<TeamListTBL>.Inst.ToString(), teamTID);
        return data;
    }

    public static TeamListData GetDataByTeamGroupTID(int teamGroupTID)
    {
        // Returns the first row with that group the scan meets, so when teams share a group the
        // one returned follows dictionary order; no match logs an error and returns null.
        foreach (TeamListData data in Singleton<TeamListTBL>.Inst.dicData.Values)
        {
            if (data.teamGroupTID == teamGroupTID)
                return data;
        }
        Debug.LogErrorFormat("[TBL] {0} : teamGroupTID({1}) is not exists!", Singleton<TeamListTBL>.Inst.ToString(), teamGroupTID);
        return null;
    }
}
