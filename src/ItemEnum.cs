/// <summary>
/// 아이템 종류
/// </summary>
public enum ItemStorageCategory
{
	/// <summary>
	/// None is minus one; Emblem and Skin jump to twenty one and twenty two, so the values are not
	/// continuous.
	/// </summary>
	None					= -1,
	Common					= 0,	//재화를 제외한 일반 아이템
	Quick					= 1,		//퀵매치 관련 아이템
	MyClub					= 2,	//MyClub 관련 아이템
	League					= 3,	//League 관련 아이템
	Emblem                  = 21,   //엠블럼 저장 종류
	Skin                    = 22,   //스킨 저장 종류
}

public enum ItemStorageType
{
	/// <summary>
	/// None is zero, so an uninitialised value reads as no storage type.
	/// </summary>
	None                = 0,
	Amount		        = 1,	//수량형(스택기능), 클럽포인트, 교체권, 카드팩, 유니폼, 선수카드
	Period			    = 2,	//기간형
}

/// <summary>
/// 아이템 정렬 기준 Define
/// </summary>
public enum ItemSort
{
    /// <summary>
    /// Max is two, the number of sort keys.
    /// </summary>
    SortNo              = 0,        //서버에서 정렬된 순서
    UID                 = 1,        //UID
    Max                 = 2,        //Max
}

/// <summary>
/// 아이템 사용 가능 여부
/// </summary>
public enum ItemUseMethod
{
    /// <summary>
    /// Invalid is zero, so a default value means the item cannot be used.
    /// </summary>
    Invalid             = 0,
    Valid               = 1,
}
