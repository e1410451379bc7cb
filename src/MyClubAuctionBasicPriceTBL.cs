/*
 * Loads auction base price rows from the TBL/MyClubAuctionBasicPrice table into a list and answers
 * lookups by card kind and attribute flag. Initialize fills the list through LoadData, Destroy
 * empties it, and the static GetData scans the shared Inst list. Lookups therefore find nothing
 * until Initialize has run.
 */
using System.Collections.Generic;
public class MyClubAuctionBasicPriceData
{
    public int cardKindTID;
    public int basePrice;
    public int multipleType;
    public bool isAttribute;
    public int attributePrice;
}

public class MyClubAuctionBasicPriceTBL : Singleton<MyClubAuctionBasicPriceTBL>, ITable
{
    public MyClubAuctionBasicPriceTBL() { this.lst = new List<MyClubAuctionBasicPriceData>(); }

    #region Field
    List<MyClubAuctionBasicPriceData> lst;
    #endregion // Field

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubAuctionBasicPrice");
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
            MyClubAuctionBasicPriceData data = new MyClubAuctionBasicPriceData();
            int s = 0;

            data.cardKindTID = int.Parse(vals[s++]);
            data.basePrice = int.Parse(vals[s++]);
            data.multipleType = int.Parse(vals[s++]);
            // Any value above zero becomes true, and zero or a negative value becomes false, so a
            // stored 2 reads as true.
            data.isAttribute = int.Parse(vals[s++]) <= 0 ? false : true;
            data.attributePrice = int.Parse(vals[s++]);

            this.lst.Add(data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// Linear scan that returns the first row whose kind and flag both match. Later duplicate rows
    /// are never reached, and no match gives null.
    /// </summary>
    public static MyClubAuctionBasicPriceData GetData(int cardKindTID, bool isAttribute)
    {
        foreach (MyClubAuctionBasicPriceData data in MyClubAuctionBasicPriceTBL.Inst.lst)
        {
            if (data.cardKindTID == cardKindTID &&
                data.isAttribute == isAttribute)
            {
                return data;
            }
        }

        return null;
    }
    #endregion // Search
}
