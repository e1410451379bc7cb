/*
 * Loads the growth-mission rows from the TBL data into memory, grouped by season, and serves them
 * through static lookups on the singleton instance. Initialize runs LoadData, which parses each
 * row column by column and hands it to Add, which files it under its seasonTID in arrival order.
 * GetData and GetList both read the same per-season dictionary, so Initialize must have run first.
 * Destroy empties the dictionary, and a later Initialize fills it again.
 */
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------------------------------------------
// 게임에서 사용하는 성장 미션 정보 테이블
//-----------------------------------------------------------------------------
public class MissionGrowTBL : Singleton<MissionGrowTBL>, ITable {
	/// <summary>
	/// Key is seasonTID. Each list holds that season's missions in file order, and tID is not
	/// required to be unique within a list.
	/// </summary>
	private Dictionary<int, List<MissionGrowData>> dicData;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MissionGrowTBL() {
		dicData = new Dictionary<int, List<MissionGrowData>>();
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MissionGrow");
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
			MissionGrowData data = new MissionGrowData();
			int i = 0;
			// Column order is fixed at ten integer cells per row. A non-numeric cell makes
			// int.Parse throw, and a short row throws when the index passes the array end; either
			// one stops the load at that row.
			data.tID				= int.Parse(strTemp[i++]);
			data.seasonTID			= int.Parse(strTemp[i++]);
			data.orderBy			= int.Parse(strTemp[i++]);
			data.titleID			= int.Parse(strTemp[i++]);
			data.descID				= int.Parse(strTemp[i++]);
			data.type				= int.Parse(strTemp[i++]);
			data.typeValue			= int.Parse(strTemp[i++]);
			data.count				= int.Parse(strTemp[i++]);
			data.rewardTID			= int.Parse(strTemp[i++]);
			data.sceneType			= int.Parse(strTemp[i++]);
			Add(data);
		}
		tr.Close();
		return true;
	}

	private void Add(MissionGrowData data) {
		List<MissionGrowData> lstData;
		// The first row of a season creates its list, and later rows of the same season append to
		// it.
		if(!dicData.TryGetValue(data.seasonTID, out lstData)) {
			lstData = new List<MissionGrowData>();
			dicData.Add(data.seasonTID, lstData);
		}
		lstData.Add(data);
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static MissionGrowData GetData(int seasonTID, int tID) {
		List<MissionGrowData> lstData = null;
		// A missing season is logged and lstData stays null, so the loop below is skipped and null
		// is returned.
		if(!Singleton<MissionGrowTBL>.Inst.dicData.TryGetValue(seasonTID, out lstData)) {
			Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Singleton<MissionGrowTBL>.Inst.ToString(), seasonTID);
		}
		
		if (lstData != null)
		{
			// Linear scan. With duplicate tIDs in one season, the earliest row read wins.
			for (int i = 0; i < lstData.Count; i++)
			{
				if (lstData[i].tID == tID) return lstData[i];
			}
		}
		
		return null;
	}
	
	public static List<MissionGrowData> GetList(int seasonTID) {
		List<MissionGrowData> lstData = null;
		if(!Singleton<MissionGrowTBL>.Inst.dicData.TryGetValue(seasonTID, out lstData)) {
			Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Singleton<MissionGrowTBL>.Inst.ToString(), seasonTID);
		}

		// Returns the stored list itself, not a copy, so a caller that changes it changes the
		// table. Returns null when the season is unknown.
		return lstData;
	}
}
