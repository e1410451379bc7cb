/*
 * Loads the extra detail stats each head-coach entry grants into a list searched by id. Each row
 * becomes one StatUnit.
 */
using System.Collections.Generic;

public class MyClubHeadCoachStatData {
	public int						tID;
	/// <summary>
	/// Built empty in the constructor and filled one detail stat at a time by LoadData.
	/// </summary>
	public StatUnit					addStat;
	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubHeadCoachStatData() {
		addStat = StatUnit.Build();
	}
}

public class MyClubHeadCoachStatTBL : Singleton <MyClubHeadCoachStatTBL>, ITable  {
	private List<MyClubHeadCoachStatData>   lst;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubHeadCoachStatTBL() {
		lst = new List<MyClubHeadCoachStatData>();
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubHeadCoachStat");
	}

	public void Destroy() {
		// Clears loaded rows so a later Initialize starts empty.
		lst.Clear();
	}

	//-----------------------------------------------------------------------------
	// load functions
	//-----------------------------------------------------------------------------
	private bool LoadData(string path, string file) {
		TableReader tr = new TableReader();
		if (!tr.Open(path, file, false)) {
			return false;
		}

		string[] strTemp;
		while (tr.ReadLine(out strTemp)) {
			MyClubHeadCoachStatData data = new MyClubHeadCoachStatData();
			int i = 0;
			data.tID							= int.Parse(strTemp[i++]);
			// One column per detail stat, from index 0 up to PlayerDetailStat.Max; the row
			// must have 1 + Max columns.
			for(int j = 0; j < (int)PlayerDetailStat.Max; j++)
			{
				// Column j + 1 holds the value for PlayerDetailStat j. The second column goes to
				// stat 0, the third to stat 1, and so on.
				int value = int.Parse(strTemp[i++]);
				data.addStat.Set((PlayerDetailStat)j, value);
			}
			lst.Add(data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static MyClubHeadCoachStatData GetData(int tID) {
		// Linear scan in file order. The first matching tID is returned, or null with no log if
		// none matches.
		foreach(MyClubHeadCoachStatData data in Singleton<MyClubHeadCoachStatTBL>.Inst.lst)
		{
			if(data.tID == tID)
				return data;
		}
		
		return null;
	}
}
