/*
 * Loads probability rows for player kinds from TBL/MyClubCombinatePlayerKindProb and groups them
 * by point range. LoadData keys each row by MakeKey of its minimum and maximum point and appends
 * it to that key's list. GetProbList then walks the groups and returns the first one whose range
 * holds a given point value.
 */
using System.Collections.Generic;

public class MyClubCombinatePlayerKindProbData
{
    public int minPoint;
    public int maxPoint;
    public int cardClassTID;
    public int cardKindTID;
    public int prob;

    /// <summary>
    /// The key is the plain sum of the two bounds: a range of 10 to 20 gives key 30.
    /// </summary>
    public static int MakeKey(int minPt, int maxPt)
    {
        return minPt + maxPt;
    }
}

public class MyClubCombinatePlayerKindProbTBL : Singleton<MyClubCombinatePlayerKindProbTBL>, ITable
{
    public MyClubCombinatePlayerKindProbTBL() { this.dicData = new Dictionary<int, List<MyClubCombinatePlayerKindProbData>>(); }

    #region Field
    Dictionary<int, List<MyClubCombinatePlayerKindProbData>> dicData;
    #endregion // Field

    public override string ToString()
    {
        return string.Format("MyClubCombinatePlayerKindProbTBL({0})", this.dicData.Count);
    }

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubCombinatePlayerKindProb");
    }

    public void Destroy()
    {
        this.dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (false == tr.Open(path, file, false))
        {
            return false;
        }

        string[] vals;
        while (tr.ReadLine(out vals))
        {
            int s = 0;

            MyClubCombinatePlayerKindProbData data = new MyClubCombinatePlayerKindProbData();
            data.minPoint = int.Parse(vals[s++]);
            data.maxPoint = int.Parse(vals[s++]);
            data.cardClassTID = int.Parse(vals[s++]);
            data.cardKindTID = int.Parse(vals[s++]);
            data.prob = int.Parse(vals[s++]);

            int key = MyClubCombinatePlayerKindProbData.MakeKey(data.minPoint, data.maxPoint);
            List<MyClubCombinatePlayerKindProbData> datas = null;
            // Creates the list on the first row for a key and reuses it for later rows, keeping
            // them in file order.
            if (false == this.dicData.TryGetValue(key, out datas))
            {
                datas = new List<MyClubCombinatePlayerKindProbData>();
                this.dicData.Add(key, datas);
            }
            datas.Add(data);
        }

        tr.Close();
        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// Tests only the first row of each group against its range, inclusive at both ends; for a
    /// group of 10 to 20, a point of 20 matches and 21 does not. Empty groups are skipped, and no
    /// match returns null. When ranges overlap, which group is returned depends on dictionary
    /// enumeration order.
    /// </summary>
    public static List<MyClubCombinatePlayerKindProbData> GetProbList(int tradePoint)
    {
        foreach (KeyValuePair<int, List<MyClubCombinatePlayerKindProbData>> keyValue in MyClubCombinatePlayerKindProbTBL.Inst.dicData)
        {
            if (keyValue.Value.Count <= 0)
            {
                continue;
            }
            if (keyValue.Value[0].minPoint <= tradePoint &&
                tradePoint <= keyValue.Value[0].maxPoint)
            {
                return keyValue.Value;
            }
        }
        return null;
    }
    #endregion // Search
}
