/*
 * Fills the post-season result panel with two items: the series MVP and how far the user's team
 * went. It follows the same Init-then-Apply pattern as the regular-season panel, forwarding item
 * clicks through onViewResult. The team's finish comes from scheduleInfo.seriesRank, read as a
 * SeriesType to pick the result text and colour. The team reward comes from
 * SeasonPostSeasonRewardTBL, with a fallback row shown in Custom1 when the user's own row yields
 * nothing.
 */
using System;
using UnityEngine;
using Unit;
using LeagueSeason;

//---------------------------------------------------------------------
//  Class : MyClubSeasonSeriesResultPostUI
//---------------------------------------------------------------------
public class MyClubSeasonSeriesResultPostUI : UIBase
{
	[SerializeField]
	private UnitStringUI				unit_Strings;
	[SerializeField]
	private SeasonSeriesResultItemUI	item_MVP;
	[SerializeField]
	private SeasonSeriesResultItemUI	item_TeamRank;

	public Action<SeasonSeriesResultBoxUI.PageUI> onViewResult;

	//-----------------------------------------------------------------
	//  Properties
	//-----------------------------------------------------------------
	private MyClub.Season		seasonMgr	{ get { return Singleton<MyClubManager>.Inst.season; } }
	private ScheduleManager		scheduleMgr	{ get { return seasonMgr.scheduleMgr; } }


	public override void Init()
	{
		base.Init();
		InitString();

		if (null != item_MVP)
		{
			item_MVP.Init();
			item_MVP.onItemClicked = OnViewkMVP;
		}
		if (null != item_TeamRank)
		{
			item_TeamRank.Init();
			item_TeamRank.onItemClicked = OnViewkTeamRank;
		}		
	}

	private void InitString()
	{
		UnitStringUI.Set(unit_Strings, 0, 932103); // 수상
		UnitStringUI.Set(unit_Strings, 1, 932087); // 상세 보기
	}

	public void Apply()
	{
		// Slot 2 gets a fixed string on every Apply; slots 0 and 1 were set at Init.
		UnitStringUI.Set(unit_Strings, 2, 932060);	// 포스트시즌이 종료되었습니다 - 고정이라 수정 할 필요 없음

		ApplyMVP();
		ApplyTeamRank();
	}

	private void ApplyMVP()
	{
		if (null == item_MVP)
		{
			return;
		}

		int teamTID = scheduleMgr.userTeamTID;
		// Same logic as the season MVP item, but for Series_MVP, and the reward comes from the
		// single-player helper below.
		PlayerAwardInfo awardPlayer = scheduleMgr.playerAwardMgr.GetPlayerAwardInfo(PlayerAwardType.Series_MVP, 1);
		bool bHaveMVP = (null != awardPlayer && awardPlayer.teamTID == teamTID);
		PlayerBase playerInfo = (null == awardPlayer) ? null : scheduleMgr.teamMgr.FindPlayer(awardPlayer.teamTID, awardPlayer.cardUID);

		string titleText = Manage.Utility.GetString(932080);
		string nameText	= (null == playerInfo || false == bHaveMVP)?" ":string.Format("'{0} {1}", playerInfo.year % 100, playerInfo.name);
		item_MVP.SetText(titleText, nameText);
		item_MVP.SetCard(playerInfo);

		string resultText	= (bHaveMVP)?" ":Manage.Utility.GetString(932064);
		item_MVP.SetResult(resultText, ColorSetter.State.Normal);

		ItemUnit		rewardItem	= null;
		ColorSetter.State state		= ColorSetter.State.Custom0;
		if (bHaveMVP)
		{
			rewardItem = GetPlayerRewardItem(awardPlayer);
			state = ColorSetter.State.Custom0;
		}
		else
		{
			SeasonPlayerRewardData playerAwardData = SeasonPlayerRewardTBL.GetData(scheduleMgr.level, PlayerAwardType.Series_MVP, 1);
			if (null == playerAwardData)
			{
				return;
			}
			rewardItem	= (null == playerAwardData)?null:playerAwardData.rewardItem.Clone();
			state		= ColorSetter.State.Custom1;
		}
		item_MVP.SetReward(rewardItem, state);
	}

	private void ApplyTeamRank()
	{
		if (null == item_TeamRank)
		{
			return;
		}

		Team userTeam = scheduleMgr.userTeam;
		// seriesRank stores the series the team finished in; a value matching no case leaves the
		// result text null in Custom0.
		int ranking		= scheduleMgr.scheduleInfo.seriesRank;
		int teamTID		= (null == userTeam) ? Singleton<MyClubManager>.Inst.teamTID : userTeam.teamTID;
		int teamGroupTID= (null == userTeam) ? Singleton<MyClubManager>.Inst.teamGroupTID : userTeam.teamGroupTID;

		string titleText	= Manage.Utility.GetString(932104);
		string nameText	= Manage.Utility.GetTeamName(teamGroupTID, false, false);
		item_TeamRank.SetText(titleText, null);

		string resultText	= null;
		ColorSetter.State	result		= ColorSetter.State.Custom0;
		// The last two cases, losing the final series and winning it, use Custom1; earlier
		// eliminations keep Custom0.
		switch ((SeriesType)ranking)
		{
		case SeriesType.PostSeason_C:
			resultText	= Manage.Utility.GetString(932036); // 와일드 카드결정전 패배
			break;
		case SeriesType.PostSeason_B:
			resultText	= Manage.Utility.GetString(932037); // 준준결승리그 패배
			break;
		case SeriesType.PostSeason_A:
			resultText	= Manage.Utility.GetString(932038); // 준결승리그 패배
			break;
		case SeriesType.PostSeason_S:
			resultText	= Manage.Utility.GetString(932040); // 클라이막스시리즈 패배
			result		= ColorSetter.State.Custom1;
			break;
		case SeriesType.SeriesResult:
			resultText	= Manage.Utility.GetString(932039); // 클라이막스시리즈 우승
			result		= ColorSetter.State.Custom1;
			break;
		}
		item_TeamRank.SetResult(resultText, result);
		item_TeamRank.SetTeam(teamTID);

		ColorSetter.State rewardState = ColorSetter.State.Custom0;
		int resultIndex = scheduleMgr.scheduleInfo.seriesRank;
		// The rank is mapped to a table index before lookup; a missing row or invalid item
		// switches to the index for 7 and marks the reward Custom1.
		int finalIndex = MyClub.Utility.CheckPostSeasonResultTBLIndex(resultIndex);
		SeasonPostSeasonRewardData rewardData = SeasonPostSeasonRewardTBL.GetData(scheduleMgr.level, finalIndex);
		ItemUnit				   rewardItem = null;
		if (null == rewardData || false == rewardData.rewardItem.isValid)
		{
			finalIndex = MyClub.Utility.CheckPostSeasonResultTBLIndex(7);
			rewardData = SeasonPostSeasonRewardTBL.GetData(scheduleMgr.level, finalIndex);
			rewardState = ColorSetter.State.Custom1;
		}
		// If the fallback also fails, no reward is set and the item keeps any reward it showed
		// before.
		if(null == rewardData || false == rewardData.rewardItem.isValid)
		{
			// 리워드 정보가 없을 시 표시 X
			return;
		}

		rewardItem = rewardData.rewardItem.Clone();
		item_TeamRank.SetReward(rewardItem, rewardState);
	}
	
	/// <summary>
	/// Returns a clone of the winner's rank-1 row item, or null when the player or row is null or
	/// the item is invalid.
	/// </summary>
	private ItemUnit GetPlayerRewardItem(PlayerAwardInfo awardPlayer)
	{
		if (null == awardPlayer)
		{
			return null;
		}
		ItemUnit rewardItem = null;
		int level = scheduleMgr.level;
		SeasonPlayerRewardData rewardData = SeasonPlayerRewardTBL.GetData(level, awardPlayer.type, 1);
		if (null == rewardData)
		{
			return null;
		}
		if (rewardData.rewardItem.isValid)
		{
			if (null == rewardItem)
			{
				rewardItem = rewardData.rewardItem.Clone();
			}
			else if (rewardItem.itemTID == rewardData.rewardItem.itemTID)
			{
				rewardItem.AddCount(rewardData.rewardItem.itemCount);
			}
		}
		return rewardItem;
	}

	//-----------------------------------------------------------------
	//  Call Back Functions
	//-----------------------------------------------------------------
	private void OnViewkMVP()
	{
		if (null != onViewResult)
		{
			onViewResult(SeasonSeriesResultBoxUI.PageUI.SeiresMVP);
		}
	}
	
	private void OnViewkTeamRank()
	{
		if (null != onViewResult)
		{
			// The post-season rank page is opened here, where the regular-season panel opens the
			// pennant-race page.
			onViewResult(SeasonSeriesResultBoxUI.PageUI.PostSeasonRank);
		}
	}
}
