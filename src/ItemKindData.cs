/*
 * Loads the ItemKind table into a list of rows, each a TID with a kind name, and finds a row by
 * TID. Initialize fills the list through LoadData and Destroy clears it. Count exposes the row
 * total, and the static GetData scans the singleton instance's list in file order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ItemKindTBL
/// </summary>
[System.Serializable]
public class ItemKindData
{
	/// <summary>
	/// TID
	/// </summary>
	public int						TID;

	/// <summary>
	/// kindName
	/// </summary>
	public string					kindName;
}

/// <summary>
/// ItemKindTBL
/// </summary>
public class ItemKindTBL : Singleton<ItemKindTBL>, ITable
{
	/// <summary>
	/// lstData
	/// </summary>
	private List<ItemKindData>		lstData;

    /// <summary>
    /// Number of loaded rows. The list is created in the constructor, so this is 0 rather than an
    /// exception before Initialize or after Destroy.
    /// </summary>
    public int Count
    {
        get
        {
            return lstData.Count;
        }
    }
    
	/// <summary>
	/// ItemKindTBL
	/// </summary>
	public ItemKindTBL() : base()
	{
		lstData = new List<ItemKindData>();
	}

	/// <summary>
	/// ToString
	/// </summary>
	public new string ToString() { return string.Format("ItemKindTBL({0})", lstData.Count); }

	/// <summary>
	/// Initialize
	/// </summary>
	public bool Initialize()
	{
		return LoadData("TBL", "ItemKind");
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
			ItemKindData data = new ItemKindData();

			int index = 0;
			data.TID					= int.Parse(stringBuf[index++]);
			data.kindName				= stringBuf[index++];
			// Rows are appended with no duplicate check, so a repeated TID is stored twice and
			// GetData only finds the first copy.
			lstData.Add(data);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// GetData
	/// </summary>
	/// 
	/// <returns>ItemKindData</returns>
	public static ItemKindData GetData(int TID)
	{
		// This stays null and is returned when no TID matches, and the miss is not logged.
		ItemKindData data = null;
		for (int i = 0; i < Singleton<ItemKindTBL>.Inst.lstData.Count; i++)
		{
			if (Singleton<ItemKindTBL>.Inst.lstData[i].TID == TID)
			{
				return Singleton<ItemKindTBL>.Inst.lstData[i];
			}
		}

		return data;
	}
}
