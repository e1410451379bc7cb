/*
 * Result panel for one championship match. Init builds a single MatchResultUI under go_RootResult
 * and reuses it. Apply fills it from GameData.matchDataMgr. It then opens the champ result popup
 * when awayDeltaScore is zero, and otherwise a message box about advancing or being knocked out.
 * The OK button plays a sound and forwards to onClickOk, which the owning scene assigns.
 */
using System;
using UnityEngine;
using EventMode;

public class EventModeChampionshipMatchResultSceneUI : UIBase
{
    [SerializeField] private GameObject go_RootResult = null;
    [SerializeField] private MatchResultUI go_Prefab = null;

    private MatchResultUI uiMatchResult = null;

    //----------------------------------------------------------

    private bool isVaild { get { return (null != uiMatchResult) ? true : false; } }

    //----------------------------------------------------------
    
    public Action onClickOk = null;
    
    //----------------------------------------------------------
    
    private ChampionshipManager champMgr { get { return EventModeManager.Inst.champMgr; } }

    //----------------------------------------------------------

    public override void Init()
    {
        base.Init();
        
        // isVaild is false only while uiMatchResult is null, so MakeUI runs once per instance and
        // later Init calls just re-run Init on the existing child.
        if (null != go_RootResult && isVaild == false)
        {
            uiMatchResult = UIBase.MakeUI<MatchResultUI>(go_RootResult, new UIResc("Match", "MatchResultUI", go_Prefab), true, false);
        }

        if (null != uiMatchResult)
        {
            uiMatchResult.Init();
        }
    }

    public override void Clear()
    {
        if (null != uiMatchResult)
        {
            uiMatchResult.Clear();
            // Clearing the reference makes the next Init build a fresh MatchResultUI instead of
            // reusing the cleared one.
            uiMatchResult = null;
        }
        base.Clear();
    }

    public override bool Shuts()
    {
        // Shuts is answered by the child panel; with no child it reports false.
        if (null != uiMatchResult)
            return uiMatchResult.Shuts();

        return false;
    }

    public void Apply()
    {
        if (null != uiMatchResult)
            uiMatchResult.SetResultChamp( GameData.matchDataMgr );

		// A zero awayDeltaScore opens the champ result popup; any other value goes to the
		// round-progress message instead.
		if ( GameData.matchDataMgr.gameResult.awayDeltaScore == 0 )
        {
            MatchResultChampUI.Open( GameData.matchDataMgr );
        }
        else
        {
			this.ApplyResultMessage( GameData.matchDataMgr.gameResult );
        }
            
    }
    
    private void ApplyResultMessage(Match.GameResult gameResult )
    {
        // With no current match there is no round to describe, so no message is shown.
        var currMatch = champMgr.currMatch;
        if(currMatch == null){ return; }
        
        int roundNo = currMatch.roundNo;
        int currRoundOf = Utility.GetRoundof(roundNo, champMgr.roomInfo.totalRound);
        int nextRoundOf = Utility.GetRoundof(roundNo + 1, champMgr.roomInfo.totalRound);
        // The result starts as Win and becomes Lose only when the losing user ID equals this
        // account's ID.
        var matchResult = Match.MatchResult.Win;
        if ( gameResult.awayDeltaScore == 0 )
        {
            matchResult = Match.MatchResult.Draw;
        }
        else if (gameResult.loseUserID == UserInfo.Inst.accountID)
        {
            matchResult = Match.MatchResult.Lose;
        }

        if (matchResult == Match.MatchResult.Win)
        {
            // Winning the last round (roundNo equal to totalRound) gets a fixed message. Otherwise
            // the message names the current and next round-of and the round timer's expiry, e.g.
            // roundNo 2 of totalRound 3 uses the round-of names for rounds 2 and 3.
            if (currMatch.roundNo == champMgr.roomInfo.totalRound)
            {
                MessageBoxUI.Open(MsgType.Ok, 950108);
            }
            else
            {
                // Only the Hour and Minute of the expiry time go into the format string.
                DateTime expireTime = champMgr.roomInfo.roundTimer.expireTime;
                MessageBoxUI.Open(MsgType.Ok
                    , Manage.Utility.GetStringFormat(950104
                        , Utility.GetChampionshipRoundOfName(currRoundOf)
                        , Utility.GetChampionshipRoundOfName(nextRoundOf)
                        , expireTime.Hour, expireTime.Minute));
            }
        }
        else if (matchResult == Match.MatchResult.Lose)
        {
            // A loss in the last round gets its own fixed message; an earlier loss is formatted
            // with the next round's name only.
            if (currMatch.roundNo == champMgr.roomInfo.totalRound)
            {
                MessageBoxUI.Open(MsgType.Ok, 950109);
            }
            else
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(950103
                        , Utility.GetChampionshipRoundOfName(nextRoundOf)));
            }
        }
    }

    #region EventHandler : UI

    public void OnClickOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickOk != null)
            onClickOk();
    }

    #endregion
}
