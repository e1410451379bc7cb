/*
 * Loads the TeamResource table into a dictionary keyed by teamTID and returns a team's art names
 * by that key. Only teamTID is parsed as a number; the other eleven cells are stored as the text
 * read, so an empty cell gives an empty string rather than an error.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamResourceData
{
    public int teamTID;
    public string emblem_64;
    public string emblem_340;
    public string emblem_410;
    public string emblem_430;
    public string emblem_700;
    public string emblemBG_410;
    public string userInfoBG;
    public string userInfoClubBG;
    public string createBG;
    public string mainBatterImage;
    public string mainPitcherImage;
}

/// <summary>
/// Art of each team: emblems, backgrounds and the team select images.
/// Loaded from TBL/TeamResource, one row each: teamTID, emblem_64, emblem_340, emblem_410, emblem_430, emblem_700, emblemBG_410, userInfoBG, userInfoClubBG, createBG, mainBatterImage, mainPitcherImage.
/// </summary>
public class TeamResourceTBL : Singleton<TeamResourceTBL>, ITable
{
    private Dictionary<int, TeamResourceData> dicData = new Dictionary<int, TeamResourceData>();

    public override string ToString()
    {
        return string.Format("TeamResourceTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamResource");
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
            TeamResourceData data = new TeamResourceData();
            // Cells are taken in the class comment's order by a running index; a row with fewer
            // than twelve cells throws IndexOutOfRangeException out of Initialize, and a
            // non-numeric first cell throws FormatException.
            int i = 0;
            data.teamTID = int.Parse(line[i++]);
            data.emblem_64 = line[i++];
            data.emblem_340 = line[i++];
            data.emblem_410 = line[i++];
            data.emblem_430 = line[i++];
            data.emblem_700 = line[i++];
            data.emblemBG_410 = line[i++];
            data.userInfoBG = line[i++];
            data.userInfoClubBG = line[i++];
            data.createBG = line[i++];
            data.mainBatterImage = line[i++];
            data.mainPitcherImage = line[i++];
            // A teamTID read twice makes Add throw ArgumentException.
            dicData.Add(data.teamTID, data);
        }

        reader.Close();
        return true;
    }

    public static TeamResourceData GetData(int teamTID)
    {
        TeamResourceData data = null;
        // An unknown teamTID logs an error and returns null; TeamListData.teamResourceData passes
        // that null on to its caller.
        if (false == Singleton<TeamResourceTBL>.Inst.dicData.TryGetValue(teamTID, out data))
            Debug.LogErrorFormat("[TBL] {0} : teamTID({1}) is not exists!", Singleton<TeamResourceTBL>.Inst.ToString(), teamTID);
        return data;
    }
}
