/// <summary>
/// 아이템의 효과 종류
/// </summary>
public enum ItemEffectType
{
	/// <summary>
	/// Numbers are explicit and not continuous, with gaps after ten, twenty two, thirty three,
	/// forty one and fifty six. Keep each value when members move, and pick an unused number for a
	/// new one.
	/// </summary>
	None					= 0,
    //재화형
    Gold		            = 1,
    Cash		            = 2,
    FreeCash	            = 3,
    Mileage	            = 4,
    //UI스킨
    UISkin		            = 5,
    //유니폼 UniformContainer에만 저장
    Uniform				= 6,
    //선수카드 PlayerContainer에만 저장
    Card					= 7,
    //팀 교체권 Inventory에만 저장
    TeamChange             = 8,
    //카드팩 Inventory에만 저장
    CardPack		        = 9,
	//패치 PatchInventory에만 저장
	UniformPatch			= 10,

    //퀵매치 패키지
    LeagueQuick             = 21,

    //클럽 패키지
    MyClubQuick             = 22,
	/// <summary>
	/// MyClubTP, MyClubSP and MyClubTeamSP use thirty one, thirty two and thirty three.
	/// </summary>
	MyClubTP	            = 31,
	MyClubSP	            = 32,
	MyClubTeamSP	        = 33,
	ChallengePoint	        = 41,

    //경험치
    AccountExp              = 51,

    // 컨디션
    Condition               = 52,

    // 엠블럼
    Emblem                  = 53,
    /// <summary>
    /// A period version sits right after each base type: Emblem then Emblem_Period, Skin then
    /// Skin_Period.
    /// </summary>
    Emblem_Period           = 54,

    // 스킨
    Skin                    = 55,
    Skin_Period             = 56,

    //스킬
    SkillPoint                = 99,
}
