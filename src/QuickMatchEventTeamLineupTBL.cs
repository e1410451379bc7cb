/*
 * Groups lineup rows from the QuickMatchEventTeamLineup table by team ID, so each team holds a
 * list of card, lineup slot and position entries in file order. LoadData parses the rows and
 * routes each one through Add, which is also public for adding entries later. GetData returns a
 * team's list, or null after logging.
 */
using System.Collections.Generic;

public class QuickMatchEventTeamLineupTBL : Singleton<QuickMatchEventTeamLineupTBL>, ITable
{
    private Dictionary<int, List<QuickMatchTeamLineupData>> dicData;

    public QuickMatchEventTeamLineupTBL()
    {
        dicData = new Dictionary<int, List<QuickMatchTeamLineupData>>();
    }

    public override string ToString()
    {
        return string.Format("QuickMatchLineupTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchEventTeamLineup");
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

    public void Add(QuickMatchTeamLineupData data)
    {
        List<QuickMatchTeamLineupData> listData;
        if (dicData.TryGetValue(data.teamTID, out listData))
        {
            for (int i = 0; i < listData.Count; ++i)
            {
                // A position below 10 may appear only once per team. A clash is logged with both
                // card IDs, but the new entry is still appended, so the list can hold duplicates.
                // Positions of 10 or more are never checked.
                if (data.position < 10 && listData[i].position == data.position)
                {
                    Debug.LogErrorFormat("[QuickMatchLineupTBL] position exists : {0}, {1}", data.cardTID, listData[i].cardTID);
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
    /// The returned list is the stored instance, so changes made by the caller alter the table.
    /// </summary>
    public static List<QuickMatchTeamLineupData> GetData(int teamTID)
    {
        List<QuickMatchTeamLineupData> listData;
        if (Inst.dicData.TryGetValue(teamTID, out listData) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Inst, teamTID);
        }

        return listData;
    }
}
