/*
 * Loads uniform patch stat bonuses into a list and returns the first row for a patch tID, or null.
 * Each row has the tID, a name string ID and twenty-one stat values.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubUniformPatchStatTBL : Singleton<MyClubUniformPatchStatTBL>, ITable
{
	List<MyClubUniformPatchStatData> lst;

	public MyClubUniformPatchStatTBL()
	{
		lst = new List<MyClubUniformPatchStatData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubUniformPatchStat");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
		{
			return false;
		}

		string[] values;
		while (reader.ReadLine(out values))
		{
			MyClubUniformPatchStatData data = new MyClubUniformPatchStatData();
			int i = 0;

			data.tID = int.Parse(values[i++]);
			data.stringID = int.Parse(values[i++]);

			// Column j is stored under PlayerDetailStat j, so the stat columns must follow the
			// enum's order from 0 to 20.
			for (int j = 0; j < 21; ++j)
			{
				int statValue = int.Parse(values[i++]);
				data.addStat.Set((PlayerDetailStat)j, statValue);
			}

			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	static public MyClubUniformPatchStatData GetData(int tID)
	{
		foreach (MyClubUniformPatchStatData data in Inst.lst)
		{
			if (data.tID == tID)
			{
				return data;
			}
		}

		return null;
	}
}
