/*
 * Sub-scene that closes a season round. It is entered from the main scene on a round without a
 * user match and from the quick scene after a simulated match. Enter shows the loading panel with
 * the round number, then branches on whether the schedule is in the pennant race or the
 * post-season. Each branch either finishes a played round and sends the matching match-end
 * requests, or handles a break day. Exit applies the round result before it stops and hides the
 * loading panel and runs the base exit.
 */
using Net;
using LeagueSeason;

public class MyClubSeasonMatchFinishScene : MyClubSubScene
{
    private bool isBreakTime;

    public MyClubSeasonLoadingUI loadingUI { get; private set; }

    public MyClubSeasonMatchFinishScene(MyClubScene root, Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();
        MainTopUI.Hide();
        sceneUI.SetActiveAll(false);
        loadingUI = (null == sceneUI ? null : sceneUI.ActiveSubSceneUI<MyClubSeasonLoadingUI>(MyClubSceneUI.UIType.SeasonLoading));
        if (null != loadingUI)
        {
            // The message is set before Enter starts the coroutine, so the first tick already
            // shows the round number.
            loadingUI.SetMessage(string.Format("다른 팀 {0}차전 경기 진행중...", seasonMgr.scheduleMgr.roundNumber));
            loadingUI.Enter("시즌 경기", "경기 진행 중");
        }
        Initialize();
    }
    public override void Exit()
    {
        // The round result is applied on every exit, before the loading panel is torn down.
        seasonMgr.scheduleMgr.ApplyRoundResult();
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
    public override bool Back()
    {
        return base.Back();
    }
    public void Refresh() { }
    private void Initialize()
    {
        if (seasonMgr.scheduleMgr.isPennantRace)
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
        ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
        // GetUserMatchPlay returning null marks a round with no user match, which is a break day.
        isBreakTime = (null == scheduleMgr.GetUserMatchPlay());
        if (isBreakTime == false)
        {
            // The flag tells ApplyRoundFinish whether the user played this round: true here, false
            // on the break-day path.
            scheduleMgr.ApplyRoundFinish(true);
            // All-star rounds send only their own match-end request; regular rounds also send a
            // notify and update the stored season record for the user's league.
            if (scheduleMgr.isPlayAllStar)
            {
    	        sceneProtocol.OnSend_R_SEASON_ALLSTAR_MATCHEND();
            }
            else
            {
            	sceneProtocol.OnSend_R_SEASON_PENNANTRACE_MATCHEND();
           		sceneProtocol.OnSend_N_SEASON_PENNANTRACE_MATCHEND(1);
           		GlobalDataBase.Inst.OnExec_UPDATE_MYCLUB_SEASON_RECORD(scheduleMgr.userTeamLeague);
            }
        }
        else // Pennant Race 경기가 없는 날(0, OFF)
        {
            scheduleMgr.ApplyRoundFinish(false);
            sceneProtocol.OnSend_R_SEASON_PENNANTRACE_BREAKTIME();
            // 공식대로라면 휴식시간안에서 B계약선수 FA Sale이 이루어져야 하나
            // B계약선수 FA Sale이용이 미비한 관계로 우선 해당 절차는 스킵하고
            // B계약선수 FA Sale시스템 정비후에 다시 절차에 포함 예정.
        }
    }
    private void OnEnterPostSeason()
    {
        ScheduleManager scheduleMgr = seasonMgr.scheduleMgr;
        isBreakTime = (null == scheduleMgr.GetUserMatchPlay());
        if (isBreakTime == false)
        {
            scheduleMgr.ApplyRoundFinish(true);
            sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHEND();
        }
        else // Post season 경기가 없는 날(0, OFF)
        {
            // A post-season round without a user match is not an expected case: it logs an error,
            // and Debug.Break pauses the editor.
            UnityEngine.Debug.LogError("!!!--ERROR--!!!");
            UnityEngine.Debug.Break();
        }
    }
}
