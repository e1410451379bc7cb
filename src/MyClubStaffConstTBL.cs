/*
 * Loads staff definitions from the file named MyClubStaff into a list and looks them up by TID, or
 * collects them by staff type. Each row has eleven columns; type and grade are cast to their
 * enums, and the two resource names are kept as raw strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubStaffConstTBL : Singleton<MyClubStaffConstTBL>, ITable
{
	List<MyClubStaffConstData> lst;

	public MyClubStaffConstTBL()
	{
		lst = new List<MyClubStaffConstData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubStaff");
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
			MyClubStaffConstData data = new MyClubStaffConstData();
			int i = 0;

			data.TID = int.Parse(values[i++]);
			data.type = (MyClubStaffConstData.Type)int.Parse(values[i++]);
			data.grade = (MyClubStaffConstData.Grade)int.Parse(values[i++]);
			data.moneyType = int.Parse(values[i++]);
			data.moneyValue = int.Parse(values[i++]);
			data.expireTime = int.Parse(values[i++]);
			data.nRate = int.Parse(values[i++]);
			data.effTarget = int.Parse(values[i++]);
			data.rescBg = values[i++];
			data.rescIcon = values[i++];
			data.stringID = int.Parse(values[i++]);
			lst.Add(data);
		}

		reader.Close();

		return true;
	}


	/// <summary>
	/// Returns the first row with this TID in file order, or null when there is none.
	/// </summary>
	static public MyClubStaffConstData GetData(int TID)
	{
		foreach (MyClubStaffConstData data in Inst.lst)
		{
			if (data.TID == TID)
			{
				return data;
			}
		}

		return null;
	}
	
	/// <summary>
	/// Builds a fresh list on each call, and the list is empty when no row has this type.
	/// </summary>
	static public List<MyClubStaffConstData> GetListByType(MyClubStaffConstData.Type type)
	{
		List<MyClubStaffConstData> TIDList = new List<MyClubStaffConstData>();

		foreach (MyClubStaffConstData data in Inst.lst)
		{
			if (data.type == type)
			{
				TIDList.Add(data);
			}
		}

		return TIDList;
	}

}
