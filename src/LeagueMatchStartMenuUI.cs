/*
 * Shows the league menu strip. Init sets five fixed labels once. Each Apply shows the user's fame
 * points and fame rank, the user team's ranking in the schedule, and the league money. The three
 * click handlers forward to optional Action properties and do nothing while those are unset.
 */
using Unit;
using League;
using LeagueSeason;

using UnityEngine;
using UnityEngine.UI;

public class LeagueMatchStartMenuUI : UIBase
{
	[SerializeField] UnitStringUI unit_Strings;
	[SerializeField] Text text_Fame;
	[SerializeField] Text text_Ranking;
	[SerializeField] Text text_SeriesRank;
	[SerializeField] Text text_LeagueMoney;

	private LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }
	private ScheduleManager scheduleMgr { get { return leagueMgr.scheduleMgr; } }
	private FameInfo fameInfo { get { return leagueMgr.fameInfo; } }

	public System.Action onFame { get; set; }
	public System.Action onLeague { get; set; }
	public System.Action onFront { get; set; }

	public override void Init()
	{
		base.Init();

		InitString();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void InitString()
	{
		UnitStringUI.Set(unit_Strings, 0, 940044);	// 명성이란?
		UnitStringUI.Set(unit_Strings, 1, 940045);	// 리그란?
		UnitStringUI.Set(unit_Strings, 2, 940046);	// 리그 상점
		UnitStringUI.Set(unit_Strings, 3, 940047);	// 플레이 가이드
		UnitStringUI.Set(unit_Strings, 4, 940048);	// 명성의 전당
	}

	public void Apply()
	{
		ApplyFameInfo();
		ApplySeriesInfo();
		ApplyLeagueMoney();
	}

	private void ApplyFameInfo()
	{
		// Fame points and fame rank pass through the number formatter before being placed in their
		// strings.
		UIUtil.SetText(text_Fame, Manage.Utility.GetStringFormat(940050, Manage.Utility.GetNumberString(fameInfo.famePoint)));	// 명성: {0} 점
		UIUtil.SetText(text_Ranking, Manage.Utility.GetStringFormat(940049, Manage.Utility.GetNumberString(fameInfo.fameRank)));	// 순위: {0} 위
	}

	private void ApplySeriesInfo()
	{
		var rank = scheduleMgr.userTeam.ranking;

		// A ranking of 0 or below counts as unranked and shows "-". A ranking of 4 fills the same
		// rank string as the fame rank, but without number formatting.
		if (0 < rank)
		{
			UIUtil.SetText(text_SeriesRank, Manage.Utility.GetStringFormat(940049, rank));	// 순위: {0} 위
		}
		else
		{
			UIUtil.SetText(text_SeriesRank, "-");
		}
	}

	private void ApplyLeagueMoney()
	{
		// The money value is number formatted before being placed in string 940051.
		UIUtil.SetText(text_LeagueMoney, Manage.Utility.GetStringFormat(940051, Manage.Utility.GetNumberString(leagueMgr.leagueMoney)));	// {0} LOW
	}

	public void OnClickFame()
	{
		if (null != onFame)
		{
			onFame();
		}
	}

	public void OnClickLeague()
	{
		if (null != onLeague)
		{
			onLeague();
		}
	}

	public void OnClickFront()
	{
		if (null != onFront)
		{
			onFront();
		}
	}
}
