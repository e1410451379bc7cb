/*
 * Loads each team's uniform item IDs from the QuickMatchTeamUniformList table into a dictionary
 * keyed by team ID. Rows have variable length: a count column says how many item ID columns follow
 * it.
 */
using System.Collections.Generic;

public class QuickMatchTeamUniformListData
{
    public int teamTID;
    public int uniformCount;
    public int[] uniformItemTID;
}

public class QuickMatchTeamUniformListTBL : Singleton<QuickMatchTeamUniformListTBL>, ITable
{
    private Dictionary<int, QuickMatchTeamUniformListData> dicData;

    public QuickMatchTeamUniformListTBL()
    {
        dicData = new Dictionary<int, QuickMatchTeamUniformListData>();
    }

    public override string ToString()
    {
        return string.Format("QuickMatchTeamUniformListTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchTeamUniformList");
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
            QuickMatchTeamUniformListData data = new QuickMatchTeamUniformListData();

            int index = 0;
            data.teamTID = int.Parse(values[index++]);
            // The count sizes both the array and the loop. A row with count 3 must carry three
            // more cells, read from index 2 through 4, and a count of 0 gives an empty array.
            data.uniformCount = int.Parse(values[index++]);
            data.uniformItemTID = new int[data.uniformCount];
            for (int i = 0; i < data.uniformCount; ++i)
            {
                data.uniformItemTID[i] = int.Parse(values[index++]);
            }

            // A repeated team ID makes Dictionary.Add throw.
            dicData.Add(data.teamTID, data);
        }

        reader.Close();
        return true;
    }

    public static QuickMatchTeamUniformListData GetData(int teamTID)
    {
        QuickMatchTeamUniformListData data = null;

        if (Inst.dicData.TryGetValue(teamTID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : matchType({1}) is not exists!", Inst, teamTID);
        }

        return data;
    }

    /// <summary>
    /// Returns the stored dictionary for callers that walk every team.
    /// </summary>
    public static Dictionary<int, QuickMatchTeamUniformListData> GetData()
    {
        return Inst.dicData;
    }
}
