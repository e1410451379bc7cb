using System.Collections.Generic;

/// <summary>
/// Play speed of each match mode.
/// Loaded from TBL/GameSpeed: one row per GameSpeedType value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class GameSpeedTBL : Singleton<GameSpeedTBL>, ITable
{
    private Dictionary<GameSpeedType, float> data = new Dictionary<GameSpeedType, float>();

    public override string ToString()
    {
        return string.Format("GameSpeedTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "GameSpeed");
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
            data[(GameSpeedType)System.Enum.Parse(typeof(GameSpeedType), line[0])] = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        reader.Close();
        return true;
    }

    public static float GetData(GameSpeedType type)
    {
        float value;
        if (false == Singleton<GameSpeedTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<GameSpeedTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
