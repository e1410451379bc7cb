/*
 * Loads each card kind's combination point from TBL/MyClubPlayerKindCombinatePoint, one row per
 * kind, into a dictionary keyed by card kind TID. GetData looks the points up statically and logs
 * an error for a missing kind.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubPlayerKindCombinatePointData
{
    public int cardKindTID;
    public int point;
}

/// <summary>
/// Combination points of each card kind.
/// Loaded from TBL/MyClubPlayerKindCombinatePoint, one row each: cardKindTID, point.
/// </summary>
public class MyClubPlayerKindCombinatePointTBL : Singleton<MyClubPlayerKindCombinatePointTBL>, ITable
{
    private Dictionary<int, MyClubPlayerKindCombinatePointData> dicData = new Dictionary<int, MyClubPlayerKindCombinatePointData>();

    public override string ToString()
    {
        return string.Format("MyClubPlayerKindCombinatePointTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubPlayerKindCombinatePoint");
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
            MyClubPlayerKindCombinatePointData data = new MyClubPlayerKindCombinatePointData();
            int i = 0;
            // The first column is the key; i moves one column forward after each field, so a row
            // with only one column throws an index error.
            data.cardKindTID = int.Parse(line[i++]);
            data.point = int.Parse(line[i++]);
            // A repeated card kind makes Add throw, which ends the load.
            dicData.Add(data.cardKindTID, data);
        }

        reader.Close();
        return true;
    }

    public static MyClubPlayerKindCombinatePointData GetData(int cardKindTID)
    {
        MyClubPlayerKindCombinatePointData data = null;
        // A missing kind logs the table name with its row count, for example
        // "MyClubPlayerKindCombinatePointTBL(5)", followed by the TID asked for.
        if (false == Singleton<MyClubPlayerKindCombinatePointTBL>.Inst.dicData.TryGetValue(cardKindTID, out data))
            Debug.LogErrorFormat("[TBL] {0} : cardKindTID({1}) is not exists!", Singleton<MyClubPlayerKindCombinatePointTBL>.Inst.ToString(), cardKindTID);
        // Null for a missing kind, so callers must check before they read point.
        return data;
    }
}
