using System.Collections.Generic;

/// <summary>
/// Constants shared by the match per game level.
/// Loaded from TBL/GlobalConst: one row per GlobalConstType value, its name then one value per game level, VeryEasy to VeryHard.
/// A type with no row reads as 0 after logging.
/// </summary>
public class GlobalConstTBL : Singleton<GlobalConstTBL>, ITable
{
    private Dictionary<GlobalConstType, float[]> data = new Dictionary<GlobalConstType, float[]>();
    private int level = (int)Match.GameLevel.Normal;

    public override string ToString()
    {
        return string.Format("GlobalConstTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "GlobalConst");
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
            float[] values = new float[(int)Match.GameLevel.Max];
            for (int i = 0; i < values.Length; i++)
                values[i] = float.Parse(line[i + 1], System.Globalization.CultureInfo.InvariantCulture);
            data[(GlobalConstType)System.Enum.Parse(typeof(GlobalConstType), line[0])] = values;
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Picks the game level's column for every later GetValue.
    /// </summary>
    public static void SetLevel(Match.GameLevel gameLevel)
    {
        Singleton<GlobalConstTBL>.Inst.level = (int)gameLevel;
    }

    public static float GetValue(GlobalConstType type)
    {
        float[] value;
        if (false == Singleton<GlobalConstTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<GlobalConstTBL>.Inst.ToString(), type);
            return 0;
        }
        return value[Singleton<GlobalConstTBL>.Inst.level];
    }
}
