/*
 * Result panels for a finished season. PRRankUI lists the regular-season standings from the
 * schedule manager as one PRRankItemUI per team, then shows whether the user's final ranking
 * counts as success and which reward it earns. PSRankUI fills a tournament bracket and four
 * post-season detail views, and shows one detail at a time when a bracket item is selected. Both
 * panels read the season through MyClubManager's singleton on every access, so that data must be
 * loaded before Apply.
 */
using UnityEngine;
using System;
using MyClub;
using LeagueSeason;
using Unit;
using Items;
using Manage;
using UnityEngine.UI;
using DG.Tweening;

// wwwwwwwwwwwwwwwwwwwwwwwwwww 팀 랭킹 결과 UI 절 wwwwwwwwwwwwwwwwwwwwwwwwwww
public class SeasonSeriesResultPRRankItemUI : UIBase
{
	[SerializeField]
	private Unit.UnitTeamUI				unit_Team;
	[SerializeField]
	private ColorSetter					cs_BG						= null;
	[SerializeField]
	private Text						text_Rank					= null;
	[SerializeField]
	private Text						text_Win					= null;
	[SerializeField]
	private Text						text_Lose					= null;
	[SerializeField]
	private Text						text_Draw					= null;
	[SerializeField]
	private Text						text_WinRate				= null;
	[SerializeField]
	private Text						text_GameBehind				= null;
	[SerializeField]
	private GameObject					go_MyPlayer					= null;

	private PlayerBase					playerBase					= null;

	public Action<PlayerBase> onSelectItem { get; set; }
	
	private Season seasonMgr	{ get { return Singleton<MyClubManager>.Inst.season; } }

	public void Apply(TeamRankInfo teamRankInfo, int index)
	{
		if (teamRankInfo == null)
			return;

		// 배경 적용
		ApplyBackground(index);

		// 순위 적용
		ApplyRank(teamRankInfo.ranking);
		
		// 팀 정보 적용
		ApplyTeam(teamRankInfo.teamID);

		// 전적 정보 적용
		ApplyRecord(teamRankInfo.winCount, teamRankInfo.loseCount, teamRankInfo.drawCount, teamRankInfo.winRate, teamRankInfo.gameBehind);
	}

	private void ApplyBackground(int index)
	{
		if(null == cs_BG)
			return;

		// Example: index 4 gets the Off background and index 5 gets On, so the first five rows in
		// list order share one colour and later rows share the other.
		cs_BG.SetColor(index >= 5 ? ColorSetter.State.On : ColorSetter.State.Off);
	}

	private void ApplyRank(int rank)
	{
		UIUtil.SetText(text_Rank, rank.ToString());
	}

	private void ApplyTeam(int teamTID)
	{
		if(null != unit_Team)
		{
			unit_Team.SetTeamNameByTeamTID(teamTID);

			unit_Team.SetTeamMarkByTeamTID(teamTID);
		}

		if(null != go_MyPlayer)
			UIUtil.SetActive(go_MyPlayer, Singleton<MyClubManager>.Inst.teamTID != teamTID ? false : true);
	}

	private void ApplyRecord(int win, int lose, int draw, float winRate, float gameBehind)
	{
		// When no games were played, all five columns show "-". Example: 10 wins, 5 losses and 1
		// draw make 16 games, so the counts are shown, winRate prints with three decimals such as
		// 0.625, and gameBehind prints with one decimal.
		int game = win + lose + draw;
		UIUtil.SetText(text_Win, game > 0 ? win.ToString() : "-");
		UIUtil.SetText(text_Lose, game > 0 ? lose.ToString() : "-");
		UIUtil.SetText(text_Draw, game > 0 ? draw.ToString() : "-");
		UIUtil.SetText(text_WinRate, game > 0 ? winRate.ToString("0.000") : "-");
		UIUtil.SetText(text_GameBehind, game > 0 ? gameBehind.ToString("0.0") : "-");
	}
}

public class SeasonSeriesResultPRRankUI : UIBase
{
	[SerializeField]
	private UnitStringUI				unit_Strings				= null;
	[SerializeField]
	private UnitScrollRectUI			unit_Scroll					= null;
	[SerializeField]
	private Image						image_Success				= null;
	[SerializeField]
	private Image						image_Fail					= null;
	[SerializeField]
	private Text						text_Result					= null;
	[SerializeField]
	private Text						text_Reward					= null;
	
	private Season seasonMgr					{ get { return Singleton<MyClubManager>.Inst.season; } }
	private ScheduleManager scheduleMgr			{ get { return seasonMgr.scheduleMgr; } }

	public override void Init()
	{
		base.Init();

		InitString();
	}

	private void InitString()
	{
		UnitStringUI.Set(unit_Strings, 0, 939005); // 팀 명
		UnitStringUI.Set(unit_Strings, 1, 939006); // 승
		UnitStringUI.Set(unit_Strings, 2, 939007); // 패
		UnitStringUI.Set(unit_Strings, 3, 939009); // 무
		UnitStringUI.Set(unit_Strings, 4, 939008); // 승률
		UnitStringUI.Set(unit_Strings, 5, 939010); // 승차
		UnitStringUI.Set(unit_Strings, 6, 939011); // 페넌트 레이스 결과
	}
	
	public void Apply()
	{
		// 하단 UI 스트링 적용
		UnitStringUI.Set(unit_Strings, 7, 932056);
		UnitStringUI.Set(unit_Strings, 8, 900508);

		// 정규 시즌 스크롤 리스트 적용
		ApplyScroll();

		// 하단 정보 적용
		ApplyBottom();
	}

	private void ApplyScroll()
	{
		if(null == unit_Scroll)
			return;

		unit_Scroll.RemoveAll();

		// If there is no ranking, the list stays empty after RemoveAll.
		TeamRanking teamRanking = scheduleMgr.teamRanking.GetRanking(1, 0);
		if(null == teamRanking)
			return;

		int userTeamTID = scheduleMgr.userTeamTID;

		// Null entries are skipped but i still advances, so each row receives its position in the
		// source list, not in the scroll.
		for(int i = 0; i < teamRanking.teamRanks.Count; ++i)
		{
			TeamRankInfo teamRankInfo = teamRanking.teamRanks[i];
			if(null == teamRankInfo)
				continue;

			SeasonSeriesResultPRRankItemUI item = unit_Scroll.AddItem<SeasonSeriesResultPRRankItemUI>();
			if(null != item)
			{
				item.Apply(teamRankInfo, i);
			}
		}

		// Called once after all rows are added, so the layout reflects the final item count.
		unit_Scroll.Reposition();
	}

	private void ApplyBottom()
	{
		// Keyed by level and the user team's ranking. A missing row returns before the success
		// images and texts are set, leaving them as they were.
		SeasonPennantRaceRewardData seasonPRRewardData = SeasonPennantRaceRewardTBL.GetData(scheduleMgr.level, scheduleMgr.userTeam.ranking);
		if(null == seasonPRRewardData)
			return;

		// Rankings 1 to 5 count as success and 6 or worse as fail, matching the background split
		// at index 5.
		bool bSuccess	= scheduleMgr.userTeam.ranking > 5 ? false : true;

		UIUtil.SetActive(image_Success, bSuccess);
		UIUtil.SetActive(image_Fail, !bSuccess);

		UIUtil.SetText(text_Result, !bSuccess ? 932066 : 932065);
		// If there is no reward item, or its itemTID is 0 or less, text 932069 is shown instead.
		if(null != seasonPRRewardData.rewardItem && 0 < seasonPRRewardData.rewardItem.itemTID)
			UIUtil.SetText(text_Reward, 932061, Items.Utility.GetItemNameWithCount(seasonPRRewardData.rewardItem.itemTID, seasonPRRewardData.rewardItem.itemCount));
		else
			UIUtil.SetText(text_Reward, 932069);
	}
}

public class SeasonSeriesResultPSRankUI : UIBase
{
	[SerializeField]
	private UnitStringUI				unit_Strings				= null;
	[SerializeField]
	private LeagueSeasonTournamentUI	uiTournament				= null;
	[SerializeField]
	private SeasonSeriesPSResultDetailUI	uiWildCardDetail		= null;
	[SerializeField]
	private SeasonSeriesPSResultDetailUI	uiSemiPlayoffDetail		= null;
	[SerializeField]
	private SeasonSeriesPSResultDetailUI	uiPlayoffDetail			= null;
	[SerializeField]
	private SeasonSeriesPSResultDetailUI	uiKoreanSeriesDetail	= null;
	
	/// <summary>
	/// Starts at the enum's default value. Selecting the same series twice resets it to None, which
	/// hides every detail view.
	/// </summary>
	private LeagueSeason.SeriesType		selectSeries;

	private Season seasonMgr			{ get { return Singleton<MyClubManager>.Inst.season; } }
	private ScheduleManager scheduleMgr	{ get { return seasonMgr.scheduleMgr; } }
	
	public override void Init()
	{
		base.Init();

		if(null != uiTournament)
		{
			uiTournament.Init();
			uiTournament.onItemSelect = OnItemSelect;
		}

		if(null != uiWildCardDetail)
			uiWildCardDetail.Init();
	
		if(null != uiSemiPlayoffDetail)
			uiSemiPlayoffDetail.Init();	
	
		if(null != uiPlayoffDetail)
			uiPlayoffDetail.Init();	
	
		if(null != uiKoreanSeriesDetail)
			uiKoreanSeriesDetail.Init();
	}

	public void Apply()
	{
		// 하단 UI 스트링 적용
		UnitStringUI.Set(unit_Strings, 0, 932057);
		UnitStringUI.Set(unit_Strings, 1, 900508);
		
		// 토너먼트 적용
		ApplyTournament();

		// 상세 내역 ui 적용
		ApplyDetail();
	}

	private void ApplyTournament()
	{
		if(null == uiTournament)
			return;

		uiTournament.Apply(scheduleMgr);
	}

	private void ApplyDetail()
	{
		if(null != uiWildCardDetail)
			uiWildCardDetail.Apply(scheduleMgr.postSeason.FindScheduleByMatchNo(SeriesType.PostSeason_C, 1));

		if(null != uiSemiPlayoffDetail)
			uiSemiPlayoffDetail.Apply(scheduleMgr.postSeason.FindScheduleByMatchNo(SeriesType.PostSeason_B, 1));

		if(null != uiPlayoffDetail)
			uiPlayoffDetail.Apply(scheduleMgr.postSeason.FindScheduleByMatchNo(SeriesType.PostSeason_A, 1));

		if(null != uiKoreanSeriesDetail)
			uiKoreanSeriesDetail.Apply(scheduleMgr.postSeason.FindScheduleByMatchNo(SeriesType.PostSeason_S, 1));
	}

	private void OnItemSelect(SeriesType seriesType)
	{
		if(selectSeries == seriesType)
			selectSeries = SeriesType.None;
		else
			selectSeries = seriesType;
		
		if(null != uiTournament)
			uiTournament.SetSelectItem(selectSeries);
		
		// Only the view matching selectSeries stays active, so at most one is shown; None hides
		// all four.
		UIUtil.SetActive(uiWildCardDetail, selectSeries == SeriesType.PostSeason_C);
		UIUtil.SetActive(uiSemiPlayoffDetail, selectSeries == SeriesType.PostSeason_B);
		UIUtil.SetActive(uiPlayoffDetail, selectSeries == SeriesType.PostSeason_A);
		UIUtil.SetActive(uiKoreanSeriesDetail, selectSeries == SeriesType.PostSeason_S);
	}
}
