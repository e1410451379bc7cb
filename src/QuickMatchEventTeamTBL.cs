/*
 * Loads the QuickMatchEventTeam table into a dictionary keyed by team ID for lookup and into a
 * list sorted by align for ordered access. Both collections share the same data objects, and
 * Destroy clears both together.
 */
using System.Collections.Generic;

public class QuickMatchEventTeamTBL : Singleton<QuickMatchEventTeamTBL>, ITable
{
    private Dictionary<int, QuickMatchTeamData> dicData;
    private List<QuickMatchTeamData> listData;

    public QuickMatchEventTeamTBL()
    {
        dicData = new Dictionary<int, QuickMatchTeamData>();
        listData = new List<QuickMatchTeamData>();
    }

    public override string ToString()
    {
        return string.Format("QuickMatchEventTeamTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchEventTeam");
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
            // Only a cell value of exactly 1 marks the team as bookmarked; 2 and -1 both read as
            // false.
            data.bookmark = (int.Parse(values[index++]) == 1);

            // Rows with a negative team ID are dropped from both collections; a team ID of zero is
            // kept.
            if(0 <= data.teamTID)
            {
                dicData.Add(data.teamTID, data);
                listData.Add(data);
            }
        }

        // Sorting runs once, after all rows are read. List.Sort is not stable, so rows that share
        // an align value may come out in any order.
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

    /// <summary>
    /// Hands out the stored dictionary object itself rather than a copy.
    /// </summary>
    public static Dictionary<int, QuickMatchTeamData> GetData()
    {
        return Inst.dicData;
    }

    public static List<QuickMatchTeamData> GetDataList()
    {
        return Inst.listData;
    }
}
