using System.Collections.Generic;

/// <summary>
/// Uniforms of each team. Nothing reads them yet, so the rows are kept as read.
/// Loaded from TBL/TeamUniform, one row each: TID, teamTID, uniformTID.
/// </summary>
public class TeamUniformTBL : Singleton<TeamUniformTBL>, ITable
{
    private List<string[]> lstData = new List<string[]>();

    public override string ToString()
    {
        return string.Format("TeamUniformTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamUniform");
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
