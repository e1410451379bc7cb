using System.Collections.Generic;

/// <summary>
/// Text shadows (colour TID and offset) that TextUIEffectTBL rows name. Nothing reads them yet, so the rows are kept as read.
/// Loaded from TBL/ContentsShadow, one row each: TID, colorTID, offsetX, offsetY.
/// </summary>
public class ContentsShadowTBL : Singleton<ContentsShadowTBL>, ITable
{
    private List<string[]> lstData = new List<string[]>();

    public override string ToString()
    {
        return string.Format("ContentsShadowTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ContentsShadow");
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
