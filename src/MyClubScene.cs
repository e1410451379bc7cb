using UnityEngine;

/// <summary>
/// The club scene's root: it makes the scene's screen, protocol and pages, opens the load page
/// (which goes on to the page AppScene.Load asked for) and runs the current page each frame.
/// </summary>
public class MyClubScene : MonoBehaviour, IScene
{
	/// <summary>Pages asked for from outside the scene, as AppScene.Load's sub-scene number.</summary>
	public enum Type
	{
		VersusTeamAction = (int)MyClubSubScene.Type.VersusAction,
		VersusTeamHighlightMovie = (int)MyClubSubScene.Type.VersusHighlight,
		VersusMatchSeason = (int)MyClubSubScene.Type.PlaySeason_Pennant,
	}

	public MyClubSceneUI sceneUI { get; private set; }
	public MyClubSceneManager sceneMgr { get; private set; }
	public MyClubSceneProtocol sceneProtocol { get; private set; }
	public MyClubSceneDataBase sceneDataBase { get; private set; }

	MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }

	void Start()
	{
		AppScene.Push(this);
		Initialize();
	}

	void Update()
	{
		if (null != sceneMgr)
			sceneMgr.Update();
	}

	void OnDestroy()
	{
		if (null != sceneMgr)
		{
			sceneMgr.Destroy();
			sceneMgr = null;
		}
		if (null != sceneProtocol)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}
		if (null != sceneUI)
		{
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	bool Initialize()
	{
		sceneUI = MainUI.ActiveUI<MyClubSceneUI>(UI.MyClubScene, new UIResc("MyClub", "MyClubSceneUI"), 1, true, false);
		sceneDataBase = new MyClubSceneDataBase();
		sceneProtocol = new MyClubSceneProtocol();
		sceneProtocol.Initialize(this);

		MyClubSeasonAutoTool.Active(gameObject);
		sceneMgr = new MyClubSceneManager();
		Add(new MyClubLoadScene(this, MyClubSubScene.Type.Load, true, false));
		Add(new MyClubCreateScene(this, MyClubSubScene.Type.Create, true, false));
		Add(new MyClubMainMenuScene(this, MyClubSubScene.Type.MainMenu, true, true));
		Add(new MyClubMainMenuPlaySelectScene(this, MyClubSubScene.Type.PlaySelect, false, true));

		Add(new MyClubSeasonLoadScene(this, MyClubSubScene.Type.SeasonLoad, false, false));
		Add(new MyClubSeasonStartScene(this, MyClubSubScene.Type.SeasonStart, false, false));
		Add(new MyClubSeasonInfoScene(this, MyClubSubScene.Type.SeasonInfo, false, false));
		Add(new MyClubSeasonRecordScene(this, MyClubSubScene.Type.SeasonRecord, false, false));
		Add(new MyClubSeasonMatchMainScene(this, MyClubSubScene.Type.SeasonMatchMain, false, true));
		Add(new MyClubSeasonMatchQuickScene(this, MyClubSubScene.Type.SeasonMatchQuick, false, false));
		Add(new MyClubSeasonMatchSimulScene(this, MyClubSubScene.Type.SeasonMatchSimul, false, false));
		Add(new MyClubSeasonMatchFinishScene(this, MyClubSubScene.Type.SeasonMatchFinish, false, false));
		Add(new MyClubSeasonMatchResultScene(this, MyClubSubScene.Type.SeasonMatchResult, false, false));
		Add(new MyClubSeasonSeriesResultScene(this, MyClubSubScene.Type.SeasonSeriesResult, false, false));
		Add(new MyClubSeasonFinishScene(this, MyClubSubScene.Type.SeasonFinish, false, false));
		Add(new MyClubSeasonResultScene(this, MyClubSubScene.Type.SeasonResult, false, false));

		Add(new MyClubVersusLobbyScene(this, MyClubSubScene.Type.VersusAction, false, true));
		Add(new MyClubVersusLobbyScene(this, MyClubSubScene.Type.VersusHighlight, false, true));
		Add(new MyClubVersusMatchStartScene(this, MyClubSubScene.Type.VersusMatchStart, false, false));
		Add(new MyClubVersusMatchResultScene(this, MyClubSubScene.Type.VersusMatchResult, false, false));

		Add(new MyClubAuctionRecruitScene(this, MyClubSubScene.Type.AuctionRecruit, false, false));
		Add(new MyClubAuctionBidScene(this, MyClubSubScene.Type.AuctionBid, false, false));
		Add(new MyClubAuctionRegistScene(this, MyClubSubScene.Type.AuctionRegist, false, false));
		Add(new MyClubAuctionInterestScene(this, MyClubSubScene.Type.AuctionInterest, false, false));
		Add(new MyClubAuctionHotIssueScene(this, MyClubSubScene.Type.AuctionHotIssue, false, false));

		Add(new MyClubRecruitFAPlayerScene(this, MyClubSubScene.Type.RecruitFAPlayer, false, false));
		Add(new MyClubRecruitTradeScene(this, MyClubSubScene.Type.RecruitTrade, false, false));

		Add(new MyClubPromoteTrainingScene(this, MyClubSubScene.Type.PromoteTraining, false, false));
		Add(new MyClubPromoteTPScene(this, MyClubSubScene.Type.PromoteTPChange, false, false));
		Add(new MyClubPromoteSkillScene(this, MyClubSubScene.Type.PromoteSkill, false, false));
		Add(new MyClubPromoteSPScene(this, MyClubSubScene.Type.PromoteSPChange, false, false));

		Add(new TeamManageLineupScene(this, MyClubSubScene.Type.TeamManageLineup, false, false));
		Add(new TeamManageStorageManageScene(this, MyClubSubScene.Type.TeamManageStorageManage, false, false));
		Add(new TeamManageOptionScene(this, MyClubSubScene.Type.TeamManageOption, false, false));
		Add(new TeamManageStaffScene(this, MyClubSubScene.Type.TeamManageStaff, false, false));

		ChangeSubScene(MyClubSubScene.Type.Load);
		return true;
	}

	void Add(MyClubSubScene subScene)
	{
		sceneMgr.Add(subScene.type, subScene);
	}

	/// <summary>Opens the page; the play select's season asks open the season in play, or a new one.</summary>
	public bool ChangeSubScene(MyClubSubScene.Type type, bool forced = false)
	{
		switch (type)
		{
			case MyClubSubScene.Type.PlaySeason_Pennant: type = MyClubSubScene.Type.SeasonLoad; break;
			case MyClubSubScene.Type.PlaySeason_Series: type = MyClubSubScene.Type.SeasonStart; break;
		}
		return sceneMgr.Change(type, forced);
	}

	/// <summary>The page that the season's next round goes to.</summary>
	public void ChangeSeasonScene(LeagueSeason.NextRound nextRound)
	{
		switch (nextRound)
		{
			case LeagueSeason.NextRound.GoToMain:
			case LeagueSeason.NextRound.GoToPostSeason:
				ChangeSubScene(MyClubSubScene.Type.SeasonMatchMain, true);
				break;
			case LeagueSeason.NextRound.GoToSimulation:
				ChangeSubScene(MyClubSubScene.Type.SeasonMatchSimul, true);
				break;
			case LeagueSeason.NextRound.GoToFinish:
				ChangeSubScene(MyClubSubScene.Type.SeasonFinish, true);
				break;
		}
	}

	/// <summary>A season match the server let start: a quick one is played on its page, the others in the match scene.</summary>
	public void OnMatchStart()
	{
		if (Match.PlayType.Quick == myClubMgr.season.scheduleMgr.playType)
		{
			ChangeSubScene(MyClubSubScene.Type.SeasonMatchQuick);
			return;
		}
		// the match is played in the module of its play type, as the auto player's start sets it
		Match.DataManager dataMgr = myClubMgr.season.scheduleMgr.matchDataMgr;
		dataMgr.SetModuleType(MyClub.Utility.GetModuleType(myClubMgr.season.scheduleMgr.playType));
		// a game played has its in-game missions: a new game's made and kept, a resumed game's read back
		if (Match.PlayType.Play == dataMgr.playTypeBegin)
		{
			const int flag = (int)InGameMissionDB.Flag.Season;
			if (dataMgr.gameLoader.isContinue)
			{
				ClientDBManager.Inst.Load(EClientDB.InGameMissionDB, flag);
				dataMgr.LoadDBInGameMission(flag);
			}
			else
				dataMgr.DummyDBInGameMission(flag);
		}
		GameData.OnMatchMode(Match.GameMode.MyClub, Match.GameSubMode.MyClub_Season);
		GameLoadingPageUI.Open();
		AppScene.Load(SceneType.GamePlayScene, false);
	}

	public bool OnBack()
	{
		MyClubSubScene subScene = null == sceneMgr ? null : sceneMgr.currentObject as MyClubSubScene;
		// A page whose Back leaves the press to the scene answers it by its own OnBack.
		return null != subScene && (subScene.Back() || (subScene is IScene && ((IScene)subScene).OnBack()));
	}

	public bool OnMove(int subScene, int subTab)
	{
		IScene current = null == sceneMgr ? null : sceneMgr.currentObject as IScene;
		return null != current && current.OnMove(subScene, subTab);
	}
}
