/*
 * Loads match schedules from the QuickMatchSchedule table and groups them by an integer date key,
 * with several matches per date. Lookups take a DateTime and turn it into the same key with
 * ConvertDate. They then either return that day's list or scan it for the first match of a given
 * mode that involves a given team as home or away.
 */
using System;
using System.Collections.Generic;


public class QuickMatchScheduleData
{
    public int date;
    public QuickMatchMode matchType;

    public int awayTeamTID;
    public int homeTeamTID;
}

public class QuickMatchScheduleTBL : Singleton<QuickMatchScheduleTBL>, ITable
{
    Dictionary<int, List<QuickMatchScheduleData>> dicData;

    public QuickMatchScheduleTBL()
    {
        dicData = new Dictionary<int, List<QuickMatchScheduleData>>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", typeof(QuickMatchScheduleTBL), dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "QuickMatchSchedule");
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
            QuickMatchScheduleData scheduleData = new QuickMatchScheduleData();

            int index = 0;
            // The date column must already be in the two-digit-year form that ConvertDate
            // produces, or DateTime lookups will not find it.
            scheduleData.date = int.Parse(values[index++]);
            scheduleData.matchType = ConvertMatchType(int.Parse(values[index++]));

            // In the file, the home team column comes before the away team column.
            scheduleData.homeTeamTID = int.Parse(values[index++]);
            scheduleData.awayTeamTID = int.Parse(values[index++]);

            Add(scheduleData);
        }

        reader.Close();
        return true;
    }

    void Add(QuickMatchScheduleData data)
    {
        List<QuickMatchScheduleData> listData;
        if (dicData.TryGetValue(data.date, out listData) == false)
        {
            listData = new List<QuickMatchScheduleData>();

            dicData.Add(data.date, listData);
        }

        listData.Add(data);
    }

    /// <summary>
    /// Codes here start at 1: 1 is VS_AI, 2 is VS_Random, 3 is VS_Friend, and 0 or anything else
    /// becomes Max.
    /// </summary>
    QuickMatchMode ConvertMatchType(int type)
    {
        switch(type)
        {
            case 1:
                return QuickMatchMode.VS_AI;
            case 2:
                return QuickMatchMode.VS_Random;
            case 3:
                return QuickMatchMode.VS_Friend;
            default:
                return QuickMatchMode.Max;
        }
    }

    /// <summary>
    /// Packs the date as YYMMDD in decimal. For example, a year ending in 25 with month 7 and day 4
    /// gives 25*10000 + 7*100 + 4 = 250704.
    /// </summary>
    static int ConvertDate(DateTime dateTime)
    {
        return (dateTime.Year % 100) * 10000 + dateTime.Month * 100 + dateTime.Day;
    }

    public static List<QuickMatchScheduleData> GetData(DateTime dateTime)
    {
        int date = ConvertDate(dateTime);

        List<QuickMatchScheduleData> listData = null;

        if (Inst.dicData.TryGetValue(date, out listData) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : schedule({1}) is not exists!", Inst, date);
        }

        return listData;
    }

    /// <summary>
    /// Returns the first row in file order whose mode matches and where the team plays on either
    /// side. It returns null if the day has no rows or none match, and a missing day is also
    /// logged.
    /// </summary>
    public static QuickMatchScheduleData GetData(QuickMatchMode mode, DateTime dateTime, int teamTID)
    {
        List<QuickMatchScheduleData> listData = GetData(dateTime);
        if (listData != null)
        {
            for(int i = 0; i < listData.Count; ++i)
            {
                if (listData[i].matchType != mode)
                    continue;

                if (listData[i].awayTeamTID == teamTID ||
                    listData[i].homeTeamTID == teamTID)
                    return listData[i];
            }
        }
        return null;
    }

    public static Dictionary<int, List<QuickMatchScheduleData>> GetData()
    {
        return Inst.dicData;
    }
}
