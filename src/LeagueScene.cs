using UnityEngine;

using LeagueSeason;

/// <summary>
/// The league scene's root: it makes the scene's screen, protocol and pages, opens the load page
/// (which goes on to the lobby) and runs the current page each frame.
/// </summary>
public class LeagueScene : MonoBehaviour, IScene
{
	public LeagueSceneUI sceneUI { get; private set; }
	public LeagueSceneManager sceneMgr { get; private set; }
	public LeagueSceneProtocol sceneProtocol { get; private set; }

	LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }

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
		// The league's schedule, teams and records live in LeagueManager; they are made on the first entry.
		if (null == leagueMgr.scheduleMgr)
			leagueMgr.Initialize();

		sceneUI = MainUI.ActiveUI<LeagueSceneUI>(UI.LeagueScene, new UIResc("League", "LeagueSceneUI"), 1, true, false);
		// The auto player's driver, which the match page's run of several quick games starts.
		LeagueAutoTool.Active(gameObject);
		sceneProtocol = new LeagueSceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new LeagueSceneManager();
		Add(new LeagueStartScene(this, LeagueSubScene.Type.Start, true, false));
		Add(new LeagueLoadScene(this, LeagueSubScene.Type.Load, true, false));
		Add(new LeagueLobbyScene(this, LeagueSubScene.Type.Lobby, true, true));
		Add(new LeagueMatchMainScene(this, LeagueSubScene.Type.MatchMain, false, false));
		Add(new LeagueMatchQuickScene(this, LeagueSubScene.Type.MatchQuick, false, false));
		Add(new LeagueMatchSimulateScene(this, LeagueSubScene.Type.MatchSimulate, false, false));
		Add(new LeagueMatchFinishScene(this, LeagueSubScene.Type.MatchFinish, false, false));
		Add(new LeagueMatchResultScene(this, LeagueSubScene.Type.MatchResult, false, false));
		Add(new LeagueFinishScene(this, LeagueSubScene.Type.Finish, false, false));
		Add(new LeagueResultScene(this, LeagueSubScene.Type.Result, false, false));

		// back from a played match: its finish page; else the load page
		var asked = (LeagueSubScene.Type)Singleton<AppScene>.Inst.subSceneType;
		ChangeSubScene(LeagueSubScene.Type.MatchFinish == asked ? asked : LeagueSubScene.Type.Load);
		return true;
	}

	void Add(LeagueSubScene subScene)
	{
		sceneMgr.Add(subScene.type, subScene);
	}

	public bool ChangeSubScene(LeagueSubScene.Type type, bool forced = false)
	{
		return sceneMgr.Change(type, forced);
	}

	/// <summary>
	/// Moves the schedule on to its next round (isReset: past the round just played) and, with
	/// isChange, opens the page that round goes to.
	/// </summary>
	public NextRound OnNextRound(bool isReset, bool forced, bool isChange)
	{
		NextRound nextRound = leagueMgr.scheduleMgr.OnNextRound(isReset);
		if (isChange)
		{
			switch (nextRound)
			{
				case NextRound.GoToMain:
				case NextRound.GoToPostSeason:
					ChangeSubScene(LeagueSubScene.Type.MatchMain, forced);
					break;
				case NextRound.GoToSimulation:
					ChangeSubScene(LeagueSubScene.Type.MatchSimulate, forced);
					break;
				case NextRound.GoToFinish:
					ChangeSubScene(LeagueSubScene.Type.Finish, forced);
					break;
			}
		}
		return nextRound;
	}

	/// <summary>A league match the server let start: a quick one is played on its page, the others in the match scene.</summary>
	public void OnMatchStart()
	{
		if (Match.PlayType.Quick == leagueMgr.scheduleMgr.playType)
		{
			ChangeSubScene(LeagueSubScene.Type.MatchQuick);
			return;
		}
		// the match is played in the module of its play type (the auto player's quick start left none)
		leagueMgr.scheduleMgr.matchDataMgr.SetModuleType(League.Utility.GetModuleType(leagueMgr.scheduleMgr.playType));
		GameData.OnMatchMode(Match.GameMode.League, Match.GameSubMode.None);
		GameLoadingPageUI.Open();
		AppScene.Load(SceneType.GamePlayScene, false);
	}

	public bool OnBack()
	{
		LeagueSubScene subScene = null == sceneMgr ? null : sceneMgr.currentObject as LeagueSubScene;
		return null != subScene && subScene.Back();
	}

	public bool OnMove(int subScene, int subTab)
	{
		return false;
	}
}
