/*
 * Parses each runner path row into a RunPathData and files it in a two-level dictionary, first by
 * path type and then by standard base. Each key holds a list, so several rows can share a type and
 * base. Loading fills only the table fields. GetHashData returns the live dictionary itself, so
 * callers see exactly what Destroy later clears.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A runner's path between bases: the table part (type, bases, ends and the curve and line
/// limits) and what RunnerAIRunPath builds from it.
/// </summary>
public class RunPathData
{
    public runPathType type;
    public int stdBase;
    public int sectionStartBase;
    public Vector3 startPos;
    public Vector3 endPos;
    public float curveAngleMin;
    public float curveDistMin;
    public float linearAngleMin;
    public float linearDistMin;
    public float curveAngleMax;
    public float curveDistMax;
    public float linearAngleMax;
    public float linearDistMax;

    /// <summary>
    /// LoadData leaves these at their defaults (zero vectors, 0 and a null curveSectionList), so
    /// any reader must fill or check them first.
    /// </summary>
    public Vector3 bazierCurvePos;
    public Vector3 startCurvePos;
    public float totalDist;
    public float linearMoveTime;
    public float reachTime;
    public List<float> curveSectionList;
}

/// <summary>
/// Runner paths by type and standard base. Loaded from TBL/RunPath, one row each: type (number),
/// stdBase, sectionStartBase, startPos xyz, endPos xyz, curveAngleMin, curveDistMin,
/// linearAngleMin, linearDistMin, curveAngleMax, curveDistMax, linearAngleMax, linearDistMax.
/// </summary>
public class RunPathTBL : Singleton<RunPathTBL>, ITable
{
    /// <summary>
    /// Inside each inner list, rows keep the order in which they appear in the file.
    /// </summary>
    private Dictionary<runPathType, Dictionary<int, List<RunPathData>>> hashData = new Dictionary<runPathType, Dictionary<int, List<RunPathData>>>();

    public override string ToString()
    {
        // The count is the number of distinct path types, not the number of rows.
        return string.Format("RunPathTBL({0})", hashData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "RunPath");
    }

    public void Destroy()
    {
        // Lists that were handed out earlier through GetHashData still hold their rows after this.
        hashData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            RunPathData data = new RunPathData();
            int i = 0;
            // The number is cast without a range check, so any integer becomes a key, even one
            // with no named runPathType value.
            data.type = (runPathType)int.Parse(line[i++]);
            data.stdBase = int.Parse(line[i++]);
            data.sectionStartBase = int.Parse(line[i++]);
            // Each position takes three columns, so a full row needs 17 columns, and a shorter row
            // throws. The invariant culture keeps '.' as the decimal separator whatever the device
            // locale.
            data.startPos = new Vector3(float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture));
            data.endPos = new Vector3(float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture), float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture));
            data.curveAngleMin = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.curveDistMin = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.linearAngleMin = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.linearDistMin = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.curveAngleMax = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.curveDistMax = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.linearAngleMax = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.linearDistMax = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);

            Dictionary<int, List<RunPathData>> bases;
            // The inner dictionary for a type is created on that type's first row.
            if (false == hashData.TryGetValue(data.type, out bases))
            {
                bases = new Dictionary<int, List<RunPathData>>();
                hashData.Add(data.type, bases);
            }
            List<RunPathData> list;
            if (false == bases.TryGetValue(data.stdBase, out list))
            {
                list = new List<RunPathData>();
                bases.Add(data.stdBase, list);
            }
            // Duplicates are kept rather than replaced: two rows with type 1 and stdBase 2 give a
            // list of two entries.
            list.Add(data);
        }

        reader.Close();
        return true;
    }

    public static Dictionary<runPathType, Dictionary<int, List<RunPathData>>> GetHashData()
    {
        // Callers receive the table's own dictionary, so changes they make affect every other
        // reader.
        return Singleton<RunPathTBL>.Inst.hashData;
    }
}
