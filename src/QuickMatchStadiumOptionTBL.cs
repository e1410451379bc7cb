/*
 * Loads stadium choices from the QuickMatchStadiumOption table into one list, each tying a stadium
 * ID to a team group ID, and sorts the list by align once loading ends. There is no keyed lookup;
 * GetListData returns the whole ordered list for callers to filter.
 */
using System.Collections.Generic;

public class QuickMatchStadiumOptionData
{
    public int stadiumTID;
    public int teamGroupTID;
    public int align;
}

public class QuickMatchStadiumOptionTBL : Singleton<QuickMatchStadiumOptionTBL>, ITable
{
    private List<QuickMatchStadiumOptionData> listData;

    public QuickMatchStadiumOptionTBL()
    {
        listData = new List<QuickMatchStadiumOptionData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", typeof(QuickMatchStadiumOptionTBL), listData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchStadiumOption");
    }

    public void Destroy()
    {
        listData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
            return false;

        string[] values;

        while (reader.ReadLine(out values))
        {
            QuickMatchStadiumOptionData data = new QuickMatchStadiumOptionData();

            int index = 0;
            data.stadiumTID = int.Parse(values[index++]);
            data.teamGroupTID = int.Parse(values[index++]);
            data.align = int.Parse(values[index++]);

            // No uniqueness check is made, so the same stadium may appear under several team
            // groups.
            listData.Add(data);
        }

        listData.Sort(Sort);

        reader.Close();
        return true;
    }

    /// <summary>
    /// Sorts ascending by align, for example align 2 before align 7. Ties return 0 and have no
    /// guaranteed order.
    /// </summary>
    int Sort(QuickMatchStadiumOptionData ltd, QuickMatchStadiumOptionData rtd)
    {
        if (ltd.align < rtd.align)
            return -1;
        if (ltd.align > rtd.align)
            return 1;

        return 0;
    }

    public static List<QuickMatchStadiumOptionData> GetListData()
    {
        return Inst.listData;
    }
}
