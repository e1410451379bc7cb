/*
 * Loads mastery slot rows, each with a variable-length list of mastery list TIDs, and serves
 * predicate lookups over them. Initialize fills the public list and Destroy empties it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UserMasterySlotData
{
	public int				slotNum;
	public int				type;
	public int				openUserLevel;
	public List<int>		lstMasteryListTID;
}

public class UserMasterySlotTBL : Singleton<UserMasterySlotTBL>, ITable
{
	public UserMasterySlotTBL() : base()
	{
		lst = new List<UserMasterySlotData>();
	}

	/// ---------------------------------------------------
	/// 프로퍼티
	/// ---------------------------------------------------
	public List<UserMasterySlotData> lst { get; private set; }

	/// ---------------------------------------------------
	/// ITable
	/// ---------------------------------------------------
	public new string ToString()
	{
		return string.Format("UserMasterySlotTBL({0})", lst.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserMasterySlot");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if(reader.Open(path, file) == false)
		{
			return false;
		}

		string[] parts;
		while(reader.ReadLine(out parts))
		{
			int n = 0;
			UserMasterySlotData data = new UserMasterySlotData();

			data.slotNum		= int.Parse(parts[n++]);
			data.type			= int.Parse(parts[n++]);
			data.openUserLevel	= int.Parse(parts[n++]);
			data.lstMasteryListTID	= new List<int>();

			// Every column after the first three is read as a mastery list TID, so the list length
			// follows the row's width; a cell that is not an integer throws.
			for(int i = n; i < (parts.Length); ++i)
			{
				int val = int.Parse(parts[i]);
				// Zero and negative values are dropped: trailing cells 5, 0, 7, -1 give the list
				// [5, 7].
				if(val > 0)
					data.lstMasteryListTID.Add(val);
			}


			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	/// ---------------------------------------------------
	/// method
	/// ---------------------------------------------------
	public static UserMasterySlotData GetData(Predicate<UserMasterySlotData> lamda)
	{
		List<UserMasterySlotData> tmpLst = Inst.lst;
		if(lamda == null || tmpLst == null)
			return null;

		return tmpLst.Find(lamda);
	}


	/// <summary>
	/// Returns a new list of all accepted slots, empty when none match, or null for a null
	/// predicate.
	/// </summary>
	public static List<UserMasterySlotData> GetList(Predicate<UserMasterySlotData> lamda)
	{
		List<UserMasterySlotData> tmpLst = Inst.lst;
		if(lamda == null || tmpLst == null)
			return null;

		return tmpLst.FindAll(lamda);
	}
}
