using System.Collections.Generic;

/// <summary>
/// Text outlines (colour TID and width) that TextUIEffectTBL rows name. Nothing reads them yet, so the rows are kept as read.
/// Loaded from TBL/ContentsOutLine, one row each: TID, colorTID, width.
/// </summary>
public class ContentsOutLineTBL : Singleton<ContentsOutLineTBL>, ITable
{
    private List<string[]> lstData = new List<string[]>();

    public override string ToString()
    {
        return string.Format("ContentsOutLineTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ContentsOutLine");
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
