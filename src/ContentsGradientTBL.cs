using System.Collections.Generic;

/// <summary>
/// Text gradients (top and bottom colour TIDs) that TextUIEffectTBL rows name. Nothing reads them yet, so the rows are kept as read.
/// Loaded from TBL/ContentsGradient, one row each: TID, topColorTID, bottomColorTID.
/// </summary>
public class ContentsGradientTBL : Singleton<ContentsGradientTBL>, ITable
{
    private List<string[]> lstData = new List<string[]>();

    public override string ToString()
    {
        return string.Format("ContentsGradientTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ContentsGradient");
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
