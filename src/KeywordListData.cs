/*
 * Loads the KeywordList table into a dictionary that maps a TID to a keyword string. Initialize
 * fills the dictionary through LoadData and Destroy clears it. The static GetKeyward returns only
 * the keyword text, not the row, from the singleton instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// KeywordListTBL
/// </summary>
public class KeywordListData
{
	/// <summary>
	/// TID
	/// </summary>
	public int						TID;

	/// <summary>
	/// keyword
	/// </summary>
	public string					keyword;
}

/// <summary>
/// KeywordListTBL
/// </summary>
public class KeywordListTBL : Singleton<KeywordListTBL>, ITable
{
	/// <summary>
	/// dicData
	/// </summary>
	private Dictionary<int, KeywordListData>		dicData;

	/// <summary>
	/// KeywordListTBL
	/// </summary>
	public KeywordListTBL() : base()
	{
		dicData = new Dictionary<int, KeywordListData>();
	}

	/// <summary>
	/// ToString
	/// </summary>
	public new string ToString() { return string.Format("KeywordListTBL({0})", dicData.Count); }

	/// <summary>
	/// Initialize
	/// </summary>
	public bool Initialize()
	{
		return LoadData("TBL", "KeywordList");
	}

	/// <summary>
	/// Destroy
	/// </summary>
	public void Destroy()
	{
		dicData.Clear();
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
			KeywordListData data = new KeywordListData();

			int index = 0;
			data.TID					= int.Parse(stringBuf[index++]);
			data.keyword				= stringBuf[index++];
			// Add throws on a repeated TID, so ids must be unique and Destroy must run before the
			// table is loaded again.
			dicData.Add(data.TID, data);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// GetKeyward
	/// </summary>
	public static string GetKeyward(int TID)
	{
		// TID 0 means "no keyword": it returns null with no lookup and no log.
		if (TID == 0)
		{
			return null;
		}

		KeywordListData data = null;
		if (!Singleton<KeywordListTBL>.Inst.dicData.TryGetValue(TID, out data))
		{
			// Any other missing id is logged, and null is returned below.
			Debug.LogErrorFormat("[TBL] {0} : color({1}) is not exists!", Singleton<KeywordListTBL>.Inst.ToString(), TID);
		}
		return data == null ? null : data.keyword;
	}
}
