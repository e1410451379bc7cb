/*
 * Reads a two-column table into a dictionary keyed by team group ID when Initialize runs, then
 * serves single rows through the static GetData, which reads the singleton's dictionary, so
 * Initialize must have run first; Destroy empties it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubTeamResourceData
{
    public int teamGroupTID;
    public string lobbyRescName;
}

/// <summary>
/// Club lobby art of each team group.
/// Loaded from TBL/MyClubTeamResource, one row each: teamGroupTID, lobbyRescName.
/// </summary>
public class MyClubTeamResourceTBL : Singleton<MyClubTeamResourceTBL>, ITable
{
    private Dictionary<int, MyClubTeamResourceData> dicData = new Dictionary<int, MyClubTeamResourceData>();

    public override string ToString()
    {
        return string.Format("MyClubTeamResourceTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubTeamResource");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        // A file that fails to open returns false before any row is read.
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            MyClubTeamResourceData data = new MyClubTeamResourceData();
            int i = 0;
            data.teamGroupTID = int.Parse(line[i++]);
            data.lobbyRescName = line[i++];
            // Dictionary.Add throws on a repeated teamGroupTID, so a duplicate ID in the table
            // ends loading with an exception instead of a false return.
            dicData.Add(data.teamGroupTID, data);
        }

        reader.Close();
        return true;
    }

    public static MyClubTeamResourceData GetData(int teamGroupTID)
    {
        MyClubTeamResourceData data = null;
        // An unknown ID logs an error that names the table and its row count through ToString,
        // then returns null, so callers must check the result.
        if (false == Singleton<MyClubTeamResourceTBL>.Inst.dicData.TryGetValue(teamGroupTID, out data))
            Debug.LogErrorFormat("[TBL] {0} : teamGroupTID({1}) is not exists!", Singleton<MyClubTeamResourceTBL>.Inst.ToString(), teamGroupTID);
        return data;
    }
}
