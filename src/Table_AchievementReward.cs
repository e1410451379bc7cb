/*
 * Loads reward rows from TBL/AchievementReward into a dictionary keyed by TID. Each row has two
 * item/count column pairs, and only pairs with a positive item and a positive count are kept, so a
 * reward ends up with zero, one or two entries. GetData never returns null: an unknown TID yields
 * an empty record plus an error log.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementRewardTBLData
{
	public class RewardData
	{
		public int rewardItemTID;
		public long rewardCount;
	}

	public int TID;
	public List<RewardData> lstRewardDatas;

	public AchievementRewardTBLData()
	{
		// -1 marks a record that did not come from the table, which is what GetData hands back on
		// a miss.
		TID = -1;
		lstRewardDatas = new List<RewardData>();
	}
}

public class AchievementRewardTBL : Singleton<AchievementRewardTBL>, ITable
{
	Dictionary<int, AchievementRewardTBLData> dicData;

	public AchievementRewardTBL()
	{
		this.dicData = new Dictionary<int, AchievementRewardTBLData>();
	}

	public override string ToString()
	{
		return string.Format("MissionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "AchievementReward");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();

		if (!reader.Open(path, file, false))
			return false;

		string[] strArray;
		while (reader.ReadLine(out strArray))
		{
			AchievementRewardTBLData data = new AchievementRewardTBLData();

			int index = 0;

			data.TID = int.Parse(strArray[index++]);

			for(int i = 0; i < 2; ++i)
			{
				AchievementRewardTBLData.RewardData rewardData = new AchievementRewardTBLData.RewardData();
				rewardData = new AchievementRewardTBLData.RewardData();
				rewardData.rewardItemTID = int.Parse(strArray[index++]);
				rewardData.rewardCount = long.Parse(strArray[index++]);
				// For example, the pair (5001, 0) is dropped and (5001, 3) is kept.
				if (0 < rewardData.rewardItemTID && 0 < rewardData.rewardCount)
					data.lstRewardDatas.Add(rewardData);
			}

			// Dictionary.Add throws ArgumentException on a repeated TID, which stops the load.
			this.dicData.Add(data.TID, data);
		}

		reader.Close();
		return true;
	}

	static public AchievementRewardTBLData GetData(int TID)
	{
		AchievementRewardTBLData data = null;
		if (!Inst.dicData.TryGetValue(TID, out data))
		{
			data = new AchievementRewardTBLData();
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst, TID);
		}
		return data;
	}
}
