/*
 * Quick-simulation sub-scene. Enter shows the progress text and arms a timer. Once Execute has
 * added up more than 2 seconds, OnQuickStart builds the match from the schedule's match data,
 * simulates it, sends the game end, marks the match finished and moves to the finish scene. Exit
 * destroys the match instance before it hides the UI.
 */
using Net;
using LeagueSeason;

public class MyClubSeasonMatchQuickScene : MyClubSubScene
{
    private CustomTimer cTimer = new CustomTimer();

    public MyClubSeasonMatchQuickSceneUI subSceneUI { get; private set; }

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public MyClubSeasonMatchQuickScene(MyClubScene root, Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene) { }

	public override void Enter()
	{
		base.Enter();
		MainTopUI.Hide();
		sceneUI.SetActiveAll(false);
		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubSeasonMatchQuickSceneUI>(MyClubSceneUI.UIType.SeasonMatchQuick);
		if (null != subSceneUI)
		{
			subSceneUI.Apply();
		}
 		cTimer.Active = true;
	}

	public override void Execute()
	{
    	base.Execute();

		// 테스트로 가라로 쓰는거라 해석을 하지말자
        if(cTimer.Active == true)
        {
	        cTimer.AddDeltaTime();
	        if(2.0f < cTimer.Time)
	        {
		        // The timer is disarmed before OnQuickStart runs, so the simulation starts only
		        // once per entry.
		        cTimer.Active = false;
		        OnQuickStart();
	        }
        }
    }

	public override void Exit()
	{
		Match.Instance.Destroy();
		if (null != subSceneUI)
		{
			subSceneUI = null;
		}
		if (null != sceneUI)
		{
			sceneUI.InactiveSubSceneUI<MyClubSeasonMatchQuickSceneUI>(MyClubSceneUI.UIType.SeasonMatchQuick);
		}
		base.Exit();
	}
	/// <summary>
	/// Returning true without changing scene turns back presses into no-ops here.
	/// </summary>
	public override bool Back()
	{
	    // ※ Quick Result에서는 BackButton 보여지면 안됨.
		return true;
	}
    // ※ 시즌 액션들 모음 _s
        private void OnQuickStart()
        {
	        var dataMgr = seasonMgr.scheduleMgr.matchDataMgr;

	        Match.Instance.Initialize(dataMgr, null, true);

	        // Quick 모드는 Loading Render를 OFF 시킨다. Render On/Off_s
	        Match.Instance.Loading();
	        // Quick 모드는 Loading Render를 OFF 시킨다. Render On/Off_e

	        if (null != dataMgr.gameLoader) dataMgr.gameLoader.ApplyMatchGame(gameMgr, true);
            if (null != gameMgr.gameKeeper)
            {
                // The static game-end handler is swapped for the skipped-game notify before the
                // game end is sent below.
                Match.GameKeeper.onSendGameEnd = GProtocol.OnSend_N_SEASON_INGAME_SKIPPED;
            }

	        Match.Instance.matchSimulator.Play();

	        // The simulation state is reset only after Play has finished the whole match.
	        gameMgr.gameKeeper.ResetSimul();

	        Match.GameKeeper.OnSend_INGAME_GAMEEND();
	        // The match is marked finished before the switch to the finish scene, which then
	        // closes the round.
	        seasonMgr.OnMatchState(MatchState.Finish);
			scene.ChangeSubScene(Type.SeasonMatchFinish, false);
        }
    // ※ 시즌 액션들 모음 _e
}
