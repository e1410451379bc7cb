/*
 * Loads tutoring rows into a list and looks up a card kind's row, or its success probability, at a
 * level. Each row has four columns; the probability column is parsed as an int and then stored in
 * a long field.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubTutoringTBL : Singleton<MyClubTutoringTBL>, ITable
{
	List<MyClubTutoringData> lst;

	public MyClubTutoringTBL()
	{
		lst = new List<MyClubTutoringData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubTutoring");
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
			MyClubTutoringData data = new MyClubTutoringData();
			int i = 0;

			data.cardKindTID = int.Parse(values[i++]);
			data.level = int.Parse(values[i++]);
			data.needPoint = int.Parse(values[i++]);
			data.successProb = int.Parse(values[i++]);
			lst.Add(data);
		}

		reader.Close();

		return true;
	}


	/// <summary>
	/// Returns the first row matching both card kind and level, or null.
	/// </summary>
	static public MyClubTutoringData GetData(int cardKindTID, int level)
	{
		foreach (MyClubTutoringData data in Inst.lst)
		{
			if (data.cardKindTID == cardKindTID && data.level == level)
			{
				return data;
			}
		}

		return null;
	}


	/// <summary>
	/// Uses the same first-match search as GetData but returns the converted probability, which is
	/// 0 both when no row exists and when the stored value is not positive.
	/// </summary>
	static public int GetProb(int cardKindTID, int level)
	{
		foreach (MyClubTutoringData data in Inst.lst)
		{
			if (data.cardKindTID == cardKindTID && data.level == level )
			{
				return data.succeess;
			}
		}

		return 0;
	}
}
