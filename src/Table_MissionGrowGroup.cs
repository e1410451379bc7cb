/*
 * Loads group rows from TBL/MissionGrowGroup into a list and offers lookup by tID, lookup by
 * position, or the whole list. The static maxSeasonCount mirrors the row count after loading;
 * Destroy leaves it unchanged.
 */
using System.Collections.Generic;

public class MissionGrowGroupData
{
	public int tID;
	public int orderBy;
	public int titleID;
	public int descID;
	public int onTimer;
}

public class MissionGrowGroupTBL : Singleton<MissionGrowGroupTBL>, ITable
{
	List<MissionGrowGroupData> lst;
	public static int maxSeasonCount;

	public MissionGrowGroupTBL()
	{
		this.lst = new List<MissionGrowGroupData>();
		// The constructor sets the static count to 0 before any load.
		maxSeasonCount = 0;
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MissionGrowGroup");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] strArray;
		while (reader.ReadLine(out strArray))
		{
			MissionGrowGroupData data = new MissionGrowGroupData();

			int index = 0;
			data.tID = int.Parse(strArray[index++]);
			data.orderBy = int.Parse(strArray[index++]);
			data.titleID = int.Parse(strArray[index++]);
			data.descID = int.Parse(strArray[index++]);
			data.onTimer = int.Parse(strArray[index++]);

			lst.Add(data);
		}

		// Every row is counted, so GetSeasonMaxCount equals GetList().Count right after loading.
		maxSeasonCount = lst.Count;
		reader.Close();
		return true;
	}

	public static int GetSeasonMaxCount()
	{
		return maxSeasonCount;
	}

	/// <summary>
	/// Linear scan that returns the first match, or null without logging an error.
	/// </summary>
	static public MissionGrowGroupData GetDataByTID(int tID)
	{
		foreach(MissionGrowGroupData data in Inst.lst)
		{
			if (data.tID == tID)
				return data;
		}
		return null;
	}

	/// <summary>
	/// Returns null for an empty list or an index at or past the end. A negative index goes on to
	/// the list indexer, which throws ArgumentOutOfRangeException.
	/// </summary>
	static public MissionGrowGroupData GetDataByIndex(int index)
	{
		{
			if (Inst.lst == null)
				return null;

			if (Inst.lst.Count < 1)
				return null;

			if (Inst.lst.Count <= index)
				return null;

			return Inst.lst[index];
		}
	}

	static public List<MissionGrowGroupData> GetList()
	{
		return Inst.lst;
	}
}
