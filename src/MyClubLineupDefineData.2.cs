using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the lineup layout table: a TID, 25 lineup slots and a name string ID.
/// </summary>
public class MyClubLineupDefineData
{
	public class Lineup
	{
		public bool isAdjust;			// 조정 허용 여부
		public bool isPitcher;			// 투수 여부
		public int lineupIdx;			// 포지션
	}

	public int TID;			// 배치 TID
	public List<Lineup> lineup;
	public int stringID;	// 배치 명칭
	public MyClubLineupDefineData()
	{
		lineup = new List<Lineup>();
	}

}


public class MyClubLineupDefineTBL : Singleton<MyClubLineupDefineTBL>, ITable
{
	List<MyClubLineupDefineData> lst;

	public MyClubLineupDefineTBL()
	{
		lst = new List<MyClubLineupDefineData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubLineupDefine");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
		{
			return false;
		}

		string[] values;
		while (reader.ReadLine(out values))
		{
			MyClubLineupDefineData data = new MyClubLineupDefineData();
			int i = 0;

			data.TID = int.Parse(values[i++]);

			// Each row holds exactly 25 adjust flags after the TID; slots 0-13 are fielder
			// positions 0-13 and slots 14-24 are pitcher positions 0-10.
			for (int idx = 0; idx < 25; idx++)
			{
				MyClubLineupDefineData.Lineup lineup = new MyClubLineupDefineData.Lineup();
				int isAdjust = int.Parse(values[i++]);
				// Any value above zero counts as adjustable; zero or negative means fixed.
				lineup.isAdjust = (isAdjust <= 0 ? false : true);
				lineup.isPitcher = (idx < 14 ? false : true);
				lineup.lineupIdx = (idx < 14 ? idx : idx - 14);
				data.lineup.Add(lineup);
			}


			data.stringID = int.Parse(values[i++]);

			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Linear scan; returns the first row with a matching TID, or null if none matches.
	/// </summary>
	static public MyClubLineupDefineData GetData(int TID)
	{
		foreach (MyClubLineupDefineData data in Inst.lst)
		{
			if (data.TID == TID)
			{
				return data;
			}
		}

		return null;
	}
}
