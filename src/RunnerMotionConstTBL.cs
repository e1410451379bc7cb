using System.Collections.Generic;

/// <summary>
/// Distances and counts of the runner motions.
/// Loaded from TBL/RunnerMotionConst: one row per RunnerMotionConstType value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class RunnerMotionConstTBL : Singleton<RunnerMotionConstTBL>, ITable
{
    private Dictionary<RunnerMotionConstType, float> data = new Dictionary<RunnerMotionConstType, float>();

    public override string ToString()
    {
        return string.Format("RunnerMotionConstTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "RunnerMotionConst");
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
            data[(RunnerMotionConstType)System.Enum.Parse(typeof(RunnerMotionConstType), line[0])] = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        reader.Close();
        return true;
    }

    public static float GetData(RunnerMotionConstType type)
    {
        float value;
        if (false == Singleton<RunnerMotionConstTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<RunnerMotionConstTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
