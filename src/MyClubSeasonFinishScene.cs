/*
 * Finishes a league season without user play. On Enter it hides the top bar and shows only the
 * loading panel, and one second later Execute reads the schedule's current series type once and
 * routes to a handler. Regular-season results pick the next sub-scene directly. Post-season states
 * simulate every remaining series in bracket order, grant the finals MVP, mark the schedule as
 * SeriesResult and send the post-season reward request.
 */
using UnityEngine;

public class MyClubSeasonFinishScene : MyClubSubScene
{
    /// <summary>
    /// startTimer holds the dispatch back for one second after Enter, and isStart, which Enter
    /// resets, makes the dispatch run at most once per Enter.
    /// </summary>
    ExpireTimer startTimer = new ExpireTimer();
    bool isStart = false;

    public MyClubSeasonLoadingUI loadingUI { get; private set; }

    public MyClubSeasonFinishScene(MyClubScene root, Type type,
            bool bRootScene, bool bBackScene) :
        base(root, type, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Hide();

        if (null != this.sceneUI)
        {
            sceneUI.SetActiveAll(false);

            loadingUI = sceneUI.ActiveSubSceneUI<MyClubSeasonLoadingUI>(MyClubSceneUI.UIType.SeasonLoading);
            if (null != loadingUI)
            {
                loadingUI.Enter("시즌 경기", "결과 계산 중");
                loadingUI.SetMessage("포스트 시즌 진행중...");
            }
        }

        isStart = false;
        startTimer.Active(1.0f);
    }
    public override void Execute()
    {
        base.Execute();

        if (isStart) return;
        if (false == startTimer.isExpire) return;

        isStart = true;

        LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
        // SeasonResult closes the result box and chooses the next sub-scene. C, B, A and
        // SeriesResult all go to the full post-season run, while S first checks seriesRank. Any
        // other series type does nothing, and because isStart is already set, nothing is retried.
        switch (scheduleMgr.seriesType)
        {
        case LeagueSeason.SeriesType.SeasonResult: OnFailedPostSeason(); break;
        case LeagueSeason.SeriesType.PostSeason_C: OnFailedWildCard(); break;
        case LeagueSeason.SeriesType.PostSeason_B: OnFailedPlayOff(); break;
        case LeagueSeason.SeriesType.PostSeason_A: OnFailedKoreanSeries(); break;
        case LeagueSeason.SeriesType.PostSeason_S: OnFinishKoreanSeries(); break;
        case LeagueSeason.SeriesType.SeriesResult: OnFinishPostSeason(); break;
        }
    }

    public override void Exit()
    {
        if (null != loadingUI)
        {
            loadingUI.Exit();
            loadingUI = null;
        }

        if (null != sceneUI)
        {
            sceneUI.InactiveSubSceneUI<MyClubSeasonLoadingUI>(MyClubSceneUI.UIType.SeasonLoading);
        }

        base.Exit();
    }

    /// <summary>
    /// Returns true without calling base.Back.
    /// </summary>
    public override bool Back()
    {
        return true;
    }

    void OnFailedPostSeason()
    {
        var scheduleMgr = this.seasonMgr.scheduleMgr;

        MyClubSeasonResultBoxUI.Close();

        OnFinishSeason();
    }

    void OnFailedWildCard()
    {
        OnFinishPostSeason();
    }

    void OnFailedPlayOff()
    {
        OnFinishPostSeason();
    }

    void OnFailedKoreanSeries()
    {
        OnFinishPostSeason();
    }

    void OnFinishKoreanSeries()
    {
        LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
        LeagueSeason.ScheduleInfo scheduleInfo = scheduleMgr.scheduleInfo;

        // seriesRank is read as a SeriesType. Only SeriesResult or PostSeason_S continue; any
        // other value logs an error, and Debug.Break pauses the editor.
        switch ((LeagueSeason.SeriesType)scheduleInfo.seriesRank)
        {
        case LeagueSeason.SeriesType.SeriesResult: OnFinishPostSeason(); break;
        case LeagueSeason.SeriesType.PostSeason_S: OnFinishPostSeason(); break;
        default:
            LogError("!!!--ERROR--!!!");
            Debug.Break();            
            break;
        }
    }

    void OnFinishSeason()
    {
        LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
        // With a post-season scheduled the next scene is the series result; otherwise the season
        // result is shown directly.
        if (scheduleMgr.seriesType == LeagueSeason.SeriesType.SeasonResult)
        {
            if (scheduleMgr.scheduleInfo.isHasPostSeason)
            {
                scene.ChangeSubScene(MyClubSubScene.Type.SeasonSeriesResult);
            }
            else
            {
                scene.ChangeSubScene(MyClubSubScene.Type.SeasonResult);
            }
        }
        else
        {
            seasonMgr.OnMatchState(LeagueSeason.MatchState.Simul);

            scene.ChangeSubScene(MyClubSubScene.Type.SeasonMatchSimul);
        }
    }

    void OnFinishPostSeason()
    {
        LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
        var scheduleInfo = scheduleMgr.scheduleInfo;
        if (false == scheduleMgr.isValid)
        {
            LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        // Builds the bracket once. Ties in the standings are split into unique ranks, the schedule
        // is reset to the first post-season series at round 0, and ApplyPostSeason creates the
        // post-season data.
        if (false == scheduleMgr.postSeason.isValid)
        {
            scheduleMgr.teamRanking.ApplyUniqueRank();

            scheduleMgr.Reset(LeagueSeason.SeriesType.PostSeason_C, 0, LeagueSeason.MatchState.Waiting);

            if (false == scheduleMgr.ApplyPostSeason())
            {
                LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }

        // Series run in bracket order C, B, A, S. A failure logs and breaks but does not stop the
        // later series or the final result step.
        if (false == OnResultWildCard())
        {
            LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        if (false == OnResultSemiPlayOff())
        {
            LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        if (false == OnResultPlayOff())
        {
            LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        if (false == OnResultKoreanSeries())
        {
            LogError("!!!--ERROR--!!!");
            Debug.Break();
        }

        OnSeasonResult();
    }

    bool OnResultWildCard()
    {
        return OnResultSeries(LeagueSeason.SeriesType.PostSeason_C, false);
    }

    bool OnResultSemiPlayOff()
    {
        return OnResultSeries(LeagueSeason.SeriesType.PostSeason_B, false);
    }

    bool OnResultPlayOff()
    {
        return OnResultSeries(LeagueSeason.SeriesType.PostSeason_A, false);
    }

    bool OnResultKoreanSeries()
    {
        return OnResultSeries(LeagueSeason.SeriesType.PostSeason_S, false);
    }

    /// <summary>
    /// Returns true at once for a series that has already ended, so running the chain again after a
    /// partial run plays only what is left.
    /// </summary>
    bool OnResultSeries(LeagueSeason.SeriesType type, bool isRandom = true)
    {
        LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
        LeagueSeason.ScheduleInfo scheduleInfo = scheduleMgr.scheduleInfo;
        LeagueSeason.PostSeason postSeason = scheduleMgr.postSeason;

        if (false == postSeason.isValid) return false;
        if (postSeason.IsSeriesEnding(type)) return true;

        // ApplyNextSeries is tried only when the series is not yet enabled, and a false result
        // from it aborts with false.
        if (false == postSeason.IsSeriesEnable(type) && false == scheduleMgr.ApplyNextSeries(type))
            return false;

        // Each pass resets to the next round, starting at 1, then plays and records that round as
        // a non-user match. For example, a series that ends after three rounds resets with rounds
        // 1, 2 and 3. The loop stops only when the series reports its end or a step returns false.
        int round = 1;
        while (false == postSeason.IsSeriesEnding(type))
        {
            scheduleMgr.Reset(type, round++, LeagueSeason.MatchState.Waiting);

            if (false == scheduleMgr.ApplyNextRound()) return false;
            if (false == scheduleMgr.ApplyRoundFinish(isUserMatch: false, isRandom: isRandom)) return false;
            if (false == scheduleMgr.ApplyRoundResult()) return false;
        }

        return true;
    }

    void OnSeasonResult()
    {
        LeagueSeason.ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
        LeagueSeason.ScheduleInfo scheduleInfo = scheduleMgr.scheduleInfo;

        // The finals winner is the team at result rank 1 of PostSeason_S, and a failed MVP grant
        // is only logged as a warning.
        int teamID = scheduleMgr.postSeason.GetTeamIDByResult(LeagueSeason.SeriesType.PostSeason_S, 1, true);
        if (false == scheduleMgr.playerAwardMgr.ApplyFinalSeriseMVP(this.seasonMgr.teamMgr.FindTeam(teamID)))
        {
            LogWarning("[MyClub::] ApplyFinalSeriseMVP is failed!");
        }

        scheduleMgr.Reset(LeagueSeason.SeriesType.SeriesResult, 0, LeagueSeason.MatchState.Waiting);

        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
    }

    /// <summary>
    /// Each helper formats the message with its args and then prefixes a fixed tag.
    /// </summary>
    void Log(string logMsg, params object[] args)
    {
        Debug.LogFormat("[MyClub::LeagueFinishScene] {0}", string.Format(logMsg, args));
    }
    void LogWarning(string logMsg, params object[] args)
    {
        Debug.LogWarningFormat("[MyClub::LeagueFinishScene] {0}", string.Format(logMsg, args));
    }
    void LogError(string logMsg, params object[] args)
    {
        Debug.LogErrorFormat("[MyClub::LeagueFinishScene] {0}", string.Format(logMsg, args));
    }
}
