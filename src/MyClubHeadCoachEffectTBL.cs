/*
 * Loads head-coach effect rows into a list and finds the one matching both a coach and a
 * preference type. Each row lists the adjustment target values and the extra stat type for that
 * coach under that preference.
 */
using System.Collections.Generic;

public class MyClubHeadCoachEffectData {
	public int						headCoachTID;				// 감독 고유번호
	public int						preferID;					// 선호 타입
	/// <summary>
	/// Sized by HeadCoachConst.MAX_ADJUST_PLAYER in the constructor. LoadData fills exactly that
	/// many entries.
	/// </summary>
	public int[]					targets;					// 보정 타입
	public int						addStatID;					// 추가 스텟 반영 타입

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubHeadCoachEffectData() {
		// Allocated before loading so the loader can fill it by index.
		targets = new int[(int)HeadCoachConst.MAX_ADJUST_PLAYER];
	}
}

public class MyClubHeadCoachEffectTBL : Singleton <MyClubHeadCoachEffectTBL>, ITable  {
	private List<MyClubHeadCoachEffectData>   lst;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubHeadCoachEffectTBL() {
		lst = new List<MyClubHeadCoachEffectData>();
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubHeadCoachEffect");
	}

	public void Destroy() {
		// Clearing lets Initialize load a fresh set; without it, rows would be added a second
		// time.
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
			MyClubHeadCoachEffectData data = new MyClubHeadCoachEffectData();
			int i = 0;
			data.headCoachTID						= int.Parse(strTemp[i++]);
			data.preferID							= int.Parse(strTemp[i++]);
			// The array length decides how many columns are consumed. Each row needs 3 +
			// MAX_ADJUST_PLAYER columns: id, preference, the targets, then addStatID.
			for(int j = 0; j < data.targets.Length; j++)
			{
				data.targets[j]					= int.Parse(strTemp[i++]);
			}
			data.addStatID							= int.Parse(strTemp[i++]);
            
			lst.Add(data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	public static MyClubHeadCoachEffectData GetData(int headCoachTID, int prefer) {
        foreach (MyClubHeadCoachEffectData data in Singleton<MyClubHeadCoachEffectTBL>.Inst.lst)
        {
			// Both the coach id and the preference must match. The first such row in file order is
			// returned, or null if none matches.
			if(data.headCoachTID == headCoachTID && data.preferID == prefer)
				return data;
		}
		
		return null;
	}
}
