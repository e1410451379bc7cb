/*
 * Holds season lineup rows grouped by team, loaded on demand from whichever lineup file the
 * requested difficulty level names in SeasonSettingDifficultTBL. Initialize loads the default
 * SeasonLineup file; LoadLineup later swaps the cached rows for the level's file, so every lookup
 * first calls LoadLineup and then reads the one shared SeasonLineup cache. Only one file is held
 * at a time, and the lists handed out belong to that cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonLineupData
{
    public int teamTID;
    public int cardTID;
    public int lineupIndex;
    public int position;
    public int conditionTID;
    public int[] attributeTIDs;

    public SeasonLineupData()
    {
    }

    /// <summary>
    /// Copies team, card, lineup index and position only; the clone's conditionTID stays 0 and
    /// attributeTIDs stays null.
    /// </summary>
    public SeasonLineupData Clone()
    {
        SeasonLineupData data = new SeasonLineupData();
        data.teamTID = teamTID;
        data.cardTID = cardTID;
        data.lineupIndex = lineupIndex;
        data.position = position;
        return data;
    }
}


public class SeasonLineupTBL : Singleton<SeasonLineupTBL>, ITable
{
    /// <summary>
    /// Cache for one loaded lineup file: rows keyed by team, plus the file name and level they were
    /// loaded for, where null and 0 mean nothing is loaded.
    /// </summary>
    public class SeasonLineup
    {
        public Dictionary<int, List<SeasonLineupData>> dicData;
        public string fileName;
        public int level;

        public SeasonLineup()
        {
            dicData = new Dictionary<int, List<SeasonLineupData>>();
            fileName = null;
            level = 0;
        }

        public int Count { get { return dicData.Count; } }

        public void Clear()
        {
            dicData.Clear();
            fileName = null;
            level = 0;
        }

        public void Add(SeasonLineupData data)
        {
            List<SeasonLineupData> datas = null;
            if (dicData.TryGetValue(data.teamTID, out datas) == true)
            {
                for (int i0 = 0; i0 < datas.Count; ++i0)
                {
                    // Positions of 10 and above may repeat within a team; a repeated lower
                    // position is only logged, and the row is still appended below.
                    if (data.position < 10 && datas[i0].position == data.position)
                    {
                        Debug.LogErrorFormat("[TBL] {0} : position exists : {1}, {2}", ToString(), data.cardTID, datas[i0].cardTID);
                    }
                }
                datas.Add(data);
            }
            else
            {
                datas = new List<SeasonLineupData>();
                datas.Add(data);
                dicData.Add(data.teamTID, datas);
            }
        }
    }
    SeasonLineup seasonLineup;

    public SeasonLineupTBL()
    {
        seasonLineup = new SeasonLineup();
    }

    public string ToString()
    {
        return string.Format("SeasonLineupTBL({0})", seasonLineup.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "SeasonLineup");
    }

    public void Destroy()
    {
        seasonLineup.Clear();
    }


    /// <summary>
    /// Appends rows to the current cache without clearing it, so callers clear first. Columns are
    /// team, card, lineup index, position, condition, then three attribute ids. It returns false
    /// only when the file cannot be opened.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader tb = new TableReader();
        if (tb.Open(path, file) == false)
        {
            return false;
        }

        string[] token;
        while (tb.ReadLine(out token) == true)
        {
            SeasonLineupData data = new SeasonLineupData();
            int tkn = 0;

            data.teamTID = int.Parse(token[tkn++]);
            data.cardTID = int.Parse(token[tkn++]);
            data.lineupIndex = int.Parse(token[tkn++]);
            data.position = int.Parse(token[tkn++]);
            data.conditionTID = int.Parse(token[tkn++]);
            data.attributeTIDs = new int[3];
            for (int i0 = 0; i0 < data.attributeTIDs.Length; ++i0)
            {
                data.attributeTIDs[i0] = int.Parse(token[tkn++]);
            }

            seasonLineup.Add(data);
        }

        tb.Close();
        return true;
    }

    /// <summary>
    /// Reloads only when the level's lineup file differs from the cached one: if levels 1 and 2
    /// name the same file, switching from 1 to 2 just updates level. Because a cleared cache has
    /// level 0, asking for level 0 succeeds at once with whatever rows are held.
    /// </summary>
    public bool LoadLineup(int level)
    {
        if (seasonLineup.level == level)
        {
            return true;
        }

        SeasonSettingDifficult dif = SeasonSettingDifficultTBL.GetData(level);
        if (dif == null)
        {
            return false;
        }

        if (seasonLineup.fileName != dif.lineup)
        {
            seasonLineup.Clear();
            if (LoadData("TBL", dif.lineup) == false)
            {
                return false;
            }

            // Set only after a successful load, so a failed open leaves fileName null and the next
            // call tries again.
            seasonLineup.fileName = dif.lineup;
        }

        seasonLineup.level = level;
        return true;
    }

    /// <summary>
    /// Returns the cached team list itself, or null with a logged error when the level cannot be
    /// loaded or the team has no rows.
    /// </summary>
    public static List<SeasonLineupData> GetLineupList(int level, int teamTID)
    {
        if (Singleton<SeasonLineupTBL>.Inst.LoadLineup(level) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : season({1}) lineup load filed!", Singleton<SeasonLineupTBL>.Inst.ToString(), level);
            return null;
        }

        List<SeasonLineupData> data = null;
        if (Singleton<SeasonLineupTBL>.Inst.seasonLineup.dicData.TryGetValue(teamTID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : season({1}) lineup find filed!", Singleton<SeasonLineupTBL>.Inst.ToString(), teamTID);
            return null;
        }

        return data;
    }

    public static SeasonLineupData GetLineup(int level, int teamTID, int cardTID )
    {
        List<SeasonLineupData> lineups = GetLineupList(level, teamTID);
        if (lineups == null || lineups.Count < 0)
        {
            return null;
        }

        for (int i0 = 0; i0 < lineups.Count; ++i0)
        {
            if (lineups[i0].cardTID == cardTID)
            {
                return lineups[i0];
            }
        }

        return null;
    }

    /// <summary>
    /// Searches every team for the card and returns the first hit in dictionary enumeration order,
    /// so a card listed under several teams gives whichever team comes up first.
    /// </summary>
    public static SeasonLineupData GetLineup(int level, int cardTID)
    {
        if (Singleton<SeasonLineupTBL>.Inst.LoadLineup(level) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : season({1}) lineup load filed!", Singleton<SeasonLineupTBL>.Inst.ToString(), level);
            return null;
        }

        foreach (KeyValuePair<int, List<SeasonLineupData>> lineup in Singleton<SeasonLineupTBL>.Inst.seasonLineup.dicData)
        {
            for (int i0 = 0; i0 < lineup.Value.Count; ++i0)
            {
                if (lineup.Value[i0].cardTID == cardTID)
                    return lineup.Value[i0];
            }
        }

        return null;
    }
}
