/*
 * Loads the display data for each head coach, keyed by coach id. Each entry holds the adjusted
 * players and ten name/value stat pairs. LoadData reads the player ids first, then the stat pairs,
 * and stores the finished entry in the dictionary that GetData reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyClubHeadCoachUIData {
	public int							headCoachTID;
	/// <summary>
	/// Length is HeadCoachConst.MAX_ADJUST_PLAYER, one column each.
	/// </summary>
	public int[]   						adjustPlayers;
	/// <summary>
	/// Always ten slots. Entries are created only by LoadData, so a freshly constructed instance
	/// holds ten nulls.
	/// </summary>
	public Stat[]						stats;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubHeadCoachUIData() {
		adjustPlayers = new int[(int)HeadCoachConst.MAX_ADJUST_PLAYER];
		stats = new Stat[10];
	}

	//-----------------------------------------------------------------------------
	// sub classes
	//-----------------------------------------------------------------------------
	public class Stat {
		/// <summary>
		/// Read as an integer id, not display text.
		/// </summary>
		public int name;
		public int value;
	}
}

public class MyClubHeadCoachUITBL : Singleton<MyClubHeadCoachUITBL>, ITable {
	private Dictionary<int, MyClubHeadCoachUIData> dicData;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubHeadCoachUITBL() {
		dicData = new Dictionary<int, MyClubHeadCoachUIData>();
	}

	//-----------------------------------------------------------------------------
	// other methods
	//-----------------------------------------------------------------------------
	public override string ToString() {
		return string.Format("MyClubHeadCoachUI({0})", dicData.Count);
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubHeadCoachUI");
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
			MyClubHeadCoachUIData data = new MyClubHeadCoachUIData();
			int i = 0;
			data.headCoachTID						= int.Parse(strTemp[i++]);
			for(int j = 0; j < data.adjustPlayers.Length; j++)
			{
				data.adjustPlayers[j]				= int.Parse(strTemp[i++]);
			}
			// Each stat takes two columns, name then value. A row therefore needs 1 +
			// MAX_ADJUST_PLAYER + 20 columns in total.
			for(int j = 0; j < data.stats.Length; j++)
			{
				data.stats[j] = new MyClubHeadCoachUIData.Stat();
				data.stats[j].name					= int.Parse(strTemp[i++]);
				data.stats[j].value					= int.Parse(strTemp[i++]);
			}
			// A repeated headCoachTID makes Dictionary.Add throw and stops the load at that row.
			dicData.Add(data.headCoachTID, data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static MyClubHeadCoachUIData GetData(int headCoachTID) {
		MyClubHeadCoachUIData data = null;
		// Unknown ids are logged and return null.
		if(!Singleton<MyClubHeadCoachUITBL>.Inst.dicData.TryGetValue(headCoachTID, out data)) {
			Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Singleton<MyClubHeadCoachUITBL>.Inst.ToString(), headCoachTID);
		}

		return data;
	}
}
