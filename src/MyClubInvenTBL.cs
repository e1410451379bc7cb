/*
 * Loads inventory expansion rules into a dictionary keyed by inventory type: starting size,
 * expansion chance and step, cap, and cost. GetData resolves a slot type to its rule row and turns
 * away non-positive types before the lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubInventoryData {
	public int						TID;
	public int						invenType;					// 인벤 타입
    public int                      initCount;                  // 인벤 기본 소지 가능 갯수
    public int                      extensionChance;            // 확장 확률
    public int						extensionCount;				// 확장 1회당 확장치
	public int						maxCount;					// 인벤 최대 소지 가능 갯수
	/// <summary>
	/// Cast from the cell with no range check.
	/// </summary>
	public MoneyType				moneyType;					// 재화 타입(10: 다이아, 12: GP)
	public long						moneyValue;					// 소모 재화 금액
}

public class MyClubInventoryTBL : Singleton<MyClubInventoryTBL>, ITable {
	/// <summary>The inventory types the rows are keyed by.</summary>
	public enum TYPE { INVENTORY = 1, STORAGE }

	/// <summary>
	/// Keyed by invenType, not by TID, so the TYPE enum values (INVENTORY 1, STORAGE 2) index it
	/// directly.
	/// </summary>
	private Dictionary<int, MyClubInventoryData>	dicData;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubInventoryTBL() {
		dicData = new Dictionary<int, MyClubInventoryData>();
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubInventory");
	}

	public void Destroy() {
		dicData.Clear();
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
			MyClubInventoryData data = new MyClubInventoryData();
			int i = 0;
			data.TID							= int.Parse(strTemp[i++]);
			data.invenType						= int.Parse(strTemp[i++]);
			data.initCount            		    = int.Parse(strTemp[i++]);
            data.extensionChance                = int.Parse(strTemp[i++]);
            data.extensionCount					= int.Parse(strTemp[i++]);
			data.maxCount					    = int.Parse(strTemp[i++]);
			data.moneyType					    = (MoneyType)int.Parse(strTemp[i++]);
			// Parsed as long, so the cost may exceed the int range.
			data.moneyValue					    = long.Parse(strTemp[i++]);
            
			// Only one row per inventory type is allowed. A second row with the same invenType
			// makes Dictionary.Add throw, whatever its TID.
			dicData.Add(data.invenType, data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static MyClubInventoryData GetData(int slotType) {
		// Zero and negative types return null with no log. An unknown positive type is logged and
		// also returns null.
		if(slotType <= 0) return null;
		MyClubInventoryData data = null;
		if(!Singleton<MyClubInventoryTBL>.Inst.dicData.TryGetValue(slotType, out data)) {
			Debug.LogErrorFormat("[TBL] {0} : Slot Type({1}) is not exists!", Singleton<MyClubInventoryTBL>.Inst.ToString(), slotType);
		}

		return data;
	}
}
