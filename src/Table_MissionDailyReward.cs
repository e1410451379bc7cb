/*
 * Loads daily mission rewards from TBL/MissionDailyReward into a dictionary keyed by TID. Each row
 * yields two reward items in column order. Both items are stored even when their values are zero.
 * GetData returns null and logs an error for an unknown TID.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyMissionRewardTBLData
{
	public class RewardItem
	{
		public int itemTID;
		public long itemCount;
	}

	public int TID;

	/// <summary>
	/// Initialized at declaration, so every new record starts with an empty list.
	/// </summary>
	public List<RewardItem> rewardItemList = new List<RewardItem>();
}

public class MissionDailyRewardTBL : Singleton<MissionDailyRewardTBL>, ITable
{
	private Dictionary<int, DailyMissionRewardTBLData> dicData;

	static public int goldTID { get; private set; }
	static public int cashTID { get; private set; }
	static public int freeCashTID { get; private set; }
	static public int mileageTID { get; private set; }

	public MissionDailyRewardTBL()
	{
		this.dicData = new Dictionary<int, DailyMissionRewardTBLData>();
	}

	public override string ToString()
	{
		return string.Format("MissionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MissionDailyReward");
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
			DailyMissionRewardTBLData data = new DailyMissionRewardTBLData();

			int index = 0;
			DailyMissionRewardTBLData.RewardItem item = null;
			data.TID = int.Parse(strArray[index++]);

			// Exactly two items are added per row, with no filtering, so callers must skip empty
			// entries themselves.
			for(int i = 0; i < 2; ++i)
			{
				item = new DailyMissionRewardTBLData.RewardItem();
				item.itemTID = int.Parse(strArray[index++]);
				// The cell is parsed as int and then widened to long, so a value outside int range
				// throws OverflowException.
				item.itemCount = int.Parse(strArray[index++]);
				data.rewardItemList.Add(item);
			}

			this.dicData.Add(data.TID, data);
		}

		reader.Close();
		return true;
	}

	static public DailyMissionRewardTBLData GetData(int TID)
	{
		DailyMissionRewardTBLData data = null;
		if (!Inst.dicData.TryGetValue(TID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst, TID);
		}
		return data;
	}
}
