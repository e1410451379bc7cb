/*
 * Loads a league schedule lazily, per difficulty. Initialize loads nothing. GetSchedule asks
 * LeagueSpecTBL for the difficulty's schedule file and reads it only when it differs from the file
 * already held, so one list is cached at a time. Loaded rows are sorted by round and then by match
 * number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LeagueScheduleData
{
	public byte round;
	public byte match;
	public int homeTeamID;
	public int awayTeamID;
	public byte hrDerby;
	public byte allStar;
	public int stadiumID;

	/// <summary>
	/// Orders by round, then by match, both ascending.
	/// </summary>
	public static int Compare(LeagueScheduleData left, LeagueScheduleData right)
	{
		if (left.round > right.round)
			return 1;
		
		if (left.round < right.round)
			return -1;
		
		if (left.match > right.match)
			return 1;
		
		if (left.match < right.match)
			return -1;
		
		return 0;
	}
}

public class LeagueScheduleTBL : Singleton<LeagueScheduleTBL>, ITable
{
	#region Variables

	/// <summary>
	/// Remembers which difficulty and which file the loaded list belongs to; diff 0 and an empty
	/// file mean nothing is loaded.
	/// </summary>
	private class LeagueSchedule
	{
		public int diff;
		public string file;
		public List<LeagueScheduleData> lstData;

		public LeagueSchedule()
		{
			diff = 0;
			file = string.Empty;
			// Presizes the list for 2520 rows; larger files still load.
			lstData = new List<LeagueScheduleData> (2520);
		}

		public void Clear()
		{
			diff = 0;
			file = string.Empty;
			lstData.Clear();
		}

		public string ToString()
		{
			return string.Format("{0},{1},{2}",
				diff,
				file,
				lstData.Count);
		}
	}

	private LeagueSchedule schedule = new LeagueSchedule();

	#endregion

	#region Construct

	public LeagueScheduleTBL()
	{
	}

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("LeagueScheduleTBL({0},{1},{2})",
			schedule.diff,
			schedule.file,
			schedule.lstData.Count
		);
	}

	public bool Initialize()
	{
		return true;
	}

	public void Destroy()
	{
		schedule.Clear ();
	}

	private bool LoadData(string path, string file)
	{
		var reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] line;
		while (reader.ReadLine(out line)) {

			int it = 0;

			// The leading index column is parsed, which checks that it is an integer, but its
			// value is not kept.
			int index = int.Parse (line [it++]);

			var data = new LeagueScheduleData ();

			// byte.Parse throws for values outside 0..255, so round, match, hrDerby and allStar
			// must each fit in a byte.
			data.round = byte.Parse(line[it++]);
			data.match = byte.Parse(line[it++]);
			data.homeTeamID = int.Parse(line[it++]);
			data.awayTeamID = int.Parse(line[it++]);
			data.hrDerby = byte.Parse(line[it++]);
			data.allStar = byte.Parse(line[it++]);

			// The stadium column is optional, and a seven-column row gets stadium 0.
			if (it >= line.Length)
				data.stadiumID = 0;
			else
				data.stadiumID = int.Parse (line [it++]);

			// Logs an error for each row with a positive allStar value; the row is still added.
			if (0 < data.allStar)
				Debug.LogError ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

			schedule.lstData.Add(data);
		}
		schedule.lstData.Sort (LeagueScheduleData.Compare);

		reader.Close();
		return true;
	}

	/// <summary>
	/// There are three cases. The same difficulty returns at once. A new difficulty that shares the
	/// held file only updates diff. Otherwise the list is cleared and reloaded. Because diff starts
	/// at 0 and resets to 0, a request for difficulty 0 returns the held list without a spec
	/// lookup.
	/// </summary>
	private bool LoadSchedule(int diff)
	{
		if (schedule.diff == diff)
			return true;

		var specdata = LeagueSpecTBL.GetData (diff);
		if (null == specdata)
			return false;

		if (schedule.file != specdata.schedule) {
			schedule.Clear ();

			if (!LoadData ("TBL", specdata.schedule))
				return false;

			// The file name is recorded only after a successful load, so a failed load leaves file
			// empty and the next call tries again.
			schedule.file = specdata.schedule;
		}

		schedule.diff = diff;

		return true;
	}

	#endregion

	#region Data

	/// <summary>
	/// Returns the cached list itself; a later call with another difficulty may clear and refill
	/// this same list object.
	/// </summary>
	public static List<LeagueScheduleData> GetSchedule(int difficult)
	{
		if (!Singleton<LeagueScheduleTBL>.Inst.LoadSchedule (difficult)) {
			Debug.LogErrorFormat ("[TBL] {0} : season({1}) schedule load filed!",
				Singleton<LeagueScheduleTBL>.Inst.ToString (),
				difficult);
			return null;
		}

		return Singleton<LeagueScheduleTBL>.Inst.schedule.lstData;
	}

	#endregion
}
