using UnityEngine;

/// <summary>
/// Trainer adjustment range and cost for a card kind.
/// </summary>
public class MyClubTrainerData {

	public int cardKindTID;			// 존존 카드 TID
	public int grade;				// 조정가능 값
	public int adjustStaff;			// 조정 가능 조정치
	public int valueMin;			// 조정치 범위
	public int valueMax;			// 조정치 범위
	public int moneyType;			// 트레이닝 비용
	public int moneyValue;			// 트레이닝 비용

}
