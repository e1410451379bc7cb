/*
 * Loads two postseason tables at Initialize: series match rows from SeasonPostSeason and game
 * schedule rows from SeasonPostSeasonSchedule, each kept as a flat list in file order. Lookups
 * filter those lists, match rows by series case and schedule rows by series type. They return a
 * fresh list of the matching rows, or null with a logged error when nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SeasonPostSeasonMatchData
{
    public int seriesCase;
    public int seriesType;
    public int seriesStringID;
    public int seriesMatchNo;
    public int firstSeedNo;
    public int secondSeedNo;
    public int victoryPoint;
    public int bonusPoint;
    public int nextSeriesMatchNo;
    public int nextSeriesSeedNo;
    public string emblemName;

    public SeasonPostSeasonMatchData()
    {
	}
}

public class SeasonPostSeasonScheduleData
{
    public int seriesType;
	public int round;
    public int homeTeam;
    public int awayTeam;

    public SeasonPostSeasonScheduleData()
    {
	}
}


public class SeasonPostSeasonTBL : Singleton<SeasonPostSeasonTBL>, ITable
{
    List<SeasonPostSeasonMatchData> lstMatchData;
    List<SeasonPostSeasonScheduleData> lstScheduleData;

    public SeasonPostSeasonTBL()
    {
        lstMatchData = new List<SeasonPostSeasonMatchData>();
        lstScheduleData = new List<SeasonPostSeasonScheduleData>();
    }

    public string ToString()
    {
        return string.Format("LeagueSeasonPostSeasonTBL({0},{1})", lstMatchData.Count, lstScheduleData.Count);
    }

    public bool Initialize()
    {
        // &= evaluates both loads even when the first fails, so the schedule table is still read;
        // the result is true only if both files opened.
        bool result = true;
        result &= LoadMatchData("TBL", "SeasonPostSeason");
        result &= LoadScheduleData("TBL", "SeasonPostSeasonSchedule");
        return result;
    }

    public void Destroy()
    {
        lstMatchData.Clear();
        lstScheduleData.Clear();
    }
    
    /// <summary>
    /// Returns false only if the file cannot be opened; a non-numeric cell makes int.Parse throw
    /// out of Initialize instead.
    /// </summary>
    bool LoadMatchData(string path, string file)
    {
        TableReader tb = new TableReader();
        if (tb.Open(path, file) == false)
        {
            return false;
        }

        string[] token;
        while (tb.ReadLine(out token) == true)
        {
            SeasonPostSeasonMatchData data = new SeasonPostSeasonMatchData();
            int tkn = 0;
            // The first column is skipped, so seriesCase comes from the second.
            tkn++;
            data.seriesCase = int.Parse(token[tkn++]);
            data.seriesType = int.Parse(token[tkn++]);
            data.seriesStringID = int.Parse(token[tkn++]);
            data.seriesMatchNo = int.Parse(token[tkn++]);
            data.firstSeedNo = int.Parse(token[tkn++]);
            data.secondSeedNo = int.Parse(token[tkn++]);
            data.victoryPoint = int.Parse(token[tkn++]);
            data.bonusPoint = int.Parse(token[tkn++]);
            data.nextSeriesMatchNo = int.Parse(token[tkn++]);
            data.nextSeriesSeedNo = int.Parse(token[tkn++]);
            // The emblem name is kept as the raw cell text, with no parsing.
            data.emblemName = token[tkn++];
            lstMatchData.Add(data);
        }
        tb.Close();
        return true;
    }

    /// <summary>
    /// Scans every row and copies the ones for this case into a new list sized for the whole table;
    /// returns false when the copy is empty. The list is new per call, but its rows are the table's
    /// own objects.
    /// </summary>
    bool TryGetMatchData(int seriesCase, out List<SeasonPostSeasonMatchData> outData)
    {
        outData = new List<SeasonPostSeasonMatchData>(lstMatchData.Count);
        foreach (SeasonPostSeasonMatchData value in lstMatchData)
        {
            if (value.seriesCase == seriesCase)
            {
                outData.Add(value);
            }
        }
        return 0 < outData.Count ? true : false;
    }

    bool LoadScheduleData(string path, string file)
    {
        TableReader tb = new TableReader();
        if (tb.Open(path, file) == false)
        {
            return false;
        }

        string[] token;
        while (tb.ReadLine(out token) == true)
        {
            SeasonPostSeasonScheduleData data = new SeasonPostSeasonScheduleData();
            int tkn = 0;
            // Columns are series type, round, home team and away team.
            data.seriesType = int.Parse(token[tkn++]);
            data.round = int.Parse(token[tkn++]);
            
            data.homeTeam = int.Parse(token[tkn++]);
            data.awayTeam = int.Parse(token[tkn++]);
            
            lstScheduleData.Add(data);
        }
        tb.Close();
        return true;
    }

    /// <summary>
    /// Same filter as TryGetMatchData, keyed on seriesType over the schedule rows and keeping file
    /// order.
    /// </summary>
    bool TryGetScheduleData(int seriesType, out List<SeasonPostSeasonScheduleData> outData)
    {
        outData = new List<SeasonPostSeasonScheduleData>(lstScheduleData.Count);
        foreach (SeasonPostSeasonScheduleData value in lstScheduleData)
        {
            if (value.seriesType == seriesType)
            {
                outData.Add(value);
            }
        }
        return 0 < outData.Count ? true : false;
    }

    /// <summary>
    /// Turns a failed lookup into a logged error and null, so callers must check for null rather
    /// than for an empty list.
    /// </summary>
    public static List<SeasonPostSeasonMatchData> GetMatchDataList(int seriesCase)
    {
        List<SeasonPostSeasonMatchData> outData = null;
        if (Singleton<SeasonPostSeasonTBL>.Inst.TryGetMatchData(seriesCase, out outData) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : series.case({1}) is not exists!", Singleton<SeasonPostSeasonTBL>.Inst.ToString(), seriesCase);
            return null;
        }

        return outData;
    }

    /// <summary>
    /// Returns null, not an empty list, when no schedule row has the given series type.
    /// </summary>
    public static List<SeasonPostSeasonScheduleData> GetScheduleDataList(int seriesType)
    {
        List<SeasonPostSeasonScheduleData> outData = null;
        if (Singleton<SeasonPostSeasonTBL>.Inst.TryGetScheduleData(seriesType, out outData) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : series.type({1}) is not exists!", Singleton<SeasonPostSeasonTBL>.Inst.ToString(), seriesType);
            return null;
        }

        return outData;
    }
}
