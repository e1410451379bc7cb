using System.Collections.Generic;

/// <summary>
/// Colours of the match screen. Nothing reads them yet, so the rows are kept as read.
/// Loaded from TBL/InGameColor, one row each: TID, r, g, b, a.
/// </summary>
public class InGameColorTBL : Singleton<InGameColorTBL>, ITable
{
    private List<string[]> lstData = new List<string[]>();

    public override string ToString()
    {
        return string.Format("InGameColorTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "InGameColor");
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
