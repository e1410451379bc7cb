using UnityEngine;

/// <summary>
/// One versus-mode rank grade with its point range and search sections.
/// </summary>
public class MyClubVersusGradePointData 
{
	public int tid;				// 랭크 점수 TID
	public int type;	//0 oh 1 thl 2.atl 3.et
	public int kind;	//0.slot 1. master 2. challenger 3. legend
	public string name;			// 등급 이름
	public int stringID;		// 등급 이름
	public int minPoint;		// 해당 랭크 최소 점수
	public int maxPoint;		// 해당 랭크 최대 점수
	public string icon;			// 아이콘 경로(SpriteName)
	public int startPoint;		// 해당 랭크로 갈때의 포인트값
	/// <summary>
	/// Always five entries when loaded.
	/// </summary>
	public int[] searchSectionTID;	// 상대 검색에 사용되는 등급간 대전데이터 TID(TID 5가 Legend일 경우 하한선)

	
}
