using System.Collections.Generic;

/// <summary>
/// Camera rates of the match direction scenes; nothing reads them yet.
/// Loaded from TBL/IngameDirectionConst: one row per eIngameDirectionConst value, its name then its value.
/// </summary>
public class IngameDirectionConstTBL : Singleton<IngameDirectionConstTBL>, ITable
{
    private Dictionary<eIngameDirectionConst, float> data = new Dictionary<eIngameDirectionConst, float>();

    public override string ToString()
    {
        return string.Format("IngameDirectionConstTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "IngameDirectionConst");
    }

    public void Destroy()
    {
        data.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            data[(eIngameDirectionConst)System.Enum.Parse(typeof(eIngameDirectionConst), line[0])] = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        reader.Close();
        return true;
    }
}
