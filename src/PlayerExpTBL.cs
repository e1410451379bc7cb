/*
 * Loads experience rows, each holding a TID and a fixed run of 99 integer values. The static
 * GetExp wraps the lookup and returns 0 instead of throwing when the TID or index is out of range.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerExpData
{
	public int TID;

	public List<int> exp;

	public PlayerExpData(int capacity = 0)
	{
		exp = new List<int>(capacity);
	}

	public int GetExp(int trainingCount)
	{
		// There is no bounds check, so an index outside 0 to Count-1 throws
		// ArgumentOutOfRangeException.
		return exp[trainingCount];
	}
}

public class PlayerExpTBL : Singleton<PlayerExpTBL>, ITable
{
	private Dictionary<int, PlayerExpData> dicData;

	/// <summary>
	/// This is a fixed column count, so every row needs at least 100 fields (the TID plus 99
	/// values). A shorter row throws IndexOutOfRangeException.
	/// </summary>
	private int colCount
	{
		get
		{
			return 99;
		}
	}

	public PlayerExpTBL()
	{
		dicData = new Dictionary<int, PlayerExpData>();
	}

	public new string ToString()
	{
		return string.Format("PlayerExpTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerExp");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (!tableReader.Open(path, file, false))
		{
			return false;
		}
		string[] value = null;
		while (tableReader.ReadLine(out value))
		{
			PlayerExpData playerExpData = new PlayerExpData(colCount);
			int index = 0;
			playerExpData.TID = int.Parse(value[index++]);
			for (int i = 0; i < colCount; i++)
			{
				playerExpData.exp.Add(int.Parse(value[index++]));
			}
			dicData.Add(playerExpData.TID, playerExpData);
		}
		tableReader.Close();
		return true;
	}

	public static PlayerExpData GetData(int TID)
	{
		PlayerExpData value = null;
		if (!Singleton<PlayerExpTBL>.Inst.dicData.TryGetValue(TID, out value))
		{
			Debug.LogErrorFormat("[TBL] {0} : playerExp({1}) is not exists!", Singleton<PlayerExpTBL>.Inst.ToString(), TID);
		}
		return value;
	}

	public static int GetExp(int TID, int trainingCount)
	{
		// The bounds exclude index 0. For example, GetExp(t, 0) and GetExp(t, 99) both return 0,
		// and GetExp(t, 3) returns the value in the row's fifth field.
		if (0 < trainingCount && trainingCount < Singleton<PlayerExpTBL>.Inst.colCount)
		{
			PlayerExpData data = GetData(TID);
			if (data != null)
			{
				return data.exp[trainingCount];
			}
		}
		return 0;
	}
}
