/*
 * Loads the team-creation options and stores each row twice: in a dictionary by TID for lookup and
 * in a list in file order for listing. LoadData fills both collections together and Destroy clears
 * them together, so they hold the same rows after a successful load. GetData searches the
 * dictionary, and GetList hands out the list itself.
 */
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------------------------------------------
// 게임에서 사용하는 팀 생성 테이블
//-----------------------------------------------------------------------------
public class MyClubCreateTeamData {
    public int TID;
    public int teamGroupTID;                // Table 그룹 묶기용
    public int sortingOrder;
    public int itemTID;
    /// <summary>
    /// Parsed with long.Parse, so the cell may exceed the int range.
    /// </summary>
    public long itemCount;
    /// <summary>
    /// Any cell value above 0 gives true, and 0 or a negative value gives false. The same rule sets
    /// isStart.
    /// </summary>
    public bool isUse;
    public bool isStart;
}

public class MyClubCreateTeamTBL : Singleton<MyClubCreateTeamTBL>, ITable {
	private Dictionary<int, MyClubCreateTeamData>	dicData;		// 검색용
	private List<MyClubCreateTeamData>				lstData;		// 순차 리스팅용

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubCreateTeamTBL() {
		dicData = new Dictionary<int, MyClubCreateTeamData>();
		lstData = new List<MyClubCreateTeamData>();
	}

    //-----------------------------------------------------------------------------
    // property
    //-----------------------------------------------------------------------------
    public int count { 
		// Reports the dictionary size, which equals the list size after a load.
		get { return dicData == null ? 0 : dicData.Count; } 
	}

	//-----------------------------------------------------------------------------
	// other methods
	//-----------------------------------------------------------------------------
	public override string ToString() {
		return string.Format("MyClubCreateTeam({0})", dicData.Count);
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubCreateTeam");
	}

	public void Destroy() {
		dicData.Clear();
		lstData.Clear();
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
			int i = 0;
			MyClubCreateTeamData data       = new MyClubCreateTeamData();
			data.TID						= int.Parse(strTemp[i++]);
			data.teamGroupTID			    = int.Parse(strTemp[i++]);
			data.sortingOrder 			    = int.Parse(strTemp[i++]);
			data.itemTID					= int.Parse(strTemp[i++]);
			data.itemCount					= long.Parse(strTemp[i++]);
			data.isUse						= int.Parse(strTemp[i++]) > 0;
			data.isStart					= int.Parse(strTemp[i++]) > 0;
            
			// The dictionary is added to first, so a repeated TID throws before the list gets the
			// row, and the list never runs ahead of the dictionary.
			dicData.Add(data.TID, data);
			lstData.Add(data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static MyClubCreateTeamData GetData(int TID) {
		// Zero or negative TIDs return null with no log.
		if(TID <= 0) return null;
		MyClubCreateTeamData data = null;
		if(!Singleton<MyClubCreateTeamTBL>.Inst.dicData.TryGetValue(TID, out data)) {
			Debug.LogErrorFormat("[TBL] {0} : Option TID({1}) is not exists!", Singleton<MyClubCreateTeamTBL>.Inst.ToString(), TID);
		}

		return data;
	}

	public static List<MyClubCreateTeamData> GetList() {
		// Returned by reference. Sorting or editing it changes the order every later caller sees.
		return Singleton<MyClubCreateTeamTBL>.Inst.lstData;
	}
}
