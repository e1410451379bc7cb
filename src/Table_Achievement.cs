/*
 * Loads achievement rows from TBL/Achievement into a list and answers queries over it by
 * subcategory, group and step. Each query scans the whole list on every call. While loading,
 * step-1 rows are counted per subCategoryTID, and the largest count is kept in
 * countMaxPerCategory. Destroy clears the list but leaves countMaxPerCategory as it was.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AchievementTBLData
{
	public int TID;
	public int subCategoryTID;
	public int group;	
	public int step;
	public int titleID;
	public int detailStringID;
	public int type;
	public int typeValue;
	public long countMax;
	public int rewardTID;
	public int linkType;

	/// <summary>
	/// True when both subcategory and step match. Equal_2 does the same check with group in place
	/// of subcategory.
	/// </summary>
	public bool Equal(int subCategoryTID, int step)
	{
		return this.subCategoryTID == subCategoryTID && this.step == step;
	}

	public bool Equal_2(int group, int step)
	{
		return this.group == group && this.step == step;
	}
}

public class AchievementTBL : Singleton<AchievementTBL>, ITable
{
	public int countMaxPerCategory { get; private set; }
	public List<AchievementTBLData> lst { get; private set; }

	public AchievementTBL()
	{
		lst = new List<AchievementTBLData>();
	}

	/// <summary>
	/// Collects the rows of one subcategory and group in table order, leaving out rows whose step
	/// equals exceptionStep, which is step 1 by default.
	/// </summary>
	public List<AchievementTBLData> GetChildItemList(int subCategoryTID, int group, int exceptionStep = 1, bool isSort = true)
	{
		List<AchievementTBLData> result = new List<AchievementTBLData>();
		foreach (var item in lst)
		{
			if (item.subCategoryTID == subCategoryTID && item.group == group && item.step != exceptionStep)
				result.Add(item);
		}
		return result;
	}

	/// <summary>
	/// A step counts as last when no row in the group has step + 1. For steps 1, 2 and 3 this is
	/// true only for 3, but for steps 1 and 3 it is also true for 1. It is also true for a step
	/// that does not exist.
	/// </summary>
	public bool IsLastStep(int group, int step)
	{
		return null == lst.Find((a) => { return a.Equal_2(group, step + 1); });
	}

	/// <summary>
	/// Returns the highest step in the group, or -1 when the group has no rows.
	/// </summary>
	public int GetMaxStep(int group)
	{
		List<AchievementTBLData> result = lst.FindAll((a) => { return a.group == group; });

		int nMaxTypeNum = -1;
		for (int i = 0; i < result.Count; ++i)
			nMaxTypeNum = result[i].step <= nMaxTypeNum ? nMaxTypeNum : result[i].step;

		return nMaxTypeNum;
	}

	public override string ToString()
	{
		return string.Format("AchivementTBL({0})", lst.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "Achievement");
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
			AchievementTBLData data = new AchievementTBLData();

			int index = 0;
			data.TID = int.Parse(strArray[index++]);
			data.subCategoryTID = int.Parse(strArray[index++]);
			data.group = int.Parse(strArray[index++]);
			data.step = int.Parse(strArray[index++]);
			data.titleID = int.Parse(strArray[index++]);
			data.detailStringID = int.Parse(strArray[index++]);
			data.type = int.Parse(strArray[index++]);
			data.typeValue = int.Parse(strArray[index++]);
			// countMax is parsed as long, so targets beyond int range still load.
			data.countMax = long.Parse(strArray[index++]);
			data.rewardTID = int.Parse(strArray[index++]);
			data.linkType = int.Parse(strArray[index++]);

			// Only step-1 rows are counted. For example, a subcategory with three step-1 rows gets
			// a count of 3.
			if (data.step == 1)
			{
				if (!dicChildCount.ContainsKey(data.subCategoryTID))
					dicChildCount.Add(data.subCategoryTID, 0);

				if (dicChildCount.ContainsKey(data.subCategoryTID))
				{
					var dic = dicChildCount;
					int key = data.subCategoryTID;
					dic[key] = dic[key] + 1;
				}
			}

			lst.Add(data);

		}

		// Takes the largest per-subcategory count. With no step-1 rows at all, the result stays 0.
		List<int> list = dicChildCount.Values.ToList<int>();
		int max = 0;
		for (int i = 0; i < list.Count; ++i)
			max = max < list[i] ? list[i] : max;

		countMaxPerCategory = max;
		reader.Close();
		return true;
	}
}
