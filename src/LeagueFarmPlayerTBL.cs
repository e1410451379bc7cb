/*
 * Groups farm players by team from the LeagueFarmPlayer table. Each row gives a team and a card.
 * Add appends the row to that team's list, creating the list on the team's first row, so each
 * team's players keep file order. GetData hands back the stored list for a team.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeagueFarmPlayerData
{
	public int teamTID;
	public int cardTID;	
}

public class LeagueFarmPlayerTBL : Singleton<LeagueFarmPlayerTBL>, ITable
{
	#region Variables

	private Dictionary<int, List<LeagueFarmPlayerData>> dicData;

	#endregion

	#region Construct

	public LeagueFarmPlayerTBL()
	{
		dicData = new Dictionary<int, List<LeagueFarmPlayerData>> ();
	}

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("LeagueFarmPlayerTBL({0})",
			dicData.Count
		);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "LeagueFarmPlayer");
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
			var data = new LeagueFarmPlayerData();

			int it = 0;
			// Rows need two integer columns; a parse failure throws and ends the load.
			data.teamTID = int.Parse(line[it++]);
			data.cardTID = int.Parse(line[it++]);

			Add(data);
		}
		reader.Close();
		return true;
	}

	#endregion

	#region Data

	/// <summary>
	/// Duplicates are not checked, so a card listed twice for one team appears twice in that team's
	/// list.
	/// </summary>
	public void Add(LeagueFarmPlayerData data)
	{
		List<LeagueFarmPlayerData> list;
		if (dicData.TryGetValue(data.teamTID, out list)) {
			list.Add (data);
		}
		else {
			list = new List<LeagueFarmPlayerData> ();
			list.Add (data);
			dicData.Add (data.teamTID, list);
		}
	}

	/// <summary>
	/// Returns the table's own list, so changes made by the caller change the table. An unknown
	/// team logs an error and yields null, which callers must handle.
	/// </summary>
	public static List<LeagueFarmPlayerData> GetData(int teamTID)
	{ 
		List<LeagueFarmPlayerData> list = null;
		if (!Singleton<LeagueFarmPlayerTBL>.Inst.dicData.TryGetValue (teamTID, out list))
		{
			Debug.LogErrorFormat ("[TBL] {0} : team({1}) is not exists!", Singleton<LeagueFarmPlayerTBL>.Inst.ToString (), teamTID);
			return null;
		}

		return list;
	} 

	#endregion
}
