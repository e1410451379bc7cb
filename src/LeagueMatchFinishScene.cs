using League;

using Unit;

/// <summary>
/// Sub-scene shown while the other teams' matches of the round finish, after the user's own match
/// ends. It reports the finished match to the server.
/// </summary>
public class LeagueMatchFinishScene : LeagueSubScene
{
	bool isBreakTime;

	public LeagueMatchFinishScene(LeagueScene root, Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene)
	{
	}

	public LeagueMatchFinishSceneUI subSceneUI { get; private set; }

	public override void Enter()
	{
		base.Enter();

		MainTopUI.Hide();

		// UI
		sceneUI.SetActiveAll(false);

		// The sub-scene UI is shown and filled before Initialize sends any protocol, so the text
		// is on screen when replies arrive.
		subSceneUI = sceneUI.ActiveSubSceneUI<LeagueMatchFinishSceneUI>(LeagueSceneUI.UIType.MatchFinish, true);
		if (null != subSceneUI)
		{
			subSceneUI.Apply();
		}

		Initialize();
	}

	public override void Exit()
	{
		// 경기 결과 적용
		leagueMgr.scheduleMgr.ApplyRoundResult();

		if (null != subSceneUI)
		{
			subSceneUI = null;
		}

		if (null != sceneUI)
		{
			sceneUI.InactiveSubSceneUI<LeagueMatchFinishSceneUI>(LeagueSceneUI.UIType.MatchFinish);
		}

		base.Exit();
	}

	public override bool Back()
	{
		return base.Back();
	}

	public void Refresh()
	{ }

	#region Logic

	/// <summary>
	/// 데이터 초기화
	/// </summary>
	private void Initialize()
	{
		if (leagueMgr.scheduleMgr.isPennantRace)
		{
			OnEnterPennantRace();
		}
		else
		{
			OnEnterPostSeason();
		}
	}

	private void OnEnterPennantRace()
	{
		var scheduleMgr = leagueMgr.scheduleMgr;

		// With no user match in this round the round is a break time; it is still finished, but
		// with the user-match flag false.
		isBreakTime = null == scheduleMgr.GetUserMatchPlay();
		if (!isBreakTime)
		{
			// 스케줄 경기 결과 적용
			scheduleMgr.ApplyRoundFinish(true, false);

			// 올스타전
			if (scheduleMgr.isPlayAllStar)
			{
				sceneProtocol.OnSend_R_LEAGUE_ALLSTAR_MATCHEND();
			}
			// 페넌트레이스
			else
			{
				// A regular pennant match sends two end messages; an all-star match sends only the
				// all-star one.
				sceneProtocol.OnSend_R_LEAGUE_PENNANTRACE_MATCHEND();
				sceneProtocol.OnSend_N_LEAGUE_PENNANTRACE_MATCHEND(1);
			}
		}
		else
		{
			scheduleMgr.ApplyRoundFinish(false, false);

			// The round's games between computer teams go with their players' records, as after the user's round.
			sceneProtocol.OnSend_R_LEAGUE_PENNANTRACE_BREAKTIME();
			sceneProtocol.OnSend_N_LEAGUE_PENNANTRACE_MATCHEND(1);
		}
	}

	private void OnEnterPostSeason()
	{
		// 승부 경기 진행은 유저경기만 가능하기 때문에 이 조건문에 들어올 일 없음...
		var scheduleMgr = leagueMgr.scheduleMgr;

		// The post-season has no break time, so a missing user match here is treated as an error
		// and pauses the editor.
		isBreakTime = null == scheduleMgr.GetUserMatchPlay();
		if (!isBreakTime)
		{
			// 스케줄 경기 결과 적용
			scheduleMgr.ApplyRoundFinish(true, false);

			sceneProtocol.OnSend_R_LEAGUE_POSTSEASON_MATCHEND();
		}
		else
		{
			UnityEngine.Debug.LogError("!!!--ERROR--!!!");
			UnityEngine.Debug.Break();
		}
	}

	#endregion
}
