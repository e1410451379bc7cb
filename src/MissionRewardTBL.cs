/*
 * Loads mission reward rows keyed by tID and prebuilds an item object for each, so lookups hand
 * back ready-made reward data. Initialize calls LoadData once, and GetData then reads the
 * singleton dictionary. ToString's row count appears in GetData's error log. Destroy empties the
 * dictionary so Initialize can repopulate it.
 */
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------------------------------------------
// 미션 보상 리스트 데이터
//-----------------------------------------------------------------------------
public class MissionRewardData {
	public int					tID;						// PK
	public int					itemTID;
	public int					itemCount;
	public int					expType;
	public int					expValue;

	/// <summary>
	/// Built during LoadData from itemTID and itemCount. It stays null on instances not created by
	/// the loader.
	/// </summary>
	public ItemUnitEx 			item = null;			// 미션 보상
}

//-----------------------------------------------------------------------------
// 미션 보상 리스트
//-----------------------------------------------------------------------------
public class MissionRewardTBL : Singleton<MissionRewardTBL>, ITable {
	private Dictionary<int, MissionRewardData> dicData;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MissionRewardTBL() {
		dicData = new Dictionary<int, MissionRewardData>();
	}

	//-----------------------------------------------------------------------------
	// other methods
	//-----------------------------------------------------------------------------
	public override string ToString() {
		// Shows the loaded row count in lookup error logs; after twelve rows it gives
		// "MissionRewardTBL(12)".
		return string.Format("MissionRewardTBL({0})", dicData.Count);
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MissionReward");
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
			MissionRewardData data = new MissionRewardData();
			int i = 0;
			data.tID				= int.Parse(strTemp[i++]);
			data.itemTID			= int.Parse(strTemp[i++]);
			data.itemCount			= int.Parse(strTemp[i++]);
			data.expType			= int.Parse(strTemp[i++]);
			data.expValue			= int.Parse(strTemp[i++]);

			// itemCount is widened to long for the ItemUnitEx constructor.
			data.item = new ItemUnitEx(data.itemTID, (long)data.itemCount);

			// Dictionary.Add throws on a repeated tID, so every tID in the file must be unique.
			// For the same reason, a second Initialize without Destroy fails on the first row.
			dicData.Add(data.tID, data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static MissionRewardData GetData(int tID) {
		MissionRewardData data = null;
		// An unknown tID is logged and null is returned.
		if(!Singleton<MissionRewardTBL>.Inst.dicData.TryGetValue(tID, out data)) {
			Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Singleton<MissionRewardTBL>.Inst.ToString(), tID);
		}

		return data;
	}
}
