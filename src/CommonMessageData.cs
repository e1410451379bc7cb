using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CommonMessageTBL
/// </summary>
[System.Serializable]
public class CommonMessageData
{
	/// <summary>
	/// TID
	/// </summary>
	public int						TID;

	/// <summary>
	/// messageType
	/// </summary>
	public int						messageType;

	/// <summary>
	/// titleStringTID
	/// </summary>
	public int						titleStringTID;

	/// <summary>
	/// descStringTID
	/// </summary>
	public int						descStringTID;

	/// <summary>
	/// iconName
	/// </summary>
	public string					iconName;

	/// <summary>
	/// moveSceneTID
	/// </summary>
	public int						moveSceneTID;
}

/// <summary>
/// CommonMessageTBL
/// </summary>
public class CommonMessageTBL : Singleton<CommonMessageTBL>, ITable
{
	/// <summary>
	/// datas
	/// </summary>
	private Dictionary<int, CommonMessageData>		datas;

	/// <summary>
	/// CommonMessageTBL
	/// </summary>
	public CommonMessageTBL() : base()
	{
		// Keyed by messageType, not TID; each type must appear once because Add throws on a
		// duplicate.
		datas = new Dictionary<int, CommonMessageData>();
	}

	/// <summary>
	/// ToString
	/// </summary>
	public new string ToString() { return string.Format("CommonMessageTBL({0})", datas.Count); }
    
	/// <summary>
	/// Initialize
	/// </summary>
	public bool Initialize()
	{
		return LoadData("TBL", "CommonMessage");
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
			CommonMessageData data = new CommonMessageData();

			int index = 0;
			data.TID					= int.Parse(stringBuf[index++]);
			data.messageType			= int.Parse(stringBuf[index++]);
			data.titleStringTID			= int.Parse(stringBuf[index++]);
			data.descStringTID			= int.Parse(stringBuf[index++]);
			data.iconName				= stringBuf[index++];
			data.moveSceneTID			= int.Parse(stringBuf[index++]);
			// The key is messageType, so two rows with the same type fail the load even if their
			// TIDs differ.
			datas.Add(data.messageType, data);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// GetData
	/// </summary>
	public static CommonMessageData GetData(int messageType)
	{
		CommonMessageData data = null;
		// An unknown messageType logs an error and returns null.
		if (!Singleton<CommonMessageTBL>.Inst.datas.TryGetValue(messageType, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : CommonMessage({1}) is not exists!", Singleton<CommonMessageTBL>.Inst.ToString(), messageType);
		}
		return data;
	}
}
