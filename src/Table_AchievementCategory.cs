/*
 * Loads category rows from TBL/AchievementCategory into a list. A parentTID of 0 marks a root row,
 * and any other value links the row to its parent. The root and branch properties filter the list
 * again on every read. While loading, child rows are counted per parentTID, and the largest count
 * is kept in branchMaxPerRoot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class AchievementCategoryTBLData
{
	//업적 분야별 저장 단위
	public int TID;
	public int type;
	public int titleID;
	public int priority;
	public int parentTID;
}

public class AchievementCategoryTBL : Singleton<AchievementCategoryTBL>, ITable
{
	public int branchMaxPerRoot { get; private set; }
	public List<AchievementCategoryTBLData> lst { get; private set; }
	public List<AchievementCategoryTBLData> lstRootCategory
	{
		// Each access allocates a new list in table order, so callers that loop should keep the
		// result.
		get { return lst.FindAll((a) => { return a.parentTID == 0; }); }
	}
	public List<AchievementCategoryTBLData> lstBranchCategory
	{
		get { return lst.FindAll((a) => { return a.parentTID != 0; }); }
	}

	public AchievementCategoryTBL()
	{
		lst = new List<AchievementCategoryTBLData>();
	}

	public override string ToString()
	{
		return string.Format("AchivementTBL({0})", lst.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "AchievementCategory");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] strArray;

		Dictionary<int, int> dicChildCount = new Dictionary<int, int>();
		while (reader.ReadLine(out strArray))
		{
			AchievementCategoryTBLData data = new AchievementCategoryTBLData();

			int index = 0;
			data.TID = int.Parse(strArray[index++]);
			data.type = int.Parse(strArray[index++]);
			data.titleID = int.Parse(strArray[index++]);
			data.priority = int.Parse(strArray[index++]);
			data.parentTID = int.Parse(strArray[index++]);

			// For example, rows with parentTID 1, 1 and 2 give counts {1:2, 2:1}, so
			// branchMaxPerRoot becomes 2. With no child rows it stays 0.
			if (data.parentTID != 0)
			{
				if (!dicChildCount.ContainsKey(data.parentTID))
					dicChildCount.Add(data.parentTID, 0);

				if (dicChildCount.ContainsKey(data.parentTID))
				{
					var dic = dicChildCount;
					int key = data.parentTID;
					dic[key] = dic[key]+1;
				}
			}

			lst.Add(data);
		}

		List<int> list = dicChildCount.Values.ToList();
		int max = 0;
		for (int i = 0; i < list.Count; ++i)
			max = max < list[i] ? list[i] : max;

		branchMaxPerRoot = max;

		reader.Close();
		return true;
	}
}
