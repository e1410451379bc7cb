using System.Collections.Generic;

/// <summary>
/// Rules and values that pick highlight scenes.
/// Loaded from TBL/HighlightDefine: one row per HighlightDefineType value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class HighlightDefineTBL : Singleton<HighlightDefineTBL>, ITable
{
    private Dictionary<HighlightDefineType, float> data = new Dictionary<HighlightDefineType, float>();

    public override string ToString()
    {
        return string.Format("HighlightDefineTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "HighlightDefine");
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
            data[(HighlightDefineType)System.Enum.Parse(typeof(HighlightDefineType), line[0])] = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        reader.Close();
        return true;
    }

    public static float GetData(HighlightDefineType type)
    {
        float value;
        if (false == Singleton<HighlightDefineTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<HighlightDefineTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
