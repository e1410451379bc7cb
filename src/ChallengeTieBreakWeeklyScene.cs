/*
 * Drives the weekly tie-break lobby where the player picks a team and difficulty before a match.
 * Enter clears the weekly team state, activates the lobby UI and wires thirteen UI callbacks to
 * handlers here. It then hides the UI and sends the lobby-enter request for the active weekly
 * content. Apply shows the UI with the weekly manager's mode, difficulties and the content's
 * expiry timer. Team and difficulty handlers change state on weeklyMgr and push the result back
 * through Refresh_MyClub or Refresh_Opponent, while start, purchase and expiry handlers send
 * requests or return to the lobby.
 */
using System;
using Unit;

public class ChallengeTieBreakWeeklyScene : ChallengeSubScene, IScene
{
    //===========================================================
	//  < Field >
	//===========================================================
    public ChallengeTieBreakWeeklySceneUI subSceneUI { get; private set; }
    
    //===========================================================
	//  < Property >
	//===========================================================
    public ChallengeManager challengeMgr { get { return Singleton<ChallengeManager>.Inst; } }
    public Challenge.TieBreak tieBreakMgr { get { return challengeMgr.exInningMgr; } }
    public Challenge.TieBreak.Weekly weeklyMgr { get { return tieBreakMgr.weekly; } }
    
    //===========================================================
	//  < Constructor >
	//===========================================================
    public ChallengeTieBreakWeeklyScene(ChallengeScene _scene, ChallengeSubScene.Type _type, bool bRootScene, bool bBackScene) : base(_scene, _type, bRootScene, bBackScene) { }

    //===========================================================
	//  < Method >
	//===========================================================
    //---------------------------------------------------------------------------------------
	//  IScene
	//---------------------------------------------------------------------------------------
    public override void Enter() {
        base.Enter();
        
        MainTopUI.Active(960041, null, null);
        
        // Runs before the UI is activated, so both the UI wiring and the lobby request follow the
        // reset.
        weeklyMgr.ClearTeam();
        
        subSceneUI = sceneUI.ActiveSubSceneUI<ChallengeTieBreakWeeklySceneUI>(ChallengeSceneUI.UIType.TieBreakWeeklySceneUI, true);
        if(null != subSceneUI) {
            subSceneUI.Init();

            subSceneUI.onClickMyClub            = OnClickMyClub;
            subSceneUI.onClickRecommendTab      = OnClickRecommendTab;
            subSceneUI.onClickRecommend         = OnClickRecommend;
            subSceneUI.onClickLineupMyTeam      = OnClickLineupMyTeam;
            subSceneUI.onClickDifficult         = OnClickDifficult;
            subSceneUI.onClickLineupOpponentTeam= OnClickLineupOpponentTeam;
            subSceneUI.onClickStart             = OnClickStart;
            subSceneUI.onWeeklyExpire           = OnWeeklyExpire;
            subSceneUI.onPlayCountExpire        = OnPlayCountExpire;
            subSceneUI.onClickAcc               = OnClickAcc;
            subSceneUI.onClickFame              = OnClickFame;
            subSceneUI.onClickRanking           = OnClickRanking;
            subSceneUI.onClickAddCount          = OnClickAddCount;

            subSceneUI.SetActive(false);
            
            // Sent only when the UI was activated; Apply is what shows the hidden UI.
            sceneProtocol.OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER(challengeMgr.weeklyList.activeContent.tID);
        }
    }

    public override void Exit() {
        subSceneUI.Clear();
        subSceneUI = null;
        
        sceneUI.InactiveSubSceneUI<ChallengeTieBreakWeeklySceneUI>(ChallengeSceneUI.UIType.TieBreakWeeklySceneUI);
        base.Exit();
    }

    /// <summary>
    /// Back and OnBack both return to the lobby sub-scene and report true.
    /// </summary>
    public override bool Back() {
        scene.ChangeSubScene(ChallengeSubScene.Type.Lobby, false);
        return true;
    }

    //---------------------------------------------------------------------------------------
	//  ChallengeSubScene
	//---------------------------------------------------------------------------------------
    public bool OnBack() {
        scene.ChangeSubScene(ChallengeSubScene.Type.Lobby, false);
        return true;
    }
    public bool OnMove(int subScene, int subTab = 0) {  return false;   }

    public void Apply() {
        if(null != subSceneUI) {
            subSceneUI.SetActive(true);
            // The expiry timer comes from the active content's schedule, and the UI counts it down
            // in its Update.
            subSceneUI.Apply(weeklyMgr.mode, weeklyMgr.curDifficult, weeklyMgr.difficults, challengeMgr.weeklyList.activeContent.schedule.expireTimer);
        }
    }
    
    /// <summary>
    /// Adjust only refreshes the play count display and the start button.
    /// </summary>
    public override void Adjust() {
        Refresh_PlayCount();
    }
    
    public void Refresh_PlayCount() {
        if(null != subSceneUI) {
            subSceneUI.Refresh_PlayCount();
        }
    }

    private void OnClickMyClub(Challenge.Mode mode, Challenge.TieBreak.TeamType type) {
        // The mode and type arguments are ignored. The refresh reads team type, roster, team TID
        // and overall back from weeklyMgr.
        weeklyMgr.SetMyClubTeam();
        subSceneUI.Refresh_MyClub(weeklyMgr.teamType, weeklyMgr.myRoster, weeklyMgr.myTeamTID, weeklyMgr.myTeamOverall);
    }

    private void OnClickRecommendTab() {
        // Example: a myLineupTID of 0 passes -1 to SetRecommendTeam, while 7 passes 7, so any
        // value below 1 collapses to -1.
        if(weeklyMgr.myLineupTID < 1) {
            weeklyMgr.SetRecommendTeam(-1);
        } else {
            weeklyMgr.SetRecommendTeam(weeklyMgr.myLineupTID);
        }

        subSceneUI.Refresh_MyClub(weeklyMgr.teamType, weeklyMgr.myRoster, weeklyMgr.myTeamTID, weeklyMgr.myTeamOverall);
    }
    
    private void OnClickRecommend(Challenge.Mode mode, Challenge.TieBreak.TeamType type, int lineupTID) {
        weeklyMgr.SetRecommendTeam(lineupTID);
        subSceneUI.Refresh_MyClub(weeklyMgr.teamType, weeklyMgr.myRoster, weeklyMgr.myTeamTID, weeklyMgr.myTeamOverall);
    }
    
    private void OnClickLineupMyTeam(Challenge.Mode mode, Challenge.TieBreak.TeamType type, int teamTID) {
        // Ignores the click's teamTID and opens the lineup box on the manager's current roster and
        // team.
        OnLineupBox(weeklyMgr.myRoster, weeklyMgr.myTeamTID);
    }
    
    private void OnClickDifficult(Challenge.Mode mode, int difficult) {
        // Sets the opponent team on weeklyMgr, then the opponent panel reads back the current
        // difficulty, roster and team TID.
        weeklyMgr.SetOpponenetTeam(difficult);
        subSceneUI.Refresh_Opponent(weeklyMgr.curDifficult, weeklyMgr.opponenetRoster, weeklyMgr.opponentTeamTID);
    }
    
    private void OnClickLineupOpponentTeam(Challenge.Mode mode, int selDfficult, int teamTID) {
        OnLineupBox(weeklyMgr.opponenetRoster, weeklyMgr.opponentTeamTID);
    }
    
    private void OnClickStart() {
        // Start only sends the request with the content ID, difficulty and opponent lineup.
        // OnMatchStart is a separate public entry that launches the match.
        sceneProtocol.OnSend_R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START(challengeMgr.weeklyList.activeContent.tID, weeklyMgr.curDifficult, weeklyMgr.opponentLineupTID);
    }
    
    private void OnWeeklyExpire() {
        // Weekly period expiry goes straight to the lobby, while play-count expiry re-enters the
        // challenge lobby through a server request.
        scene.ChangeSubScene(ChallengeSubScene.Type.Lobby, false);
    }
    
    private void OnPlayCountExpire() {
        sceneProtocol.OnSend_R_CHALLENGE_LOBBY_ENTER();    
    }
    
    private void OnLineupBox(Roster roster, int teamTID) {
        // setInfo is a shared static instance, so it is reset before filling to keep an earlier
        // opener's values out.
        LineupBoxUI.SetInfo info		    = LineupBoxUI.setInfo;
		
        info.Reset();
        info.activePage					    = LineupBoxUI.Page.Management;
        info.teamTID					    = teamTID;
		info.teamRoster					    = roster;
        info.isManageView                   = false;
        info.isSeconds                      = false;
		info.isManageStorageTab				= false;
		info.isManageInvenTab				= false;
		info.isDetailBoxTab				    = true;
        info.isMyPlayer                     = false;

        LineupBoxUI.Open(info);
    }
    
    public void OnMatchStart() {
        // Our side passes only main-roster players, while the opponent side passes every player of
        // its roster.
        Challenge.Utility.OnTieBreakMatchStart(Challenge.Mode.Weekly, weeklyMgr.teamType, Singleton<UserInfo>.Inst.accountID, 
                                        Singleton<UserInfo>.Inst.emblemTID, Singleton<UserInfo>.Inst.accountName, 
                                        weeklyMgr.myRoster.GetMainRosterPlayers(), weeklyMgr.myTeamTID, 
                                        weeklyMgr.opponenetRoster.GetPlayers(), weeklyMgr.opponentTeamTID);
    }
    
    private void OnClickAcc() {
        MessageBoxUI.Open(MsgType.Ok, "※개발 중입니다※");
    }
    
    private void OnClickFame() {
        MessageBoxUI.Open(MsgType.Ok, "※개발 중입니다※");
    }
    
    private void OnClickRanking() {
        MessageBoxUI.Open(MsgType.Ok, "※개발 중입니다※");
    }
    
    private void OnClickAddCount() {
        // The popup's confirm callback sends the purchase request for the active weekly content.
        Challenge.Utility.OpenBuyWeeklyPlayCountPopup(OnBuyPlayTicket);
    }
    
    private void OnBuyPlayTicket() {
        sceneProtocol.OnSend_R_CHALLENGE_WEEKLY_BUY_PLAY_COUNT(challengeMgr.weeklyList.activeContentTID);
    }
}
