/*
 * Maps a final pennant-race rank to a money reward. Rows are kept in file order. GetData scans
 * them linearly for the first row whose rank matches, and logs and returns null when none does.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaguePennantRaceRewardData
{
	public int teamRank;
	public int rewardMoney;
}

public class LeaguePennantRaceRewardTBL : Singleton<LeaguePennantRaceRewardTBL>, ITable
{
	#region Variables

	private List<LeaguePennantRaceRewardData> lstData;

	#endregion

	#region Construct

	public LeaguePennantRaceRewardTBL()
	{
		// An initial capacity of 10 only presizes the list; more rows still load.
		lstData = new List<LeaguePennantRaceRewardData> (10);
	}

	#endregion

	#region Load

	public string ToString()
	{
		return string.Format("LeaguePennantRaceRewardTBL({0})",
			lstData.Count
		);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "LeaguePennantRaceReward");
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

			var data = new LeaguePennantRaceRewardData();

			int it = 0;

			data.teamRank = int.Parse(line[it++]);
			data.rewardMoney = int.Parse(line[it++]);

			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	#endregion

	#region Data

	/// <summary>
	/// With duplicate ranks the earliest row in the file wins; data is null whenever false is
	/// returned.
	/// </summary>
	private bool TryGetData(int rank, out LeaguePennantRaceRewardData data)
	{
		for (int i = 0; i < lstData.Count; ++i) {
			if (lstData [i].teamRank == rank) {
				data = lstData [i];
				return true;
			}
		}
		data = null;
		return false;
	}

	/// <summary>
	/// Callers get the stored object, so changing its fields alters the table.
	/// </summary>
	public static LeaguePennantRaceRewardData GetData(int rank)
	{
		LeaguePennantRaceRewardData data = null;
		if (!Singleton<LeaguePennantRaceRewardTBL>.Inst.TryGetData (rank, out data)) {
			Debug.LogErrorFormat ("[TBL] {0} : rank({1}) reward is not exists!", Singleton<LeaguePennantRaceRewardTBL>.Inst.ToString (), rank);
			return null;
		}

		return data;
	}

	#endregion
}
