/*
 * Loads team default-skin rows from the UserSettingTeam table into a dictionary keyed by teamTID
 * rather than by the row's TID, and serves lookups and the list of team keys. Initialize must run
 * first; Destroy empties the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;


/// ---------------------------------------------------
/// Class : UserSettingTeamData
/// ---------------------------------------------------
public class UserSettingTeamData
{
	// ------------------------------------------------------------------------
	// 필드
	public int TID;
	public int teamTID;
	public int defaultSkinTID;
}



public class UserSettingTeamTBL : Singleton<UserSettingTeamTBL>, ITable
{
	private Dictionary<int, UserSettingTeamData> dicData;


	/// ---------------------------------------------------
	/// constructor
	public UserSettingTeamTBL() : base()
	{
		dicData = new Dictionary<int, UserSettingTeamData>();
	}



	/// ---------------------------------------------------
	public static int Count { get { return Inst.dicData.Count; } }


	/// ---------------------------------------------------
	/// ITable
	new public string ToString()
	{
		return string.Format("UserSettingTeamTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserSettingTeam");
	}

	public void Destroy()
	{
		dicData.Clear();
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
			UserSettingTeamData data = new UserSettingTeamData();

			int n = 0;
			data.TID			= int.Parse(parts[n++]);
			data.teamTID		= int.Parse(parts[n++]);
			data.defaultSkinTID	= int.Parse(parts[n++]);

			// Dictionary.Add throws ArgumentException if two rows share a teamTID, which stops the
			// load part way.
			dicData.Add(data.teamTID, data);
		}

		reader.Close();

		return true;
	}



	/// ---------------------------------------------------
	public static UserSettingTeamData GetData(int teamTID)
	{
		UserSettingTeamData data = null;
		// A missing teamTID logs an error and returns null, since TryGetValue leaves data at its
		// default.
		if ( false == Inst.dicData.TryGetValue(teamTID, out data) )
		{
			Debug.LogErrorFormat("[TBL] {0} : UserSettingTeamData({1}) is not exists!", Inst.ToString(), teamTID);
		}

		return data;
	}

	public static List<int> GetTeamList()
	{
		List<int> lstTeamID = new List<int>();
		// Order follows dictionary enumeration, which is not guaranteed to match file order.
		foreach ( KeyValuePair<int, UserSettingTeamData> data in Inst.dicData )
		{
			lstTeamID.Add( data.Value.teamTID );
		}

		// An empty table yields null rather than an empty list, so callers must check for null.
		return 0 >= lstTeamID.Count ? null : lstTeamID;
	}
}
