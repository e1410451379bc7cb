/*
 * Loads uniform patch effect rows into a list and returns the first one for a patch tID, or null.
 * Each row has the tID followed by two target and stat TID pairs, five columns in all.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubUniformPatchEffectTBL : Singleton<MyClubUniformPatchEffectTBL>, ITable
{
	List<MyClubUniformPatchEffectData> lst;

	public MyClubUniformPatchEffectTBL()
	{
		lst = new List<MyClubUniformPatchEffectData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubUniformPatchEffect");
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
			MyClubUniformPatchEffectData data = new MyClubUniformPatchEffectData();
			int i = 0;

			data.tID = int.Parse(values[i++]);

			// The data constructor already created both Effect objects, so this loop only fills
			// them.
			for (int j = 0; j < data.effects.Length; ++j)
			{
				data.effects[j].targetTID = int.Parse(values[i++]);
				data.effects[j].addStatTID = int.Parse(values[i++]);
			}

			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	static public MyClubUniformPatchEffectData GetData(int tID)
	{
		for (int i = 0; i < Inst.lst.Count; ++i)
		{
			if (Inst.lst[i].tID == tID)
				return Inst.lst[i];
		}

		return null;
	}
}
