/*
 * Loads auction registration options, each a time value with a commission value, from
 * TBL/MyClubAuctionRegisterCommission. The data class turns the stored integers into a commission
 * fraction and a time divided by 3600. The table exposes rows by TID, as the whole list, or as raw
 * time values, all through the shared Inst list that Initialize fills.
 */
using System.Collections.Generic;

public class MyClubAuctionRegisterCommissionData
{
    public int tID;
    public int time;
    public int commissionValue;

    /// <summary>
    /// Scales a percentage to a fraction: a commissionValue of 5 gives 0.05.
    /// </summary>
    public double commission
    {
        get { return (float)commissionValue * 0.01; }
    }

    /// <summary>
    /// Divides time by 3600, so 7200 gives 2 and 5400 gives 1.5.
    /// </summary>
    public double realTime
    {
        get
        {
            return (float)this.time / 3600f;
        }
    }
}

public class MyClubAuctionRegisterCommissionTBL : Singleton<MyClubAuctionRegisterCommissionTBL>, ITable
{
    public MyClubAuctionRegisterCommissionTBL() { this.lst = new List<MyClubAuctionRegisterCommissionData>(); }

    #region Field
    List<MyClubAuctionRegisterCommissionData> lst;
    #endregion // Field

    #region Property
    public int count { get { return lst.Count; } }
    #endregion // Property

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubAuctionRegisterCommission");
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
            MyClubAuctionRegisterCommissionData data = new MyClubAuctionRegisterCommissionData();
            int s = 0;

            data.tID = int.Parse(vals[s++]);
            data.time = int.Parse(vals[s++]);
            data.commissionValue = int.Parse(vals[s++]);

            this.lst.Add(data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    public static MyClubAuctionRegisterCommissionData GetData(int tID)
    {
        foreach (MyClubAuctionRegisterCommissionData data in MyClubAuctionRegisterCommissionTBL.Inst.lst)
        {
            if (data.tID == tID)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the table's own list rather than a copy, so any change a caller makes alters what
    /// every later lookup sees.
    /// </summary>
    public static List<MyClubAuctionRegisterCommissionData> GetDatas()
    {
        return MyClubAuctionRegisterCommissionTBL.Inst.lst;
    }

    /// <summary>
    /// Copies the time column in file order; for example, rows holding 3600 and 7200 give [3600,
    /// 7200].
    /// </summary>
    public static List<int> GetRegisterTimeList()
    {
        List<MyClubAuctionRegisterCommissionData> data = MyClubAuctionRegisterCommissionTBL.Inst.lst;
        List<int> list = new List<int>();

        for(int i = 0; i < data.Count; ++i)
        {
            list.Add(data[i].time);
        }

        return list;
    }
    #endregion // Search
}
