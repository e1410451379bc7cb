using UnityEngine;

/// <summary>
/// Mentoring rule for one player card kind at a given skill count.
/// </summary>
public class MyClubMentoringData
{
	public int cardKindTID;		// 사용 대상 선수 TID
	public int kindValue;		// 출현조건 - 선수 특수능력 보유
	public int skillCount;		// 가능한 특수능력 스킬 수량
	public int countValue;		// 출현조건 - 서포트 포인트 수량
}
