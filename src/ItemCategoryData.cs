/*
 * Loads the ItemCategory table into a list of rows, each a TID with a category name, and finds a
 * row by TID. Initialize fills the list through LoadData and Destroy clears it. The static GetData
 * scans the singleton instance's list from the start.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ItemCategoryTBL
/// </summary>
[System.Serializable]
public class ItemCategoryData
{
	/// <summary>
	/// TID
	/// </summary>
	public int						TID;

	/// <summary>
	/// categoryName
	/// </summary>
	public string					categoryName;
}

/// <summary>
/// ItemCategoryTBL
/// </summary>
public class ItemCategoryTBL : Singleton<ItemCategoryTBL>, ITable
{
	/// <summary>
	/// lstData
	/// </summary>
	private List<ItemCategoryData>		lstData;

	/// <summary>
	/// ItemCategoryTBL
	/// </summary>
	public ItemCategoryTBL() : base()
	{
		lstData = new List<ItemCategoryData>();
	}

	/// <summary>
	/// ToString
	/// </summary>
	public new string ToString() { return string.Format("ItemCategoryTBL({0})", lstData.Count); }

	/// <summary>
	/// Initialize
	/// </summary>
	public bool Initialize()
	{
		return LoadData("TBL", "ItemCategory");
	}

	/// <summary>
	/// Destroy
	/// </summary>
	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// LoadData
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
		{
			return false;
		}

		string[] stringBuf;
		while (reader.ReadLine(out stringBuf))
		{
			ItemCategoryData data = new ItemCategoryData();

			int index = 0;
			data.TID					= int.Parse(stringBuf[index++]);
			data.categoryName			= stringBuf[index++];
			// Rows are appended in file order with no duplicate check. A repeated TID is stored
			// twice, but GetData only ever returns the first copy.
			lstData.Add(data);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// GetData
	/// </summary>
	/// 
	/// <returns>ItemCategoryData</returns>
	public static ItemCategoryData GetData(int TID)
	{
		// This stays null and is returned when no row matches, and the miss is not logged.
		ItemCategoryData data = null;
		// This is a linear search, so its cost grows with the number of rows.
		for (int i = 0; i < Singleton<ItemCategoryTBL>.Inst.lstData.Count; i++)
		{
			if (Singleton<ItemCategoryTBL>.Inst.lstData[i].TID == TID)
			{
				return Singleton<ItemCategoryTBL>.Inst.lstData[i];
			}
		}

		return data;
	}
}
