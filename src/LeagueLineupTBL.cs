/*
 * Loads default lineups grouped by team. Each row gives a team, a card, a batting-order index and
 * a position. Add appends the row to the team's list and logs an error when a position under 10 is
 * already taken on that team, though the row is still kept. GetData returns a team's stored list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeagueLineupData
{
	public int teamTID;
	public int cardTID;
	public int lineupIndex;
	public int position;

	/// <summary>
	/// Copies all four fields into a new object, so edits to the copy leave the table's entry
	/// unchanged.
	/// </summary>
	public LeagueLineupData Clone()
	{
		var data = new LeagueLineupData ();
		data.teamTID = teamTID;
		data.cardTID = cardTID;
		data.lineupIndex = lineupIndex;
		data.position = position;

		return data;
	}
}

public class LeagueLineupTBL : Singleton<LeagueLineupTBL>, ITable
{
	#region Variables

	private Dictionary<int, List<LeagueLineupData>> dicData;

	#endregion

	#region Construct

	public LeagueLineupTBL()
	{
		dicData = new Dictionary<int, List<LeagueLineupData>> ();
	}

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("LeagueLineupTBL({0})",
			dicData.Count
		);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "LeagueLineup");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		var reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] line;
		while (reader.ReadLine(out line)) {
			var data = new LeagueLineupData();

			int it = 0;
			data.teamTID = int.Parse(line[it++]);
			data.cardTID = int.Parse(line[it++]);
			data.lineupIndex = int.Parse(line[it++]);
			data.position = int.Parse(line[it++]);

			Add(data);
		}
		reader.Close();
		return true;
	}

	#endregion

	#region Data

	/// <summary>
	/// The duplicate check runs only when the team already has a list, and only for positions below
	/// 10. For example, two rows with position 3 for one team log once and both stay, while two
	/// rows at position 12 log nothing.
	/// </summary>
	public void Add(LeagueLineupData data)
	{
		List<LeagueLineupData> list;
		if (dicData.TryGetValue(data.teamTID, out list)) {
			
			for (int i = 0; i < list.Count; ++i) {
				if (data.position < 10) {
					if (list [i].position == data.position)
						Debug.LogErrorFormat ("[TBL] {0} : position exists : {1}, {2}", ToString (), data.cardTID, list [i].cardTID);
				}
			}

			list.Add (data);
		}
		else {
			list = new List<LeagueLineupData> ();
			list.Add (data);
			dicData.Add (data.teamTID, list);
		}
	}

	/// <summary>
	/// Returns the stored list, not a clone; an unknown team logs an error and returns null.
	/// </summary>
	public static List<LeagueLineupData> GetData(int teamTID)
	{ 
		List<LeagueLineupData> list = null;
		if (!Singleton<LeagueLineupTBL>.Inst.dicData.TryGetValue (teamTID, out list)) {
			Debug.LogErrorFormat ("[TBL] {0} : team({1}) is not exists!", Singleton<LeagueLineupTBL>.Inst.ToString (), teamTID);
			return null;
		}

		return list;
	} 

	#endregion
}
