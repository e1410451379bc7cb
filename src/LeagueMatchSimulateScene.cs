/*
 * Skips the rest of the current postseason series. Enter simulates it round by round through the
 * schedule manager, and on failure logs the series type and pauses the editor.
 */
using League;
using LeagueSeason;

public class LeagueMatchSimulateScene : LeagueSubScene
{
	public LeagueMatchSimulateScene(LeagueScene root, Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene)
	{
	}

	private ScheduleManager scheduleMgr { get { return leagueMgr.scheduleMgr; } }

	public override void Enter()
	{
		base.Enter();

		MainTopUI.Active(940001);

		// 경기 스킵..
		if (!OnFinishPostSeasonSeries(scheduleMgr.seriesType))
		{
			UnityEngine.Debug.LogErrorFormat("!!!--ERROR--!!! {0}", scheduleMgr.seriesType);
			UnityEngine.Debug.Break();
		}
	}

	public override void Exit()
	{
		base.Exit();
	}

	public override bool Back()
	{
		return true;
	}

	public void Refresh()
	{ }

	#region Logic

	/// <summary>
	/// 승부 경기 종료까지 경기 진행 (시뮬레이티..)
	/// </summary>
	private bool OnFinishPostSeasonSeries(SeriesType seriesType)
	{
		// Nothing is simulated for an invalid postseason, for a series already ending, or for one
		// that is not enabled.
		if (!scheduleMgr.postSeason.isValid)
		{
			return false;
		}

		if (scheduleMgr.postSeason.IsSeriesEnding(seriesType))
		{
			return false;
		}

		if (!scheduleMgr.postSeason.IsSeriesEnable(seriesType))
		{
			return false;
		}

		var roundNo = scheduleMgr.scheduleInfo.roundNumber;
		// roundNo keeps the starting round for the request, while finalNo counts up: starting at
		// round 3, the resets use 3, then 4, and so on until the series ends.
		var finalNo = scheduleMgr.scheduleInfo.roundNumber;
		while (!scheduleMgr.postSeason.IsSeriesEnding(seriesType))
		{
			// 시리즈 변경; 경기 대기 상태로.. (경기 스케줄 시뮬레이티...)
			scheduleMgr.Reset(seriesType, finalNo++, MatchState.Waiting);

			// 다음 승부 경기 바뀜
			if (!scheduleMgr.ApplyNextRound())
			{
				// Any failed step returns false at once, so the simulation request below is not
				// sent.
				return false;
			}

			// 경기 결과 디비 적용...
			if (!scheduleMgr.ApplyRoundFinish(false, true))
			{
				return false;
			}

			// 경기 결과 처리
			if (!scheduleMgr.ApplyRoundResult())
			{
				return false;
			}
		}
		sceneProtocol.OnSend_R_LEAGUE_POSTSEASON_SIMULATION(seriesType, roundNo);

		return true;
	}

	#endregion
}
