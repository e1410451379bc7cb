/*
 * Loads the price for each skill grade from TBL/MyClubAuctionSkillBasicPrice into a list. It looks
 * prices up by grade through the shared Inst instance that Initialize fills.
 */
using System.Collections.Generic;

public class MyClubAuctionSkillBasicPriceData
{
    public int skillGrade;
    public int price;
}

public class MyClubAuctionSkillBasicPriceTBL : Singleton<MyClubAuctionSkillBasicPriceTBL>, ITable
{
    public MyClubAuctionSkillBasicPriceTBL() { this.lst = new List<MyClubAuctionSkillBasicPriceData>(); }

    #region Field
    List<MyClubAuctionSkillBasicPriceData> lst;
    #endregion // Field

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubAuctionSkillBasicPrice");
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
            MyClubAuctionSkillBasicPriceData data = new MyClubAuctionSkillBasicPriceData();
            int s = 0;

            // Each row needs two columns, grade then price; a missing or non-numeric value makes
            // the index or int.Parse throw.
            data.skillGrade = int.Parse(vals[s++]);
            data.price = int.Parse(vals[s++]);

            this.lst.Add(data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// Scans for the first row with the grade. An unknown grade returns 0, which cannot be told
    /// apart from a row whose price is 0.
    /// </summary>
    public static int GetPrice(int skillGrade)
    {
        foreach (MyClubAuctionSkillBasicPriceData data in MyClubAuctionSkillBasicPriceTBL.Inst.lst)
        {
            if (data.skillGrade == skillGrade)
            {
                return data.price;
            }
        }

        return 0;
    }

    /// <summary>
    /// Same first-match scan as GetPrice, but returns the whole row, or null when the grade is
    /// absent.
    /// </summary>
    public static MyClubAuctionSkillBasicPriceData GetData(int skillGrade)
    {
        foreach (MyClubAuctionSkillBasicPriceData data in MyClubAuctionSkillBasicPriceTBL.Inst.lst)
        {
            if (data.skillGrade == skillGrade)
            {
                return data;
            }
        }

        return null;
    }
    #endregion // Search
}
