/*
 * Loads tendency rows into a dictionary keyed by tendencyTID. Lookups go through the shared
 * instance, so Initialize must run first. A lookup of zero means "no tendency" and is not logged.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefineTendencyData
{
	public int tendencyTID;

	public string name;

	public string iconName;

	public int descTID;

	public int offDefType;

	public int situationType;

	public int situationValue;

	public int requisiteTID;

	public int statTID;

	public int actionTID;

	public int motionTID;
}

public class PlayerDefineTendencyTBL : Singleton<PlayerDefineTendencyTBL>, ITable
{
	private Dictionary<int, PlayerDefineTendencyData> dicData;

	public PlayerDefineTendencyTBL()
	{
		dicData = new Dictionary<int, PlayerDefineTendencyData>();
	}

	public new string ToString()
	{
		return string.Format("PlayerDefineTendencyTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefineTendency");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (!tableReader.Open(path, file, false))
		{
			return false;
		}
		string[] value = null;
		while (tableReader.ReadLine(out value))
		{
			PlayerDefineTendencyData playerDefineTendencyData = new PlayerDefineTendencyData();
			int index = 0;
			// Only the first seven columns are read, in this order. int.Parse throws on text that
			// is not a number, and a duplicate tendencyTID makes Add throw.
			playerDefineTendencyData.tendencyTID = int.Parse(value[index++]);
			playerDefineTendencyData.name = value[index++];
			playerDefineTendencyData.iconName = value[index++];
			playerDefineTendencyData.descTID = int.Parse(value[index++]);
			playerDefineTendencyData.offDefType = int.Parse(value[index++]);
			playerDefineTendencyData.situationType = int.Parse(value[index++]);
			playerDefineTendencyData.situationValue = int.Parse(value[index++]);
			dicData.Add(playerDefineTendencyData.tendencyTID, playerDefineTendencyData);
		}
		tableReader.Close();
		return true;
	}

	public static PlayerDefineTendencyData GetData(int TID)
	{
		PlayerDefineTendencyData value = null;
		// The && skips the error log when TID is 0, so 0 returns null silently while any other
		// missing ID is logged.
		if (!Singleton<PlayerDefineTendencyTBL>.Inst.dicData.TryGetValue(TID, out value) && TID != 0)
		{
			Debug.LogErrorFormat("[TBL] {0} : Player tendency({1}) is not exists!", Singleton<PlayerDefineTendencyTBL>.Inst.ToString(), TID);
		}
		return value;
	}

	/// <summary>
	/// Returns true as soon as one positive ID is found in the table. An empty array returns false,
	/// and a null array throws.
	/// </summary>
	public static bool IsTendency(int[] TID)
	{
		for (int i = 0; i < TID.Length; i++)
		{
			// Zero and negative IDs are skipped before the lookup, so they never produce a log
			// entry.
			if (0 < TID[i] && GetData(TID[i]) != null)
			{
				return true;
			}
		}
		return false;
	}
}
