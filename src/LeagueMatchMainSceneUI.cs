/*
 * Holds the match main screen: one panel per series stage plus a side menu, with series-name and
 * round labels that they share. Init prepares each panel and routes its buttons into this class's
 * Action properties, which the owning scene fills in. Apply then shows the panel matching the
 * schedule's current series type, fills the labels for it and refreshes the menu. A missing
 * serialized panel is skipped in both steps.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using League;
using LeagueSeason;

using Unit;

public class LeagueMatchMainSceneUI : UIBase
{
	[SerializeField] UnitStringUI unit_Strings;
	[SerializeField] LeagueMatchStartPennantRaceUI pennantRaceUI;
	[SerializeField] LeagueMatchStartPennantResultUI pennantResultUI;
	[SerializeField] LeagueMatchStartPostSeasonUI postSeasonUI;
	[SerializeField] LeagueMatchStartPostSeasonResultUI postSeasonResultUI;
	[SerializeField] LeagueMatchStartAllstarUI allStarUI;
	[SerializeField] LeagueMatchStartMenuUI menuUI;
	[SerializeField] Text text_SeriesName;
	[SerializeField] Text text_RoundNo;

	/// <summary>
	/// Read through the LeagueManager singleton on every access, so Apply sees the current
	/// schedule.
	/// </summary>
	public LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }

	public ScheduleManager scheduleMgr { get { return leagueMgr.scheduleMgr; } }

	/// <summary>
	/// Each callback is checked for null before use, so an unset one makes its button do nothing.
	/// </summary>
	public Action onMatchStart { get; set; }
	public Action onResultNext { get; set; }
	public Action onSchedule { get; set; }
	public Action onReset { get; set; }
	public Action<ShopIntro> onOpenShop { get; set; }

	public override void Init()
	{
		base.Init();

		InitString();

		if (null != pennantRaceUI)
		{
			pennantRaceUI.Init();
			pennantRaceUI.onMatchStart = OnOpenMatchSelect;
			pennantRaceUI.onViewSchedule = OnOpenScheduler;
		}

		if (null != pennantResultUI)
		{
			pennantResultUI.Init();
			pennantResultUI.onNext = OnResultNext;
		}

		if (null != postSeasonUI)
		{
			postSeasonUI.Init();
			postSeasonUI.onMatchStart = OnOpenMatchSelect;
			postSeasonUI.onViewSchedule = OnOpenScheduler;
		}

		if (null != postSeasonResultUI)
		{
			postSeasonResultUI.Init();
			postSeasonResultUI.onNext = OnResultNext;
		}

		if (null != allStarUI)
		{
			allStarUI.Init();
			allStarUI.onMatchStart = OnOpenMatchSelect;
		}

		if (null != menuUI)
		{
			menuUI.Init();
		}
	}

	private void InitString()
	{
		UnitStringUI.Set(unit_Strings, 0, 940052);	// 리그 진행
		UnitStringUI.Set(unit_Strings, 1, 940053);	// 경기 선택
		UnitStringUI.Set(unit_Strings, 2, 940062);	// 경기 일정
	}

	public void Apply()
	{
		if (null != allStarUI)
		{
			// The all-star and pennant race panels share the PennantRace series type and split on
			// isPlayAllStar, so at most one of them shows.
			var isActive = (scheduleMgr.seriesType == SeriesType.PennantRace && scheduleMgr.isPlayAllStar);
			UIUtil.SetActive(allStarUI, isActive);
			if (isActive)
			{
				// The labels are shared by all panels; the series type conditions do not overlap,
				// so only one block writes them per Apply.
				UIUtil.SetText(text_SeriesName, League.Utility.GetSeriesName(scheduleMgr.seriesType));
				UIUtil.SetText(text_RoundNo, 900908);  // "올스타전"

				allStarUI.Apply();
			}
		}

		if (null != pennantRaceUI)
		{
			var isActive = (scheduleMgr.seriesType == SeriesType.PennantRace && !scheduleMgr.isPlayAllStar);
			UIUtil.SetActive(pennantRaceUI, isActive);
			if (isActive)
			{
				UIUtil.SetText(text_SeriesName, League.Utility.GetSeriesName(scheduleMgr.seriesType));
				// The round label formats string 940022 with the round number; the result stages
				// use fixed strings instead.
				UIUtil.SetText(text_RoundNo, Manage.Utility.GetStringFormat(940022, scheduleMgr.roundNumber));

				pennantRaceUI.Apply();
			}
		}

		if (null != pennantResultUI)
		{
			var isActive = (scheduleMgr.seriesType == SeriesType.PennantResult);
			UIUtil.SetActive(pennantResultUI, isActive);
			if (isActive)
			{
				UIUtil.SetText(text_SeriesName, League.Utility.GetSeriesName(scheduleMgr.seriesType));
				UIUtil.SetText(text_RoundNo, 940054);

				pennantResultUI.Apply();
			}
		}

		if (null != postSeasonUI)
		{
			// All four postseason stages share one panel, which uses the same numbered round
			// label.
			var isActive = (scheduleMgr.seriesType == SeriesType.PostSeason_C
				|| scheduleMgr.seriesType == SeriesType.PostSeason_B
				|| scheduleMgr.seriesType == SeriesType.PostSeason_A
				|| scheduleMgr.seriesType == SeriesType.PostSeason_S);
			UIUtil.SetActive(postSeasonUI, isActive);
			if (isActive)
			{
				UIUtil.SetText(text_SeriesName, League.Utility.GetSeriesName(scheduleMgr.seriesType));
				UIUtil.SetText(text_RoundNo, Manage.Utility.GetStringFormat(940022, scheduleMgr.roundNumber));

				postSeasonUI.Apply();
			}
		}

		if (null != postSeasonResultUI)
		{
			var isActive = (scheduleMgr.seriesType == SeriesType.SeriesResult);
			UIUtil.SetActive(postSeasonResultUI, isActive);
			if (isActive)
			{
				UIUtil.SetText(text_SeriesName, League.Utility.GetSeriesName(scheduleMgr.seriesType));
				UIUtil.SetText(text_RoundNo, 940057);

				postSeasonResultUI.Apply();
			}
		}

		// The menu is refreshed on every Apply, whatever the series type.
		if (null != menuUI)
		{
			menuUI.Apply();
		}
	}

	private void OnOpenMatchSelect()
	{
		if (null != onMatchStart)
		{
			onMatchStart();
		}
	}

	private void OnOpenScheduler()
	{
	}

	private void OnResultNext()
	{
		if (null != onResultNext)
		{
			onResultNext();
		}
	}

	public void OnClickShopOpen()
	{
		if (null != onOpenShop)
		{
			// The main screen's shop button passes League_Main, while the match popup passes
			// League_Game.
			onOpenShop(ShopIntro.League_Main);
		}
	}

	public void OnClickReset()
	{
		if (null != onReset)
		{
			onReset();
		}
	}
}
