/*
 * Holds the starting lineup for each team created at club setup, loaded as rows grouped by
 * teamTID. LoadData parses five integer columns per row and passes each row to Add. Add checks the
 * new row against the team's existing rows for a repeated position or card before appending it.
 * GetData returns the team's whole list. Because Add is public, rows can also be appended after
 * loading, and the same checks apply.
 */
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------------------------------------------
// 게임에서 사용하는 팀 생성 시 라인업정보
//-----------------------------------------------------------------------------
public class MyClubCreateTeamLineupData {
	public int							teamTID;
	public int							cardKind;
	public int							cardTID;
	public int							lineupIndex;
	public int							position;

	//-----------------------------------------------------------------------------
	// other methods
	//-----------------------------------------------------------------------------
	public MyClubCreateTeamLineupData Clone() {
		MyClubCreateTeamLineupData data = new MyClubCreateTeamLineupData();
		data.teamTID						= this.teamTID;
		data.cardKind						= this.cardKind;
		data.cardTID						= this.cardTID;
		data.lineupIndex					= this.lineupIndex;
		data.position						= this.position;
		return data;
	}
}

public class MyClubCreateTeamLineupTBL : Singleton<MyClubCreateTeamLineupTBL>, ITable {
	/// <summary>
	/// Key is teamTID. Each list keeps its rows in the order they were added.
	/// </summary>
	private Dictionary<int, List<MyClubCreateTeamLineupData>>	dicData;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubCreateTeamLineupTBL() {
		dicData = new Dictionary<int, List<MyClubCreateTeamLineupData>>();
	}

	//-----------------------------------------------------------------------------
	// other methods
	//-----------------------------------------------------------------------------
	public override string ToString() {
		return string.Format("MyClubCreateTeamLineupTBL({0})", dicData.Count);
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubCreateTeamLineup");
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
			MyClubCreateTeamLineupData data = new MyClubCreateTeamLineupData();
			int i = 0;
			data.teamTID					= int.Parse(strTemp[i++]);
			data.cardKind					= int.Parse(strTemp[i++]);
			data.cardTID					= int.Parse(strTemp[i++]);
			data.lineupIndex				= int.Parse(strTemp[i++]);
			data.position					= int.Parse(strTemp[i++]);
			Add(data);
		}
		tr.Close();
		return true;
	}

	public void Add(MyClubCreateTeamLineupData data) {
		List<MyClubCreateTeamLineupData> lstData;
		if(dicData.TryGetValue(data.teamTID, out lstData)) {
			for(int i = 0; i < lstData.Count; i++)
			{
				// Positions 10 and above are not checked, so they may repeat within a team without
				// a log.
				if(data.position < 10 && lstData[i].position == data.position)
				{
					// Conflicts are only logged, and the row is still added below. One log line is
					// written for each existing row that clashes.
					Debug.LogErrorFormat("[MyClubCreateTeamLineupTBL] position exists : {0}, {1}", data.cardTID, lstData[i].cardTID);
				}

				// The same card twice in one team is logged whatever its position.
				if(lstData[i].cardTID == data.cardTID)
				{
					Debug.LogErrorFormat("[MyClubCreateTeamLineupTBL] player exists : {0}", data.cardTID);
				}
			}
			lstData.Add(data);
		}
		else
		{
			// The first row of a team creates its list, so there is nothing to check against.
			lstData = new List<MyClubCreateTeamLineupData>();
			lstData.Add(data);
			dicData.Add(data.teamTID, lstData);
		}
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static List<MyClubCreateTeamLineupData> GetData(int teamTID) {
		List<MyClubCreateTeamLineupData> data = null;
		// An unknown team is logged and null is returned. Otherwise the stored list itself is
		// returned, shared by all callers.
		if(!Singleton<MyClubCreateTeamLineupTBL>.Inst.dicData.TryGetValue(teamTID, out data)) {
			Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Singleton<MyClubCreateTeamLineupTBL>.Inst.ToString(), teamTID);
		}

		return data;
	}
}
