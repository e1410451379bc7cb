/*
 * Loads emblem rows from the UserEmblemList table into a singleton list and answers lookups over
 * it through static methods. Initialize must run before any static getter, since they all read
 * Inst.lstData, and Destroy empties it again.
 */
using UnityEngine;
using System.Collections.Generic;


public class UserEmblemListTBL : Singleton<UserEmblemListTBL>, ITable
{
	private List<UserEmblemData> lstData;

	/// ---------------------------------------------------
	/// constructor
	public UserEmblemListTBL() : base()
	{
		lstData = new List<UserEmblemData>();
	}


	/// ---------------------------------------------------
	public static int Count { get { return Inst.lstData.Count; } }


	/// ---------------------------------------------------
	/// ITable
	public new string ToString()
	{
		return string.Format("UserEmblemListTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserEmblemList");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Parses each row by column position: TID, order, kind, name and description string TIDs,
	/// linkID, linkType, then the resource name as raw text. A non-numeric cell makes int.Parse
	/// throw, and a failed Open returns false with nothing added.
	/// </summary>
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

			UserEmblemData data = new UserEmblemData();

			data.TID					= int.Parse(parts[n++]);
			data.order					= int.Parse(parts[n++]);
			data.kind					= int.Parse(parts[n++]);
			data.nameStringTID			= int.Parse(parts[n++]);
			data.descriptionStringTID	= int.Parse(parts[n++]);
			data.linkID					= int.Parse(parts[n++]);
			data.linkType				= int.Parse(parts[n++]);
			data.rescName				= parts[n++];

			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Linear scan that returns the first row whose TID matches, or null when none does.
	/// </summary>
	public static UserEmblemData GetData(int TID)
	{
		for (int i = 0; i < Count; ++i)
		{
			if (Inst.lstData[i].TID == TID)
				return Inst.lstData[i];
		}

		return null;
	}

	/// <summary>
	/// Hands out the table's own list, so changes made by a caller change the table.
	/// </summary>
	public static List<UserEmblemData> GetList()
	{
		return Inst.lstData;
	}

	public static int GetDefaultTID()
	{
		foreach (UserEmblemData it in Inst.lstData)
		{
			if (it.isDefault)
				return it.TID;
		}

		return 0;
	}

	/// <summary>
	/// Returns the TID of the first row flagged isAI, falling back to 1 rather than the 0 that
	/// GetDefaultTID uses.
	/// </summary>
	public static int GetAITID()
	{
		foreach (UserEmblemData it in Inst.lstData)
		{
			if (it.isAI)
				return it.TID;
		}

		return 1;
	}
}
