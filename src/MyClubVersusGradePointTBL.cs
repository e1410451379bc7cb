/*
 * Loads versus-mode grade rows into a list and looks them up by TID, by type and kind, or by the
 * point range that contains a score. Each row has nine scalar columns followed by five search
 * section TIDs. Every lookup scans in file order and returns the first match.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubVersusGradePointTBL : Singleton<MyClubVersusGradePointTBL>, ITable
{
	List<MyClubVersusGradePointData> lst;

	public MyClubVersusGradePointTBL()
	{
		lst = new List<MyClubVersusGradePointData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubVersusGradePoint");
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
			MyClubVersusGradePointData data = new MyClubVersusGradePointData();
			int i = 0;

			data.tid = int.Parse(values[i++]);
			data.type = int.Parse(values[i++]);
			data.kind = int.Parse(values[i++]);
			data.name = values[i++];
			data.stringID = int.Parse(values[i++]);
			data.minPoint = int.Parse(values[i++]);
			data.maxPoint = int.Parse(values[i++]);
			data.icon = values[i++];
			data.startPoint = int.Parse(values[i++]);

			// The five search section TIDs always fill a new five-element array.
			data.searchSectionTID = new int[5];
			for (int j = 0; j < 5; ++j)
			{
				data.searchSectionTID[j] = int.Parse(values[i++]);
			}
			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Returns a new list of every grade of this type in file order, empty when none match.
	/// </summary>
	public static List<MyClubVersusGradePointData> GetDatasByType(int type)
	{
		List<MyClubVersusGradePointData> datas = new List<MyClubVersusGradePointData>();
		foreach (MyClubVersusGradePointData data in Inst.lst)
		{
			if (data.type == type)
			{
				datas.Add(data);
			}
		}

		return datas;
	}

	/// <summary>
	/// Runs the same search as GetGradeTIDByGradeKind, but returns the whole row, or null.
	/// </summary>
	static public MyClubVersusGradePointData GetData(int type, int kind)
	{
		foreach (MyClubVersusGradePointData data in Inst.lst)
		{
			if (data.type == type && data.kind == kind)
			{
				return data;
			}
		}

		return null;
	}
	
	static public MyClubVersusGradePointData GetData(int TID)
	{
		foreach (MyClubVersusGradePointData data in Inst.lst)
		{
			if (data.tid == TID)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// Both bounds are inclusive: with minPoint 0 and maxPoint 999, a point of 999 matches; if
	/// ranges overlap, the earlier row wins.
	/// </summary>
	static public MyClubVersusGradePointData GetDataByPoint(int type, int point)
	{
		foreach (MyClubVersusGradePointData data in Inst.lst)
		{
			if (data.type == type && data.minPoint <= point && point <= data.maxPoint)
			{
				return data;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns -1, not null, when no row matches.
	/// </summary>
	static public int GetGradeTIDByGradeKind(int type, int kind)
	{
		foreach (MyClubVersusGradePointData data in Inst.lst)
		{
			if (data.type == type && data.kind == kind)
			{
				return data.tid;
			}
		}

		return -1;
	}
}
