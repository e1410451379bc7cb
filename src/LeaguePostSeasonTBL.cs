/*
 * Loads post-season series definitions and their game schedules from two tables. Match rows each
 * describe one series slot: seeds, victory and bonus points, the next match and seed numbers, and
 * an emblem name. Schedule rows list home and away team numbers per round for a series type. The
 * static getters filter either list by series case or series type into a new list, and log and
 * return null when nothing matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PostSeasonMatchData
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
}

public class PostSeasonScheduleData
{
	public int seriesType;
	public int round;
	public int homeTeam;
	public int awayTeam;
}

public class LeaguePostSeasonTBL : Singleton<LeaguePostSeasonTBL>, ITable
{
	#region Variables

	private List<PostSeasonMatchData> lstMatchData;
	private List<PostSeasonScheduleData> lstScheduleData;

	#endregion

	#region Construct

	public LeaguePostSeasonTBL()
	{
		lstMatchData =  new List<PostSeasonMatchData> ();
		lstScheduleData = new List<PostSeasonScheduleData> ();
	}

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("LeaguePostSeasonTBL({0},{1})",
			lstMatchData.Count,
			lstScheduleData.Count
		);
	}

	public bool Initialize()
	{
		bool result = true;
		// The non-short-circuit &= runs both loads even when the first fails; the result is true
		// only when both succeed.
		result &= LoadMatchData("TBL", "LeaguePostSeason");
		result &= LoadScheduleData ("TBL", "LeaguePostSeasonSchedule");
		return result;
	}

	public void Destroy()
	{
		lstMatchData.Clear();
		lstScheduleData.Clear ();
	}

	private bool LoadMatchData(string path, string file)
	{
		var reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] line;
		while (reader.ReadLine(out line)) {

			var data = new PostSeasonMatchData();

			int it = 0;

			/* 인덱스 */ it++;

			// The first column is skipped before this line, so seriesCase comes from column 1 and
			// a row needs twelve columns. emblemName is taken as raw text.
			data.seriesCase = int.Parse(line[it++]);
			data.seriesType = int.Parse(line[it++]);
			data.seriesStringID = int.Parse(line[it++]);
			data.seriesMatchNo = int.Parse(line[it++]);
			data.firstSeedNo = int.Parse(line[it++]);
			data.secondSeedNo = int.Parse(line[it++]);
			data.victoryPoint = int.Parse(line[it++]);
			data.bonusPoint = int.Parse(line[it++]);
			data.nextSeriesMatchNo = int.Parse(line[it++]);
			data.nextSeriesSeedNo = int.Parse(line[it++]);
			data.emblemName = line [it++];

			lstMatchData.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Builds a fresh list on each call, sized for every row, though the rows inside are the stored
	/// objects. Returns false when no row matches, for example case 3 when no row has case 3.
	/// </summary>
	private bool TryGetMatchData(int seriesCase, out List<PostSeasonMatchData> outData)
	{
		outData = new List<PostSeasonMatchData> (lstMatchData.Count);

		foreach (var data in lstMatchData)
		{
			if (data.seriesCase == seriesCase) {
				outData.Add (data);
			}
		}

		return (0 >= outData.Count) ? false : true;
	}

	private bool LoadScheduleData(string path, string file)
	{
		var reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] line;
		while (reader.ReadLine (out line)) {

			var data = new PostSeasonScheduleData ();

			int it = 0;

			// Schedule rows have no skipped column: series type, round, home and away sit in
			// columns 0 to 3.
			data.seriesType = int.Parse (line [it++]);
			data.round = int.Parse (line [it++]);
			data.homeTeam = int.Parse (line [it++]);
			data.awayTeam = int.Parse (line [it++]);

			lstScheduleData.Add (data);

		}

		reader.Close ();
		return true;
	}

	/// <summary>
	/// Rows keep file order, so a series type's games come out in the order the table lists them,
	/// not sorted by round.
	/// </summary>
	private bool TryGetScheduleData(int seriesType, out List<PostSeasonScheduleData> outData)
	{
		outData = new List<PostSeasonScheduleData> (lstScheduleData.Count);

		foreach (var data in lstScheduleData)
		{
			if (data.seriesType == seriesType) {
				outData.Add (data);
			}
		}

		return (0 >= outData.Count) ? false : true;
	}

	#endregion

	#region Data

	/// <summary>
	/// Returns null when nothing matches; otherwise returns a new list the caller may reorder
	/// without touching the table.
	/// </summary>
	public static List<PostSeasonMatchData> GetMatchDataList(int seriesCase)
	{
		List<PostSeasonMatchData> data = null;
		if (!Singleton<LeaguePostSeasonTBL>.Inst.TryGetMatchData(seriesCase, out data)) {

			Debug.LogErrorFormat ("[TBL] {0} : series.case({1}) is not exists!",
				Singleton<LeaguePostSeasonTBL>.Inst.ToString(),
				seriesCase);

			return null;
		}

		return data;
	}

	public static List<PostSeasonScheduleData> GetScheduleDataList(int seriesType)
	{
		List<PostSeasonScheduleData> data = null;
		if (!Singleton<LeaguePostSeasonTBL>.Inst.TryGetScheduleData (seriesType, out data)) {

			Debug.LogErrorFormat ("[TBL] {0} : series.type({1}) is not exists!",
				Singleton<LeaguePostSeasonTBL>.Inst.ToString (),
				seriesType);

			return null;
		}

		return data;
	}

	#endregion
}
