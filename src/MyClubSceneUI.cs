using UnityEngine;

/// <summary>
/// The club scene's screen: it holds each page's screen in the slot of its UIType, made from
/// the MyClub prefab of the screen's class name when first shown.
/// </summary>
public class MyClubSceneUI : UIManager
{
	public enum UIType
	{
		Create,
		MainMenu,
		PlaySelect,
		SeasonLoading,
		SeasonStart,
		SeasonInfo,
		SeasonRecord,
		SeasonMatchMain,
		SeasonMatchQuick,
		SeasonMatchResult,
		SeasonSeriesResult,
		SeasonResult,
		VersusLobby,
		VersusMatchStart,
		VersusMatchResult,
		AuctionRecruit,
		AuctionBid,
		AuctionRegist,
		AuctionInterest,
		AuctionHotIssue,
		RecruitFAPlayer,
		PromoteTraining,
		PromoteTPChange,
		PromoteSkill,
		PromoteSPChange,
		TeamManageLineup,
		TeamManageStorageManage,
		TeamManageOption,
		TeamManageStaff,
		RecruitTrade,
		Max
	}

	public override void Init()
	{
		NewBases((int)UIType.Max);
		base.Init();
	}

	/// <summary>Shows the page's screen (with _make, a new one in place of the old).</summary>
	public T ActiveSubSceneUI<T>(UIType type, bool _make = false) where T : UIBase
	{
		return Active<T>((int)type, new UIResc("MyClub", typeof(T).Name), null, false, _make);
	}

	public T InactiveSubSceneUI<T>(UIType type) where T : UIBase
	{
		return Inactive<T>((int)type);
	}

	public void SetActiveAll(bool bActive)
	{
		for (int i = 0; i < (int)UIType.Max; i++)
		{
			UIBase ui = At(i);
			if (null != ui)
				ui.SetActive(bActive);
		}
	}
}
