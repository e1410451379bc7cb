/// <summary>
/// UI
/// Scene은 씬 전환에 이용된다. Scene으로 쓰지 않으면 동일한 캔버스 

/// </summary>
//UI가 계층적으로 UI를 불러내야할경우 아래 MainHandler의 UI_List에 정의한 UI 순서와 관계없이 가장 우선하게 렌더됩니다.

public enum UI
{

	/// <summary>
	/// Members take implicit values from 0 in declaration order, so CardPackOpenUI is 0 and each
	/// later member is one higher; inserting or removing a member renumbers every member after it,
	/// so an integer saved earlier would then name a different screen.
	/// </summary>
	CardPackOpenUI,
	LongTouch,
	AlarmBoxUI,
	ConsoleUI,
    MissionGuideUI,
	Waiting,
	Message,
	MessageBox,
	TimerBox,
	UserNameChangeBoxUI,
	UserInfoBoxUI,
	ShopDetailBoxUI,
	MailInvenBoxUI,
	LineupChangeUI,
	PlayerDetailTrainingBoxUI,
	PlayerDetailUpgradeBoxUI,
	OptionUI, 
 	MissionBoxUI,
	QuickMatchRequestUI,
	MyClubSeasonAutoPlayUI,
	QuickMatchStatisticsBoxUI,
	MainMenuGuideUI,
	RewardEffectBoxUI,
	MasteryEffectBoxUI,
	MasteryEffectBoxUI_Large,
	FriendBoxUI,
	QuickMatchFriendInviteBoxUI,
	ChampionshipFriendInviteBoxUI,
	PlayerDetailBoxUI,
	TeamInfoUI,
	MyClubLineupViewBoxUI,
	SeasonLineupViewBoxUI,
	LineupBoxUI,
	FormationBoxUI,
	SecondLineupRegistUI,
	AuctionRegistBoxUI,
	AuctionSearchBoxUI,
	AuctionBidBoxUI,
	MyClubRecruitAuctionBuyBoxUI,
	TeamManageOptionSkillLevelUpBoxUI,
	SmallCardListBoxUI,
	TradeResultBoxUI,
	MyClubVersusGradeBoxUI,
	MyClubVersusUserRankBoxUI,
	MyClubVersusRecordBoxUI,
	MyClubVersusSeasonRewardBoxUI,
	MyClubVersusSeasonStartBoxUI,
	MyClubVersusPlacementMatchBoxUI,
	MyClubVersusPlacementMatchResultUI,
	MyClubTeamManageEquipListBoxUI,
	MyClubVersusMatchWaitingUI,
	MyClubVersusMatchMakingUI,
	MatchExpBoxUI,
	MatchResultChampUI,
	MatchMissonGamePlayBoxUI,
	LeagueAutoPlayUI,
	LeagueOtherLineupBoxUI,
	SingleMatchSelectBoxUI,
	LeagueResultBoxUI,
	LoadingPage,
	GameLoadingPage,
	GameNotiMessageUI,
	RewardBoxUI,
	MyClubSeasonStartOkBoxUI,
	MyClubSeasonEndResultBoxUI,
	MyClubSeasonMatchSelectBoxUI,
	MyClubAuctionInterestBoxUI,
	MyClubAuctionHistoryBoxUI,
	MyClubSeasonCheatBoxUI,
	MyClubConditionUpBoxUI,
    EventModeChampionshipCustomRoomCreationBoxUI,
    EventModeChampionshipDirectEntranceBoxUI,
    EventModeChampionshipRoomPasswordInputBoxUI,
    EventModeChampionshipRewardDetailBoxUI,
    EventModeChampionshipLineupBoxUI,
    EventModeChampionshipEndResultBoxUI,
    EventModeChampionshipCheatBoxUI,
    EventModeChampionshipHelpBoxUI,
    EventModeChampionshipScheduleBoxUI,
    EventModeChampionshipRoomSearchBoxUI,
    ChallengeTieBreakTeamRecommandBoxUI,

    MainTopUI,
	BroadcastUI,
	SeasonSeriesResultBoxUI,
    
    ShopBoxUI,



    /// <summary>
    /// BreakScene starts the group of scene members and in-game screens; new box members belong
    /// above it so the boxes and the scenes each stay in one contiguous range.
    /// </summary>
    BreakScene,
	LogoScene,          // 로고 연출 Scene
	LoginScene,
    AccountCreateScene, // TEMP 닉네임 임시 생성 Scene
    MainMenuScene,
	MyClubScene,
	QuickMatchScene,
	LeagueScene,
	LeagueStartScene,
	EventModeScene,
	ChallengeScene,
	GamePlayScene,
	/// <summary>
	/// InGame_ActionPlay through InGame_DefenderUI form a contiguous run of five values, so a range
	/// check between those two members covers exactly these screens.
	/// </summary>
	InGame_ActionPlay,
	InGame_BatterUI,
	InGame_RunnerUI,
	InGame_PitcherUI,
	InGame_DefenderUI,
	TempScene,
	/// <summary>
	/// Max is one more than the highest real member, so it equals the count of members before it
	/// and can size an array indexed by UI.
	/// </summary>
	Max // 여기는 항상 끝
}
