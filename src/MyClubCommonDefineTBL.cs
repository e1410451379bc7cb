/*
 * Reads a single row of integer rule values into an array indexed by the MyClubCommonDefineData
 * enum, so each rule is fetched by enum member. LoadData writes each column into the slot of the
 * same index through AddData, which rejects indices outside the array. GetData reads the slot
 * back, returning 0 with a log when the enum value is past the array end.
 */
using UnityEngine;

//-----------------------------------------------------------------------------
// 숫자형 공용 규칙 테이블
//-----------------------------------------------------------------------------
public class MyClubCommonDefineTBL : Singleton<MyClubCommonDefineTBL>, ITable {
	/// <summary>
	/// Length is MyClubCommonDefineData.Max. Slots whose column is absent keep the default 0.
	/// </summary>
	private	int[]				data;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubCommonDefineTBL() {
		data = new int[(int)MyClubCommonDefineData.Max];
	}

	//-----------------------------------------------------------------------------
	// other methods
	//-----------------------------------------------------------------------------
	public override string ToString() {
		return string.Format("MyClubCommonDefineTBL({0})", data.Length);
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubCommonDefine");
	}

	/// <summary>
	/// Nothing is released, so the values stay readable after Destroy.
	/// </summary>
	public void Destroy() {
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
		// Only the first row is read; any further rows are ignored.
		if (tr.ReadLine(out strTemp)) {
			for(int i = 0; i < strTemp.Length; i++)
			{
				// Extra columns beyond Max are logged and skipped rather than failing the
				// load; a non-numeric cell still throws.
				if(!AddData(i, int.Parse(strTemp[i])))
				{
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", this.ToString(), (MyClubCommonDefineData)i);
				}
			}
		}
		tr.Close();
		return true;
	}

	private bool AddData(int index, int value) {
		// Guards the array bounds. With an array length of 5, index 5 returns false and nothing is
		// written.
		if(index >= 0 && index < data.Length)
		{
			data[index] = value;
			return true;
		}

		return false;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 공용 규칙을 얻어온다.
	public static int GetData(MyClubCommonDefineData ruleValue) {
		// A return of 0 from here cannot be told apart from a rule whose stored value is 0.
		if (Singleton<MyClubCommonDefineTBL>.Inst.data.Length <= (int)ruleValue)
		{
			Debug.LogErrorFormat("[TBL] {0} : rule({1}) find failed!", Singleton<MyClubCommonDefineTBL>.Inst.ToString(), ruleValue);
			return 0;
		}

		return Singleton<MyClubCommonDefineTBL>.Inst.data[(int)ruleValue];
	}
}
