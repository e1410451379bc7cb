/*
 * Loads skin kinds with their name string TIDs and exposes them as raw rows, as resolved names, or
 * by kind lookup. Initialize fills the list and Destroy empties it.
 */
using UnityEngine;
using System.Collections.Generic;
using Manage;


public class UserSkinKindData
{
	// ------------------------------------------------------------------------
	// 필드
	public int kind;
	public int stringTID;
}



public class UserSkinKindTBL : Singleton<UserSkinKindTBL>, ITable
{
	private List<UserSkinKindData> lstData;


	/// ---------------------------------------------------
	/// constructor
	public UserSkinKindTBL() : base()
	{
		lstData = new List<UserSkinKindData>();
	}



	/// ---------------------------------------------------
	/// ITable
	new public string ToString()
	{
		return string.Format("UserSkinKindTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserSkinKind");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if ( reader.Open(path, file) == false )
		{
			return false;
		}


		string[] parts;
		while ( reader.ReadLine(out parts) )
		{
			int n = 0;
			UserSkinKindData data = new UserSkinKindData();
			data.kind		= int.Parse(parts[n++]);
			data.stringTID	= int.Parse(parts[n++]);

			lstData.Add(data);
		}

		reader.Close();

		return true;
	}



	/// ---------------------------------------------------
	public static List<UserSkinKindData> GetDatas()
	{
		// Returns the table's own list, so a caller's changes alter the table.
		return Inst.lstData;
	}

	public static List<string> GetNameDatas()
	{
		List<string> lstString = new List<string>();

		// Builds a new list with one name per row in file order, each resolved from stringTID
		// through Utility.GetString.
		for (int i = 0; i < Inst.lstData.Count; ++i)
		{
			lstString.Add( Utility.GetString( Inst.lstData[i].stringTID ) );
		}

		return lstString;
	}

	public static int GetStringTID(int kind)
	{
		for (int i = 0; i < Inst.lstData.Count; ++i)
		{
			if ( Inst.lstData[i].kind == kind )
				return Inst.lstData[i].stringTID;
		}

		// Reached only when no row has the given kind; otherwise the first matching row wins.
		return -1;
	}
}
