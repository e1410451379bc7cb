/*
 * Loads head-coach purchase and renewal costs into a list. A row is picked by buy type, optionally
 * narrowed to the row whose remaining-time window contains a given time. Both lookups scan the
 * list in file order and return the first match, or null if there is none.
 */
using System.Collections.Generic;

public class MyClubHeadCoachCostData {
	public int						TID;
	public int						buyType;					// 구매과 갱신 구분 : 1. 구매, 2. 갱신
	/// <summary>
	/// Lower bound of the window, inclusive in the two-argument GetData.
	/// </summary>
	public int						remainMin;					// 남은 시간 제한
	/// <summary>
	/// Upper bound of the window, also inclusive.
	/// </summary>
	public int						remainMax;					// 남은 시간 제한
	public int						costType;					// 부스트 상품타입
	public int    					costValue;					// 상품 개수
	public int						expireTime;					// 유지기간
}

public class MyClubHeadCoachCostTBL : Singleton <MyClubHeadCoachCostTBL>, ITable  {
	private List<MyClubHeadCoachCostData>   lst;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubHeadCoachCostTBL() {
		lst = new List<MyClubHeadCoachCostData>();
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubHeadCoachCost");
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
			MyClubHeadCoachCostData data = new MyClubHeadCoachCostData();
			int i = 0;
			data.TID							= int.Parse(strTemp[i++]);
			data.buyType						= int.Parse(strTemp[i++]);
			data.remainMin						= int.Parse(strTemp[i++]);
			data.remainMax						= int.Parse(strTemp[i++]);
			data.costType						= int.Parse(strTemp[i++]);
			data.costValue						= int.Parse(strTemp[i++]);
			data.expireTime						= int.Parse(strTemp[i++]);
			lst.Add(data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static MyClubHeadCoachCostData GetData(int buyType) {
		// Ignores the time window and returns the first row of the type. With several rows per
		// type, only the earliest one is reachable here.
		foreach(MyClubHeadCoachCostData data in Singleton<MyClubHeadCoachCostTBL>.Inst.lst)
		{
			if(data.buyType == buyType)
				return data;
		}
		
		return null;
	}

	// 데이터 얻어오기
	public static MyClubHeadCoachCostData GetData(int buyType, int remainTime) {
		foreach(MyClubHeadCoachCostData data in Singleton<MyClubHeadCoachCostTBL>.Inst.lst)
		{
			// Both ends are inclusive. With remainMin 0 and remainMax 60, a remainTime of 60
			// matches and 61 does not. Overlapping windows resolve to the row read first.
			if(data.buyType == buyType && data.remainMin <= remainTime && remainTime <= data.remainMax)
				return data;
		}
		
		return null;
	}
}
