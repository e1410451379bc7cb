using System.Collections.Generic;

/// <summary>
/// Home run values of the highlight mode.
/// Loaded from TBL/HighlightHomerunDefine: one row per HighlightHomerunDefineType value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class HighlightHomerunDefineTBL : Singleton<HighlightHomerunDefineTBL>, ITable
{
    private Dictionary<HighlightHomerunDefineType, float> data = new Dictionary<HighlightHomerunDefineType, float>();

    public override string ToString()
    {
        return string.Format("HighlightHomerunDefineTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "HighlightHomerunDefine");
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
            data[(HighlightHomerunDefineType)System.Enum.Parse(typeof(HighlightHomerunDefineType), line[0])] = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        reader.Close();
        return true;
    }

    public static float GetData(HighlightHomerunDefineType type)
    {
        float value;
        if (false == Singleton<HighlightHomerunDefineTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<HighlightHomerunDefineTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
