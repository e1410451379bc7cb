/*
 * Picks a morning, afternoon or night skin time from the local clock, using per-month hour
 * boundaries loaded from the UserSkinTime table. UserSkinTimeTBL.GetTime finds the current month's
 * row and hands the hour test to that row's GetTime.
 */
using UnityEngine;
using System.Collections.Generic;


/// ---------------------------------------------------
/// Class : UserSkinTimeData
/// ---------------------------------------------------
public class UserSkinTimeData
{
	// ------------------------------------------------------------------------
	// 필드
	public int month;
	public int[] times;



	/// ---------------------------------------------------
	public SkinTime GetTime()
	{
		int hour = System.DateTime.Now.Hour;
		// Hours in [times[0], times[1]) are morning and [times[1], times[2]) afternoon; anything
		// else, including hours before times[0], is night. With 6, 12, 18: hour 9 is morning, 15
		// afternoon, 5 and 20 night.
		if ( times[0] <= hour && hour < times[1] )
		{
			return SkinTime.Morning; 
		}
		else if ( times[1] <= hour && hour < times[2] )
		{
			return SkinTime.Afternoon;
		}

		return SkinTime.Night;
	}
}



public class UserSkinTimeTBL : Singleton<UserSkinTimeTBL>, ITable
{
	private List<UserSkinTimeData> datas;


	/// ---------------------------------------------------
	/// constructor
	public UserSkinTimeTBL() : base()
	{
		datas = new List<UserSkinTimeData>();
	}



	/// ---------------------------------------------------
	/// ITable
	new public string ToString()
	{
		return string.Format("UserSkinTimeTBL({0})", datas.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "UserSkinTime");
	}

	public void Destroy()
	{
		datas.Clear();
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
			UserSkinTimeData data = new UserSkinTimeData();

			int n = 0;
			data.month			= int.Parse(parts[n++]);

			// Exactly three boundary columns follow the month; a row with fewer throws.
			data.times			= new int[3];
			for (int i = 0; i < data.times.Length; ++i)
			{
				data.times[i] = int.Parse(parts[n++]);
			}

			datas.Add(data);
		}

		reader.Close();

		return true;
	}






	/// ---------------------------------------------------
	public static SkinTime GetTime()
	{
		int month = System.DateTime.Now.Month;

		foreach ( UserSkinTimeData data in Inst.datas )
		{
			if ( data.month == month )
			{
				return data.GetTime();
			}
		}

		// No row for the current month logs an error and falls back to afternoon.
		Debug.LogErrorFormat("[TBL] {0} : UserSkinTimeData({1}) is not exists!", Inst.ToString(), month);

		return SkinTime.Afternoon;
	}
}
