/*
 * Loads daily mission rows from TBL/MissionDaily into a dictionary keyed by TID. GetData returns
 * null and logs an error when the TID is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyMissionTBLData
{
	public int TID;
	public int titleID;
	public int detailID;
	public int missionType;
	public int missionTypeValue;
	public int moveSceneNo;

	/// <summary>
	/// True only when moveSceneNo is above 100: 101 gives true and 100 gives false.
	/// </summary>
	public bool isScene { get { return this.moveSceneNo > 100 ? true : false; } }
}

public class MissionDailyTBL : Singleton<MissionDailyTBL>, ITable
{
	private Dictionary<int, DailyMissionTBLData> dicData;

	public MissionDailyTBL()
	{
		this.dicData = new Dictionary<int, DailyMissionTBLData>();
	}

	public override string ToString()
	{
		return string.Format("MissionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MissionDaily");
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
			DailyMissionTBLData data = new DailyMissionTBLData();

			int index = 0;
			data.TID = int.Parse(strArray[index++]);
			data.titleID = int.Parse(strArray[index++]);
			data.detailID = int.Parse(strArray[index++]);
			data.missionType = int.Parse(strArray[index++]);
			data.missionTypeValue = int.Parse(strArray[index++]);
			// Two columns between missionTypeValue and moveSceneNo are stepped over so the scene
			// number is read from the right cell.
			index += 2;
			data.moveSceneNo = int.Parse(strArray[index++]);

			// A repeated TID throws ArgumentException and ends the load.
			this.dicData.Add(data.TID, data);
		}

		reader.Close();
		return true;
	}

	static public DailyMissionTBLData GetData(int TID)
	{
		DailyMissionTBLData data = null;
		if (!Inst.dicData.TryGetValue(TID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst, TID);
		}
		return data;
	}
}
