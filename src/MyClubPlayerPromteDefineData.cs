using UnityEngine;

/// <summary>
/// Promotion eligibility flag for one player card kind.
/// </summary>
public class MyClubPlayerPromteDefineData
{
	public int cardKindTID;			// 대상선수 TID
	public bool isAbleUpgrade;		// 승급 가능 유무
}
