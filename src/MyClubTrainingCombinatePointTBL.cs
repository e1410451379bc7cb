/*
 * Reads a two-column table into a dictionary keyed by training count when Initialize runs. The
 * static GetData looks up single rows in the singleton's dictionary, so Initialize must come
 * first, and Destroy empties it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubTrainingCombinatePointData
{
    public int trainingCount;
    public int point;
}

/// <summary>
/// Combination points of each training count.
/// Loaded from TBL/MyClubTrainingCombinatePoint, one row each: trainingCount, point.
/// </summary>
public class MyClubTrainingCombinatePointTBL : Singleton<MyClubTrainingCombinatePointTBL>, ITable
{
    private Dictionary<int, MyClubTrainingCombinatePointData> dicData = new Dictionary<int, MyClubTrainingCombinatePointData>();

    public override string ToString()
    {
        return string.Format("MyClubTrainingCombinatePointTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubTrainingCombinatePoint");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        // A file that fails to open returns false at once.
        if (false == reader.Open(path, file, false))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            MyClubTrainingCombinatePointData data = new MyClubTrainingCombinatePointData();
            int i = 0;
            // Each column goes through int.Parse, so a non-numeric cell throws rather than being
            // skipped.
            data.trainingCount = int.Parse(line[i++]);
            data.point = int.Parse(line[i++]);
            // Rows are kept by exact training count with no ranges, and a repeated count makes
            // Dictionary.Add throw.
            dicData.Add(data.trainingCount, data);
        }

        reader.Close();
        return true;
    }

    public static MyClubTrainingCombinatePointData GetData(int trainingCount)
    {
        MyClubTrainingCombinatePointData data = null;
        // A count with no row logs an error with the table's row count and returns null; no
        // nearest row is chosen.
        if (false == Singleton<MyClubTrainingCombinatePointTBL>.Inst.dicData.TryGetValue(trainingCount, out data))
            Debug.LogErrorFormat("[TBL] {0} : trainingCount({1}) is not exists!", Singleton<MyClubTrainingCombinatePointTBL>.Inst.ToString(), trainingCount);
        return data;
    }
}
