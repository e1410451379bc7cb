/*
 * Describes, for each lineup definition, which lineup slots receive a head-coach adjustment, and
 * tells whether a given player falls in one of them. LoadData builds 25 Lineup entries per row,
 * and IsAdjust on the definition asks each entry in turn. An entry answers yes only when the
 * player's pitcher flag matches its own, its lineupIdx equals the player's slotIndex, and its
 * isAdjust is set.
 */
using System.Collections.Generic;

public class MyClubLineupDefineData {
	public class Lineup
	{
		public int							lineupIdx;				// 카드 정하기의 라인업 선수 순서: 0~9(야수), 10~15(투수) (0 ~ 15)
		public bool							isAdjust;				// 감독 보정 유무
		public bool							isPitcher;				// 투수 유무
		
		//-----------------------------------------------------------------------------
		// constructor & destructor
		//-----------------------------------------------------------------------------
		public Lineup() {
			// -1 matches no real slot until LoadData sets it.
			lineupIdx = -1;
			isAdjust = false;
			isPitcher = false;
		}
		
		//-----------------------------------------------------------------------------
		// other methods
		//-----------------------------------------------------------------------------
		public bool IsAdjust(PlayerBase pBase) {
			// A pitcher entry never matches a fielder, and a fielder entry never matches a
			// pitcher, even when the slot indices are equal.
			if(isPitcher)
				return pBase.isPitcher && IsAdjust(pBase.slotIndex);
			else
				return pBase.isPitcher ? false : IsAdjust(pBase.slotIndex);
		}
		
		private bool IsAdjust(int lineupIdx) {
			return this.lineupIdx == lineupIdx && isAdjust;
		}
	}
	
	public int						TID;
	public List<Lineup>				lineup;						// 라인업 정보(26개)
	public int						stringID;					//감독 보정 텍스트

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubLineupDefineData() {
		// Sets capacity only. The list starts empty and LoadData adds the entries.
		lineup = new List<Lineup>((int)HeadCoachConst.MAX_LINEUP);
	}

	//-----------------------------------------------------------------------------
	// other methods
	//-----------------------------------------------------------------------------
	// 보정 유무 체크
	public bool IsAdjust(PlayerBase pBase) {
		for(int i = 0; i < lineup.Count; i++)
		{
			if (lineup[i].IsAdjust(pBase)) return true;
		}
		return false;
	}
}

public class MyClubLineupDefineTBL : Singleton<MyClubLineupDefineTBL>, ITable
{
	List<MyClubLineupDefineData> lst;

	public MyClubLineupDefineTBL()
	{
		lst = new List<MyClubLineupDefineData>();
	}

	public bool Initialize()
	{
		return LoadData("TBL", "MyClubLineupDefine");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false)
		{
			return false;
		}

		string[] values;
		while (reader.ReadLine(out values))
		{
			MyClubLineupDefineData data = new MyClubLineupDefineData();
			int i = 0;

			data.TID = int.Parse(values[i++]);

			// Entries 0-13 become fielder slots 0-13, and entries 14-24 become pitcher slots 0-10;
			// entry 16, for example, is pitcher slot 2. Each row is read as 27 columns: TID, 25
			// flags, then stringID.
			for (int idx = 0; idx < 25; idx++)
			{
				MyClubLineupDefineData.Lineup lineup = new MyClubLineupDefineData.Lineup();
				int isAdjust = int.Parse(values[i++]);
				// Any positive cell enables the adjustment.
				lineup.isAdjust = (isAdjust <= 0 ? false : true);
				lineup.isPitcher = (idx < 14 ? false : true);
				lineup.lineupIdx = (idx < 14 ? idx : idx - 14);
				data.lineup.Add(lineup);
			}


			data.stringID = int.Parse(values[i++]);

			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	static public MyClubLineupDefineData GetData(int TID)
	{
		// Linear scan in file order. Returns null when no TID matches.
		foreach (MyClubLineupDefineData data in Inst.lst)
		{
			if (data.TID == TID)
			{
				return data;
			}
		}

		return null;
	}
}
