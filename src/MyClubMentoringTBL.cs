/*
 * Loads mentoring rows from the MyClubMentoring table into a list and looks them up by card kind
 * and skill count. Initialize fills the list through LoadData, Destroy empties it, and GetData
 * scans it in file order through the singleton instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubMentoringTBL : Singleton<MyClubMentoringTBL>, ITable
{
	List<MyClubMentoringData> lst;

	public MyClubMentoringTBL()
	{
		lst = new List<MyClubMentoringData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubMentoring");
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
			MyClubMentoringData data = new MyClubMentoringData();
			int i = 0;

			data.cardKindTID = int.Parse(values[i++]);
			data.kindValue = int.Parse(values[i++]);
			data.skillCount = int.Parse(values[i++]);
			data.countValue = int.Parse(values[i++]);
			lst.Add(data);
		}

		reader.Close();

		return true;
	}


	/// <summary>
	/// Returns the first row in file order that matches both keys, or null when none does; a later
	/// row with the same pair is never reached.
	/// </summary>
	public static MyClubMentoringData GetData(int cardKindTID, int skillCount)
	{
		foreach (MyClubMentoringData data in Inst.lst)
		{
			if (data.cardKindTID == cardKindTID && data.skillCount == skillCount)
			{
				return data;
			}
		}

		return null;
	}
}
