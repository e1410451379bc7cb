/*
 * Loads value ranges for auction search kinds from TBL/MyClubAuctionSearch. It answers three
 * queries on the shared Inst list: the first row of a kind, every row of a kind, and the full run
 * of integers from a kind's minimum to its maximum.
 */
using System.Collections.Generic;

public class MyClubAuctionSearchData
{
    public int kind;
    public int minValue;
    public int maxValue;
}

public class MyClubAuctionSearchTBL : Singleton<MyClubAuctionSearchTBL>, ITable
{
    public MyClubAuctionSearchTBL() { this.lst = new List<MyClubAuctionSearchData>(); }

    #region Field
    List<MyClubAuctionSearchData> lst;
    #endregion // Field

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubAuctionSearch");
    }

    public void Destroy()
    {
        this.lst.Clear();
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
            MyClubAuctionSearchData data = new MyClubAuctionSearchData();
            int s = 0;

            data.kind = int.Parse(vals[s++]);
            data.minValue = int.Parse(vals[s++]);
            data.maxValue = int.Parse(vals[s++]);

            this.lst.Add(data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// Returns the first row in file order whose kind matches, or null if none does.
    /// </summary>
    public static MyClubAuctionSearchData GetData(int kind)
    {
        foreach (MyClubAuctionSearchData data in MyClubAuctionSearchTBL.Inst.lst)
        {
            if (data.kind == kind)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Collects every row of the kind in file order. An unknown kind gives an empty list, never
    /// null.
    /// </summary>
    public static List<MyClubAuctionSearchData> GetDatasByKind(int kind)
    {
        List<MyClubAuctionSearchData> lstRet = new List<MyClubAuctionSearchData>();

        foreach(MyClubAuctionSearchData data in MyClubAuctionSearchTBL.Inst.lst)
        {
            if(data.kind == kind)
            {
                lstRet.Add(data);
            }
        }

        return lstRet;
    }

    /// <summary>
    /// Expands only the first matching row's range, inclusive at both ends: a min of 3 and a max of
    /// 6 give [3, 4, 5, 6]. A missing kind, or a min above the max, gives an empty list.
    /// </summary>
    public static List<int> GetFromMinToMax(int kind)
    {
        List<int> list = new List<int>();

        MyClubAuctionSearchData data = GetData(kind);
        if(data != null)
        {
            int min = data.minValue;
            int max = data.maxValue;

            for(int i = min; i <= max; ++i)
            {
                list.Add(i);
            }
        }

        return list;
    }
    #endregion // Search
}
