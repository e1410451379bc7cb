/*
 * Loads team-to-group pairs from TBL/LeagueTeamList and keeps each row both in a dictionary keyed
 * by teamTID and in a list in table order. Both collections hold the same objects, and Destroy
 * clears them together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeagueTeamListData
{
	public int teamTID;
	public int teamGroupTID;
}

public class LeagueTeamListTBL : Singleton<LeagueTeamListTBL>, ITable
{
	Dictionary<int, LeagueTeamListData> dicData;
	List<LeagueTeamListData> listData;

	public LeagueTeamListTBL()
	{
		dicData = new Dictionary<int, LeagueTeamListData>();
		listData = new List<LeagueTeamListData>();
	}

	public override string ToString()
	{
		return string.Format("LeagueTeamListTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		if (!LoadData("TBL", "LeagueTeamList"))
			return false;

		return true;
	}

	public void Destroy()
	{
		dicData.Clear();
		listData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] strArray;
		while (reader.ReadLine(out strArray))
		{
			LeagueTeamListData data = new LeagueTeamListData();

			int index = 0;
			data.teamTID = int.Parse(strArray[index++]);
			data.teamGroupTID = int.Parse(strArray[index++]);

			// A repeated teamTID throws here, before the list receives the row.
			dicData.Add(data.teamTID, data);
			listData.Add(data);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// Returns null and logs an error for an unknown team.
	/// </summary>
	static public LeagueTeamListData GetData(int teamTID)
	{
		LeagueTeamListData data = null;
		if (!Inst.dicData.TryGetValue(teamTID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : team.id({1}) is not exists!", Inst, teamTID);
		}
		return data;
	}

	/// <summary>
	/// Returns the live dictionary, so edits made by callers change the table.
	/// </summary>
	static public Dictionary<int, LeagueTeamListData> GetData()
	{
		return Inst.dicData;
	}

	static public List<LeagueTeamListData> GetDataList()
	{
		return Inst.listData;
	}
}
