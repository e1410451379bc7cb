/*
 * Lobby sub scene for the daily inning match. On entering, it clears the daily team picks, opens
 * its UI hidden, wires every UI event and sends the daily lobby enter request for the active
 * content. Apply later shows the UI with the daily mode, current difficulty and difficulty list.
 * Each team or difficulty click updates the daily manager first and then refreshes the UI from the
 * manager's state, and the start click sends the in-game start request. OnMatchStart hands both
 * rosters and the player's identity to the match, and back navigation returns to the challenge
 * lobby.
 */
using UnityEngine;

/// <summary>
/// 씬 - 이닝 대결 메인 (로비)
/// </summary>
public class ChallengeTieBreakDailyScene : ChallengeSubScene, IScene
{
    public ChallengeTieBreakDailySceneUI subSceneUI   { get; private set; }
    public ChallengeManager              challengeMgr { get { return ChallengeManager.Inst; } }
    public Challenge.TieBreak              tieBreakMgr     { get { return ChallengeManager.Inst.exInningMgr; } }
    public Challenge.TieBreak.Daily        dailyMgr        { get { return tieBreakMgr.daily; } }

    #region instance

    // 생성자

    public ChallengeTieBreakDailyScene(ChallengeScene _scene, Type _type, bool bRootScene, bool bBackScene)
        : base(_scene, _type, bRootScene, bBackScene) { }

    #endregion

    #region override method

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(960042); // 이닝대결
        // Cleared before the UI is built so picks from an earlier visit do not carry over.
        dailyMgr.ClearTeam();
        subSceneUI = sceneUI.ActiveSubSceneUI<ChallengeTieBreakDailySceneUI>(ChallengeSceneUI.UIType.TieBreakDailySceneUI, true);
        
        if (null != subSceneUI)
        {
            subSceneUI.Init();
            subSceneUI.onClickMyClub            = OnClickMyClub;
            subSceneUI.onClickRecommendTab      = OnClickRecommendTab;
            subSceneUI.onClickRecommend         = OnClickRecommend;
            subSceneUI.onClickLineupMyTeam      = OnClickLineupMyTeam;
            subSceneUI.onClickDifficult         = OnClickDifficult;
            subSceneUI.onCPExpire               = OnCPExpire;
            subSceneUI.onClickLineupOpponentTeam= OnClickLineupOpponentTeam;
            subSceneUI.onClickStart             = OnClickStart;
            subSceneUI.SetActive(false);

            // Sent only when the UI could be activated.
            sceneProtocol.OnSend_R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER(challengeMgr.dailyList.activeContentTID);
        }
    }

    public override void Exit()
    {
        if (null != subSceneUI)
        { subSceneUI.Clear(); subSceneUI = null;
        sceneUI.InactiveSubSceneUI<ChallengeTieBreakDailySceneUI>(ChallengeSceneUI.UIType.TieBreakDailySceneUI);
        }

        base.Exit();
    }

    // Sub Scene Control

    public override bool Back() { scene.ChangeSubScene(ChallengeSubScene.Type.Lobby); return true; }
    /// <summary>
    /// Back and OnBack both switch to the challenge lobby and report the back press as handled.
    /// </summary>
    public bool OnBack() { scene.ChangeSubScene(ChallengeSubScene.Type.Lobby); return true; }
    public bool OnMove(int subScene, int subTab = 0) { return false; }

    #endregion

    public void Apply()
    {
        subSceneUI.SetActive(true);
        subSceneUI.Apply(dailyMgr.mode, dailyMgr.curDifficult, dailyMgr.difficults);
    }

    public override void Adjust()
    {
        // Adjust only refreshes the CP display.
        Refresh_CP();
    }

    public void Refresh_CP()
    {
        if (null != subSceneUI)
        {
            subSceneUI.Refresh_CP();
        }
    }

    #region 클릭 이벤트

    private void OnClickMyClub(Challenge.Mode mode, Challenge.TieBreak.TeamType type)
    {
        dailyMgr.SetMyClubTeam();
        subSceneUI.Refresh_MyClub(dailyMgr.teamType, dailyMgr.myRoster, dailyMgr.myTeamTID, dailyMgr.myTeamOverall);
    }

    private void OnClickRecommendTab()
    {
        // A lineup TID below 1 is treated as none: 0 or a negative value becomes -1, while 5 is
        // passed through as 5.
        if (dailyMgr.myLineupTID < 1)
        {
            dailyMgr.SetRecommendTeam(-1);
        }
        else
        {
            dailyMgr.SetRecommendTeam(dailyMgr.myLineupTID);
        }
        subSceneUI.Refresh_MyClub(dailyMgr.teamType, dailyMgr.myRoster, dailyMgr.myTeamTID, dailyMgr.myTeamOverall);
    }

    private void OnClickRecommend(Challenge.Mode mode, Challenge.TieBreak.TeamType type, int lineupTID)
    {
        dailyMgr.SetRecommendTeam(lineupTID);
        subSceneUI.Refresh_MyClub(dailyMgr.teamType, dailyMgr.myRoster, dailyMgr.myTeamTID, dailyMgr.myTeamOverall);
    }

    private void OnClickLineupMyTeam(Challenge.Mode mode, Challenge.TieBreak.TeamType type, int teamTID)
    {
        OnLineupBox(dailyMgr.myRoster, dailyMgr.myTeamTID);
    }

    private void OnClickDifficult(Challenge.Mode mode, int difficult)
    {
        dailyMgr.SetOpponenetTeam(difficult);
        // The refresh uses the manager's difficulty after SetOpponenetTeam rather than the clicked
        // value.
        subSceneUI.Refresh_Opponent(dailyMgr.curDifficult, dailyMgr.opponenetRoster, dailyMgr.opponentTeamTID);
    }

    private void OnClickLineupOpponentTeam(Challenge.Mode mode, int selDfficult, int teamTID)
    {
        OnLineupBox(dailyMgr.opponenetRoster, dailyMgr.opponentTeamTID);
    }

    /// <summary>
    /// When CP expires, the challenge lobby enter request is sent again.
    /// </summary>
    private void OnCPExpire()
    {
        sceneProtocol.OnSend_R_CHALLENGE_LOBBY_ENTER();
    }

    private void OnClickStart()
    {
        sceneProtocol.OnSend_R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START(challengeMgr.dailyList.activeContentTID);
    }

    #endregion

    private void OnLineupBox(Roster roster, int teamTID)
    {
        // setInfo is shared through LineupBoxUI, so it is reset before being filled to drop
        // settings from any earlier opening.
        var setInfo             = LineupBoxUI.setInfo;
        setInfo.Reset();
        setInfo.activePage      = LineupBoxUI.Page.Management;
        setInfo.teamTID         = teamTID;
        setInfo.teamRoster      = roster;
        setInfo.isManageView    = false;
        setInfo.isSeconds       = false;
        setInfo.isManageStorageTab  = false;
        setInfo.isManageInvenTab    = false;
        setInfo.isDetailBoxTab      = true;
        setInfo.isMyPlayer          = false;
        LineupBoxUI.Open(setInfo);
    }

    /// <summary>
    /// 경기 시작 컨텐츠 파라미터 선이 처리
    /// </summary>
    public void OnMatchStart()
    {
        // My side passes only the main-roster players, while the opponent side passes its whole
        // roster from GetPlayers.
        Challenge.Utility.OnTieBreakMatchStart(Challenge.Mode.Daily,
                                   dailyMgr.teamType,
                                   Singleton<UserInfo>.Inst.accountID,
                                   Singleton<UserInfo>.Inst.emblemTID,
                                   Singleton<UserInfo>.Inst.accountName,
                                   dailyMgr.myRoster.GetMainRosterPlayers(),
                                   dailyMgr.myTeamTID,
                                   dailyMgr.opponenetRoster.GetPlayers(),
                                   dailyMgr.opponentTeamTID);
    }
}
