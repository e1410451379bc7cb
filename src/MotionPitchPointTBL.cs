/*
 * Reads pitching motion points from a table that holds one value per line into a dictionary keyed
 * by animator name. Lookups go through the singleton's static GetData.
 */
using System.Collections.Generic;
using UnityEngine;

public class MotionPitchPointData
{
    public string dataName;
    public Vector3 point1;
    public Vector3 point2;
}

/// <summary>
/// Windup (point1) and set-position (point2) points of each pitching motion, by animator name.
/// TBL/MotionPitchPoint is the file that PitchPointTool writes: a version line, the count, then
/// seven lines per entry, the name and point1 xyz and point2 xyz.
/// </summary>
public class MotionPitchPointTBL : Singleton<MotionPitchPointTBL>, ITable
{
    private Dictionary<string, MotionPitchPointData> dicData = new Dictionary<string, MotionPitchPointData>();

    public override string ToString()
    {
        return string.Format("MotionPitchPointTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MotionPitchPoint");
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

        int version;
        reader.ReadVersion(out version);
        // The loop reads exactly this many seven-line entries, so the count must match the entries
        // that follow.
        int count = ReadInt(reader);
        for (int n = 0; n < count; n++)
        {
            MotionPitchPointData data = new MotionPitchPointData();
            string[] line;
            reader.ReadLine(out line);
            data.dataName = line[0];
            // C# evaluates arguments left to right, so the three ReadFloat calls take x, y and z
            // in file order.
            data.point1 = new Vector3(ReadFloat(reader), ReadFloat(reader), ReadFloat(reader));
            data.point2 = new Vector3(ReadFloat(reader), ReadFloat(reader), ReadFloat(reader));
            // A repeated name makes Add throw, which ends the load.
            dicData.Add(data.dataName, data);
        }

        reader.Close();
        return true;
    }

    static int ReadInt(TableReader reader)
    {
        string[] line;
        reader.ReadLine(out line);
        return int.Parse(line[0]);
    }

    static float ReadFloat(TableReader reader)
    {
        string[] line;
        reader.ReadLine(out line);
        // Parsing with InvariantCulture reads "1.5" the same way under a locale that writes a
        // comma as its decimal mark.
        return float.Parse(line[0], System.Globalization.CultureInfo.InvariantCulture);
    }

    public static MotionPitchPointData GetData(string name)
    {
        MotionPitchPointData data = null;
        // An unknown name returns null without logging anything.
        Singleton<MotionPitchPointTBL>.Inst.dicData.TryGetValue(name, out data);
        return data;
    }
}
