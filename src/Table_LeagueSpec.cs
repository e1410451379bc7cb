/*
 * Loads per-difficulty league specs from TBL/LeagueSpec: a year, a difficulty, a schedule string
 * and up to 30 team TIDs per row. Rows are sorted so the highest difficulty comes first.
 * Initialize also initializes LeagueScheduleTBL after this table loads, and Destroy tears both
 * down, so the two tables live and die together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeagueSpecData
{
	public int year;
	public int difficult;
	public string schedule;
	public List<int> teams;

	public enum Value
	{
		/// <summary>
		/// Sets the number of team columns read per row and the starting capacity of teams.
		/// </summary>
		MaxTeam = 30,			//최대값-
	}

	public LeagueSpecData()
	{
		year = 0;
		difficult = 0;
		schedule = null;
		teams = new List<int>((int)Value.MaxTeam);
	}

	/// <summary>
	/// The comparison is reversed, so higher difficulty sorts first: 3, 1, 2 becomes 3, 2, 1. Equal
	/// difficulties return 0, and List.Sort may reorder them.
	/// </summary>
	static public int Compare(LeagueSpecData left, LeagueSpecData right)
	{
		if (left.difficult < right.difficult)
			return 1;
		else if (left.difficult > right.difficult)
			return -1;

		return 0;
	}
}

public class LeagueSpecTBL : Singleton<LeagueSpecTBL>, ITable
{
	List<LeagueSpecData> lstData;

	public LeagueSpecTBL()
	{
		lstData = new List<LeagueSpecData>();
	}

	public override string ToString()
	{
		return string.Format("LeagueSpecTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		if (!LoadData("TBL", "LeagueSpec"))
			return false;

		return Singleton<LeagueScheduleTBL>.Inst.Initialize();
	}

	public void Destroy()
	{
		lstData.Clear();
		Singleton<LeagueScheduleTBL>.Inst.Destroy();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] strArray;
		while (reader.ReadLine(out strArray))
		{
			LeagueSpecData data = new LeagueSpecData();

			int index = 0;
			data.year = int.Parse(strArray[index++]);
			data.difficult = int.Parse(strArray[index++]);
			data.schedule = strArray[index++];

			for (int i = 0; i < (int)LeagueSpecData.Value.MaxTeam; ++i)
			{
				// index has already advanced when a non-numeric cell throws, so skipping that cell
				// keeps the later team columns aligned. Zero or negative IDs are left out of
				// teams.
				try
				{
					int teamTID = int.Parse(strArray[index++]);
					if (0 < teamTID)
						data.teams.Add(teamTID);
				}
				catch (FormatException)
				{ }
			}

			lstData.Add(data);
		}

		SortData();
		reader.Close();
		return true;
	}

	void SortData()
	{
		lstData.Sort(LeagueSpecData.Compare);
	}

	/// <summary>
	/// Returns the first match in sorted order, or null with false.
	/// </summary>
	bool TryGetData(int difficult, out LeagueSpecData data)
	{
		for (int i = 0; i < lstData.Count; ++i)
		{
			if (lstData[i].difficult == difficult)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		return false;
	}

	static public List<LeagueSpecData> GetDataList()
	{
		return Inst.lstData;
	}

	/// <summary>
	/// Returns null and logs an error when no row has that difficulty.
	/// </summary>
	static public LeagueSpecData GetData(int difficult)
	{
		LeagueSpecData data = null;
		if (!Inst.TryGetData(difficult, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : League({1}) is not exists!", Inst, difficult);
		}
		return data;
	}
}
