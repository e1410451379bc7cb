/*
 * Loads training cost rows into a list and returns the first row for a training type. Each row has
 * five columns: tID, type, cost type and two cost values.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubTrainingTBL : Singleton<MyClubTrainingTBL>, ITable
{
	List<MyClubTrainingData> lst;

	public MyClubTrainingTBL()
	{
		lst = new List<MyClubTrainingData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubTraining");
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
			MyClubTrainingData data = new MyClubTrainingData();
			int i = 0;

			data.tID = int.Parse(values[i++]);
			data.type = int.Parse(values[i++]);
			data.moneyType = int.Parse(values[i++]);
			data.moneyValue_1 = int.Parse(values[i++]);
			data.moneyValue_2 = int.Parse(values[i++]);
			lst.Add(data);
		}

		reader.Close();

		return true;
	}
	// Type 맞는 데이터 찾기
	static public MyClubTrainingData GetData(int type)
	{
		// type is compared as an int, so a MyClubTrainingData.Type value must be cast to int; for
		// example, 1 stands for Random.
		foreach (MyClubTrainingData data in Inst.lst)
		{
			if (data.type == type)
			{
				return data;
			}
		}

		return null;
	}
}
