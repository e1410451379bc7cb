/*
 * Loads the head-coach experience gain rates into a list in file order and exposes that list whole
 * through GetList. Each row carries an id, a gain grade and a percentage value.
 */
using System.Collections.Generic;

//-----------------------------------------------------------------------------
// 마이리그 감독 경험치 획득비율 테이블
//-----------------------------------------------------------------------------
public class MyClubEXPIncreaseData {
	/// <summary>
	/// Numeric values follow declaration order: None 0, Base 1, Middle 2, High 3.
	/// </summary>
	public enum Grade
	{
		None,
		Base,
		Middle,
		High,
	}

	public int						tID;
	public Grade					grade;						// 해당 항목의 경험치 획득단계
	public int    					value;						// % 상승치
	public string					icon;						// 아이콘 Image
}

public class MyClubEXPIncreaseTBL : Singleton<MyClubEXPIncreaseTBL>, ITable {
	private List<MyClubEXPIncreaseData>		lst;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubEXPIncreaseTBL() {
		lst = new List<MyClubEXPIncreaseData>();
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubEXPIncrease");
	}

	public void Destroy() {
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
			MyClubEXPIncreaseData data = new MyClubEXPIncreaseData();
			int i = 0;
			data.tID								= int.Parse(strTemp[i++]);
			// The cell is cast straight to Grade with no range check, so a value such as 7 yields
			// an unnamed Grade rather than an error.
			data.grade							    = (MyClubEXPIncreaseData.Grade)int.Parse(strTemp[i++]);
			data.value          					= int.Parse(strTemp[i++]);
			// No key is enforced, so repeated tIDs all stay in the list.
			lst.Add(data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// get functions
	//-----------------------------------------------------------------------------
	public static List<MyClubEXPIncreaseData> GetList() {
		// Returns the live list, not a copy.
		return Singleton<MyClubEXPIncreaseTBL>.Inst.lst;
	}
}
