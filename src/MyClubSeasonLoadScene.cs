/*
 * Loads a saved season step by step. Each OnLoad sends the one server request that matches
 * seasonMgr.loadState and updates the loading message. NextLoad continues the chain either at once
 * or, for a season being created now, one second later through Execute. Enter redirects to
 * SeasonStart when no season exists, sends the season-end request when the state is Ending, and
 * otherwise starts the chain. Reaching Complete changes to the scene for the next round.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubSeasonLoadScene : MyClubSubScene
{
    /// <summary>
    /// isTimerActive marks a pending delayed OnLoad, and isUseTimer chooses between delayed and
    /// immediate continuation in NextLoad.
    /// </summary>
    bool isTimerActive = false;
    bool isUseTimer = false;
    ExpireTimer exTimer = new ExpireTimer();

    public MyClubSeasonLoadingUI loadingUI { get; private set; }

    public MyClubSeasonLoadScene(MyClubScene root, Type type,
            bool bRootScene, bool bBackScene) :
        base(root, type, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        Initialize();
    }
    public override void Execute()
    {
        base.Execute();

        // The flag is cleared before OnLoad, so each armed timer triggers at most one load.
        if (isTimerActive && exTimer.isExpire)
        {
            isTimerActive = false;

            OnLoad();
        }
    }
    public override void Exit()
    {
        if (null != this.loadingUI)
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
        return true;
    }

    bool Initialize()
    {
        if (false == this.seasonMgr.isCreate)
        {
            scene.ChangeSubScene(Type.SeasonStart);
            return true;
        }


        // The loading panel is optional; with no sceneUI the load still runs, just without
        // messages.
        loadingUI = (null != this.sceneUI) ?
            this.sceneUI.ActiveSubSceneUI<MyClubSeasonLoadingUI>(MyClubSceneUI.UIType.SeasonLoading) :
            null;

        if (null != loadingUI)
        {
            // isUseTimer is assigned only when the panel exists; otherwise it keeps its earlier
            // value.
            this.isUseTimer = (seasonMgr.createState == MyClub.SeasonCreateState.NowCreate);
        }


        MainTopUI.Hide();
        MissionGuideUI.Inactive();

        var loadState = seasonMgr.loadState;
        // Ending skips the loading panel and message and asks the server to end the season
        // directly.
        if (loadState == MyClub.SeasonLoadState.Ending)
        {
            this.sceneProtocol.OnSend_R_SEASON_END();
        }
        else
        {
            // When loading has already finished, the chain jumps straight to Complete instead of
            // replaying the earlier requests.
            if (seasonMgr.isLoadComplete) loadState = MyClub.SeasonLoadState.Complete;
            // Enters loadingUI only when it is present, since the check above allows it to be
            // null.
            if (null != loadingUI) loadingUI.Enter("시즌 경기", "시즌 생성 중");

            seasonMgr.OnLoadState(loadState);

            OnLoad();
        }

        return true;
    }

    public void OnLoad()
    {
        var loadState = seasonMgr.loadState;
        RefreshMessage(loadState);
        switch (loadState)
        {
        case MyClub.SeasonLoadState.PlayInfo: LoadPlayInfo(); break;
        case MyClub.SeasonLoadState.BaseInfo: LoadBaseInfo(); break;
        case MyClub.SeasonLoadState.TeamInfo: LoadTeamInfo(); break;
        case MyClub.SeasonLoadState.Record: LoadRecordInfo(); break;
        case MyClub.SeasonLoadState.Schedule: LoadSchedule(); break;
        case MyClub.SeasonLoadState.MatchInfo: LoadMatchInfo(); break;
        case MyClub.SeasonLoadState.Complete: LoadComplete(); break;
        case MyClub.SeasonLoadState.Ending: sceneProtocol.OnSend_R_SEASON_END(); break;
        }
    }

    public void NextLoad()
    {
        if (isUseTimer)
        {
            isTimerActive = true;
            exTimer.Active(1.0f);
        }
        else
        {
            OnLoad();
        }
    }

    void RefreshMessage(MyClub.SeasonLoadState loadState)
    {
        if (null == this.loadingUI) return;

        // Schedule and MatchInfo share one message, and Ending has none, so the previous text
        // stays.
        switch (loadState)
        {
        case MyClub.SeasonLoadState.PlayInfo: loadingUI.SetMessage("시즌 정보를 불러오는 중..."); break;
        case MyClub.SeasonLoadState.BaseInfo: loadingUI.SetMessage("시즌 정보를 불러오는 중..."); break;
        case MyClub.SeasonLoadState.TeamInfo: loadingUI.SetMessage("팀 정보를 불러오는 중..."); break;
        case MyClub.SeasonLoadState.Record: loadingUI.SetMessage("팀 기록 정보를 불러오는 중..."); break;
        case MyClub.SeasonLoadState.Schedule: 
        case MyClub.SeasonLoadState.MatchInfo: loadingUI.SetMessage("시즌 일정을 불러오는 중..."); break;
        case MyClub.SeasonLoadState.Complete: loadingUI.SetMessage("잠시 후 시즌이 시작됩니다."); break;
        }
    }

    void LoadPlayInfo()
    {
        this.sceneProtocol.OnSend_R_SEASON_PLAY_INFO();
    }

    void LoadBaseInfo()
    {
        this.sceneProtocol.OnSend_R_SEASON_INFO();
    }

    void LoadTeamInfo()
    {
        this.sceneProtocol.OnSend_R_SEASON_INFO_TEAM();
    }

    void LoadRecordInfo()
    {
        this.sceneProtocol.OnSend_R_SEASON_INFO_RECORD();
    }

    void LoadSchedule()
    {
        // Pennant race states need no extra request, so the state moves to MatchInfo locally and
        // the chain continues. Post-season states first request post-season info, and any other
        // type logs an error and pauses the editor.
        switch(seasonMgr.scheduleMgr.seriesType)
        {        
        case LeagueSeason.SeriesType.PennantRace:
        case LeagueSeason.SeriesType.PennantResult:
            seasonMgr.OnLoadState(MyClub.SeasonLoadState.MatchInfo); NextLoad();
            break;

        case LeagueSeason.SeriesType.PostSeason_C:
        case LeagueSeason.SeriesType.PostSeason_B:
        case LeagueSeason.SeriesType.PostSeason_A:
        case LeagueSeason.SeriesType.PostSeason_S:
        case LeagueSeason.SeriesType.SeriesResult:
            this.sceneProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
            break;

        default:
            Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", seasonMgr.scheduleMgr.seriesType);
            Debug.Break();
            break;
        }
    }

    void LoadMatchInfo()
    {
        this.sceneProtocol.OnSend_R_SEASON_INFO_ROUND();
    }

    void LoadComplete()
    {
        if(null != this.loadingUI)
        {
            loadingUI.SetDone(true);
        }

        // The loading panel is marked done before the next round is picked and its season scene is
        // loaded. The mission guide hidden in Initialize is shown again afterwards.
        var nextRound = this.seasonMgr.scheduleMgr.OnNextRound(false);

        this.scene.ChangeSeasonScene(nextRound);


        MissionGuideUI.Active();
    }
}
