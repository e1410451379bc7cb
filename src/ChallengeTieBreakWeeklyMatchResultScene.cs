/*
 * Runs the screen shown after a weekly tie-break match ends. Enter activates the result UI, wires
 * its OK callback and keeps it hidden. It then sends the match-end request with the active weekly
 * content ID and the records built from the tie-break match data. Apply later makes the UI visible
 * and fills it. OK returns to the lobby sub-scene, and Exit tears the UI down before bringing back
 * the mission guide.
 */
using System;
using UnityEngine;

public class ChallengeTieBreakWeeklyMatchResultScene : ChallengeSubScene, IScene
{
    //===========================================================
	//  < Field >
	//===========================================================
    public ChallengeTieBreakWeeklyMatchResultSceneUI subSceneUI { get; private set; }
    
    //===========================================================
	//  < Property >
	//===========================================================
    public ChallengeManager challengeMgr { get { return Singleton<ChallengeManager>.Inst; } }
    public Challenge.TieBreak tieBreakMgr { get { return challengeMgr.exInningMgr; } }
    public Challenge.TieBreak.Weekly weeklyMgr { get { return tieBreakMgr.weekly; } }
    
    //===========================================================
	//  < Constructor >
	//===========================================================
    public ChallengeTieBreakWeeklyMatchResultScene(ChallengeScene _scene, ChallengeSubScene.Type _type, bool bRootScene, bool bBackScene) : base(_scene, _type, bRootScene, bBackScene) { }

    //===========================================================
	//  < Method >
	//===========================================================
    //---------------------------------------------------------------------------------------
	//  IScene
	//---------------------------------------------------------------------------------------
    public override void Enter() {
        base.Enter();
        
        MainTopUI.Active(960041, null, null);
        
        subSceneUI = sceneUI.ActiveSubSceneUI<ChallengeTieBreakWeeklyMatchResultSceneUI>(ChallengeSceneUI.UIType.TieBreakWeeklyMatchResultSceneUI, true);
        if(null != subSceneUI) {
            subSceneUI.Init();

            subSceneUI.onClickOk                = OnClickOk;
            
            // The UI stays hidden until Apply runs, so the player never sees it before its data is
            // filled.
            subSceneUI.SetActive(false);
        }
        
        // This sits outside the null check, so the request is sent even when the sub-scene UI
        // could not be activated. The records come from Challenge.Utility.GetMatchRecords over
        // tieBreakMgr.matchDataMgr.
        OnSendEnd();
    }

    public override void Exit() {
        if(null != subSceneUI) {
            subSceneUI.Clear();
            subSceneUI = null;
            
            sceneUI.InactiveSubSceneUI<ChallengeTieBreakWeeklyMatchResultSceneUI>(ChallengeSceneUI.UIType.TieBreakWeeklyMatchResultSceneUI);
        }
        
        // This runs outside the null check, so the guide comes back even when no sub-scene UI was
        // active.
        MissionGuideUI.Active();
        base.Exit();
    }

    /// <summary>
    /// Returns false without changing sub-scene, unlike the weekly lobby scene, whose Back goes to
    /// the lobby. Leaving this screen goes through OnClickOk.
    /// </summary>
    public override bool Back() {                          return false;       }

    //---------------------------------------------------------------------------------------
	//  ChallengeSubScene
	//---------------------------------------------------------------------------------------
    public bool OnBack() {                                  return false;       }
    public bool OnMove(int subScene, int subTab = 0) {      return false;       }

    /// <summary>
    /// Shows and fills the UI, and does nothing when Enter could not activate it.
    /// </summary>
    public void Apply() {
        if(null != subSceneUI) {
            subSceneUI.SetActive(true);
            subSceneUI.Apply();
        }
    }

    private void OnSendEnd() {
        sceneProtocol.OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END(challengeMgr.weeklyList.activeContent.tID, Challenge.Utility.GetMatchRecords(tieBreakMgr.matchDataMgr));
    }

    private void OnClickOk() {
        scene.ChangeSubScene(ChallengeSubScene.Type.Lobby, false);
    }
}
