/*
 * Loads the ChallengeTieBreakLineup table, where each row is one player, and assembles the players
 * into one lineup per tID. LoadData reads nine cells per row: tID, teamTID, cardTID, lineupIndex,
 * position, conditionTID and three attributes. Add attaches each player to the lineup for that
 * tID. GetTeamData returns the whole lineup, or logs an error and returns null when the tID is
 * unknown.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeTieBreakLineupPlayer
{
    public int teamTID;

    public int cardTID;

    public int lineupIndex;

    public int position;

    public int conditionTID;

    public int[] attributes;

    public ChallengeTieBreakLineupPlayer()
    {
        attributes = new int[ 3];
    }
}

public class ChallengeTieBreakLineupData
{
    public int tID;

    public int teamTID;

    public List<ChallengeTieBreakLineupPlayer> players;

    public ChallengeTieBreakLineupData()
    {
        players = new List<ChallengeTieBreakLineupPlayer>();
    }
}

public class ChallengeTieBreakLineupTBL : Singleton<ChallengeTieBreakLineupTBL>, ITable
{
    Dictionary<int, ChallengeTieBreakLineupData> dicData;

    public ChallengeTieBreakLineupTBL()
    {
        dicData = new Dictionary<int, ChallengeTieBreakLineupData>();
    }

    public new string ToString()
    {
        return string.Format("ChallengeTieBreakLineupTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChallengeTieBreakLineup");
    }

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
            int tID = int.Parse(line[column++]);
            int teamTID = int.Parse(line[column++]);

            ChallengeTieBreakLineupPlayer playerData = new ChallengeTieBreakLineupPlayer();
            playerData.cardTID = int.Parse(line[column++]);
            playerData.lineupIndex = int.Parse(line[column++]);
            playerData.position = int.Parse(line[column++]);
            playerData.conditionTID = int.Parse(line[column++]);

            // The loop length comes from the attributes array, which the player constructor fixes
            // at three. Resizing that array changes how many cells each row must supply.
            for (int i = 0; i < playerData.attributes.Length; i++)
            {
                playerData.attributes[i] = int.Parse(line[column++]);
            }

            Add(tID, teamTID, playerData);
        }
        reader.Close();

        return true;
    }

    /// <summary>
    /// All rows for one tID must carry the same teamTID. A matching entry just gains the player,
    /// but a different teamTID falls through to dicData.Add with an existing key, which throws
    /// ArgumentException and aborts the load.
    /// </summary>
    void Add(int tID, int teamTID, ChallengeTieBreakLineupPlayer player)
    {
        ChallengeTieBreakLineupData data;
        if (dicData.TryGetValue(tID, out data))
        {
            if (data.teamTID == teamTID)
            {
                data.players.Add(player);
                return;
            }
        }
        data = new ChallengeTieBreakLineupData();
        data.tID = tID;
        data.teamTID = teamTID;
        data.players.Add(player);

        dicData.Add(tID, data);
    }

    public static ChallengeTieBreakLineupData GetTeamData(int tID)
    {
        ChallengeTieBreakLineupData data;
        if (!Singleton<ChallengeTieBreakLineupTBL>.Inst.dicData.TryGetValue(tID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : type({1}) is not exists!", Singleton<ChallengeTieBreakLineupTBL>.Inst.ToString(), tID);
        }

        return data;
    }
}
