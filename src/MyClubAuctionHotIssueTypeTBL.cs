/*
 * Loads hot-issue type rows, each a TID with title and detail string IDs, from
 * TBL/MyClubAuctionHotIssueType into a dictionary keyed by TID. Initialize fills it and Destroy
 * clears it. The static GetData and GetCount read the shared Inst instance.
 */
using System.Collections.Generic;

public class MyClubHotIssueTypeData
{
    public int TID;
    public int titleStringID;
    public int detailStringID;
}

public class MyClubAuctionHotIssueTypeTBL : Singleton<MyClubAuctionHotIssueTypeTBL>, ITable
{
    public MyClubAuctionHotIssueTypeTBL() { this.dicData = new Dictionary<int, MyClubHotIssueTypeData>(); }

    #region Field
    Dictionary<int, MyClubHotIssueTypeData> dicData;
    #endregion // Field

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubAuctionHotIssueType");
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
            MyClubHotIssueTypeData data = new MyClubHotIssueTypeData();
            int s = 0;

            data.TID = int.Parse(vals[s++]);
            data.titleStringID = int.Parse(vals[s++]);
            data.detailStringID = int.Parse(vals[s++]);

            // A repeated TID makes Add throw, which stops the load and keeps the rows read before
            // it.
            this.dicData.Add(data.TID, data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    public static MyClubHotIssueTypeData GetData(int hotIssueTypeTID)
    {
        MyClubHotIssueTypeData data = null;
        // On a missing TID the error is logged and data stays null, and the caller receives that
        // null.
        if (MyClubAuctionHotIssueTypeTBL.Inst.dicData.TryGetValue(hotIssueTypeTID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : cardTID ({1}) is not exists!", MyClubAuctionHotIssueTypeTBL.Inst.ToString(), hotIssueTypeTID);
        }

        return data;
    }

    public static int GetCount()
    {
        // Counts the loaded rows; this is zero before Initialize or after Destroy.
        return MyClubAuctionHotIssueTypeTBL.Inst.dicData.Count;
    }
    #endregion // Search
}
