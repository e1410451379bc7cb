using System.Collections.Generic;

/// <summary>
/// Volume of each sound group.
/// Loaded from TBL/SoundGroup: one row per SoundGroupType value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class SoundGroupTBL : Singleton<SoundGroupTBL>, ITable
{
    private Dictionary<SoundGroupType, float> data = new Dictionary<SoundGroupType, float>();

    public override string ToString()
    {
        return string.Format("SoundGroupTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SoundGroup");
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
            data[(SoundGroupType)System.Enum.Parse(typeof(SoundGroupType), line[0])] = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        reader.Close();
        return true;
    }

    public static float GetData(SoundGroupType type)
    {
        float value;
        if (false == Singleton<SoundGroupTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<SoundGroupTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
