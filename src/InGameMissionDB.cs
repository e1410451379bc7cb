/*
 * Keeps in-game mission progress in PlayerPrefs, grouped by an integer flag: Season is 0 and
 * Versus_Action is 1. Each group stores a row count under InGameMissionCount_<flag>, and each row
 * has four int keys built by GetKey for template ID, value, the row's own flag and its position.
 * Load rebuilds dicMissions from those keys, Save writes the in-memory lists back, and Clear
 * deletes both the memory and the stored keys. Apply replaces a group's list in memory only.
 * OverLay updates the counts of matching rows and writes only their value keys at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;

/// <summary>
/// One mission row. Each IntDB keeps the PlayerPrefs key it was loaded from next to its value.
/// </summary>
public class InGameMissionDBData : DBBase
{
	public IntDB tID;
	public IntDB count;			//value
	public IntDB flag;
	public IntDB index;

	public InGameMissionDBData()
	{

	}

	/// <summary>
	/// Each IntDB is created on the first call and reused on later calls, so any code holding a
	/// reference to it sees the update.
	/// </summary>
	public void Set(string _keyTID, int _tID, string _keyValue, int _value, string _keyFlag, int _flag, string _keyIndex, int _inddx)
	{
		if (tID == null)
			tID = new IntDB(_keyTID, _tID);
		else
			tID.Set(_keyTID, _tID);

		if (count == null)
			count = new IntDB(_keyValue, _value);
		else
			count.Set(_keyValue, _value);

		if (flag == null)
			flag = new IntDB(_keyFlag, _flag);
		else
			flag.Set(_keyFlag, _flag);

		if (index == null)
			index = new IntDB(_keyIndex, _inddx);
		else
			index.Set(_keyIndex, _inddx);
	}


}

public class InGameMissionDB : IClientDB
{
	public enum Flag
	{
		Season       = 0,
		Versus_Action    = 1,
		Max,
	}

	public string uniqueKey;
	public event GenerateKeyHandler genkey;

	//key : flag, value : mission data
	public Dictionary<int, List<InGameMissionDBData>> dicMissions;

	public InGameMissionDB(string _uniqueKey, GenerateKeyHandler handler)
	{
		uniqueKey = _uniqueKey;
		genkey = handler;
		
		if (dicMissions == null)
			dicMissions = new Dictionary<int, List<InGameMissionDBData>>();

		// The dictionary starts empty, and nothing is read from PlayerPrefs until Load is called.
		dicMissions.Clear();
	}

	public void Load( int flag = -1)
	{
		// The whole dictionary is cleared even when only one flag is loaded, so the other groups
		// are missing from memory until they are loaded again.
		if (dicMissions != null)
			dicMissions.Clear();

		if (flag == -1)
		{
			for (int j = 0; j < (int)Flag.Max; j++)
			{
				// A count key that was never written reads as 0, PlayerPrefs.GetInt's default. A
				// group that was never saved therefore loads as an empty list rather than staying
				// absent.
				int count = PlayerPrefs.GetInt(string.Format("{0}{1}", "InGameMissionCount_", j));
				List<InGameMissionDBData> lst = new List<InGameMissionDBData>();
				for (int i = 0; i < count; i++)
				{
					InGameMissionDBData mission = new InGameMissionDBData();
					int tID = PlayerPrefs.GetInt(GetKey(j, i, 0));
					int value = PlayerPrefs.GetInt(GetKey(j, i, 1));
					int _flag = PlayerPrefs.GetInt(GetKey(j, i, 2));
					
					// The index field takes the loop position i. It is not read back from the
					// stored index key.
					mission.Set(GetKey(j, i, 0), tID,
						GetKey(j, i, 1), value,
						GetKey(j, i, 2), _flag,
						GetKey(j, i, 3), i);

					lst.Add(mission);
				}
				// Add would throw on a duplicate key, but the dictionary was cleared at the top of
				// this method.
				dicMissions.Add(j, lst);
			}
		}
		else
		{
			// Any integer flag is accepted here, including values outside the Flag enum.
			int count = PlayerPrefs.GetInt(string.Format("{0}{1}", "InGameMissionCount_", flag));
			List<InGameMissionDBData> lst = new List<InGameMissionDBData>();
			for (int i = 0; i < count; i++)
			{
				InGameMissionDBData mission = new InGameMissionDBData();
				int tID = PlayerPrefs.GetInt(GetKey(flag, i, 0));
				int value = PlayerPrefs.GetInt(GetKey(flag, i, 1));
				int _flag = PlayerPrefs.GetInt(GetKey(flag, i, 2));

				mission.Set(GetKey(flag, i, 0), tID,
					GetKey(flag, i, 1), value,
					GetKey(flag, i, 2), _flag,
					GetKey(flag, i, 3), i);

				lst.Add(mission);
			}
			dicMissions.Add(flag, lst);
		}
	}

	public void Save( int flag = -1)
	{
		// With -1, every row of each group is written at its list position, and nCount ends equal
		// to the list's Count. Groups missing from the dictionary are skipped and keep whatever
		// was stored before.
		if (flag == -1)
		{
			for (int j = 0; j < (int)Flag.Max; j++)
			{
				int nCount = 0;
				List<InGameMissionDBData> lst = GetDicList(j);
				if (lst == null)
					continue;

				for (int rowIndex = 0; rowIndex < lst.Count; rowIndex++)
				{
					nCount++;

					PlayerPrefs.SetInt(GetKey(j, rowIndex, 0), lst[rowIndex].tID.value);
					PlayerPrefs.SetInt(GetKey(j, rowIndex, 1), lst[rowIndex].count.value);
					PlayerPrefs.SetInt(GetKey(j, rowIndex, 2), lst[rowIndex].flag.value);
					PlayerPrefs.SetInt(GetKey(j, rowIndex, 3), rowIndex);
					
				}
				PlayerPrefs.SetInt(string.Format("{0}{1}", "InGameMissionCount_", j), nCount);
			}
		}
		else
		{
			// Example: saving flag 1 with rows whose flag values are 1, 0, 1 writes two rows at
			// positions 0 and 1 and stores a count of 2. Keys left over from an earlier, longer
			// save stay in PlayerPrefs, but Load never reads them because it stops at the count.
			int nCount = 0;
			List<InGameMissionDBData> lst = GetDicList(flag);
			if (lst == null)
				return;

			for (int rowIndex = 0; rowIndex < lst.Count; rowIndex++)
			{
				// Only rows whose own flag value equals the group flag are counted here, and they
				// are written one after another from position 0.
				if (lst[rowIndex].flag.value == flag)
				{
					PlayerPrefs.SetInt(GetKey(flag, nCount, 0), lst[rowIndex].tID.value);
					PlayerPrefs.SetInt(GetKey(flag, nCount, 1), lst[rowIndex].count.value);
					PlayerPrefs.SetInt(GetKey(flag, nCount, 2), lst[rowIndex].flag.value);
					PlayerPrefs.SetInt(GetKey(flag, nCount, 3), nCount);
					nCount++;
				}
			}
			PlayerPrefs.SetInt(string.Format("{0}{1}", "InGameMissionCount_", flag), nCount);
		}
	}

	public void Clear(int flag = -1)
	{
		// Deletion is driven by the stored count, so row keys written beyond that count are not
		// removed.
		if (flag == -1)
		{
			dicMissions.Clear();

			if (flag == -1)
			{
				for (int j = 0; j < (int)Flag.Max; j++)
				{
					int count = PlayerPrefs.GetInt(string.Format("{0}{1}", "InGameMissionCount_", j));
					for (int i = 0; i < count; i++)
					{
						PlayerPrefs.DeleteKey(GetKey(j, i, 0));
						PlayerPrefs.DeleteKey(GetKey(j, i, 1));
						PlayerPrefs.DeleteKey(GetKey(j, i, 2));
						PlayerPrefs.DeleteKey(GetKey(j, i, 3));
					}
					PlayerPrefs.DeleteKey(string.Format("{0}{1}", "InGameMissionCount_", j));
				}
			}
		}
		else
		{
			// Removing a flag that is not in the dictionary simply does nothing.
			dicMissions.Remove(flag);

			int count = PlayerPrefs.GetInt(string.Format("{0}{1}", "InGameMissionCount_", flag));
			for (int i = 0; i < count; i++)
			{
				PlayerPrefs.DeleteKey(GetKey(flag, i, 0));
				PlayerPrefs.DeleteKey(GetKey(flag, i, 1));
				PlayerPrefs.DeleteKey(GetKey(flag, i, 2));
				PlayerPrefs.DeleteKey(GetKey(flag, i, 3));
			}
			PlayerPrefs.DeleteKey(string.Format("{0}{1}", "InGameMissionCount_", flag));
		}
	}

	public void Apply(DBBase _data, int flag = -1)
	{
		
	}

	/// <summary>
	/// Replaces one group's list in memory. A flag of -1 is ignored, entries of other DBBase types
	/// are dropped, and nothing reaches PlayerPrefs until Save runs. The rows kept are the caller's
	/// own objects, not copies.
	/// </summary>
	public void Apply(List<DBBase> lst, int flag = -1)
	{
		if (flag == -1)
			return;

		if (dicMissions.ContainsKey(flag))
			dicMissions.Remove(flag);

		List<InGameMissionDBData> missions = new List<InGameMissionDBData>();
		for (int i = 0; i < lst.Count; i++)
		{
			InGameMissionDBData data = lst[i] as InGameMissionDBData;
			if (data == null)
				continue;

			missions.Add(data);
		}
		dicMissions.Add(flag, missions);
	}

	/// <summary>
	/// Rows are matched by template ID and every match takes the new count. Each match writes its
	/// value key right away, using the row's index field as the position: for flag 0 and index 2
	/// the key is InGameMission_Flag_0_value_2.
	/// </summary>
	public void OverLay(DBBase _data, int flag)
	{
		if (_data == null)
			return;

		var data = _data as InGameMissionDBData;
		if (data == null)
			return;
		
		var lstFlag = GetDicList(flag);
		if (lstFlag == null)
			return;

		foreach (var mission in lstFlag)
		{
			if (mission.tID.value == data.tID.value)
			{
				PlayerPrefs.SetInt(GetKey(flag, mission.index.value, 1), data.count.value);
				mission.count.value = data.count.value;
			}
		}

		//dic exchange
		if (dicMissions.ContainsKey(flag))
		{
			dicMissions.Remove(flag);
			dicMissions.Add(flag, lstFlag);
		}
	}

	/// <summary>
	/// Returns null for a flag that was never loaded or applied, because TryGetValue leaves
	/// missions null when the key is missing.
	/// </summary>
	public List<InGameMissionDBData> GetDicList(int flag)
	{
		List < InGameMissionDBData > missions = null;
		if (false == dicMissions.TryGetValue(flag, out missions))
		{

		}
		return missions;
	}

	/// <summary>
	/// dbData picks the field: 0 is tID, 1 is value, 2 is flag and 3 is index. For example,
	/// GetKey(1, 4, 0) gives InGameMission_Flag_1_tID_4. Any other dbData returns an empty string.
	/// </summary>
	public static string GetKey(int flag, int idx, int dbData)
	{
		switch (dbData)
		{
			case 0: return string.Format("InGameMission_Flag_{0}_tID_{1}", flag, idx);
			case 1: return string.Format("InGameMission_Flag_{0}_value_{1}", flag, idx);
			case 2: return string.Format("InGameMission_Flag_{0}_flag_{1}", flag, idx);
			case 3: return string.Format("InGameMission_Flag_{0}_index_{1}", flag, idx);
		}

		return string.Empty;
	}
}
