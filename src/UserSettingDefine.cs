using Manage;
using UnityEngine;
using System.Collections.Generic;

// UserSettingDefineData is the enum in ENUM.cs (the one its callers use); this file held a
// second copy under the same name.
/// ---------------------------------------------------
/// Class : UserSettingDefineTBL
/// ---------------------------------------------------
public class UserSettingDefineTBL : Singleton<UserSettingDefineTBL>, ITable
{
	private List<int> data;

	/// ---------------------------------------------------
	/// 생성자
	/// ---------------------------------------------------
	public UserSettingDefineTBL() : base()
	{
		data = new List<int>();
	}



	/// ---------------------------------------------------
	/// ITable
	/// ---------------------------------------------------
	new public string ToString()
	{
		return string.Format("UserSettingDefineTBL({0})", data.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserSettingDefine");
	}

	public void Destroy()
	{
		data.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if ( reader.Open(path, file) == false)
		{
			return false;
		}


		string[] parts;
		// Only the first column of each row is used.
		while ( reader.ReadLine(out parts) )
		{
			data.Add( int.Parse(parts[0]) );
		}

		reader.Close();

		// The file must hold exactly eleven rows, one per enum value; any other count empties the
		// table and fails the load.
		if (data.Count != 11) {
			data.Clear();
			
			return false;
		}

		return true;
	}


	// ---------------------------------------------------
	public static int GetData(UserSettingDefineData type)
	{
		if (Inst.data.Count <= (int) type)
		{
			Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Inst.ToString(), type);

			return 0;
		}

		return Inst.data[(int) type];
	}
}
