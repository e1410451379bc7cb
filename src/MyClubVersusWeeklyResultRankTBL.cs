/*
 * Loads weekly rank rewards from TBL/MyClubVersusWeeklyResultRank. Each row covers a rank band for
 * a type and rank type, and carries an ItemUnitEx built from its item TID and amount. GetData
 * finds the band that holds a user's rank, and GetDatas lists all bands of a type; both scan the
 * shared Inst list.
 */
using System.Collections.Generic;

public class MyClubVersusWeeklyResultRankData
{
    public int type;
    public int rankType;
    public int minRank;
    public int maxRank;
    public int itemTID;
    public int itemValue;
    public ItemUnitEx item;
}

public class MyClubVersusWeeklyResultRankTBL : Singleton<MyClubVersusWeeklyResultRankTBL>, ITable
{
    public MyClubVersusWeeklyResultRankTBL() { this.lst = new List<MyClubVersusWeeklyResultRankData>(); }

    #region Field
    List<MyClubVersusWeeklyResultRankData> lst;
    #endregion // Field

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubVersusWeeklyResultRank");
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
            MyClubVersusWeeklyResultRankData data = new MyClubVersusWeeklyResultRankData();
            int s = 0;

            data.type = int.Parse(vals[s++]);
            data.rankType = int.Parse(vals[s++]);
            data.minRank = int.Parse(vals[s++]);
            data.maxRank = int.Parse(vals[s++]);
            data.itemTID = int.Parse(vals[s++]);
            data.itemValue = int.Parse(vals[s++]);
            data.item = new ItemUnitEx(data.itemTID, data.itemValue);

            this.lst.Add(data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// Bands are inclusive at both ends: for a band of 1 to 10, ranks 1 and 10 match and rank 11
    /// falls through to the next row. When bands overlap, the earlier row in the file wins. A rank
    /// outside every band gives null.
    /// </summary>
    public static MyClubVersusWeeklyResultRankData GetData(int type, int rankType, int userRank)
    {
        foreach (MyClubVersusWeeklyResultRankData data in MyClubVersusWeeklyResultRankTBL.Inst.lst)
        {
            if (data.type == type && data.rankType == rankType && (data.minRank <= userRank && userRank <= data.maxRank))
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Ignores rankType, so rows of every rank type for the given type come back together, in file
    /// order.
    /// </summary>
    public static List<MyClubVersusWeeklyResultRankData> GetDatas(int type)
    {
        List<MyClubVersusWeeklyResultRankData> lstRet = new List<MyClubVersusWeeklyResultRankData>();
        foreach (MyClubVersusWeeklyResultRankData data in MyClubVersusWeeklyResultRankTBL.Inst.lst)
        {
            if (data.type == type)
            {
                lstRet.Add(data);
            }
        }

        return lstRet;
    }

    #endregion // Search
}
