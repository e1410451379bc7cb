/*
 * Loads the head-coach kinds into a dictionary keyed by TID. Each row holds one coach's year,
 * grade, team group, preferred and weaker distribution types, and image names. GetData reads that
 * dictionary and logs when an id is missing, and ToString's count appears in that log.
 */
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------------------------------------------
//감독 종류 테이블
//-----------------------------------------------------------------------------
public class MyClubHeadCoachKindData {
	public int						TID;
	public int						year;						//감독 기수  0(전구단 특수감독)
	/// <summary>
	/// Stored as the raw number. Mapping it to a grade label is left to callers.
	/// </summary>
	public int						grade;						//감독등급수치 1(SS), 2(S), 3(A), 4(B), 5(C), 6(NS)
	public int						teamTID;					//감독 소속 팀 코드 테이블 그룹번호
	public string					name;						//감독 이름 표시 이미지
	public int    					preferID;					//특출 배분 타입
	public int    					dispreferID;				//부족 배분 타입
	public int						stringID;					//선호 텍스트
	public string					image;						//감독별 이미지 파일 명
}

public class MyClubHeadCoachKindTBL : Singleton<MyClubHeadCoachKindTBL>, ITable {
	private Dictionary<int, MyClubHeadCoachKindData>		dicData;

	//-----------------------------------------------------------------------------
	// constructor & destructor
	//-----------------------------------------------------------------------------
	public MyClubHeadCoachKindTBL() {
		dicData = new Dictionary<int, MyClubHeadCoachKindData>();
	}

	//-----------------------------------------------------------------------------
	// other methods
	//-----------------------------------------------------------------------------
	public override string ToString() {
		return string.Format("MyClubHeadCoachKindTBL({0})", dicData.Count);
	}

	//-----------------------------------------------------------------------------
	// ITable override
	//-----------------------------------------------------------------------------
	public bool Initialize() {
		return LoadData("TBL", "MyClubHeadCoachKind");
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
			MyClubHeadCoachKindData data = new MyClubHeadCoachKindData();
			int i = 0;
			data.TID							= int.Parse(strTemp[i++]);
			data.year							= int.Parse(strTemp[i++]);
			data.grade							= int.Parse(strTemp[i++]);
			data.teamTID			            = int.Parse(strTemp[i++]);
			// Fifth column, kept as text.
			data.name            				= strTemp[i++];
			data.preferID							= int.Parse(strTemp[i++]);
			data.dispreferID            			= int.Parse(strTemp[i++]);
			data.stringID						= int.Parse(strTemp[i++]);
			// Ninth and last column, kept as text. Each row needs these nine columns in this
			// order.
			data.image						= strTemp[i++];

			// A repeated TID makes Dictionary.Add throw, which stops the load at that row.
			dicData.Add(data.TID, data);
		}
		tr.Close();
		return true;
	}

	//-----------------------------------------------------------------------------
	// static functions
	//-----------------------------------------------------------------------------
	// 데이터 얻어오기
	public static MyClubHeadCoachKindData GetData(int TID) {
		MyClubHeadCoachKindData data = null;
		// An unknown TID is logged and null is returned, so callers must check for null.
		if(!Singleton<MyClubHeadCoachKindTBL>.Inst.dicData.TryGetValue(TID, out data)) {
			Debug.LogErrorFormat("[TBL] {0} : id({1}) is not exists!", Singleton<MyClubHeadCoachKindTBL>.Inst.ToString(), TID);
		}

		return data;
	}
}
