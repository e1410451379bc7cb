/*
 * Loads the TeamGroup table into a dictionary keyed by teamGroupNo and looks rows up by that
 * number. Each row is parsed in the fixed column order the class comment gives, so inserting a
 * column shifts every field after it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamGroupData
{
    public int teamGroupNo;
    public int teamDivision;
    public int teamNameFullNo;
    public int teamNameShortNo;
    public int teamMainColorTID;
    public int teamSubColorTID;
    public int teamSymbolColorTID;
}

/// <summary>
/// Team groups: division, name string ids and colours.
/// Loaded from TBL/TeamGroup, one row each: teamGroupNo, teamDivision, teamNameFullNo, teamNameShortNo, teamMainColorTID, teamSubColorTID, teamSymbolColorTID.
/// </summary>
public class TeamGroupTBL : Singleton<TeamGroupTBL>, ITable
{
    private Dictionary<int, TeamGroupData> dicData = new Dictionary<int, TeamGroupData>();

    public override string ToString()
    {
        return string.Format("TeamGroupTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamGroup");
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
            TeamGroupData data = new TeamGroupData();
            int i = 0;
            // i walks the cells left to right; a row with fewer than seven cells throws
            // IndexOutOfRangeException and a non-numeric cell FormatException, both out of
            // Initialize. Cells past the seventh are ignored.
            data.teamGroupNo = int.Parse(line[i++]);
            data.teamDivision = int.Parse(line[i++]);
            data.teamNameFullNo = int.Parse(line[i++]);
            data.teamNameShortNo = int.Parse(line[i++]);
            data.teamMainColorTID = int.Parse(line[i++]);
            data.teamSubColorTID = int.Parse(line[i++]);
            data.teamSymbolColorTID = int.Parse(line[i++]);
            // A teamGroupNo read twice makes Add throw ArgumentException.
            dicData.Add(data.teamGroupNo, data);
        }

        reader.Close();
        return true;
    }

    public static TeamGroupData GetData(int teamGroupNo)
    {
        TeamGroupData data = null;
        // An unknown number logs the table's name and row count from ToString and returns null.
        if (false == Singleton<TeamGroupTBL>.Inst.dicData.TryGetValue(teamGroupNo, out data))
            Debug.LogErrorFormat("[TBL] {0} : teamGroupNo({1}) is not exists!", Singleton<TeamGroupTBL>.Inst.ToString(), teamGroupNo);
        return data;
    }
}
