/*
 * Loads head-coach grade rows into a list and resolves a grade id to the string id of its display
 * name.
 */
using System.Collections.Generic;

public class MyClubHeadCoachGradeData {
	public int						    tID;
    /// <summary>
    /// Kept as the raw cell text; nothing parses it.
    /// </summary>
    public string                       grade;                      //감독등급표기:SS, S, A, B, C, NS
	public int						    nameTID;					//감독등급표기 이름
	/// <summary>
	/// Read as a plain integer from the fourth column.
	/// </summary>
	public int						    getPercent;					//등급 획득 확률
}

public class MyClubHeadCoachGradeTBL : Singleton <MyClubHeadCoachGradeTBL>, ITable  {
	private List<MyClubHeadCoachGradeData>   lst;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubHeadCoachGradeTBL() {
		lst = new List<MyClubHeadCoachGradeData>();
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubHeadCoachGrade");
	}

	public void Destroy() {
		// Clearing before a reload keeps rows from being appended twice.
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
			MyClubHeadCoachGradeData data = new MyClubHeadCoachGradeData();
			int i = 0;
			data.tID							= int.Parse(strTemp[i++]);
			data.grade							= strTemp[i++];
			data.nameTID						= int.Parse(strTemp[i++]);
			data.getPercent						= int.Parse(strTemp[i++]);

			lst.Add(data);
		}
		tr.Close();
		return true;
	}

    /// <summary>
    /// Linear scan by tID in file order. Returns the first matching row's nameTID.
    /// </summary>
    public static int GetGradeNameID(int TID)
    {
        for (int i = 0; i < Singleton<MyClubHeadCoachGradeTBL>.Inst.lst.Count; i++)
        {
            if (Singleton<MyClubHeadCoachGradeTBL>.Inst.lst[i].tID == TID)
            {
                return Singleton<MyClubHeadCoachGradeTBL>.Inst.lst[i].nameTID;
            }
        }

        // Unknown ids return 0 without logging. This looks the same as a row whose nameTID is 0.
        return 0;
    }
}
