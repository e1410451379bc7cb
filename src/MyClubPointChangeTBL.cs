/*
 * Loads point-change rules into a list in file order and looks them up by tID or by type and
 * value. Each row has five columns, and the second is cast to MyClubPointChangeData.Type.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubPointChangeTBL : Singleton<MyClubPointChangeTBL>, ITable
{
	List<MyClubPointChangeData> lst;

	public MyClubPointChangeTBL()
	{
		lst = new List<MyClubPointChangeData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubPointChange");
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
			MyClubPointChangeData data = new MyClubPointChangeData();
			int i = 0;

			data.tID = int.Parse(values[i++]);
			data.type = (MyClubPointChangeData.Type)int.Parse(values[i++]);
			data.valueMin = int.Parse(values[i++]);
			data.valueMax = int.Parse(values[i++]);
			data.stringID = int.Parse(values[i++]);

			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	static public MyClubPointChangeData GetData(int tID)
	{
		foreach (MyClubPointChangeData data in Inst.lst)
		{
			if (data.tID == tID)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// A row matches only when value equals valueMin exactly, and valueMax is not consulted, so a
	/// value above valueMin but inside the range finds nothing.
	/// </summary>
	static public MyClubPointChangeData GetData(MyClubPointChangeData.Type type, int value)
	{
		foreach (MyClubPointChangeData data in Inst.lst)
		{
			if (data.type == type && data.valueMin == value)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the table's own list, not a copy, so any change a caller makes alters the loaded
	/// table.
	/// </summary>
	static public List<MyClubPointChangeData> GetDatas()
	{
		return Inst.lst;
	}
}
