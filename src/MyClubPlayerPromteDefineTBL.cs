/*
 * Loads per-card promotion flags into a list and answers whether a card kind can be upgraded.
 * LoadData turns the second column into a bool, and GetData returns the first row for a card kind,
 * or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubPlayerPromteDefineTBL : Singleton<MyClubPlayerPromteDefineTBL>, ITable
{
	List<MyClubPlayerPromteDefineData> lst;

	public MyClubPlayerPromteDefineTBL()
	{
		lst = new List<MyClubPlayerPromteDefineData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubPlayerPromteDefine");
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
			MyClubPlayerPromteDefineData data = new MyClubPlayerPromteDefineData();
			int i = 0;

			data.cardKindTID = int.Parse(values[i++]);
			int isAbleUpgrade = int.Parse(values[i++]);
			// Any positive value means true, and zero or a negative value means false; for
			// example, 2 gives true and 0 gives false.
			data.isAbleUpgrade = (isAbleUpgrade <= 0 ? false : true);
			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	static public MyClubPlayerPromteDefineData GetData(int cardKindTID)
	{
		foreach (MyClubPlayerPromteDefineData data in Inst.lst)
		{
			if (data.cardKindTID == cardKindTID)
			{
				return data;
			}
		}

		return null;
	}
}
