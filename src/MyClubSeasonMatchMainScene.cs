/*
 * Season match hub sub-scene. Enter marks the match start in the schedule, shows the main season
 * UI and hooks its callbacks to the handlers below. Those handlers continue an unfinished match,
 * finish a break day, open the match select box and start single or auto matches. They also move
 * on after result screens, reset the season, open the shop or lineup, and switch sub-scenes.
 * Server work goes through sceneProtocol and screen changes through scene.ChangeSubScene.
 */
using Net;
using LeagueSeason;

public class MyClubSeasonMatchMainScene : MyClubSubScene
{
    public MyClubSeasonMatchMainSceneUI subSceneUI { get; private set; }

	public MyClubSeasonMatchMainScene(MyClubScene root, Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene) { }

	public override void Enter()
	{
		base.Enter();
		MainTopUI.Active(932001);
		sceneUI.SetActiveAll(false);
		// This runs before the sub-scene UI is activated and filled.
		seasonMgr.scheduleMgr.ApplyMatchStart();
		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubSeasonMatchMainSceneUI>(MyClubSceneUI.UIType.SeasonMatchMain);
		if (null != subSceneUI)
		{
			subSceneUI.onMatchStart = OnOpenMatchSelectBox;
			// The UI's result-next button is routed to OnViewResult.
			subSceneUI.onResultNext = OnViewResult;
			subSceneUI.onReset = OnResetSeason;
			subSceneUI.onOpenShop = OnShopOpen;
			subSceneUI.onMoveLineup = OnOpenLineupView;
			subSceneUI.onMoveSubScene = OnMoveSubScene;
			// Apply runs only after every callback is assigned, so the panels it enables already
			// have working buttons.
			subSceneUI.Apply();
		}
	}
	public override void Exit()
	{
		if (null != subSceneUI)
		{
			subSceneUI = null;
		}
		if (null != sceneUI)
		{
			sceneUI.InactiveSubSceneUI<MyClubSeasonMatchMainSceneUI>(MyClubSceneUI.UIType.SeasonMatchMain);
		}
		base.Exit();
	}
	public override bool Back()
	{
        // Back always switches to the play select sub-scene and returns true to report the press
        // as handled.
        scene.ChangeSubScene(Type.PlaySelect, false);
        return true;
    }

    // ※ 시즌 액션들 모음 _s

        // ○ 경기 시작 버튼 눌렀을 때, 경기 선택창 열기.
        private void OnOpenMatchSelectBox()
        {
            // An unfinished match is checked first, so it takes precedence over the break-day and
            // select-box paths.
            if (seasonMgr.matchState == MatchState.Playing)
            {
                // 일하다 만 경기 있으면 바로 시작하게
                sceneProtocol.OnSend_R_SEASON_MATCH_CONTINUE();
            }
            else if (null == seasonMgr.scheduleMgr.GetUserMatchPlay())
            {
                // A round without the user's match is a break day: its games are finished at once,
                // as the auto player's round check does.
                seasonMgr.OnMatchState(MatchState.Finish);
                // The finish scene then applies the break-time round finish; during the
                // post-season it logs this case as an error.
                scene.ChangeSubScene(Type.SeasonMatchFinish);
            }
            else
            {
                // If no set info is available, nothing opens and the press has no effect.
                MyClubSeasonMatchSelectBoxUI.SetInfo setInfo = MyClubSeasonMatchSelectBoxUI.GetSetInfo();

                if (null != setInfo)
                {
                    setInfo.playType = Match.PlayType.Play;
                    setInfo.playStyle = Match.PlayStyle.All;
                    // The select box hands its filled settings back through this callback when a
                    // match is started.
                    setInfo.onMatchStat = OnMatchStart;

                    MyClubSeasonMatchSelectBoxUI.Open(setInfo);
                }
            }
        }

        // ○ 경기 시작 할 때
        private void OnMatchStart(MyClubSeasonMatchSelectBoxUI.SetInfo setInfo)
        {
	        ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
	        Match.PlayType playType = setInfo.playType;
	        int playCount = setInfo.playCount;
	        int ticketUID = setInfo.ticketUID;

	        // The chosen play type is passed for both play-type parameters.
	        scheduleMgr.ApplyPlayType(playType, playType, setInfo.playStyle);
	        scheduleMgr.ApplyAutoCount(playCount);
	        scheduleMgr.ApplyPlayInning(setInfo.playInning);
	        // Highlight or Quick with more than one game goes to the auto tool. For example,
	        // Highlight with playCount 3 runs auto mode, while Quick with playCount 1, or Play
	        // with any count, sends a single start request.
	        if((Match.PlayType.Highlight == playType || Match.PlayType.Quick == playType) && 1 < playCount)
	        {
	        	OnAutoMatchStart();
	        }
	        else
	        {
		        // The all-star check comes before the pennant-race check, so an all-star round
		        // sends the all-star request even in the pennant race.
		        if(scheduleMgr.isPlayAllStar)
		        {
		        	sceneProtocol.OnSend_R_SEASON_ALLSTAR_MATCHSTART();
		        }
		        else if (scheduleMgr.isPennantRace) // Pennant Race gameManager initialize
		        {
		            sceneProtocol.OnSend_R_SEASON_PENNANTRACE_MATCHSTART(scheduleMgr.playType, scheduleMgr.uniformTID, ticketUID);
		        }
		        else // Post season gameManager initialize
		        {
		            // Post-season starts also send both teams' TIDs from the match data.
		            sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(scheduleMgr.playType, scheduleMgr.uniformTID,
	                        scheduleMgr.matchDataMgr.awayTeamTID, scheduleMgr.matchDataMgr.homeTeamTID, ticketUID);
		        }
	        }
        }

        private void OnAutoMatchStart()
        {
        	// A failed auto start is only logged; the scene stays where it is.
        	if(MyClubSeasonAutoTool.AutoPlaying(seasonMgr.scheduleMgr.autoPlayCount) == false)
        	{
		    	UnityEngine.Debug.LogError("~~~~~~~~~~~~~~~~ AUTO MODE FAILED ~~~~~~~~~~~~~~~~");
        	}
        }

        // ○ 경기 결과 보기 버튼 눌렀을 때
        private void OnViewResult()
        {
            // 플레이오프는 라운드가 없는거라, 시리즈 결과창으로 바로 넘어간다.
            switch(seasonMgr.scheduleMgr.seriesType)
            {
	            // After the pennant result, the season reward is requested from the server. After
	            // a series result, the scene moves straight to the season finish. Any other series
	            // type does nothing.
	            case SeriesType.PennantResult:
	            	sceneProtocol.OnSend_R_SEASON_REWARD();
		            break;
	            case SeriesType.SeriesResult:
		            scene.ChangeSubScene(Type.SeasonFinish, false);
		            break;
			}
        }

        // ○ Round 선택될 때.
        private void OnResultNext()
        {
            // Advances by series type. After the pennant result it moves to the scene for the next
            // round. After a series result it sets the season to Result, resets the schedule to
            // SeasonResult and shows the season result. After the season result it sets End and
            // shows the same sub-scene.
            ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
            SeriesType seriesType = scheduleMgr.seriesType;

            switch (seriesType)
            {
            	case SeriesType.PennantResult:
		            NextRound nextRound = seasonMgr.scheduleMgr.OnNextRound(true);
		            scene.ChangeSeasonScene(nextRound);
            		break;
                case SeriesType.SeriesResult:
                    // A next series other than SeasonResult is logged and pauses the editor, but
                    // the steps below still run.
                    if (scheduleMgr.scheduleInfo.nextSeriesType != SeriesType.SeasonResult)
                    {
                        UnityEngine.Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", scheduleMgr.scheduleInfo.nextSeriesType);
                        UnityEngine.Debug.Break();
                    }
                    seasonMgr.OnSeasonState(ProgressState.Result);
                    scheduleMgr.Reset(SeriesType.SeasonResult);
                    scene.ChangeSubScene(Type.SeasonResult, false);
                    break;
                case SeriesType.SeasonResult:
                    seasonMgr.OnSeasonState(ProgressState.End);
                    scene.ChangeSubScene(Type.SeasonResult, false);
                    break;
            }
        }

        // ○ 시즌 리셋 버튼 눌렀을 때. _r
        private void OnResetSeason()
        {
            // The destroy request is sent only when the player confirms with Ok; Cancel just
            // closes the box.
            MessageBoxUI.Open(MsgType.OkCancel, (MsgID id) =>
            {
                if (id == MsgID.Ok)
                {
                    // ◆ 처음으로 시즌 다시 하기 _r
                    sceneProtocol.OnSend_R_SEASON_DESTROY();
                }
            }, Manage.Utility.GetString(932115));
        }

        // ○ Shop 가기.
        private void OnShopOpen(ShopIntro intro)
        {
            AppSound.PlayUISound(UIEffectSound.Ok);

            var setInfo = ShopBoxUI.GetSetInfo();
            if (null != setInfo)
            {
                ShopIntroData introData = ShopIntroTBL.GetData(intro);
                // With no intro data for the entry, the shop opens with kind 0 and category 0.
                int shopKind = null == introData ? 0 : introData.shopKind;
                int shopCategory = null == introData ? 0 : introData.shopCategory;
                setInfo.Set(shopKind, shopCategory);
            }

            ShopBoxUI.Open(setInfo);
        }

        /// <summary>
        /// Lineup 화면으로 이동.
        /// </summary>
        private void OnOpenLineupView()
        {
            Lineup.SeasonViewSetInfo setInfo = SeasonLineupViewBoxUI.GetSetInfo();

            if (null != setInfo)
            {
                // The set info is cleared before the fields below are filled.
                setInfo.Reset();

                // The lineup view shows the club roster with the detail-box tab enabled, and
                // isMyPlayer is set to false.
                setInfo.manageInfo.isMyPlayer = false;
                setInfo.manageInfo.isDetailBoxTab = true;
                setInfo.manageInfo.teamRoster = myClubMgr.roster;

                setInfo.onMoveLineup = OnMoveLineup; // Scene에 있음.

                SeasonLineupViewBoxUI.Open(setInfo);
            }
        }
        private void OnMoveLineup()
        {
            scene.ChangeSubScene(Type.TeamManageLineup, false);
        }

        /// <summary>
        /// Menu를 통한 다른 SubScene으로 이동.
        /// </summary>
        private void OnMoveSubScene(Type subScene)
        {
            if (Type.SeasonInfo == subScene)
            {
                // 회차별 순위 정보Box의 경우 기본화면이 SEASON인 경우 season rank 데이터를 가져오지 않고
                // 동기화 문제 발생 가능성이 있어 컨텐츠 진입시 해당 프로토콜을 요청하도록 함
                sceneProtocol.OnSend_R_SEASON_INFO_ROUND();
            }
            else
            {
                // Every sub-scene other than SeasonInfo is switched to directly.
                scene.ChangeSubScene(subScene, true);
            }
        }

    // ※ 시즌 액션들 모음 _e
}
