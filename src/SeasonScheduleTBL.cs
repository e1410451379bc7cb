/*
 * Holds the season game schedule for one difficulty at a time. Initialize loads nothing;
 * GetSchedule calls LoadSchedule, which finds the schedule file named by SeasonSpecTBL for that
 * difficulty, reloads the shared cache only when the file name changes, and keeps rows sorted by
 * round and match. Callers receive the cache's own list, which a later call for another difficulty
 * may clear and refill.
 */
using System.Collections.Generic;

public class SeasonScheduleData
{
    public byte round;
    public byte match;
    public int homeTeamID;
    public int awayTeamID;
    public byte hrDerby;
    public byte allStar;
    public int stadiumID;

	public SeasonScheduleData()
	{
	}

	/// <summary>
	/// Orders by round, then by match within a round: round 2 match 5 sorts before round 3 match 1
	/// and before round 2 match 6.
	/// </summary>
	public static int Compare(SeasonScheduleData left, SeasonScheduleData right)
	{
		if (left.round > right.round) return 1;
		if (left.round < right.round) return -1;

		if (left.match > right.match) return 1;
		if (left.match < right.match) return -1;
		
		return 0;
    }
}


public class SeasonScheduleTBL : Singleton<SeasonScheduleTBL>, ITable
{
    private class SeasonSchedule
    {
        public int diff;
        public string file;
        public List<SeasonScheduleData> lstData;

        public SeasonSchedule()
        {
            diff = 0;
            file = string.Empty;
            lstData = new List<SeasonScheduleData>(2520);
        }

        public void Clear()
        {
            diff = 0;
            file = string.Empty;
            lstData.Clear();
        }

        public string ToString()
        {
            return string.Format("{0},{1},{2}", diff, file, lstData.Count);
        }
    }

    private SeasonSchedule schedule = new SeasonSchedule();

    public SeasonScheduleTBL()
    {
    }

    public string ToString()
    {
        return string.Format("SeasonScheduleTBL({0},{1},{2})", schedule.diff, schedule.file, schedule.lstData.Count);
    }

    public bool Initialize()
    {
        return true;
    }

    public void Destroy()
    {
        schedule.Clear();
    }

    bool LoadData( string path, string file )
	{
		TableReader tb = new TableReader();
		if (tb.Open(path, file) == false)
		{
			return false;
		}

		string[] token;
		while (tb.ReadLine(out token) == true)
		{
			int tkn = 0;
            int diff = int.Parse(token[tkn++]);
            SeasonScheduleData data = new SeasonScheduleData();
            // Round, match and the two flags are bytes, so a cell above 255 makes byte.Parse
            // throw.
            data.round = byte.Parse(token[tkn++]);
            data.match = byte.Parse(token[tkn++]);
            data.homeTeamID = int.Parse(token[tkn++]);
            data.awayTeamID = int.Parse(token[tkn++]);
            data.hrDerby = byte.Parse(token[tkn++]);
            data.allStar = byte.Parse(token[tkn++]);
            // The stadium column is optional: a row that ends after the all-star flag gets stadium
            // 0.
            data.stadiumID = tkn >= token.Length ? 0 : int.Parse(token[tkn++]);

            // A nonzero all-star flag is logged as an error, but the row is still kept.
            if (data.allStar > 0)
            {
                UnityEngine.Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            }

            schedule.lstData.Add(data);
		}

        schedule.lstData.Sort(SeasonScheduleData.Compare);

		tb.Close();
		return true;
	}
	
	bool LoadSchedule( int diff )
	{
		// Difficulty 0 doubles as the cleared state, so asking for it on an empty cache returns
		// true without loading.
		if (schedule.diff == diff)
				return true;
			
			SeasonSpecData spec = SeasonSpecTBL.GetData(diff);
			if (spec == null)
				return false;
			
			// Difficulties sharing one schedule file only update diff; a new file clears the rows
			// first so two files never mix.
			if (schedule.file != spec.schedule)
			{
				schedule.Clear();
				if (LoadData("TBL", spec.schedule) == false)
				{
					return false;
				}

				schedule.file = spec.schedule;
			}

			schedule.diff = diff;
			return true;
	}
	
	
	public static List<SeasonScheduleData> GetSchedule(int difficult)
	{
	    if (Singleton<SeasonScheduleTBL>.Inst.LoadSchedule(difficult) == false)
	    {
	        UnityEngine.Debug.LogErrorFormat("[TBL] {0} : season({1}) schedule load filed!", Singleton<SeasonScheduleTBL>.Inst.ToString(), difficult);
	        return null;
	    }
	    
	    return Singleton<SeasonScheduleTBL>.Inst.schedule.lstData;
	}
	
}
