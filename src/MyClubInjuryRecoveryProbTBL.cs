/*
 * Loads the injury treatment table and looks a row up by attempt number. Each row holds one
 * attempt number with its currency cost and cure chance.
 */
using System.Collections.Generic;

public class MyClubInjuryRecoveryProbData {
	/// <summary>
	/// Lookup key for GetData. It is matched exactly, not as a range.
	/// </summary>
	public int						count;						//치료 시도 횟수
	public int						moneyType;					//재화 타입(1. 다이아, 2. GP)
	public int						moneyValue;					//재화수치
	/// <summary>
	/// Read as a plain integer from the fourth column.
	/// </summary>
	public int    					curePercent;				//치료 확률
}

public class MyClubInjuryRecoveryProbTBL : Singleton <MyClubInjuryRecoveryProbTBL>, ITable  {
	private List<MyClubInjuryRecoveryProbData>   lst;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubInjuryRecoveryProbTBL() {
		lst = new List<MyClubInjuryRecoveryProbData>();
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubInjuryRecoveryProb");
	}

	public void Destroy() {
		// Clearing allows a clean reload, since Initialize itself only appends.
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
			MyClubInjuryRecoveryProbData data = new MyClubInjuryRecoveryProbData();
			int i = 0;
			data.count							= int.Parse(strTemp[i++]);
			data.moneyType						= int.Parse(strTemp[i++]);
			data.moneyValue						= int.Parse(strTemp[i++]);
			data.curePercent						= int.Parse(strTemp[i++]);
			lst.Add(data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static MyClubInjuryRecoveryProbData GetData(int count) {
		// Linear scan in file order. An attempt number with no row, such as one past the last row,
		// returns null without logging, so callers must handle null.
		foreach(MyClubInjuryRecoveryProbData data in Singleton<MyClubInjuryRecoveryProbTBL>.Inst.lst)
		{
			if(data.count == count)
				return data;
		}
		
		return null;
	}
}
