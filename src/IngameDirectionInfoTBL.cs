using System.Collections.Generic;

/// <summary>
/// How long each match direction scene plays, and how long before it may be skipped.
/// Loaded from TBL/IngameDirectionInfo, one row each: IngameDirectionInfo name, playTime,
/// skipDelayTime. A type with no row reads as 0 after logging.
/// </summary>
public class IngameDirectionInfoTBL : Singleton<IngameDirectionInfoTBL>, ITable
{
    private Dictionary<IngameDirectionInfo, float[]> data = new Dictionary<IngameDirectionInfo, float[]>();

    public override string ToString()
    {
        return string.Format("IngameDirectionInfoTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "IngameDirectionInfo");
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
            data[(IngameDirectionInfo)System.Enum.Parse(typeof(IngameDirectionInfo), line[0])] = new float[] { float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[2], System.Globalization.CultureInfo.InvariantCulture) };
        }

        reader.Close();
        return true;
    }

    static float GetValue(IngameDirectionInfo type, int column)
    {
        float[] values;
        if (false == Singleton<IngameDirectionInfoTBL>.Inst.data.TryGetValue(type, out values))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<IngameDirectionInfoTBL>.Inst.ToString(), type);
            return 0;
        }
        return values[column];
    }

    public static float GetPlayTime(IngameDirectionInfo type)
    {
        return GetValue(type, 0);
    }

    public static float GetSkipDelayTime(IngameDirectionInfo type)
    {
        return GetValue(type, 1);
    }
}
