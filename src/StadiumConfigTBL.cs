using System.Collections.Generic;

/// <summary>
/// Stadium settings such as the default stadium of each project.
/// Loaded from TBL/StadiumConfig: one row per StadiumConfigType value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class StadiumConfigTBL : Singleton<StadiumConfigTBL>, ITable
{
    private Dictionary<StadiumConfigType, float> data = new Dictionary<StadiumConfigType, float>();

    public override string ToString()
    {
        return string.Format("StadiumConfigTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "StadiumConfig");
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
            data[(StadiumConfigType)System.Enum.Parse(typeof(StadiumConfigType), line[0])] = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        reader.Close();
        return true;
    }

    public static float GetData(StadiumConfigType type)
    {
        float value;
        if (false == Singleton<StadiumConfigTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<StadiumConfigTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
