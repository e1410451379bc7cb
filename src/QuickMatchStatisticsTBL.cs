/*
 * Reads the quick match statistic rows into a dictionary keyed by index, then offers a lookup that
 * logs misses and a display list built from each row's order. GetDisplayIndex sizes its array with
 * GetMaxIndex, so both work from the same loaded rows and return empty results until Initialize
 * has run. Destroy clears the rows so the table can be loaded again.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuickMatchStatisticsData
{
    public int index;
    public int order;
    public int title;
    public int valueUnit;
}

/// <summary>
/// Quick match statistics: display order (1-based, 0 hides it), title and unit string ids.
/// Loaded from TBL/QuickMatchStatistics, one row each: index, order, title, valueUnit.
/// </summary>
public class QuickMatchStatisticsTBL : Singleton<QuickMatchStatisticsTBL>, ITable
{
    private Dictionary<int, QuickMatchStatisticsData> dicData = new Dictionary<int, QuickMatchStatisticsData>();

    public override string ToString()
    {
        return string.Format("QuickMatchStatisticsTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchStatistics");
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
            QuickMatchStatisticsData data = new QuickMatchStatisticsData();
            int i = 0;
            data.index = int.Parse(line[i++]);
            data.order = int.Parse(line[i++]);
            data.title = int.Parse(line[i++]);
            data.valueUnit = int.Parse(line[i++]);
            // Dictionary.Add throws on a repeated key, so each index may appear only once in the
            // file.
            dicData.Add(data.index, data);
        }

        reader.Close();
        return true;
    }

    public static QuickMatchStatisticsData GetData(int index)
    {
        QuickMatchStatisticsData data = null;
        // On a miss the error is logged and null is returned, so callers must check the result.
        if (false == Singleton<QuickMatchStatisticsTBL>.Inst.dicData.TryGetValue(index, out data))
            Debug.LogErrorFormat("[TBL] {0} : index({1}) is not exists!", Singleton<QuickMatchStatisticsTBL>.Inst.ToString(), index);
        return data;
    }

    /// <summary>
    /// Statistic indexes in display order.
    /// </summary>
    public static int[] GetDisplayIndex()
    {
        // The array is as long as the highest order. Rows index 10 with order 2, index 11 with
        // order 1 and index 12 with order 0 give [11, 10], and index 12 is left out. With orders 1
        // and 3 only, the middle slot keeps 0.
        int[] order = new int[GetMaxIndex()];
        foreach (QuickMatchStatisticsData data in Singleton<QuickMatchStatisticsTBL>.Inst.dicData.Values)
        {
            // If two rows share an order, the row enumerated last takes the slot.
            if (0 < data.order)
                order[data.order - 1] = data.index;
        }
        return order;
    }

    /// <summary>
    /// The highest display order.
    /// </summary>
    public static int GetMaxIndex()
    {
        // Starting at 0 means an empty table, or one whose orders are all 0 or negative, returns
        // 0, and GetDisplayIndex then returns an empty array.
        int max = 0;
        foreach (QuickMatchStatisticsData data in Singleton<QuickMatchStatisticsTBL>.Inst.dicData.Values)
            max = Mathf.Max(max, data.order);
        return max;
    }
}
