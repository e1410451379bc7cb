/*
 * Loads the UserMasteryList table into a public list of rows and offers static predicate queries
 * over it. Initialize fills the list and Destroy empties it; the queries read whatever the
 * singleton holds at call time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UserMasteryListData
{
	public int TID;
	public int type;
	public int nameStringID;
	public int maxLevel;
}

public class UserMasteryListTBL : Singleton<UserMasteryListTBL>, ITable
{
	public UserMasteryListTBL() : base()
	{
		lst	= new List<UserMasteryListData>();
	}

	public List<UserMasteryListData> lst { get; private set; }

	public new string ToString()
	{
		return string.Format ("UserMasteryListTBL({0})", lst.Count);
	}

	public bool Initialize()
	{
		return LoadData ("TBL", "UserMasteryList");
	}

	public void Destroy()
	{
		lst.Clear ();
	}

	/// <summary>
	/// Each row takes four integer columns in order: TID, type, name string ID and max level.
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader ();
		if (reader.Open (path, file) == false) 
		{
			return false;
		}
		string[] parts;
		while (reader.ReadLine (out parts)) 
		{
			int n = 0;
			UserMasteryListData data = new UserMasteryListData();

			data.TID			=	int.Parse (parts [n++]);
			data.type			=	int.Parse (parts [n++]);
			data.nameStringID	=	int.Parse (parts [n++]);
			data.maxLevel		=	int.Parse (parts [n++]);

			lst.Add (data);
		}

		reader.Close ();

		return true;
	}

	/// <summary>
	/// Returns the first row the predicate accepts, or null on no match or a null predicate.
	/// </summary>
	public static UserMasteryListData GetData(Predicate<UserMasteryListData> lamda)
	{
		List<UserMasteryListData> tmpLst = Inst.lst;
		if (lamda == null || tmpLst == null)
			return null;

		return tmpLst.Find (lamda);
	}

	/// <summary>
	/// Returns a new list of every accepted row, empty when none match, but null for a null
	/// predicate.
	/// </summary>
	public static List<UserMasteryListData> GetList(Predicate<UserMasteryListData> lamda)
	{
		List<UserMasteryListData> tmpLst = Inst.lst;
		if (lamda == null || tmpLst == null)
			return null;

		return tmpLst.FindAll (lamda);
	}
}
