/*
 * Stores award rewards keyed by award type and ranking. Each row packs its type and ranking into
 * one integer key through MakeKey. The key maps to a gold amount plus one item built from an item
 * id and count. GetData rebuilds the same key to look a reward up.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaguePlayerRewardData
{
	public int gold;
	public ItemUnitEx item;
}

public class LeaguePlayerRewardTBL : Singleton<LeaguePlayerRewardTBL>, ITable
{
	#region Variables

	private Dictionary<int, LeaguePlayerRewardData> dicData;

	#endregion

	#region Construct

	public LeaguePlayerRewardTBL()
	{
		dicData = new Dictionary<int, LeaguePlayerRewardData> (90);
	}

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("LeaguePlayerRewardTBL({0})",
			dicData.Count
		);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "LeaguePlayerReward");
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

			int it = 0;

			// Rows need five integer columns: type, ranking, gold, item id and item count.
			int type = int.Parse(line[it++]);
			int ranking = int.Parse(line[it++]);

			int gold          = int.Parse(line[it++]);
			int itemTID       = int.Parse(line[it++]);
			int itemCount      = int.Parse(line[it++]);

			var data = new LeaguePlayerRewardData();
			data.gold = gold;
			data.item = new ItemUnitEx(itemTID, (long)itemCount);

			// Dictionary.Add throws on a repeated type and ranking pair, which ends the load.
			dicData.Add(MakeKey((LeagueSeason.PlayerAwardType)type, ranking), data);
		}
		reader.Close();
		return true;
	}

	#endregion

	#region Data

	/// <summary>
	/// Type occupies the bits from 16 up and ranking the low 16 bits; for example, type 2 and
	/// ranking 5 give 131072 | 5 = 131077. Keys stay distinct only while ranking is within
	/// 0..65535.
	/// </summary>
	public static int MakeKey (LeagueSeason.PlayerAwardType type, int ranking)
	{
		return ((((int)type) << 16) | ranking);
	}

	/// <summary>
	/// A missing type and ranking pair logs an error and returns null.
	/// </summary>
	public static LeaguePlayerRewardData GetData(LeagueSeason.PlayerAwardType type, int ranking)
	{
		var key = MakeKey (type, ranking);
		LeaguePlayerRewardData data = null;
		if (!Singleton<LeaguePlayerRewardTBL>.Inst.dicData.TryGetValue (key, out data)) {
			Debug.LogErrorFormat ("[TBL] {0} : reward({1},{2}) is not exists!", Singleton<LeaguePlayerRewardTBL>.Inst.ToString (), type, ranking);
			return null;
		}

		return data;
	}

	#endregion
}
