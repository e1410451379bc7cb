/*
 * Loads which auction search kinds are switched on from TBL/MyClubAuctionKindSearch, keeping the
 * rows in file order. GetDatasByOnActive and IsActive both scan the shared Inst list that
 * Initialize fills.
 */
using System.Collections.Generic;

public class MyClubAuctionKindSearchData
{
    public int kind;
    public bool isActive;
}

public class MyClubAuctionKindSearchTBL : Singleton<MyClubAuctionKindSearchTBL>, ITable
{
    public MyClubAuctionKindSearchTBL() { this.lst = new List<MyClubAuctionKindSearchData>(); }

    #region Field
    private List<MyClubAuctionKindSearchData> lst;
    #endregion // Field

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubAuctionKindSearch");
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
            MyClubAuctionKindSearchData data = new MyClubAuctionKindSearchData();
            int s = 0;

            data.kind = int.Parse(vals[s++]);
            // A positive value turns a kind on, and zero or a negative value leaves it off.
            data.isActive = (0 < int.Parse(vals[s++])) ? true : false;

            this.lst.Add(data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// Builds a new list on each call, so callers may change it without touching the table. Order
    /// follows the file.
    /// </summary>
    public static List<MyClubAuctionKindSearchData> GetDatasByOnActive()
    {
        List<MyClubAuctionKindSearchData> list = new List<MyClubAuctionKindSearchData>();

        foreach (MyClubAuctionKindSearchData data in MyClubAuctionKindSearchTBL.Inst.lst)
        {
            if (data.isActive == false)
                continue;
            list.Add(data);
        }

        return list;
    }

    /// <summary>
    /// The first row with the kind decides the result. A kind absent from the table counts as
    /// inactive, and so does every kind before Initialize.
    /// </summary>
    public static bool IsActive(int kind)
    {
        foreach (MyClubAuctionKindSearchData data in MyClubAuctionKindSearchTBL.Inst.lst)
        {
            if (data.kind == kind)
            {
                return data.isActive;
            }
        }

        return false;
    }
    #endregion // Search
}
