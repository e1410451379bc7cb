using System.Collections.Generic;

/// <summary>
/// Match tuning values per game level.
/// Loaded from TBL/GameConfig: one row per GameConfigType value, its name then one value per game level, VeryEasy to VeryHard.
/// A type with no row reads as 0 after logging.
/// </summary>
public class GameConfigTBL : Singleton<GameConfigTBL>, ITable
{
    private Dictionary<GameConfigType, float[]> data = new Dictionary<GameConfigType, float[]>();
    private int level = (int)Match.GameLevel.Normal;

    public override string ToString()
    {
        return string.Format("GameConfigTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "GameConfig");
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
            data[(GameConfigType)System.Enum.Parse(typeof(GameConfigType), line[0])] = values;
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Picks the game level's column for every later GetData.
    /// </summary>
    public static void SetLevel(Match.GameLevel gameLevel)
    {
        Singleton<GameConfigTBL>.Inst.level = (int)gameLevel;
    }

    public static float GetData(GameConfigType type)
    {
        float[] value;
        if (false == Singleton<GameConfigTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<GameConfigTBL>.Inst.ToString(), type);
            return 0;
        }
        return value[Singleton<GameConfigTBL>.Inst.level];
    }
}
