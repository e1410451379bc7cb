/*
 * Loads the change-cost rows of TBL/MissionDailyChange into a dictionary keyed by TID. Alongside
 * the load, it counts how many rows are free and how many are charged. A row with itemCount above
 * 0 counts as charged; 0 or below counts as free.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyMissionChangeTBLData
{
	public int TID;
	public int order;
	public int moneyType;
	public int itemCount;
}

public class MissionDailyChangeTBL : Singleton<MissionDailyChangeTBL>, ITable
{
	public int freeResetCount { get; private set; }
	public int chargeResetCount { get; private set; }

	private Dictionary<int, DailyMissionChangeTBLData> dicData;

	public MissionDailyChangeTBL()
	{
		this.dicData = new Dictionary<int, DailyMissionChangeTBLData>();
	}

	public override string ToString()
	{
		return string.Format("MissionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MissionDailyChange");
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

		// The counters are reset before reading so a reload counts from zero. Destroy does not
		// reset them.
		this.chargeResetCount = 0;
		this.freeResetCount = 0;

		string[] strArray;
		while (reader.ReadLine(out strArray))
		{
			DailyMissionChangeTBLData data = new DailyMissionChangeTBLData();

			int index = 0;
			data.TID = int.Parse(strArray[index++]);
			// order simply copies TID.
			data.order = data.TID;
			data.moneyType = int.Parse(strArray[index++]);
			data.itemCount = int.Parse(strArray[index++]);

			// For example, itemCounts of 0, 0 and 50 give a freeResetCount of 2 and a
			// chargeResetCount of 1.
			if (data.itemCount > 0)
				this.chargeResetCount++;
			else
				this.freeResetCount++;

			this.dicData.Add(data.TID, data);
		}

		reader.Close();
		return true;
	}

	static public DailyMissionChangeTBLData GetData(int TID)
	{
		DailyMissionChangeTBLData data = null;
		if (!Inst.dicData.TryGetValue(TID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst, TID);
		}
		return data;
	}
}
