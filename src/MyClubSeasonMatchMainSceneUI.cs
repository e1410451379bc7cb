/*
 * Season main panel. Init sets up the child panels for the pennant race, pennant result,
 * post-season, post-season result, all-star round and the menu, hides the cheat button, and routes
 * the child buttons to the public Action callbacks the owning scene assigns. Apply turns on only
 * the panel that matches the schedule's series type, and that panel writes the series name and
 * round text. Each callback is null-checked, so an unassigned one leaves its button doing nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using LeagueSeason;

using Manage;

public class MyClubSeasonMatchMainSceneUI : UIBase
{
    [SerializeField] private Unit.UnitStringUI unit_Strings;

    [SerializeField] private MyClubSeasonMatchStartPennantRaceUI pennantRaceUI;
    [SerializeField] private MyClubSeasonMatchStartPennantResultUI pennantResultUI;
    [SerializeField] private MyClubSeasonMatchStartPostSeasonUI postSeasonUI;
	[SerializeField] private MyClubSeasonMatchStartPostSeasonResultUI postSeasonResultUI;
	[SerializeField] private MyClubSeasonMatchStartAllstarUI allStarUI;
	[SerializeField] private MyClubSeasonMatchStartMenuUI menuUI;

    [SerializeField] private Text text_SeriesName;
    [SerializeField] private Text text_RoundNo;

	[SerializeField] private Button button_cheat;

    /// <summary>
    /// Both properties read the singleton on every access, so they always reflect the current
    /// season manager.
    /// </summary>
    public MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }
    public ScheduleManager scheduleMgr { get { return seasonMgr.scheduleMgr; } }

    public Action onMatchStart { get; set; }
    public Action onResultNext { get; set; }
    public Action onSchedule { get; set; }
    public Action onReset { get; set; }
    public Action<ShopIntro> onOpenShop { get; set; }
    public Action onMoveLineup { get; set; }
    public Action<MyClubSubScene.Type> onMoveSubScene { get; set; }

    public override void Init()
    {
        base.Init();

        // 가라로 보여지던 치트버튼을 off 시키자. _s
        UIUtil.SetActive(button_cheat, false);
        // 가라로 보여지던 치트버튼을 off 시키자. _e

        InitString();

        if(null != pennantRaceUI)
        {
	        pennantRaceUI.Init();
	        // The pennant-race and post-season panels share OnOpenMatchSelect, so both reach the
	        // same onMatchStart callback.
	        pennantRaceUI.onMatchStart = OnOpenMatchSelect;
	        pennantRaceUI.onViewSchedule = OnOpenScheduler;
        }
        if(null != pennantResultUI)
        {
        	pennantResultUI.Init();
        	// Both result panels' next buttons go through OnResultNext to the single onResultNext
        	// callback.
        	pennantResultUI.onNext = OnResultNext;
        }

        if(null != postSeasonUI)
        {
	        postSeasonUI.Init();
	        postSeasonUI.onMatchStart = OnOpenMatchSelect;
	        postSeasonUI.onViewSchedule = OnOpenScheduler;
        }
        if(null != postSeasonResultUI)
        {
        	postSeasonResultUI.Init();
        	postSeasonResultUI.onNext = OnResultNext;
        }

        if(null != allStarUI)
        {
        	allStarUI.Init();
        }

		if(null != menuUI)
		{
			menuUI.Init();
			// Menu entries are turned into sub-scene types here and passed on through
			// onMoveSubScene.
			menuUI.onSeasonInfo = OnSeasonInfo;
			menuUI.onRecord = OnSeasonRecord;
		}
    }
    private void InitString()
    {
		Unit.UnitStringUI.Set(unit_Strings, 0, 932008);
		Unit.UnitStringUI.Set(unit_Strings, 1, 932009);
		Unit.UnitStringUI.Set(unit_Strings, 2, 932010);
    }

    public void Apply()
    {
  		ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
    	
    	if(null != allStarUI)
    	{
	    	// The all-star panel and the pennant-race panel split the PennantRace series on
	    	// isPlayAllStar, so at most one of them is shown. The conditions for all five panels
	    	// exclude one another, so only one panel writes the series name and round texts. For a
	    	// series type that no panel handles, all five are hidden and the texts keep their old
	    	// values.
	    	bool bActive = ((SeriesType.PennantRace == scheduleMgr.seriesType) && scheduleMgr.isPlayAllStar) ? true : false;
			UIUtil.SetActive(allStarUI, bActive);
			if(bActive)
			{
				UIUtil.SetText(text_SeriesName, MyClub.Utility.GetSeriesName(scheduleMgr.seriesType));
				UIUtil.SetText(text_RoundNo, 900908);
				allStarUI.Apply();
			}
		}

        if (null != pennantRaceUI)
        {
	        bool bPennantRace = ((SeriesType.PennantRace == scheduleMgr.seriesType) && (scheduleMgr.isPlayAllStar == false)) ? true : false;
            UIUtil.SetActive(pennantRaceUI, bPennantRace);
	        if (bPennantRace)
	        {
	            UIUtil.SetText(text_SeriesName, MyClub.Utility.GetSeriesName(scheduleMgr.seriesType));
				// The current round and the pennant race's maximum round, for example 12 and 144,
				// go in as the two format arguments of this text.
				UIUtil.SetText(text_RoundNo, 932027
                    , scheduleMgr.roundNumber, scheduleMgr.pennantRace.maxRoundNumber);
				pennantRaceUI.Apply();
	        }
        }

        if(null != pennantResultUI)
        {
	        bool bPennantResult = ((SeriesType.PennantResult == scheduleMgr.seriesType) ? true : false);
	        UIUtil.SetActive(pennantResultUI, bPennantResult);
	        if(bPennantResult)
	        {
	            UIUtil.SetText(text_SeriesName, MyClub.Utility.GetSeriesName(scheduleMgr.seriesType));
				UIUtil.SetText(text_RoundNo, 940054);
				pennantResultUI.Apply();
			}
        }

        if(null != postSeasonUI)
        {
	        // All four post-season tiers share one panel and show only the current round number.
	        bool bPostSeason = ((SeriesType.PostSeason_C == scheduleMgr.seriesType ||
	                             SeriesType.PostSeason_B == scheduleMgr.seriesType ||
	                             SeriesType.PostSeason_A == scheduleMgr.seriesType ||
	                             SeriesType.PostSeason_S == scheduleMgr.seriesType ) ? true : false);
            UIUtil.SetActive(postSeasonUI, bPostSeason);
	        if (bPostSeason)
	        {
	            UIUtil.SetText(text_SeriesName, MyClub.Utility.GetSeriesName(scheduleMgr.seriesType));
				UIUtil.SetText(text_RoundNo, 932106, scheduleMgr.roundNumber);
				postSeasonUI.Apply();
	        }
        }
        if(null != postSeasonResultUI)
        {
	        bool bPostSeasonResult = ((SeriesType.SeriesResult == scheduleMgr.seriesType) ? true : false);
	        UIUtil.SetActive(postSeasonResultUI, bPostSeasonResult);
	        if(bPostSeasonResult)
	        {
	            UIUtil.SetText(text_SeriesName, MyClub.Utility.GetSeriesName(scheduleMgr.seriesType));
				UIUtil.SetText(text_RoundNo, 940057);
				postSeasonResultUI.Apply();
	        }
        }

		// The menu is refreshed whatever the series type is.
		if(null != menuUI)
		{
			menuUI.Apply();
		}
    }

    // ◆ 다시 경기를 한다. (선택창 보여주기) _r
    private void OnOpenMatchSelect()
    {
        if (onMatchStart != null)
            onMatchStart();
    }

    // 정규 시즌 라운드 확인하기
    private void OnOpenScheduler()
    {
    }

    // 플레이오프 시리즈 라운드 확인하기
    private void OnResultNext()
    {
        if (onResultNext != null)
            onResultNext();
    }

    // 시즌정보/시즌기록 화면으로 이동
	private void OnSeasonInfo()
    {
        if(onMoveSubScene != null)
        {
            onMoveSubScene(MyClubSubScene.Type.SeasonInfo);
        }
    }
    private void OnSeasonRecord()
    {
        if(onMoveSubScene != null)
        {
            onMoveSubScene(MyClubSubScene.Type.SeasonRecord);
        }
    }

	// ◆ 상점 : Shop Box를 엽니다.
	public void OnClickShopOpen()
	{
		if (onOpenShop != null)
            onOpenShop(ShopIntro.MyClub_Main);
	}

	// ◆ 시즌 리셋 (첫시작으로 되돌리기)
	public void OnClickReset()
	{
        if (onReset != null)
            onReset();
	}

    // ◆ 라인업 단축키
	public void OnClickLineup()
	{
        if (onMoveLineup != null)
            onMoveLineup();
    }

	public void OnClickCheatTool()
	{
        MyClubSeasonCheatBoxUI.Open();
	}

    // Sound Check_s
	public void OnSoundOK() { AppSound.PlayUISound(UIEffectSound.Ok); }
	public void OnSoundCancel() { AppSound.PlayUISound(UIEffectSound.Cancel); }
	public void OnSoundSelect() { AppSound.PlayUISound(UIEffectSound.MenuSelect); }
	// Sound Check_e
}
