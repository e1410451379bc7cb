/*
 * Indexes per-card league player info by card id. Each row holds a card id, a condition id and
 * three attribute ids, matching the three slots every LeaguePlayerinfoData allocates.
 * GetConditionTID wraps GetData for the condition lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaguePlayerinfoData
{
	public int cardTID;
	public int conditionTID;
	public int[] attributeTIDs;

	public LeaguePlayerinfoData()
	{
		attributeTIDs = new int[3];
	}
}

public class LeaguePlayerinfoTBL : Singleton<LeaguePlayerinfoTBL>, ITable
{
	#region Variables

	private Dictionary<int, LeaguePlayerinfoData> dicData;

	#endregion

	#region Construct

	public LeaguePlayerinfoTBL()
	{
		dicData = new Dictionary<int, LeaguePlayerinfoData> ();
	}

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("LeaguePlayerinfoTBL({0})",
			dicData.Count
		);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "LeaguePlayerinfo");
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
			var data = new LeaguePlayerinfoData();

			int it = 0;
			data.cardTID = int.Parse(line[it++]);
			data.conditionTID = int.Parse(line[it++]);
			// The loop length comes from the data object's array, so each row needs 2 + 3 columns;
			// changing the array size changes the expected column count.
			for (int i = 0; i < data.attributeTIDs.Length; ++i) {
				data.attributeTIDs[i] = int.Parse(line[it++]);
			}

			// A card id that appears twice makes Dictionary.Add throw.
			dicData.Add(data.cardTID, data);
		}
		reader.Close();
		return true;
	}

	#endregion

	#region Data

	public static LeaguePlayerinfoData GetData(int cardTID)
	{
		LeaguePlayerinfoData data = null;
		if (!Singleton<LeaguePlayerinfoTBL>.Inst.dicData.TryGetValue (cardTID, out data)) {
			Debug.LogErrorFormat ("[TBL] {0} : id({1}) is not exists!", Singleton<LeaguePlayerinfoTBL>.Inst.ToString (), cardTID);
			return null;
		}

		return data;
	}

	/// <summary>
	/// Returns 0 for an unknown card after GetData has logged the error, so 0 also signals missing
	/// data.
	/// </summary>
	public static int GetConditionTID(int cardTID)
	{
		var data = GetData (cardTID);
		if (data != null) {
			return data.conditionTID;
		}
		return 0;
	}

	#endregion
}
