/*
 * A singleton table of batted-ball ranges for highlight defence scenes. Initialize reads every row
 * of TBL/HighlightDefense into a list, Destroy empties it, and GetRandomData picks one row
 * uniformly. Floats are parsed with the invariant culture, so a decimal point reads the same in
 * any locale.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighlightDefenseData
{
    public int TID;
    public float HitForceMin;
    public float HitForceMax;
    public float LRValueMin;
    public float LRValueMax;
    public float LHValueMin;
    public float LHValueMax;
}

/// <summary>
/// Batted balls that the highlight mode plays for defence scenes.
/// Loaded from TBL/HighlightDefense, one row each: TID, HitForceMin, HitForceMax, LRValueMin, LRValueMax, LHValueMin, LHValueMax.
/// </summary>
public class HighlightDefenseTBL : Singleton<HighlightDefenseTBL>, ITable
{
    private List<HighlightDefenseData> lstData = new List<HighlightDefenseData>();

    public override string ToString()
    {
        return string.Format("HighlightDefenseTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "HighlightDefense");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        // If the file will not open, Initialize returns false and adds no rows.
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            HighlightDefenseData data = new HighlightDefenseData();
            // Columns are read in a fixed order by a running index. A short row throws
            // IndexOutOfRangeException and a malformed number throws FormatException; rows read
            // before it stay in the list.
            int i = 0;
            data.TID = int.Parse(line[i++]);
            data.HitForceMin = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.HitForceMax = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.LRValueMin = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.LRValueMax = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.LHValueMin = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            data.LHValueMax = float.Parse(line[i++], System.Globalization.CultureInfo.InvariantCulture);
            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    public static HighlightDefenseData GetRandomData()
    {
        List<HighlightDefenseData> list = Singleton<HighlightDefenseTBL>.Inst.lstData;
        // An empty table, whether never loaded or destroyed, gives null instead of throwing.
        if (0 == list.Count)
            return null;
        // Random.Range with int bounds excludes the maximum, so with 3 rows it returns index 0, 1
        // or 2.
        return list[Random.Range(0, list.Count)];
    }
}
