/*
 * Loads difficulty settings rows from the TBL/LeagueSettingDifficult table into a list, sorts them
 * with LeagueSettingDifficult.Compare, and serves them through static accessors on the singleton
 * instance. Initialize must run before GetData, GetList or maxLevel can find anything, and Destroy
 * empties the list again. Each row is parsed by position, so the table's column order must match
 * the order of the reads below, including the columns that are stepped over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//리그 세팅 관련
public class LeagueSettingDifficultTBL : Singleton<LeagueSettingDifficultTBL>, ITable
{
	List<LeagueSettingDifficult> lstData;

	public LeagueSettingDifficultTBL()
	{
		lstData = new List<LeagueSettingDifficult>();
	}

	/// <summary>
	/// This is the number of loaded rows, not the largest difficulty value. It is 0 before loading
	/// and after Destroy.
	/// </summary>
	static public int maxLevel
	{
		get { return Singleton<LeagueSettingDifficultTBL>.Inst.lstData == null ? 0 : Singleton<LeagueSettingDifficultTBL>.Inst.lstData.Count; }
	}

	public override string ToString()
	{
		return string.Format("LeagueSettingDifficultTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		if (!LoadData("TBL", "LeagueSettingDifficult"))
			return false;

		return true;
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] strArray;
		while (reader.ReadLine(out strArray))
		{
			LeagueSettingDifficult data = new LeagueSettingDifficult();

			int index = 0;
			data.difficult = int.Parse(strArray[index++]);
			data.difficultName = strArray[index++];
			data.descStringID = int.Parse(strArray[index++]);
			data.aiSensitive = int.Parse(strArray[index++]);
			data.playerEnchant = int.Parse(strArray[index++]);
			// One type/value column pair is read for each slot of playerAddStat, so the array's
			// length fixes how many columns this loop consumes.
			for(int buff = 0; buff < data.playerAddStat.Length; ++buff)
			{
				int type = int.Parse(strArray[index++]);
				int value = int.Parse(strArray[index++]);
				data.playerAddStat[buff] = new AddStatData((PlayerDetailStat)type, value);
			}
			data.gameCount = int.Parse(strArray[index++]);
			data.gameCountString = strArray[index++];
			// Invariant culture makes a cell such as "1.5" parse the same on every device locale.
			data.rewardRate = double.Parse(strArray[index++], System.Globalization.CultureInfo.InvariantCulture);
			data.openTerms = int.Parse(strArray[index++]);
			data.openTermsStringID = int.Parse(strArray[index++]);
			data.openTermsValue = int.Parse(strArray[index++]);
			// One column is stepped over here, and three more are stepped over below, so the
			// fields after them stay aligned with their cells.
			index += 1;
			data.homerunStadiumID = int.Parse(strArray[index++]);
			data.difficultIconName = strArray[index++];
			// Any positive cell means true; 0 or a negative cell means false.
			data.isHasPostSeason = int.Parse(strArray[index++]) > 0 ? true : false;
			data.aiTeamDeck = int.Parse(strArray[index++]);
			index += 3;
			data.enchantValue = int.Parse(strArray[index++]);
			data.limitMaxEnchant = int.Parse(strArray[index++]);	
			
			lstData.Add(data);
		}

		// Sorting happens before any lookup, so GetList and TryGetData see rows in Compare order.
		SortData();
		reader.Close();
		return true;
	}

	void SortData()
	{
		lstData.Sort(LeagueSettingDifficult.Compare);
	}

	/// <summary>
	/// Linear scan. If two rows share a difficulty, the first one in sorted order is returned.
	/// </summary>
	bool TryGetData(int difficult, out LeagueSettingDifficult data)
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

	/// <summary>
	/// Returns null and logs an error when no row matches, so callers must check for null.
	/// </summary>
	static public LeagueSettingDifficult GetData(int difficult)
	{
		LeagueSettingDifficult data = null;
		if (!Inst.TryGetData(difficult, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : level({1}) is not exists!", Inst, difficult);
		}
		return data;
	}

	/// <summary>
	/// Returns the live list, so any change a caller makes alters the table itself.
	/// </summary>
	static public List<LeagueSettingDifficult> GetList()
	{
		return Inst.lstData;
	}
}
