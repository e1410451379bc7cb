/*
 * Loads which teams are searchable for each year from TBL/MyClubAuctionTeamSearch and filters them
 * by year and active flag. Both lookups scan the shared Inst list in file order and return new
 * lists. A year with no match yields an empty list rather than null.
 */
using System.Collections.Generic;

public class MyClubAuctionTeamSearchData
{
    public int year;
    public int teamTID;
    public bool isActive;
}

public class MyClubAuctionTeamSearchTBL : Singleton<MyClubAuctionTeamSearchTBL>, ITable
{
    public MyClubAuctionTeamSearchTBL() { this.lst = new List<MyClubAuctionTeamSearchData>(); }

    #region Field
    List<MyClubAuctionTeamSearchData> lst;
    #endregion // Field

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubAuctionTeamSearch");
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
            MyClubAuctionTeamSearchData data = new MyClubAuctionTeamSearchData();
            int s = 0;

            data.year = int.Parse(vals[s++]);
            data.teamTID = int.Parse(vals[s++]);
            // Only zero means inactive; any other value, including a negative one, sets isActive.
            data.isActive = int.Parse(vals[s++]) == 0 ? false : true;

            this.lst.Add(data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// Keeps the rows whose year equals the argument and whose flag is set, in file order, and
    /// returns them whole.
    /// </summary>
    public static List<MyClubAuctionTeamSearchData> GetDatasByYearOnActive(int year)
    {
        List<MyClubAuctionTeamSearchData> lstRet = new List<MyClubAuctionTeamSearchData>();

        foreach (MyClubAuctionTeamSearchData data in MyClubAuctionTeamSearchTBL.Inst.lst)
        {
            if (data.year == year && data.isActive == true)
            {
                lstRet.Add(data);
            }
        }

        return lstRet;
    }

    /// <summary>
    /// Applies the same filter as GetDatasByYearOnActive but yields only team IDs. A team listed
    /// twice for the year appears twice.
    /// </summary>
    public static List<int> GetTeamsByYearOnActive(int year)
    {
        List<int> lstRet = new List<int>();

        foreach (MyClubAuctionTeamSearchData data in MyClubAuctionTeamSearchTBL.Inst.lst)
        {
            if (data.year == year && data.isActive == true)
            {
                lstRet.Add(data.teamTID);
            }
        }

        return lstRet;
    }
    #endregion // Search
}
