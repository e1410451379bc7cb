using System.Collections.Generic;

/// <summary>
/// Colour TIDs of each team group. Nothing reads them yet, so the rows are kept as read.
/// Loaded from TBL/TeamColor, one row each: teamGroupTID, mainColorTID, subColorTID.
/// </summary>
public class TeamColorTBL : Singleton<TeamColorTBL>, ITable
{
    private List<string[]> lstData = new List<string[]>();

    public override string ToString()
    {
        return string.Format("TeamColorTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamColor");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
            lstData.Add(line);

        reader.Close();
        return true;
    }
}
