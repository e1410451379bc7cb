/*
 * Loads per-type inning settings from TBL/MyClubVersusKindInning into a list. It offers two scans
 * of the shared Inst list: all rows of a type, or the first row with a given type and inning.
 */
using System.Collections.Generic;

public class MyClubVersusKindInningData
{
    public int tID;
    public int type;
    public int inning;
    public bool isOn;
    public int stringID;
}

public class MyClubVersusKindInningTBL : Singleton<MyClubVersusKindInningTBL>, ITable
{
    public MyClubVersusKindInningTBL() { this.lst = new List<MyClubVersusKindInningData>(); }

    #region Field
    List<MyClubVersusKindInningData> lst;
    #endregion // Field

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubVersusKindInning");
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
            MyClubVersusKindInningData data = new MyClubVersusKindInningData();
            int s = 0;

            data.tID = int.Parse(vals[s++]);
            data.type = int.Parse(vals[s++]);
            data.inning = int.Parse(vals[s++]);
            // Zero means off; any other value sets isOn.
            data.isOn = int.Parse(vals[s++]) == 0 ? false : true;
            data.stringID = int.Parse(vals[s++]);

            this.lst.Add(data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// Returns a new list of every row of the type in file order, including rows whose isOn is
    /// false. An unknown type gives an empty list.
    /// </summary>
    public static List<MyClubVersusKindInningData> GetDatasByType(int type)
    {
        List<MyClubVersusKindInningData> lstRet = new List<MyClubVersusKindInningData>();

        foreach (MyClubVersusKindInningData data in MyClubVersusKindInningTBL.Inst.lst)
        {
            if (data.type == type)
            {
                lstRet.Add(data);
            }
        }

        return lstRet;
    }

    /// <summary>
    /// Both type and inning must match, and the first such row in file order wins; no match gives
    /// null. For example, a request for type 1, inning 3 skips a row of type 1, inning 2.
    /// </summary>
    public static MyClubVersusKindInningData GetData(int type, int inning)
    {
        foreach (MyClubVersusKindInningData data in MyClubVersusKindInningTBL.Inst.lst)
        {
            if (data.type == type && data.inning == inning)
            {
                return data;
            }
        }

        return null;
    }
    #endregion // Search
}
