/*
 * Loads promotion rows into a list and serves them filtered by type and class, or returns the
 * first row of a type. Each row has seven columns, and the last one, a probability, is parsed as a
 * long.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubPromoteTBL : Singleton<MyClubPromoteTBL>, ITable
{
	List<MyClubPromoteData> lst;

	public MyClubPromoteTBL()
	{
		lst = new List<MyClubPromoteData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubPromote");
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
			MyClubPromoteData data = new MyClubPromoteData();
			int i = 0;

			data.cardKindTID = int.Parse(values[i++]);
			data.type = int.Parse(values[i++]);
			data.moneyType = int.Parse(values[i++]);
			data.moneyValue = int.Parse(values[i++]);
			data.classTID = int.Parse(values[i++]);
			data.growCardKindTID = int.Parse(values[i++]);
			data.getProb = long.Parse(values[i++]);
			lst.Add(data);
		}

		reader.Close();

		return true;
	}


	/// <summary>
	/// Builds a new list of every row that matches both type and classTID, in file order; the list
	/// is empty, never null, when nothing matches.
	/// </summary>
	public static List<MyClubPromoteData> GetDatas(int type, int classTID)
	{
		List<MyClubPromoteData> datas = new List<MyClubPromoteData>();
		foreach (MyClubPromoteData data in Inst.lst)
		{
			if (data.type == type && data.classTID == classTID)
			{
				datas.Add(data);
			}
		}

		return datas;
	}

	/// <summary>
	/// Returns only the first matching row, or null.
	/// </summary>
	static public MyClubPromoteData GetDataByType(int type)
	{
		foreach (MyClubPromoteData data in Inst.lst)
		{
			if (data.type == type )
			{
				return data;
			}
		}

		return null;
	}
}
