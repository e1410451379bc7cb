/*
 * Loads the CommonMailType table into a dictionary keyed by mailTypeTID and turns a mail type into
 * display text. GetName looks the type up on the singleton instance and passes the row's nameNo to
 * Manage.Utility.GetString. The table therefore holds string numbers, not the text itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CommonMailTypeTBL
/// </summary>
[System.Serializable]
public class CommonMailTypeData
{
	/// <summary>
	/// mailTypeTID
	/// </summary>
	public int						mailTypeTID;

	/// <summary>
	/// nameNo
	/// </summary>
	public int						nameNo;
}

/// <summary>
/// CommonMailTypeTBL
/// </summary>
public class CommonMailTypeTBL : Singleton<CommonMailTypeTBL>, ITable
{
	/// <summary>
	/// datas
	/// </summary>
	private Dictionary<int, CommonMailTypeData>		datas;

	/// <summary>
	/// CommonMailTypeTBL
	/// </summary>
	public CommonMailTypeTBL() : base()
	{
		datas = new Dictionary<int, CommonMailTypeData>();
	}

	/// <summary>
	/// ToString
	/// </summary>
	public new string ToString() { return string.Format("CommonMailTypeTBL({0})", datas.Count); }
    
	/// <summary>
	/// Initialize
	/// </summary>
	public bool Initialize()
	{
		return LoadData("TBL", "CommonMailType");
	}

	/// <summary>
	/// Destroy
	/// </summary>
	public void Destroy()
	{
		datas.Clear();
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
			CommonMailTypeData data = new CommonMailTypeData();

			int index = 0;
			data.mailTypeTID			= int.Parse(stringBuf[index++]);
			data.nameNo					= int.Parse(stringBuf[index++]);
			// Add throws on a repeated mailTypeTID, so ids must be unique and Destroy must come
			// before another Initialize.
			datas.Add(data.mailTypeTID, data);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// GetName
	/// </summary>
	public static string GetName(int TID)
	{
		CommonMailTypeData data = null;
		if (!Singleton<CommonMailTypeTBL>.Inst.datas.TryGetValue(TID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<CommonMailTypeTBL>.Inst.ToString(), TID);
		}

		// On a miss the error has already been logged and null is returned without calling
		// GetString.
		return data == null ? null : Manage.Utility.GetString(data.nameNo);
	}
}
