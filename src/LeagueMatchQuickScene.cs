/*
 * Plays a league match instantly. Enter shows a progress label and starts a timer. About two
 * seconds later, Execute builds the match from the schedule's match data, runs the simulator to
 * the end, reports the game end, marks the league match finished and moves to the finish scene.
 * Exit destroys the Match instance built here.
 */
using Net;

using League;
using LeagueSeason;

/// <summary>
/// 경기 데이타 및 매니저 준비
/// </summary>
public class LeagueMatchQuickScene : LeagueSubScene
{
	CustomTimer cTimer = new CustomTimer();

	public LeagueMatchQuickScene(LeagueScene root, Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene)
	{
	}

	public LeagueMatchQuickSceneUI subSceneUI { get; private set; }

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public override void Enter()
	{
		base.Enter();

		MainTopUI.Hide();

		// UI
		sceneUI.SetActiveAll(false);

		subSceneUI = sceneUI.ActiveSubSceneUI<LeagueMatchQuickSceneUI>(LeagueSceneUI.UIType.MatchQuick, true);
		if (null != subSceneUI)
		{
			subSceneUI.Apply();
		}

		cTimer.Active = true;
	}

	public override void Execute()
	{
		base.Execute();

		// 경기 즉결
		if (cTimer.Active)
		{
			cTimer.AddDeltaTime();
			// The timer is switched off before the simulation starts, so it runs only once per
			// entry.
			if (2.0f < cTimer.Time)
			{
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
			sceneUI.InactiveSubSceneUI<LeagueMatchQuickSceneUI>(LeagueSceneUI.UIType.MatchQuick);
		}

		base.Exit();
	}

	public override bool Back()
	{
		return true;
	}

	#region Quick 경기 처리

	private void OnQuickStart()
	{
		var dataMgr = leagueMgr.scheduleMgr.matchDataMgr;

		Match.Instance.Initialize(dataMgr, null, true);
		Match.Instance.Loading();

		if (null != dataMgr.gameLoader)
		{
			dataMgr.gameLoader.ApplyMatchGame(gameMgr, true);
		}

		if (null != gameMgr.gameKeeper)
		{
			// This is set before the game-end send below, so that report goes out as the skipped
			// in-game message.
			Match.GameKeeper.onSendGameEnd = GProtocol.OnSend_N_LEAGUE_INGAME_SKIPPED;
		}

		// 경기 시뮬레이션...
		Match.Instance.matchSimulator.Play();

		// 경기 결과 처리
		gameMgr.gameKeeper.ResetSimul();
		Match.GameKeeper.OnSend_INGAME_GAMEEND();

		// 리그 DAO 적용
		leagueMgr.OnMatchState(MatchState.Finish);

		// 경기 완료 씬 열기
		scene.ChangeSubScene(LeagueSubScene.Type.MatchFinish, true);
	}

	#endregion
}
