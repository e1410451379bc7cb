using System.Collections.Generic;

/// <summary>
/// Angles and speeds of sliced batted balls.
/// Loaded from TBL/SliceBattedBall: one row per SliceBattedBallData value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class SliceBattedBallTBL : Singleton<SliceBattedBallTBL>, ITable
{
    private Dictionary<SliceBattedBallData, float> data = new Dictionary<SliceBattedBallData, float>();

    public override string ToString()
    {
        return string.Format("SliceBattedBallTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SliceBattedBall");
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
            data[(SliceBattedBallData)System.Enum.Parse(typeof(SliceBattedBallData), line[0])] = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        reader.Close();
        return true;
    }

    public static float GetData(SliceBattedBallData type)
    {
        float value;
        if (false == Singleton<SliceBattedBallTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<SliceBattedBallTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
