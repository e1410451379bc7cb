using UnityEngine;

/// <summary>
/// The match scene's root: it makes the scene's screen and protocol, sets the match up from the
/// mode's match data (GameData), waits for its resources, then starts the play module and runs
/// the match each frame.
/// </summary>
public class GamePlayScene : MonoBehaviour, IScene
{
	public GamePlaySceneUI sceneUI { get; private set; }
	public GamePlaySceneProtocol sceneProtocol { get; private set; }

	/// <summary>True from a good set-up until the match's resources have loaded and the match started.</summary>
	bool isLoading;

	void Start()
	{
		AppScene.Push(this);
		BuildSceneObjects();
		Initialize();
	}

	/// <summary>
	/// The objects the scene itself holds, that the match finds by name: the batter camera, and
	/// the ball with its physics, trail, shadow and landing marker.
	/// </summary>
	static void BuildSceneObjects()
	{
		new GameObject("BatterCamera", typeof(Camera));
		GameObject ball = new GameObject("BaseBall", typeof(BallPhysics), typeof(Animation));
		new GameObject("Eff_Trail_1", typeof(TrailRenderer)).transform.SetParent(ball.transform, false);
		new GameObject("SHProjector").transform.SetParent(ball.transform, false);
		new GameObject("BallPos", typeof(Projector)).transform.SetParent(ball.transform, false);
	}

	/// <summary>
	/// The stadium's outfield wall, which its model holds (none here): from the left field line to
	/// the right field line, 5 degrees a part, at the stadium's fence distances (its table's left,
	/// centre and right, in between by the angle), 3 m high, that balls and fielders meet (a fence on
	/// the visible collision layer), with the home run checker above it (the invisible layer) that a
	/// ball over the wall crosses.
	/// </summary>
	static void BuildFence(StadiumData stadium)
	{
		if (null == stadium)
			return;
		const float height = 3f;
		float Distance(int angle) => Mathf.Lerp(stadium.info.penceC, angle < 0 ? stadium.info.penceL : stadium.info.penceR, Mathf.Abs(angle) / 45f);
		Transform fence = new GameObject("Fence").transform;
		for (int angle = -45; angle < 45; angle += 5)
		{
			Vector3 from = Quaternion.Euler(0f, angle, 0f) * Vector3.forward * Distance(angle), to = Quaternion.Euler(0f, angle + 5, 0f) * Vector3.forward * Distance(angle + 5);
			foreach (var (layer, attribute, bottom, top) in new[] { (GameObjectLayer.VisCollision, MeshAttribute.FS_Fence, 0f, height), (GameObjectLayer.InvCollision, MeshAttribute.HR_HomerunChecker, height, 100f) })
			{
				GameObject part = new GameObject(attribute + " " + angle, typeof(BoxCollider), typeof(Attribute));
				part.layer = LayerMask.NameToLayer(layer.ToString());
				part.GetComponent<Attribute>().m_MeshAttrib = attribute;
				part.transform.SetParent(fence, false);
				part.transform.position = (from + to) * 0.5f + Vector3.up * (bottom + top) * 0.5f;
				part.transform.rotation = Quaternion.LookRotation(to - from);
				part.GetComponent<BoxCollider>().size = new Vector3(1f, top - bottom, (to - from).magnitude);
			}
		}
	}

	bool Initialize()
	{
		sceneUI = MainUI.ActiveUI<GamePlaySceneUI>(UI.GamePlayScene, new UIResc("GamePlay", "GamePlaySceneUI"), 1, true, false);
		sceneProtocol = new GamePlaySceneProtocol();
		sceneProtocol.Initialize(this);

		if (null == GameData.matchDataMgr || !Match.Instance.Initialize(GameData.matchDataMgr))
		{
			Debug.LogError("[GamePlayScene] match set-up failed");
			return false;
		}
		isLoading = true;
		return true;
	}

	void Update()
	{
		if (isLoading)
		{
			if (!Match.Instance.Loading())
				return;
			isLoading = false;
			BuildFence(Match.Instance.gameMgr.stadiumMgr.stadiumData);
			Match.Instance.LoadMatch01(sceneUI.CreateModuleUI);
			Match.Instance.AttachDelegate("OnGameExit", OnGameExit);
			Match.Instance.AttachDelegate("OnPlayerChange", args => Match.Instance.OnChangePlayer((System.Collections.Generic.List<Match.ChangeData>)args[0]));	// the change screen's completed changes
			GameLoadingPageUI.Close();		// the mode's loading page, opened as it loaded this scene
		}
		Match.Instance.Update();
	}

	void FixedUpdate()
	{
		if (!isLoading)
			Match.Instance.FixedUpdate();
	}

	void OnDestroy()
	{
		if (null != sceneProtocol)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}
		Match.Instance.Destroy();
		if (null != sceneUI)
		{
			sceneUI = null;
			MainUI.CleanUIs();
		}
	}

	/// <summary>
	/// The match is left (after its end, or by the pause box's exit): a league or club game goes
	/// back to its mode, to its finish page when the game was played out.
	/// </summary>
	void OnGameExit(object[] args)
	{
		bool played = Match.GameStateType.GameExit == Match.Instance.gameMgr.GetGameState();
		if (OnModeExit(played))
			return;
		// A club game goes back to the club: a season game to its finish page (which reports the
		// round), a versus game to its result page; a game left before its end to the season's page
		// or the club's menu.
		switch (Match.Instance.MatchInfo.gameSubMode)
		{
			case Match.GameSubMode.MyClub_Season:
				if (played)
					Singleton<MyClubManager>.Inst.season.OnMatchState(LeagueSeason.MatchState.Finish);
				AppScene.Load(SceneType.MyClubScene, (int)(played ? MyClubSubScene.Type.SeasonMatchFinish : MyClubSubScene.Type.PlaySeason_Pennant), false);
				return;
			case Match.GameSubMode.MyClub_Versus:
				AppScene.Load(SceneType.MyClubScene, played ? (int)MyClubSubScene.Type.VersusMatchResult : 0, false);
				return;
		}
		if (Match.GameMode.League != Match.Instance.MatchInfo.gameMode)
			return;
		if (played)
			Singleton<LeagueManager>.Inst.OnMatchState(LeagueSeason.MatchState.Finish);
		AppScene.Load(SceneType.LeagueScene, played ? (int)LeagueSubScene.Type.MatchFinish : 0, false);
	}

	/// <summary>
	/// A quick match, challenge tie-break or championship game goes back to its mode: the quick
	/// match to its result when played out (the scene reports it), else to its prepare screen; a
	/// tie-break to its daily or weekly match result page (which sends the match's end), else to
	/// its page; a championship game to its match result page, which tells the match server the
	/// exit. False for the other modes.
	/// </summary>
	static bool OnModeExit(bool played)
	{
		switch (Match.Instance.MatchInfo.gameMode)
		{
			case Match.GameMode.QuickMatch:
				QuickMatchManager quickMatchMgr = Singleton<QuickMatchManager>.Inst;
				quickMatchMgr.OnStatus(played ? QuickMatchScene.Status.Result : QuickMatchScene.Status.None);
				AppScene.Load(SceneType.QuickMatchScene, (int)quickMatchMgr.PlayMode, false);
				return true;
			case Match.GameMode.Challenge:
				bool daily = Match.GameSubMode.Challenge_Daily_ExInning == Match.Instance.MatchInfo.gameSubMode;
				ChallengeSubScene.Type page = daily ? (played ? ChallengeSubScene.Type.TieBreakDailyMatchResult : ChallengeSubScene.Type.TieBreakDaily)
					: (played ? ChallengeSubScene.Type.TieBreakWeeklyMatchResult : ChallengeSubScene.Type.TieBreakWeekly);
				AppScene.Load(SceneType.ChallengeScene, (int)page, false);
				return true;
			case Match.GameMode.EventMatch:
				AppScene.Load(SceneType.EventModeScene, (int)EventModeSubScene.Type.ChampCustomMatchResult, false);
				return true;
		}
		return false;
	}

	public bool OnBack()
	{
		if (null != Match.Instance.gameMgr)
			Match.Instance.OnBack();
		return true;
	}

	public bool OnMove(int subScene, int subTab)
	{
		return false;
	}
}
