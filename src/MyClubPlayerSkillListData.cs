using UnityEngine;

/// <summary>
/// One level of a player special skill, with up to three extra stat bonuses.
/// </summary>
public class MyClubPlayerSkillListData
{
	public enum PosType
	{
		All = 0,
		Pitcher = 1,
		Batter = 2,
	}

	public class AddStat
	{
		public int nameTID;			// 능력치 이름
		public AddStatData addStatData;		// 추가 증가 능력치

		/// <summary>
		/// Valid only with a positive nameTID and a non-null, valid stat bonus.
		/// </summary>
		public bool isVaild
		{
			get
			{
				if (nameTID < 1)
					return false;

				if (addStatData == null)
					return false;

				if (addStatData.isValid == false)
					return false;

				return true;
			}
		}
	}

	public int tID;
	public int groupID;
	public int nameTID;					// 특수능력 스킬 이름
	public PosType posType;				// 야수/투수 스킬 구분
	public int descTID;					// 설명
	public int grade;						// 스킬 등급
	public int condition;					// 발생조건
	public int conditionValue;			// 발생조건 수치
	public int defaultLevel;		// 초기 레벨
	public int level;						// 초기 레벨
	public int activeCondition1;			// 활성화 조건1
	public int activeValue1;				// 활성화 수치1
	public int activeCondition2;			// 활성화 조건2
	public int activeValue2;				// 활성화 수치2
	public AddStat[] addStat;	// 추가 증가 능력치
	public int nextLevelTID;				// 다음 레벨업 TID
	public string icon;

	public MyClubPlayerSkillListData()
	{
		addStat = new AddStat[3];
	}
}
