/*
 * A singleton lookup of hit camera values keyed by HitCameraMovementDataType, read from
 * TBL/HitCameraMovement. In each row an enum member name comes first, then its float value.
 */
using System.Collections.Generic;

/// <summary>
/// Camera move after a hit.
/// Loaded from TBL/HitCameraMovement: one row per HitCameraMovementDataType value, its name then its value.
/// A type with no row reads as 0 after logging.
/// </summary>
public class HitCameraMovementTBL : Singleton<HitCameraMovementTBL>, ITable
{
    private Dictionary<HitCameraMovementDataType, float> data = new Dictionary<HitCameraMovementDataType, float>();

    public override string ToString()
    {
        return string.Format("HitCameraMovementTBL({0})", data.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "HitCameraMovement");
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
            // Enum.Parse needs an exact, case-sensitive member name and throws otherwise. A
            // repeated name keeps the later row's value.
            data[(HitCameraMovementDataType)System.Enum.Parse(typeof(HitCameraMovementDataType), line[0])] = float.Parse(line[1], System.Globalization.CultureInfo.InvariantCulture);
        }

        reader.Close();
        return true;
    }

    public static float GetData(HitCameraMovementDataType type)
    {
        float value;
        // A missing key logs an error and returns 0, so callers cannot tell it from a stored 0.
        if (false == Singleton<HitCameraMovementTBL>.Inst.data.TryGetValue(type, out value))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<HitCameraMovementTBL>.Inst.ToString(), type);
            return 0;
        }
        return value;
    }
}
