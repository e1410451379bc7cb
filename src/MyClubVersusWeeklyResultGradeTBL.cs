/*
 * Loads weekly result rewards by type and grade from TBL/MyClubVersusWeeklyResultGrade, building
 * one ItemUnitEx per row from its item TID and amount. Lookups scan the shared Inst list that
 * Initialize fills, either for one type and grade or for every grade of a type.
 */
using System.Collections.Generic;

public class MyClubVersusWeeklyResultGradeData
{
    public int type;
    public int grade;
    public int itemTID;
    public int itemValue;
    public ItemUnitEx item;

    public ItemUnitEx[] items;

    /// <summary>
    /// Every row gets a five-slot items array at construction. LoadData assigns item, not these
    /// slots.
    /// </summary>
    public MyClubVersusWeeklyResultGradeData()
    {
        items = new ItemUnitEx[5];
    }
}

public class MyClubVersusWeeklyResultGradeTBL : Singleton<MyClubVersusWeeklyResultGradeTBL>, ITable
{
    public MyClubVersusWeeklyResultGradeTBL() { this.lst = new List<MyClubVersusWeeklyResultGradeData>(); }

    #region Field
    List<MyClubVersusWeeklyResultGradeData> lst;
    #endregion // Field

    #region Initialize
    public bool Initialize()
    {
        return LoadData("TBL", "MyClubVersusWeeklyResultGrade");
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
            MyClubVersusWeeklyResultGradeData data = new MyClubVersusWeeklyResultGradeData();
            int s = 0;

            data.type = int.Parse(vals[s++]);
            data.grade = int.Parse(vals[s++]);
            data.itemTID = int.Parse(vals[s++]);
            data.itemValue = int.Parse(vals[s++]);
            // The reward object is built once at load and receives the two ints by value, so later
            // changes to itemTID or itemValue do not reach item.
            data.item = new ItemUnitEx(data.itemTID, data.itemValue);

            this.lst.Add(data);
        }

        tr.Close();

        return true;
    }
    #endregion // Initialize

    #region Search
    /// <summary>
    /// Returns the first row in file order that matches both type and grade, or null.
    /// </summary>
    public static MyClubVersusWeeklyResultGradeData GetData(int type, int grade)
    {
        foreach (MyClubVersusWeeklyResultGradeData data in MyClubVersusWeeklyResultGradeTBL.Inst.lst)
        {
            if (data.type == type && data.grade == grade)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Collects every row of the type in file order into a new list, which is empty when none
    /// match.
    /// </summary>
    public static List<MyClubVersusWeeklyResultGradeData> GetDatas(int type)
    {
        List<MyClubVersusWeeklyResultGradeData> lstRet = new List<MyClubVersusWeeklyResultGradeData>();
        foreach (MyClubVersusWeeklyResultGradeData data in MyClubVersusWeeklyResultGradeTBL.Inst.lst)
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
