/*
 * Defines the team row type and loads the QuickMatchTeam table into a dictionary keyed by team ID,
 * plus a list of the same objects sorted by align. GetData fetches one team or returns null after
 * logging. The parameterless GetData and GetDataList expose the full collections.
 */
using System.Collections.Generic;

public class QuickMatchTeamData
{
    public int teamTID;
    public int teamGroupTID;
    public int align;
    public bool bookmark;

    /// <summary>
    /// Only this table's loader fills these two flags; QuickMatchEventTeamTBL never sets them, so
    /// they stay false there.
    /// </summary>
    public bool isUse;
    public bool isStart;
}

public class QuickMatchTeamTBL : Singleton<QuickMatchTeamTBL>, ITable
{
    private Dictionary<int, QuickMatchTeamData> dicData;
    private List<QuickMatchTeamData> listData;

    public QuickMatchTeamTBL()
    {
        dicData = new Dictionary<int, QuickMatchTeamData>();
        listData = new List<QuickMatchTeamData>();
    }

    public override string ToString()
    {
        return string.Format("QuickMatchTeamTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchTeam");
    }

    public void Destroy()
    {
        dicData.Clear();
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
            QuickMatchTeamData data = new QuickMatchTeamData();

            int index = 0;
            data.teamTID = int.Parse(values[index++]);
            data.teamGroupTID = int.Parse(values[index++]);
            data.align = int.Parse(values[index++]);
            // Any value above 0 reads as true, and 0 or below reads as false. So 2 counts as
            // bookmarked here, whereas QuickMatchEventTeamTBL accepts only 1.
            data.bookmark = (int.Parse(values[index++]) <= 0 ? false : true);

            data.isUse = (int.Parse(values[index++]) <= 0 ? false : true);
            data.isStart = (int.Parse(values[index++]) <= 0 ? false : true);

            dicData.Add(data.teamTID, data);
            listData.Add(data);
        }

        // Sorted once, after every row is in. List.Sort is unstable, so teams with equal align
        // have no fixed order.
        listData.Sort(Sort);

        reader.Close();
        return true;
    }

    int Sort(QuickMatchTeamData ltd, QuickMatchTeamData rtd)
    {
        if (ltd.align < rtd.align)
            return -1;
        if (ltd.align > rtd.align)
            return 1;

        return 0;
    }

    public static QuickMatchTeamData GetData(int teamTID)
    {
        QuickMatchTeamData data = null;

        if (Inst.dicData.TryGetValue(teamTID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : team.id({1}) is not exists!", Inst, teamTID);
        }

        return data;
    }

    public static Dictionary<int, QuickMatchTeamData> GetData()
    {
        return Inst.dicData;
    }

    public static List<QuickMatchTeamData> GetDataList()
    {
        return Inst.listData;
    }
}
