/*
 * Loads the CommonBroadCast table into a dictionary keyed by broadcast type rather than by the
 * row's TID, and returns the row for a given type. Initialize reads the file through LoadData and
 * Destroy clears the dictionary. The static GetData looks up the singleton instance and logs when
 * the type is absent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CommonBroadCastTBL
/// </summary>
public class CommonBroadCastData
{
	/// <summary>
	/// TID
	/// </summary>
	public int						TID;

	/// <summary>
	/// broadCastType
	/// </summary>
	public int						broadCastType;

    /// <summary>
    /// stringNo
    /// </summary>
    public int                      stringNo;
}

/// <summary>
/// CommonBroadCastTBL
/// </summary>
public class CommonBroadCastTBL : Singleton<CommonBroadCastTBL>, ITable
{
	/// <summary>
	/// datas
	/// </summary>
	private Dictionary<int, CommonBroadCastData>		datas;

	/// <summary>
	/// CommonBroadCastTBL
	/// </summary>
	public CommonBroadCastTBL() : base()
	{
		datas = new Dictionary<int, CommonBroadCastData>();
	}

	/// <summary>
	/// ToString
	/// </summary>
	public new string ToString() { return string.Format("CommonBroadCastTBL({0})", datas.Count); }
    
	/// <summary>
	/// Initialize
	/// </summary>
	public bool Initialize()
	{
		return LoadData("TBL", "CommonBroadCast");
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
			CommonBroadCastData data = new CommonBroadCastData();

			int index = 0;
			data.TID					= int.Parse(stringBuf[index++]);
			data.broadCastType			= int.Parse(stringBuf[index++]);
            
            // Four columns between broadCastType and stringNo are skipped without being read.
            // After TID (index 0) and broadCastType (index 1), the index moves from 2 to 6, so
            // stringNo comes from the seventh column.
            index++;
            index++;
            index++;
            index++;
            data.stringNo = int.Parse(stringBuf[index++]);

            // Only the first row for each broadcast type is kept and later rows with the same type
            // are dropped silently. Because of this check, the Add below cannot throw on a
            // duplicate type.
            if (!datas.ContainsKey(data.broadCastType))
            {
                datas.Add(data.broadCastType, data);
            }
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// GetData
	/// </summary>
	public static CommonBroadCastData GetData(int broadCastType)
	{
		CommonBroadCastData data = null;
		if (!Singleton<CommonBroadCastTBL>.Inst.datas.TryGetValue(broadCastType, out data))
		{
			// A missing type is logged and the caller receives null.
			Debug.LogErrorFormat("[TBL] {0} : CommonBroadCast({1}) is not exists!", Singleton<CommonBroadCastTBL>.Inst.ToString(), broadCastType);
		}
		return data;
	}
}
