/*
 * Loads placement-match team rows and groups them by their order column, so GetList can return
 * every team entry for one match number. LoadData parses nine columns per row, creates a group the
 * first time an order value appears, and keeps only the first row for each teamTID inside a group.
 * Destroy clears the groups, and GetList reads them through the singleton instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubPlacementMatchTeamTBL : Singleton<MyClubPlacementMatchTeamTBL>, ITable
{
    private Dictionary<int, List<MyClubPlacementMatchTeamData>> dicData;

    public MyClubPlacementMatchTeamTBL()
    {
        dicData = new Dictionary<int, List<MyClubPlacementMatchTeamData>>();
    }

    public bool Initialize()
    {
        return LoadData("TBL", "MyClubPlacementMatchTeam");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
        {
            return false;
        }

        string[] values;
        while (reader.ReadLine(out values))
        {
            MyClubPlacementMatchTeamData data = new MyClubPlacementMatchTeamData();
            int i = 0;

            data.order = int.Parse(values[i++]);
            data.teamTID = int.Parse(values[i++]);
            data.playerTID = int.Parse(values[i++]);
            data.lineup = int.Parse(values[i++]);
            data.role = int.Parse(values[i++]);
            data.condition = int.Parse(values[i++]);
            // The last three columns are the skills, always stored as a three-element array.
            data.skills = new int[3];
            for (int j = 0; j < 3; ++j)
            {
                data.skills[j] = int.Parse(values[i++]);
            }
            List<MyClubPlacementMatchTeamData> list;
            if (!dicData.ContainsKey(data.order))
            {
                list = new List<MyClubPlacementMatchTeamData>();
                dicData.Add(data.order, list);
            }

            if (dicData.TryGetValue(data.order, out list))
            {
                // A row whose teamTID already appears under the same order is dropped, so the
                // first row for that team wins; for example, two rows with order 1 and team 7
                // leave one entry.
                bool bAdd = true;

                for(int j = 0; j < list.Count; ++j)
                {
                    if( data.teamTID == list[j].teamTID)
                    {
                        bAdd = false;
                        break;
                    }
                }

                if(bAdd == true)
                    list.Add(data);
            }        
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// matchCount is the order key; when it is absent an error is logged and null is returned, so
    /// callers must check the result.
    /// </summary>
    static public List<MyClubPlacementMatchTeamData> GetList(int matchCount)
    {
        List<MyClubPlacementMatchTeamData> list;

        if (!Inst.dicData.TryGetValue(matchCount, out list))
        {
            Debug.LogErrorFormat("[TBL] {0} : Match Count TID ({1}) is not exists!", Inst.ToString(), matchCount);
        }
        return list;
    }

}
