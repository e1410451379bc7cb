/*
 * Loads trainer adjustment rows into a list and returns them by card kind. Each row fills six
 * columns: card kind, adjustment, the min and max of the range, and the cost type and value.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubTrainerTBL : Singleton<MyClubTrainerTBL>, ITable
{
	List<MyClubTrainerData> lst;

	public MyClubTrainerTBL()
	{
		lst = new List<MyClubTrainerData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubTrainer");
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
			MyClubTrainerData data = new MyClubTrainerData();
			int i = 0;

			data.cardKindTID = int.Parse(values[i++]);
			data.adjustStaff = int.Parse(values[i++]);
			data.valueMin = int.Parse(values[i++]);
			data.valueMax = int.Parse(values[i++]);
			data.moneyType = int.Parse(values[i++]);
			data.moneyValue = int.Parse(values[i++]);
			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Returns every row for the card kind in file order, as a new list that is empty when none
	/// match.
	/// </summary>
	static public List<MyClubTrainerData> GetDatas(int cardKindTID)
	{
		List<MyClubTrainerData> datas = new List<MyClubTrainerData>();
		foreach (MyClubTrainerData data in Inst.lst)
		{
			if (data.cardKindTID == cardKindTID) 
			{
				datas.Add(data);
			}
		}

		return datas;
	}

	/// <summary>
	/// Returns only the first row for the card kind, or null; later rows for the same card kind can
	/// be reached only through GetDatas.
	/// </summary>
	static public MyClubTrainerData GetData(int cardKindTID)
	{
		foreach (MyClubTrainerData data in Inst.lst)
		{
			if (data.cardKindTID == cardKindTID)
			{
				return data;
			}
		}

		return null;
	}

}
