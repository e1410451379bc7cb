using System.Collections.Generic;

/// <summary>
/// Common values of the match screen.
/// Loaded from TBL/IngameCommon: one row per IngameCommonData value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class IngameCommonTBL : Singleton<IngameCommonTBL>, ITable
{
    private Dictionary<IngameCommonData, int> data = new Dictionary<IngameCommonData, int>();

    public override string ToString()
    {
        return string.Format("IngameCommonTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "IngameCommon");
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
            data[(IngameCommonData)System.Enum.Parse(typeof(IngameCommonData), line[0])] = int.Parse(line[1]);
        }

        reader.Close();
        return true;
    }

    public static int GetData(IngameCommonData type)
    {
        int value;
        if (false == Singleton<IngameCommonTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<IngameCommonTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
