using Manage;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Values are row indexes into the setting table, so they must follow the file's row order.
/// </summary>
public enum UserSettingDefineData : int
{
	default_team = 0,

	default_control_type = 1,
	default_play_bgm = 2,
	default_play_sfx = 3,
	default_commentary = 4,
	volume_bgm = 5,
	volume_sfx = 6,
	volume_commentary = 7,
	camera_mode = 8,
	camera_sense = 9,
	video_mode = 10
}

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
