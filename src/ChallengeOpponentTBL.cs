/*
 * Loads the ChallengeOpponentTeam table and groups opponent entries by type. LoadData parses three
 * cells per row, type, difficults and lineupTID. Add appends each entry to the list for its type,
 * creating the list the first time that type appears. GetData returns that list, or logs an error
 * through Unity's Debug and returns null when the type is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeOpponentTeamData
{
    public int type;

    public int difficults;

    public int lineupTID;
}

public class ChallengeOpponentTeamTBL : Singleton<ChallengeOpponentTeamTBL>, ITable
{
    Dictionary<int, List<ChallengeOpponentTeamData>> dicData;

    public ChallengeOpponentTeamTBL()
    {
        dicData = new Dictionary<int, List<ChallengeOpponentTeamData>>();
    }

    /// <summary>
    /// Declared with new, so it hides object.ToString rather than overriding it. Only calls made
    /// through this static type, as in GetData's log message, get the table name and group count.
    /// </summary>
    public new string ToString()
    {
        return string.Format("ChallengeOpponentTeamTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChallengeOpponentTeam");
    }

    /// <summary>
    /// Empties the dictionary but keeps the instance. LoadData never clears it, so a second
    /// Initialize without Destroy would append duplicate entries.
    /// </summary>
    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file))
            return false;

        string[] line;
        while (reader.ReadLine(out line))
        {
            int column = 0;
            int type = int.Parse(line[column++]);

            ChallengeOpponentTeamData data = new ChallengeOpponentTeamData();
            data.type = type;
            data.difficults = int.Parse(line[column++]);
            data.lineupTID = int.Parse(line[column++]);

            Add(type, data);
        }
        reader.Close();

        return true;
    }

    void Add(int type, ChallengeOpponentTeamData data)
    {
        List<ChallengeOpponentTeamData> list;
        if (dicData.TryGetValue(type, out list))
        {
            list.Add(data);
            return;
        }

        list = new List<ChallengeOpponentTeamData>();
        list.Add(data);

        dicData.Add(type, list);
    }

    public static List<ChallengeOpponentTeamData> GetData(int type)
    {
        List<ChallengeOpponentTeamData> data = null;
        if (!Singleton<ChallengeOpponentTeamTBL>.Inst.dicData.TryGetValue(type, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Singleton<ChallengeOpponentTeamTBL>.Inst.ToString(), type);
        }

        return data;
    }
}
