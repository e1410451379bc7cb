/*
 * Loads combination option rows from TBL/MyClubCombinationOption into a dictionary keyed by TID.
 * Each row has a name, an active flag, a cost given as a money type and amount, and a resource
 * name. GetData rejects non-positive TIDs before it touches the shared Inst dictionary that
 * Initialize fills.
 */
using System;
using System.Collections.Generic;

public class MyClubCombinationOptionData
{
    public int TID;
    public int nameStringTID;
    public string name;
    public string engNameResc;
    public bool isActive;
    public MoneyType moneyType;
    public Int64 moneyValue;
}

public class MyClubCombinationOptionTBL : Singleton<MyClubCombinationOptionTBL>, ITable
{
    public MyClubCombinationOptionTBL() { this.dicData = new Dictionary<int, MyClubCombinationOptionData>(); }

    #region Field
    Dictionary<int, MyClubCombinationOptionData> dicData;
    #endregion // Field

    public int count { get { return this.dicData == null ? 0 : this.dicData.Count; } }

    public override string ToString()
    {
        return string.Format("MyClubCombinationOptionTBL({0})", this.dicData.Count);
    }

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubCombinationOption");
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

            MyClubCombinationOptionData data = new MyClubCombinationOptionData();
            data.TID = int.Parse(vals[s++]);
            data.name = vals[s++];
            // The value is parsed as a byte, so only values from 0 to 255 load. Only 1 means
            // active, so a stored 2 reads as inactive.
            data.isActive = byte.Parse(vals[s++]) == 1 ? true : false;
            // The integer is cast to MoneyType without a range check, so a value outside the
            // enum's named members is kept as it is.
            data.moneyType = (MoneyType)int.Parse(vals[s++]);
            data.moneyValue = Int64.Parse(vals[s++]);
            var nameTID = int.Parse(vals[s++]);
            data.engNameResc = vals[s++];

            // A repeated TID makes Add throw and stops the load.
            this.dicData.Add(data.TID, data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// A TID of zero or below returns null without logging, while an unknown positive TID also
    /// returns null but logs an error.
    /// </summary>
    public static MyClubCombinationOptionData GetData(int TID)
    {
        if (TID <= 0)
        {
            return null;
        }

        MyClubCombinationOptionData data = null;
        if (MyClubCombinationOptionTBL.Inst.dicData.TryGetValue(TID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : Option TID({1}) is not exists!", MyClubCombinationOptionTBL.Inst.ToString(), TID);
        }
        return data;
    }
    #endregion // Search
}
