using System.Collections.Generic;

/// <summary>
/// Shader properties of the match models. Nothing reads them yet, so the rows are kept as read.
/// Loaded from TBL/ShaderProperty, one row each: TID, property.
/// </summary>
public class ShaderPropertyTBL : Singleton<ShaderPropertyTBL>, ITable
{
    private List<string[]> lstData = new List<string[]>();

    public override string ToString()
    {
        return string.Format("ShaderPropertyTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ShaderProperty");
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
