/*
 * Loads a list of integers, one per row from the first column, indexed by FriendDefineData.
 * LoadData accepts the file only when the row count matches the enum, and GetData reads the value
 * at the enum's position on the singleton instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// FriendDefineTBL
/// </summary>
public class FriendDefineTBL : Singleton<FriendDefineTBL>, ITable
{
	private List<int> data;

	public FriendDefineTBL() : base()
	{
		data = new List<int>();
	}

	public new string ToString() { return string.Format("FriendDefineTBL({0})", data.Count); }

	public bool Initialize()
	{
		return LoadData("TBL", "FriendDefine");
	}

	public void Destroy()
	{
		data.Clear();
	}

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
            // Only the first column of each row is used. A value is tied to its FriendDefineData
            // entry by its position in the list, not by an id column.
            data.Add(int.Parse(stringBuf[0]));
        }

		reader.Close();

        // The row count must equal FriendDefineData.Max exactly, otherwise everything is dropped
        // and loading fails.
        if (data.Count != (int)FriendDefineData.Max)
        {
            data.Clear();
            return false;
        }

        return true;
	}

	/// <summary>
	/// GetData
	/// </summary>
    public static int GetData(FriendDefineData type)
	{
        // After a failed load the list is empty, so every lookup logs and returns 0.
        if (Singleton<FriendDefineTBL>.Inst.data.Count <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<FriendDefineTBL>.Inst.ToString(), type);
			return 0;
		}

        return Singleton<FriendDefineTBL>.Inst.data[(int)type];
	}
}
