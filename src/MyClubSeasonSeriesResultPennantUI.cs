/*
 * Fills the regular-season result panel with five items: pitcher awards, batter awards, golden
 * gloves, season MVP and the user team's final rank. Init sets two fixed labels and connects each
 * item's click to a handler that raises onViewResult with that item's detail page. Apply then
 * fills each item from the schedule manager, which is reached through the MyClubManager singleton.
 * Award rewards are looked up in SeasonPlayerRewardTBL and the rank reward in
 * SeasonPennantRaceRewardTBL, both by the schedule's level. An item left unassigned in the
 * inspector is never initialised, wired or filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unit;
using LeagueSeason;

//---------------------------------------------------------------------
//  Class : MyClubSeasonSeriesResultPennantUI
//---------------------------------------------------------------------
public class MyClubSeasonSeriesResultPennantUI : UIBase
{
	[SerializeField]
	private UnitStringUI					unit_Strings;
	[SerializeField]
	private SeasonSeriesResultItemUI		item_Pitcher;
	[SerializeField]
	private SeasonSeriesResultItemUI		item_Batter;
	[SerializeField]
	private SeasonSeriesResultItemUI		item_GoldenGloves;
	[SerializeField]
	private SeasonSeriesResultItemUI		item_MVP;
	[SerializeField]
	private SeasonSeriesResultItemUI		item_TeamRank;

	/// <summary>
	/// Raised with the detail page to open when any item is clicked; while it is null, clicks do
	/// nothing.
	/// </summary>
	public Action<SeasonSeriesResultBoxUI.PageUI> onViewResult;

	//-----------------------------------------------------------------
	//  Properties
	//-----------------------------------------------------------------
	private MyClub.Season		seasonMgr	{ get { return Singleton<MyClubManager>.Inst.season; } }
	private ScheduleManager		scheduleMgr	{ get { return seasonMgr.scheduleMgr; } }


	/// <summary>
	/// Call before Apply; each present item is initialised and wired once here, and a null item is
	/// skipped both here and in its Apply method.
	/// </summary>
	public override void Init()
	{
		base.Init();
		InitString();
		if (null != item_Pitcher)
		{
			item_Pitcher.Init();
			item_Pitcher.onItemClicked = OnViewkPitcher;
		}
		if (null != item_Batter)
		{
			item_Batter.Init();
			item_Batter.onItemClicked = OnViewkBatter;
		}
		if (null != item_GoldenGloves)
		{
			item_GoldenGloves.Init();
			item_GoldenGloves.onItemClicked = OnViewkGoldenGloves;
		}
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
		// Slots 0 and 1 are fixed labels set once; slot 2 is set on every Apply.
		UnitStringUI.Set(unit_Strings, 0, 932086); // 수상
		UnitStringUI.Set(unit_Strings, 1, 932087); // 상세 보기
	}

	public void Apply()
	{
		// Each Apply step below is independent, and an early return in one step does not stop the
		// others.
		UnitStringUI.Set(unit_Strings, 2, 932059); // 대회가 종료되었습니다

		ApplyPitcher();
		ApplyBatter();
		ApplyGoldenGloves();
		ApplyMVP();
		ApplyTeamRank();
	}

	/// <summary>
	/// The reward shown depends on whether the user's team has any winners: none shows the rank-1
	/// Pitcher_Win table reward in Custom1, some shows their combined reward in Custom0.
	/// </summary>
	private void ApplyPitcher()
	{
		if (null == item_Pitcher)
		{
			return;
		}

		int teamTID = scheduleMgr.userTeamTID;
		List<PlayerAwardInfo> awardPlayers = null;
		// Gathers the user team's entries for any of the six pitching award types; a null list and
		// an empty list are treated alike below.
		scheduleMgr.playerAwardMgr.GatherAwardTopPlayersOfTeam(scheduleMgr.userTeamTID, out awardPlayers
			, PlayerAwardType.Pitcher_Win
			, PlayerAwardType.Pitcher_Save
			, PlayerAwardType.Pitcher_Innings
			, PlayerAwardType.Pitcher_SO
			, PlayerAwardType.Pitcher_ERA
			, PlayerAwardType.Pitcher_Hold);
		
		string	titleText	= Manage.Utility.GetString(932077);
		string	subText		= Manage.Utility.GetString(932082);
		item_Pitcher.SetText(titleText, subText);

		// A null list counts as zero, so the label still renders; for example, two winners format
		// the string with 2.
		int winPlayerCount = (null == awardPlayers) ? 0 : awardPlayers.Count;
		string	countText			= Manage.Utility.GetStringFormat(932084, winPlayerCount);	// {0}명
		item_Pitcher.SetCount(countText);

		ItemUnit		rewardItem	= null;
		ColorSetter.State	rewardState		= ColorSetter.State.Custom0;
		if (awardPlayers == null || awardPlayers.Count <= 0)
		{
			SeasonPlayerRewardData playerAwardData = SeasonPlayerRewardTBL.GetData(scheduleMgr.level, PlayerAwardType.Pitcher_Win, 1);
			if (null == playerAwardData)
			{
				// With no table row, SetReward is skipped, so the item keeps whatever reward it
				// showed before.
				return;
			}
			rewardItem	= (null == playerAwardData)?null:playerAwardData.rewardItem.Clone();
			rewardState = ColorSetter.State.Custom1;
		}
		else
		{
			// Folds every winner's rank-1 reward into one item; see the helper below for how
			// differing item types are handled.
			rewardItem = GetPlayerRewardItem(ref awardPlayers);
			rewardState = ColorSetter.State.Custom0;
		}
		item_Pitcher.SetReward(rewardItem, rewardState);
	}

	/// <summary>
	/// Same flow as ApplyPitcher, over seven batting award types, with Batter_AVG as the row shown
	/// when nobody won.
	/// </summary>
	private void ApplyBatter()
	{
		if(null == item_Batter)
		{
			return;
		}

		int teamTID = scheduleMgr.userTeamTID;
		List<PlayerAwardInfo> awardPlayers = null;
		scheduleMgr.playerAwardMgr.GatherAwardTopPlayersOfTeam(scheduleMgr.userTeamTID, out awardPlayers,
			PlayerAwardType.Batter_AVG,
			PlayerAwardType.Batter_Hits,
			PlayerAwardType.Batter_Homerun,
			PlayerAwardType.Batter_Steal,
			PlayerAwardType.Batter_RBI,
			PlayerAwardType.Batter_Runs,
			PlayerAwardType.Batter_SLG
			);

		string	titleText	= Manage.Utility.GetString(932078);
		string	subText		= Manage.Utility.GetString(932082);
		item_Batter.SetText(titleText, subText);

		int winPlayerCount = (null == awardPlayers) ? 0 : awardPlayers.Count;
		string	countText			= Manage.Utility.GetStringFormat(932084, winPlayerCount);		// {0}명
		item_Batter.SetCount(countText);

		ItemUnit		rewardItem	= null;
		ColorSetter.State state		= ColorSetter.State.Custom0;
		if (awardPlayers == null || awardPlayers.Count <= 0)
		{
			SeasonPlayerRewardData playerAwardData = SeasonPlayerRewardTBL.GetData(scheduleMgr.level, PlayerAwardType.Batter_AVG, 1);
			if (null == playerAwardData)
			{
				return;
			}
			rewardItem	= (null == playerAwardData)?null:playerAwardData.rewardItem.Clone();
			state		= ColorSetter.State.Custom1;
		}
		else
		{
			rewardItem = GetPlayerRewardItem(ref awardPlayers);
			state = ColorSetter.State.Custom0;
		}
		item_Batter.SetReward(rewardItem, state);
	}

	private void ApplyGoldenGloves()
	{
		if (null == item_GoldenGloves)
		{
			return;
		}

		int teamTID = scheduleMgr.userTeamTID;
		List<PlayerAwardInfo> awardPlayers = null;
		// Unlike the other award items, golden gloves come from a dedicated gather call taking an
		// extra argument of 0; the fallback row uses Golden_P.
		scheduleMgr.playerAwardMgr.GatherGoldenGloveOfTeam(teamTID, out awardPlayers, 0);

		string	titleText	= Manage.Utility.GetString(932079);
		string	subText		= Manage.Utility.GetString(932083);	// 골든 글로브
		item_GoldenGloves.SetText(titleText, subText);

		int winPlayerCount = (null == awardPlayers) ? 0 : awardPlayers.Count;
		string	countText			= Manage.Utility.GetStringFormat(932084, winPlayerCount);	// {0}명
		item_GoldenGloves.SetCount(countText);

		ItemUnit		rewardItem	= null;
		ColorSetter.State state		= ColorSetter.State.Custom0;
		if (awardPlayers == null || awardPlayers.Count <= 0)
		{
			SeasonPlayerRewardData playerAwardData = SeasonPlayerRewardTBL.GetData(scheduleMgr.level, PlayerAwardType.Golden_P, 1);
			if (null == playerAwardData)
			{
				return;
			}
			rewardItem	= (null == playerAwardData)?null:playerAwardData.rewardItem.Clone();
			state		= ColorSetter.State.Custom1;
		}
		else
		{
			rewardItem = GetPlayerRewardItem(ref awardPlayers);
			state = ColorSetter.State.Custom0;
		}
		item_GoldenGloves.SetReward(rewardItem, state);
	}

	/// <summary>
	/// Season MVP is looked up league-wide at rank 1, and it counts for the user only when the
	/// winner's teamTID equals the user's team.
	/// </summary>
	private void ApplyMVP()
	{
		if (null == item_MVP)
		{
			return;
		}

		int teamTID = scheduleMgr.userTeamTID;
		PlayerAwardInfo awardPlayer = scheduleMgr.playerAwardMgr.GetPlayerAwardInfo(PlayerAwardType.Season_MVP, 1);
		bool bHaveMVP = (null != awardPlayer && awardPlayer.teamTID == teamTID);
		// The card is set from the winner even when that player belongs to another team, while the
		// name is blanked in that case.
		PlayerBase playerInfo = (null == awardPlayer) ? null : scheduleMgr.teamMgr.FindPlayer(awardPlayer.teamTID, awardPlayer.cardUID);

		string titleText = Manage.Utility.GetString(932080);
		// year % 100 keeps only the last two digits without zero padding, so a year value of 105
		// prints as '5.
		string nameText	= (null == playerInfo || false == bHaveMVP)?" ":string.Format("'{0} {1}", playerInfo.year % 100, playerInfo.name);
		item_MVP.SetText(titleText, nameText);
		item_MVP.SetCard(playerInfo);

		// A single space is shown when the user won; otherwise a fixed message appears.
		string resultText	= (bHaveMVP)?" ":Manage.Utility.GetString(932064);
		item_MVP.SetResult(resultText, ColorSetter.State.Normal);

		ItemUnit		rewardItem	= null;
		ColorSetter.State state		= ColorSetter.State.Custom0;
		if (bHaveMVP)
		{
			// Starting from a null reward, the helper leaves rewardItem as the clone of the
			// winner's row item, or null if the row is missing or invalid.
			GetPlayerRewardItem(awardPlayer, ref rewardItem);
			state = ColorSetter.State.Custom0;
		}
		else
		{
			SeasonPlayerRewardData playerAwardData = SeasonPlayerRewardTBL.GetData(scheduleMgr.level, PlayerAwardType.Season_MVP, 1);
			if (null == playerAwardData)
			{
				return;
			}
			rewardItem	= (null == playerAwardData)?null:playerAwardData.rewardItem.Clone();
			state		= ColorSetter.State.Custom1;
		}
		item_MVP.SetReward(rewardItem, state);
	}

	/// <summary>
	/// If the schedule has no user team, the rank falls back to 0 and the team ids fall back to the
	/// MyClubManager values.
	/// </summary>
	private void ApplyTeamRank()
	{
		if (null == item_TeamRank)
		{
			return;
		}

		Team userTeam = scheduleMgr.userTeam;
		int ranking		= (null == userTeam) ? 0 : userTeam.ranking;
		int teamTID		= (null == userTeam) ? Singleton<MyClubManager>.Inst.teamTID : userTeam.teamTID;
		int teamGroupTID= (null == userTeam) ? Singleton<MyClubManager>.Inst.teamGroupTID : userTeam.teamGroupTID;

		string titleText	= Manage.Utility.GetString(932081);
		string nameText	= Manage.Utility.GetTeamName(teamGroupTID, false, false);
		item_TeamRank.SetText(titleText, null);

		string rankText	= Manage.Utility.GetStringFormat(932085, ranking);
		item_TeamRank.SetCount(rankText);

		SeasonSettingDifficult diffData = SeasonSettingDifficultTBL.GetData(scheduleMgr.level);
		// If the difficulty row is missing, the method returns before setting the result text,
		// team emblem and reward.
		if (null == diffData)
		{
			return;
		}

		// True only when the difficulty has a post-season and the rank is 5 or better; for
		// example, rank 3 gives Custom1, rank 6 gives Negative, and a fallback rank of 0 also
		// counts as qualifying.
		bool	bIncrease	= ranking <= 5 && diffData.isHasPostSeason;

		string resultText	= null;
		if(false == diffData.isHasPostSeason)
		{
			resultText = Manage.Utility.GetString(932088);
		}
		else
		{
			// Without a post-season, one fixed text is used and the colour is always Negative;
			// with a post-season, the text splits at rank 5.
			resultText = Manage.Utility.GetString((5 >= ranking)?932065:932066);
		}
		ColorSetter.State result = (bIncrease ? ColorSetter.State.Custom1 : ColorSetter.State.Negative);
		item_TeamRank.SetResult(resultText, result);
		item_TeamRank.SetTeam(teamTID);

		SeasonPennantRaceRewardData rewardData = SeasonPennantRaceRewardTBL.GetData(scheduleMgr.level, ranking);
		if(null == rewardData)
		{
			return;
		}
		// This reward is passed straight from the table row, unlike the award rewards, which are
		// cloned.
		item_TeamRank.SetReward(rewardData.rewardItem, ColorSetter.State.Normal);
	}

	/// <summary>
	/// Callers pass only a non-null, non-empty list; the list itself is never reassigned despite
	/// being passed by ref.
	/// </summary>
	private ItemUnit GetPlayerRewardItem(ref List<PlayerAwardInfo> awardPlayers)
	{
		ItemUnit totalReward = null;
		for (int nI = 0; nI < awardPlayers.Count; nI++)
		{
			GetPlayerRewardItem(awardPlayers[nI], ref totalReward);
		}
		return totalReward;
	}

	/// <summary>
	/// The first valid row is cloned into rewardItem, and later rows add their itemCount only when
	/// itemTID matches, so three winners each rewarding 10 of one item give 30, while a row for a
	/// different item is dropped; it returns false only for a null player or missing row.
	/// </summary>
	private bool GetPlayerRewardItem(PlayerAwardInfo awardPlayer, ref ItemUnit rewardItem)
	{
		if (null == awardPlayer)
		{
			return false;
		}

		int level = scheduleMgr.level;
		SeasonPlayerRewardData rewardData = SeasonPlayerRewardTBL.GetData(level, awardPlayer.type, 1);
		if (null == rewardData)
		{
			return false;
		}
		if (rewardData.rewardItem.isValid)
		{
			if (null == rewardItem)
			{
				rewardItem = rewardData.rewardItem.Clone();
			}
			else if(rewardItem.itemTID == rewardData.rewardItem.itemTID)
			{
				rewardItem.AddCount(rewardData.rewardItem.itemCount);
			}
		}
		return true;
	}

	//-----------------------------------------------------------------
	//  Call Back Functions
	//-----------------------------------------------------------------
	private void OnViewkPitcher()
	{
		// Each click handler differs only in the page it passes; pitcher opens PitcherRank.
		if(null != onViewResult)
		{
			onViewResult(SeasonSeriesResultBoxUI.PageUI.PitcherRank);
		}
	}

	private void OnViewkBatter()
	{
		if (null != onViewResult)
		{
			onViewResult(SeasonSeriesResultBoxUI.PageUI.BatterRank);
		}
	}

	private void OnViewkGoldenGloves()
	{
		if (null != onViewResult)
		{
			onViewResult(SeasonSeriesResultBoxUI.PageUI.GoldenGloves);
		}
	}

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
			onViewResult(SeasonSeriesResultBoxUI.PageUI.PennantRaceRank);
		}
	}
}
