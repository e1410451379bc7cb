/*
 * Loads the home run derby bracket. Each row gives a round, a position within the round and two
 * player ids. After loading, the list is sorted by round and then by index, so callers can walk
 * the bracket in order. GetDataList returns that sorted list itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LeagueHomerunTournament
{
	public int round;
	public int index;
	public int player01;
	public int player02;

	/// <summary>
	/// Orders by round ascending, then by index ascending. Rows with equal round and index compare
	/// as 0, and List.Sort is unstable, so such duplicates may come out in either order.
	/// </summary>
	public static int Compare(LeagueHomerunTournament left, LeagueHomerunTournament right)
	{
		if (left.round > right.round)
			return 1;

		if (left.round < right.round)
			return -1;

		if (left.index > right.index)
			return 1;

		if (left.index < right.index)
			return -1;

		return 0;
	}
}

public class LeagueHomerunTournamentTBL : Singleton<LeagueHomerunTournamentTBL>, ITable
{
	#region Variables

	private List<LeagueHomerunTournament> lstData;

	#endregion

	#region Construct

	public LeagueHomerunTournamentTBL()
	{
		lstData = new List<LeagueHomerunTournament> ();
	}

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("LeagueHomerunTournamentTBL({0})",
			lstData.Count
		);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "LeagueHomerunTournament");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		var reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] line;
		while (reader.ReadLine(out line)) {

			var data = new LeagueHomerunTournament();

			int it = 0;
			data.round = int.Parse(line[it++]);
			data.index = int.Parse(line[it++]);
			data.player01 = int.Parse(line[it++]);
			data.player02 = int.Parse(line[it++]);

			lstData.Add(data);
		}

		// Sorting after all rows are appended means the order of rows in the file does not matter.
		lstData.Sort (LeagueHomerunTournament.Compare);

		reader.Close();
		return true;
	}

	#endregion

	#region Data

	/// <summary>
	/// The caller receives the table's own list, so sorting or editing it changes the table.
	/// </summary>
	public static List<LeagueHomerunTournament> GetDataList()
	{
		return Singleton<LeagueHomerunTournamentTBL>.Inst.lstData;
	}

	#endregion

}
