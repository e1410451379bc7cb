/*
 * Defines the lineup row type, which the event lineup table also uses, and loads the
 * QuickMatchTeamLineup table, grouping the rows into one list per team ID. LoadData parses each
 * row and passes it to Add, which also serves callers that add entries after loading. GetData
 * hands back a team's list, or null after logging.
 */
using System.Collections.Generic;

public class QuickMatchTeamLineupData
{
    public int teamTID;
    public int cardTID;
    public int lineupIndex;
    public int position;

    public QuickMatchTeamLineupData()
    {
    }

    /// <summary>
    /// Copies all four int fields into a new object, so changing the copy leaves the table row
    /// untouched.
    /// </summary>
    public QuickMatchTeamLineupData Clone()
    {
        QuickMatchTeamLineupData newData = new QuickMatchTeamLineupData();
        newData.teamTID = teamTID;
        newData.cardTID = cardTID;
        newData.lineupIndex = lineupIndex;
        newData.position = position;

        return newData;
    }
}

public class QuickMatchTeamLineupTBL : Singleton<QuickMatchTeamLineupTBL>, ITable
{
    private Dictionary<int, List<QuickMatchTeamLineupData>> dicData;

    public QuickMatchTeamLineupTBL()
    {
        dicData = new Dictionary<int, List<QuickMatchTeamLineupData>>();
    }

    public override string ToString()
    {
        return string.Format("QuickMatchTeamLineupTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchTeamLineup");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
            return false;

        string[] values;

        while (reader.ReadLine(out values))
        {
            QuickMatchTeamLineupData data = new QuickMatchTeamLineupData();
            int index = 0;
            data.teamTID = int.Parse(values[index++]);
            data.cardTID = int.Parse(values[index++]);
            data.lineupIndex = int.Parse(values[index++]);
            data.position = int.Parse(values[index++]);

            Add(data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Appends to the team's list; on the team's first entry it creates the list and registers it
    /// in the dictionary.
    /// </summary>
    public void Add(QuickMatchTeamLineupData data)
    {
        List<QuickMatchTeamLineupData> listData;
        if (dicData.TryGetValue(data.teamTID, out listData))
        {
            for(int i = 0; i < listData.Count; ++i)
            {
                // Only positions under 10 are checked for clashes within a team. A clash is logged
                // with both card IDs, yet the entry is still added, so two cards at position 3
                // both stay in the list.
                if (data.position < 10 && listData[i].position == data.position)
                {
                    Debug.LogErrorFormat("[QuickMatchTeamLineupTBL] position exists : {0}, {1}", data.cardTID, listData[i].cardTID);
                }
            }

            listData.Add(data);
        }
        else
        {
            listData = new List<QuickMatchTeamLineupData>();
            listData.Add(data);

            dicData.Add(data.teamTID, listData);
        }
    }

    /// <summary>
    /// Returns the stored list itself, so edits made by the caller change the table; Clone gives an
    /// independent row.
    /// </summary>
    public static List<QuickMatchTeamLineupData> GetData(int teamTID)
    {
        List<QuickMatchTeamLineupData> listData;
        if(Inst.dicData.TryGetValue(teamTID, out listData) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Inst, teamTID);
        }

        return listData;
    }
}
