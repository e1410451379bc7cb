/*
 * Daily inning-match result sub scene. On entering, it shows the top bar, prepares its result UI
 * hidden and immediately sends the daily in-game end request with the active content TID and the
 * match records. Apply later reveals and fills the UI, and pressing OK returns to the challenge
 * lobby. Back navigation is refused while this scene is active.
 */
using UnityEngine;

/// <summary>
/// 씬 - 이닝 대결 매치 결과
/// </summary>
public class ChallengeTieBreakDailyMatchResultScene : ChallengeSubScene, IScene
{
    public ChallengeTieBreakDailyMatchResultSceneUI subSceneUI   { get; private set; }
    public ChallengeManager                         challengeMgr { get { return ChallengeManager.Inst; } }
    public Challenge.TieBreak                           tieBreakMgr  { get { return challengeMgr.exInningMgr; } }
    public Challenge.TieBreak.Daily                     dailyMgr     { get { return tieBreakMgr.daily; } }

    #region instance

    // 생성자

    public ChallengeTieBreakDailyMatchResultScene(ChallengeScene _scene, Type _type, bool bRootScene, bool bBackScene)
        : base(_scene, _type, bRootScene, bBackScene) { }

    #endregion

    #region override method

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(960042); // 이닝대결
        // The UI is kept hidden until Apply shows it.
        subSceneUI = sceneUI.ActiveSubSceneUI<ChallengeTieBreakDailyMatchResultSceneUI>(ChallengeSceneUI.UIType.TieBreakDailyMatchResultSceneUI, true);

        if (null != subSceneUI)
        {
            subSceneUI.Init();
            subSceneUI.onClickOk    = OnClickOk;
            subSceneUI.SetActive(false);
        }

        // Sent last, after the OK handler is wired.
        OnSendEnd();
    }

    public override void Exit()
    {
        if (null != subSceneUI)
        {
            subSceneUI.Clear();
            subSceneUI = null;
            sceneUI.InactiveSubSceneUI<ChallengeTieBreakDailyMatchResultSceneUI>(ChallengeSceneUI.UIType.TieBreakDailyMatchResultSceneUI);
        }

        MissionGuideUI.Active();

        base.Exit();
    }

    // Sub Scene Control

    public override bool Back() { return false; }
    /// <summary>
    /// Both OnBack and Back return false without moving, so the player leaves only through OK.
    /// </summary>
    public bool OnBack() { return false; }
    public bool OnMove(int subScene, int subTab = 0) { return false; }

    #endregion

    public void Apply()
    {
        subSceneUI.SetActive(true);

        if(null != subSceneUI)
        {
            subSceneUI.Apply();
        }
    }

    private void OnSendEnd()
    {
        // Records are built from the tie-break manager's match data manager.
        sceneProtocol.OnSend_R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END(challengeMgr.dailyList.activeContentTID, Challenge.Utility.GetMatchRecords(tieBreakMgr.matchDataMgr));
    }

    #region 클릭 이벤트

    private void OnClickOk()
    {
        scene.ChangeSubScene(Type.Lobby);
    }

    #endregion
}
