using System.Collections.Generic;

/// <summary>
/// Values of the season home run derby.
/// Loaded from TBL/SeasonHomerunDefine: one row per SeasonHomerunDefine value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class SeasonHomerunDefineTBL : Singleton<SeasonHomerunDefineTBL>, ITable
{
    private Dictionary<SeasonHomerunDefine, int> data = new Dictionary<SeasonHomerunDefine, int>();

    public override string ToString()
    {
        return string.Format("SeasonHomerunDefineTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonHomerunDefine");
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
            data[(SeasonHomerunDefine)System.Enum.Parse(typeof(SeasonHomerunDefine), line[0])] = int.Parse(line[1]);
        }

        reader.Close();
        return true;
    }

    public static int GetData(SeasonHomerunDefine type)
    {
        int value;
        if (false == Singleton<SeasonHomerunDefineTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<SeasonHomerunDefineTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
