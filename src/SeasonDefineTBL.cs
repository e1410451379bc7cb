using System.Collections.Generic;

/// <summary>
/// Common values of the club season.
/// Loaded from TBL/SeasonDefine: one row per SeasonDefineData value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class SeasonDefineTBL : Singleton<SeasonDefineTBL>, ITable
{
    private Dictionary<SeasonDefineData, int> data = new Dictionary<SeasonDefineData, int>();

    public override string ToString()
    {
        return string.Format("SeasonDefineTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonDefine");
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
            data[(SeasonDefineData)System.Enum.Parse(typeof(SeasonDefineData), line[0])] = int.Parse(line[1]);
        }

        reader.Close();
        return true;
    }

    public static int GetData(SeasonDefineData type)
    {
        int value;
        if (false == Singleton<SeasonDefineTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<SeasonDefineTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
