/*
 * Runs the league's match hub. On entry it either closes a season that has reached its result
 * stage, or prepares the round and shows the match main panel, whose buttons call back into this
 * class. Starting a match goes through OnOpenMatchSelectBox, which resumes a match in progress,
 * sends a round without a user game straight to the finish scene, or opens the match select popup.
 * The popup's choice comes back to OnMatchStart, which stores play type, repeat count and innings
 * on the schedule manager before sending the matching start request or handing off to the auto
 * player.
 */
using League;
using LeagueSeason;

using Unit;

public class LeagueMatchMainScene : LeagueSubScene
{
	public LeagueMatchMainScene(LeagueScene root, Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene)
	{
	}

	public LeagueMatchMainSceneUI subSceneUI { get; private set; }

	public override void Enter()
	{
		base.Enter();

		MainTopUI.Active(940001);

		// UI
		sceneUI.SetActiveAll(false);

		// At the season result stage the league is marked ended and the end request sent; the
		// panel and its callbacks are only set up on the other branch.
		if (scheduleMgr.seriesType == SeriesType.SeasonResult)
		{
			leagueMgr.OnState(ProgressState.End);
			sceneProtocol.OnSend_R_LEAGUE_END();
		}
		else
		{
			// 전국 미션용
			Singleton<DataGlobalProtocol>.Inst.OnSend_N_MISSION_CONTENTS_ENTER(Net.PROTOCOL_TYPE.N_LEAGUE_ENTER);

			scheduleMgr.ApplyMatchStart();

			subSceneUI = sceneUI.ActiveSubSceneUI<LeagueMatchMainSceneUI>(LeagueSceneUI.UIType.MatchMain, true);
			if (null != subSceneUI)
			{
				// The panel only raises these callbacks, and the scene decides what each button
				// does; its result button leads to OnViewResult.
				subSceneUI.onMatchStart = OnOpenMatchSelectBox;
				subSceneUI.onResultNext = OnViewResult;
				subSceneUI.onReset = OnResetLeague;
				subSceneUI.onOpenShop = OnShopOpen;
				subSceneUI.Apply();
			}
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
			sceneUI.InactiveSubSceneUI<LeagueMatchMainSceneUI>(LeagueSceneUI.UIType.MatchMain);
		}

		base.Exit();
	}

	public override bool Back()
	{
		// 리그로 돌아가기
		scene.ChangeSubScene(Type.Lobby, false);

		return base.Back();
	}

	private void OnOpenMatchSelectBox()
	{
		// A match already in Playing state is checked first, so reopening resumes it rather than
		// starting a new one.
		if (leagueMgr.matchState == MatchState.Playing)
		{
			// 경기 이어서..
			sceneProtocol.OnSend_R_LEAGUE_MATCH_CONTINUE();
		}
		else if (null == leagueMgr.scheduleMgr.GetUserMatchPlay())
		{
			// A round without the user's match is a break: its games are finished at once, as the
			// auto player's round start does.
			leagueMgr.OnMatchState(MatchState.Finish);
			scene.ChangeSubScene(Type.MatchFinish);
		}
		else
		{
			var info = SingleMatchSelectBoxUI.GetSetInfo();
			if (null != info)
			{
				// Ticket fields come from the owned item with the LeagueQuick effect; without one,
				// UID and count are 0 and only the TID is filled from the item table.
				var item = Singleton<ItemManager>.Inst.GetItemByEffectType(ItemEffectType.LeagueQuick);
				if (null != item)
				{
					info.quickTicketUID = item.itemUID;
					info.quickTicketTID = item.itemTID;
					info.quickTicketCount = item.itemCount;
				}
				else
				{
					info.quickTicketUID = 0;
					info.quickTicketTID = ItemTBL.GetItemTID(ItemEffectType.LeagueQuick);
					info.quickTicketCount = 0;
				}

				// Quick play is preselected only when tickets are held: a count of 3 gives Quick,
				// a count of 0 gives Play.
				info.playType = (0 < info.quickTicketCount) ? Match.PlayType.Quick : Match.PlayType.Play;
				info.playStyle = Match.PlayStyle.All;
				info.shopIntroType = ShopIntro.League_Game;
				info.onMatchStat = OnMatchStart;
				info.onOpenShop = OnShopOpen;
				info.SetRescource("League", "LeagueMatch", "LeagueMatchSelectBoxUI");
				info.SetAutoPlayType(Match.PlayType.Quick, true);

				// 선택 팝업 띄우기
				SingleMatchSelectBoxUI.Open(info);
			}
		}
	}

	private void OnMatchStart(MatchSelectInfo selectInfo)
	{
		var scheduleMgr = leagueMgr.scheduleMgr;
		var isPlayAllStar = scheduleMgr.isPlayAllStar;

		scheduleMgr.ApplyPlayType(selectInfo.playType, selectInfo.playType, selectInfo.playStyle);
		// An all-star game always plays once: a chosen count of 5 becomes 1, which also keeps it
		// out of the quick branch below.
		scheduleMgr.ApplyAutoCount(!isPlayAllStar ? selectInfo.playCount : 1);
		scheduleMgr.ApplyPlayInning(selectInfo.playInning);

		// The auto player is used only when the ticket flag is set for the stored play type and
		// more than one play was asked for; a single play goes to a normal start request.
		if (selectInfo.ticketCheckFlag.IsActive((int)scheduleMgr.playType) && 1 < scheduleMgr.autoPlayCount)
		{
			OnQuickMatchStart();
		}
		else if (scheduleMgr.isPlayAllStar)
		{
			sceneProtocol.OnSend_R_LEAGUE_ALLSTAR_MATCHSTART();
		}
		else
		{
			if (leagueMgr.scheduleMgr.isPennantRace)
			{
				// 경기 시작 (정규)
				sceneProtocol.OnSend_R_LEAGUE_PENNANTRACE_MATCHSTART(scheduleMgr.playType, scheduleMgr.uniformTID, selectInfo.quickTicketUID);
			}
			else
			{
				// 경기 시작 (승부)
				sceneProtocol.OnSend_R_LEAGUE_POSTSEASON_MATCHSTART(scheduleMgr.playType, scheduleMgr.uniformTID,
																	scheduleMgr.matchDataMgr.awayTeamTID,
																	scheduleMgr.matchDataMgr.homeTeamTID, selectInfo.quickTicketUID);
			}
		}
	}

	/// <summary>
	/// A refused auto run is only logged, with no request sent and no scene change.
	/// </summary>
	private void OnQuickMatchStart()
	{
		// 퀵모드 시작
		if (!LeagueAutoTool.AutoPlaying(leagueMgr.scheduleMgr.autoPlayCount))
		{
			UnityEngine.Debug.LogError("~~~~~~~~~~~~~~~~ AUTO MODE FAILED ~~~~~~~~~~~~~~~~");
		}
	}

	private void OnViewResult()
	{
		// Only the two result stages act here; any other series type leaves the button without
		// effect.
		switch (Singleton<LeagueManager>.Inst.scheduleMgr.seriesType)
		{
			case SeriesType.PennantResult:
				sceneProtocol.OnSend_R_LEAGUE_REWARD();
				break;
			case SeriesType.SeriesResult:
				scene.ChangeSubScene(LeagueSubScene.Type.Finish, false);
				break;
		}
	}

	private void OnResultNext()
	{
		var scheduleMgr = leagueMgr.scheduleMgr;

		switch (scheduleMgr.seriesType)
		{
			case SeriesType.PennantResult:
				scene.OnNextRound(true, false, true);
				break;
			case SeriesType.SeriesResult:
				if (scheduleMgr.scheduleInfo.nextSeriesType != SeriesType.SeasonResult)
				{
					UnityEngine.Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", scheduleMgr.scheduleInfo.nextSeriesType);
					UnityEngine.Debug.Break();
				}

				leagueMgr.OnState(ProgressState.Result);

				scheduleMgr.Reset(SeriesType.SeasonResult, 0, MatchState.Waiting);

				scene.ChangeSubScene(LeagueSubScene.Type.Result, false);
				break;
			case SeriesType.SeasonResult:
				leagueMgr.OnState(ProgressState.End);
				scene.ChangeSubScene(LeagueSubScene.Type.Result, false);
				break;
		}
	}

	/// <summary>
	/// 리그 재시작
	/// </summary>
	private void OnResetLeague()
	{
		// The destroy request is sent only on Ok.
		MessageBoxUI.Open(MsgType.OkCancel, (id) =>
		{
			if (id == MsgID.Ok)
			{
				sceneProtocol.OnSend_R_LEAGUE_DESTROY();
			}
		}, Manage.Utility.GetString(940061));
	}

	private void OnShopOpen(ShopIntro intro)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		var info = ShopBoxUI.GetSetInfo();
		if (null != info)
		{
			var introData = ShopIntroTBL.GetData(intro);

			// An intro with no table entry opens the shop with kind and category 0.
			var shopKind = (null != introData) ? introData.shopKind : 0;
			var shopCategory = (null != introData) ? introData.shopCategory : 0;

			info.Set(shopKind, shopCategory);
		}

		ShopBoxUI.Open(info);
	}
}
