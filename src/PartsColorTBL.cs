using System.Collections.Generic;

/// <summary>
/// Colours of equipment parts. Nothing reads them yet, so the rows are kept as read.
/// Loaded from TBL/PartsColor, one row each: TID, r, g, b, a.
/// </summary>
public class PartsColorTBL : Singleton<PartsColorTBL>, ITable
{
    private List<string[]> lstData = new List<string[]>();

    public override string ToString()
    {
        return string.Format("PartsColorTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "PartsColor");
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
