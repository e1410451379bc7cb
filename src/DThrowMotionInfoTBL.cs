/*
 * Reads throw-motion rows from TBL/DThrowMotionInfo into a dictionary keyed by ParameterValue and
 * serves them through GetData. Initialize must run before any GetData call. Destroy must run
 * before Initialize is called again, because loading adds to the dictionary without clearing it
 * and a repeated key makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class DThrowMotionInfo
{
    public int ParameterValue;
    public string MotionName;
    public float MotionTime;
    public float DelayTime;
    public float BeforeDelay;
    public bool AttachToHand;
    public int RotateType;
}

/// <summary>
/// Throw motions by parameter value.
/// Loaded from TBL/DThrowMotionInfo, one row each: ParameterValue, MotionName, MotionTime, DelayTime, BeforeDelay, AttachToHand, RotateType.
/// </summary>
public class DThrowMotionInfoTBL : Singleton<DThrowMotionInfoTBL>, ITable
{
    private Dictionary<int, DThrowMotionInfo> dicData = new Dictionary<int, DThrowMotionInfo>();

    public override string ToString()
    {
        return string.Format("DThrowMotionInfoTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "DThrowMotionInfo");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            DThrowMotionInfo data = new DThrowMotionInfo();
            int i = 0;
            data.ParameterValue = int.Parse(line[i++]);
            data.MotionName = line[i++];
            // Parsing with the invariant culture reads "0.5" as one half on every device, whatever
            // decimal separator its locale uses.
            data.MotionTime = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.DelayTime = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.BeforeDelay = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            // Only a field of exactly 1 gives true; 0, 2 or any other number gives false.
            data.AttachToHand = 1 == int.Parse(line[i++]);
            data.RotateType = int.Parse(line[i++]);
            dicData.Add(data.ParameterValue, data);
        }

        reader.Close();
        return true;
    }

    public static DThrowMotionInfo GetData(int ParameterValue)
    {
        DThrowMotionInfo data = null;
        // A missing key logs an error and returns null, so callers must check the result before
        // using it.
        if (false == Singleton<DThrowMotionInfoTBL>.Inst.dicData.TryGetValue(ParameterValue, out data))
            Debug.LogErrorFormat("[TBL] {0} : ParameterValue({1}) is not exists!", Singleton<DThrowMotionInfoTBL>.Inst.ToString(), ParameterValue);
        return data;
    }
}
