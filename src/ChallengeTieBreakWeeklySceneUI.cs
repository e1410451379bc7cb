/*
 * Presents the weekly tie-break lobby: title, remaining weekly time, rank, play count with a buy
 * button, a rule tooltip, and a ChallengeTieBreakCommonUI that holds team and difficulty
 * selection. Init creates the common UI once and routes its seven callbacks through private relays
 * to the public actions the scene sets. It also writes the static strings and marks both expiry
 * flags true, so Update stays idle. Apply stores the expiry timer, reads both expiry states and
 * fills every section. Update then counts the weekly timer down and raises onWeeklyExpire or
 * onPlayCountExpire when a flag flips. The Refresh methods let the scene push changed teams,
 * opponents or play counts back in.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Unit;
using Manage;
using Gong.UI;

public class ChallengeTieBreakWeeklySceneUI : UIBase
{
    //===========================================================
	//  < Field >
	//===========================================================
    [SerializeField]
    private UnitStringUI            stringsUIs;
    
    [SerializeField]
    private UILabel                 label_Title;
    [SerializeField]
    private UILabel                 label_WeeklyExpire;
    [SerializeField]
    private UILabel                 label_Rank;

    [SerializeField]
    private Button                  button_Count;
    [SerializeField]
    private UILabel                 label_BuyCount;
    [SerializeField]
    private UILabel                 label_Count;
    [SerializeField]
    private UISprite                sprite_Count;
    
    [SerializeField]
    private ToolTipUI               toolTip_Rule;
    
    [SerializeField]
    private GameObject              go_RootCommon;

    /// <summary>
    /// Built once by Init and not released by Clear, so later Init calls only rewire its callbacks.
    /// </summary>
    private ChallengeTieBreakCommonUI uiCommon;
    
    /// <summary>
    /// Set by Apply; Update reads it only while isWeeklyExpire is false.
    /// </summary>
    private ExpireTimer             timer;
    private bool                    isWeeklyExpire;             // Active __ 기간 만료
    private bool                    isPlayCountExpire;          // Active __ 조건 만료

    //===========================================================
	//  < Action >
	//===========================================================
    public Action<Challenge.Mode, Challenge.TieBreak.TeamType>          onClickMyClub;
    public Action                                                       onClickRecommendTab;
    public Action<Challenge.Mode, Challenge.TieBreak.TeamType, int>     onClickRecommend;
    public Action<Challenge.Mode, Challenge.TieBreak.TeamType, int>     onClickLineupMyTeam;
    public Action<Challenge.Mode, int>                                  onClickDifficult;
    public Action<Challenge.Mode, int, int>                             onClickLineupOpponentTeam;
    public Action                                                       onClickStart;

    public Action                                                       onWeeklyExpire;
    public Action                                                       onPlayCountExpire;

    public Action                                                       onClickAcc;
    public Action                                                       onClickFame;
    public Action                                                       onClickRanking;
    public Action                                                       onClickAddCount;

    //===========================================================
	//  < Property >
	//===========================================================
    private ChallengeManager challengeMgr { get { return Singleton<ChallengeManager>.Inst; } }
    private Challenge.TieBreak tieBreakMgr { get { return challengeMgr.exInningMgr; } }
    private Challenge.TieBreak.Weekly weeklyMgr { get { return tieBreakMgr.weekly; } }
    
    //===========================================================
	//  < Method >
	//===========================================================
    //---------------------------------------------------------------------------------------
	//  UIBase
	//---------------------------------------------------------------------------------------
    public override void Init() {
        base.Init();

        if(null == uiCommon) {
            uiCommon = MakeUI<ChallengeTieBreakCommonUI>(go_RootCommon, new UIResc(13020), true, true);
        }

        if(null != uiCommon) {
            uiCommon.onClickMyClub              = OnClickMyClub;
            uiCommon.onClickRecommendTab        = OnClickRecommendTab;
            uiCommon.onClickRecommend           = OnClickRecommend;
            uiCommon.onClickLineupMyTeam        = OnClickLineupMyTeam;
            uiCommon.onClickDifficult           = OnClickDifficult;
            uiCommon.onClickLineupOpponentTeam  = OnClickLineupOpponentTeam;
            uiCommon.onClickStart               = OnClickStart;
        }
        
        if(null != toolTip_Rule) {
            toolTip_Rule.Init();
        }
        
        SetStaticUIs();

        // Both flags start true, so Update does nothing until Apply reads the real timer states.
        isWeeklyExpire       = true;
        isPlayCountExpire    = true;
    }
    
    public override void Clear() {
        base.Clear();
    }

    private void SetStaticUIs() {
        UnitStringUI.Set(stringsUIs, 0, 960007);
        UnitStringUI.Set(stringsUIs, 1, 960008);
        UnitStringUI.Set(stringsUIs, 2, 960009);
        UnitStringUI.Set(stringsUIs, 3, 960010);
        UnitStringUI.Set(stringsUIs, 4, 960522);
        UnitStringUI.Set(stringsUIs, 5, 960551);
        UnitStringUI.Set(stringsUIs, 6, 960552);
        UnitStringUI.Set(stringsUIs, 7, 960555);
    }

    private void Update() {
        // While the week is open, the label is rewritten every frame from the timer.
        if(false == isWeeklyExpire) {
            UIUtil.SetText(label_WeeklyExpire, Manage.Utility.ToExpireTimerString(timer));
            if(timer.isExpire) {
                // Weekly expiry also sets isPlayCountExpire, so the play-count check below stays
                // off. onWeeklyExpire is raised once, and the label switches to a fixed string ID.
                isWeeklyExpire      = true;
                isPlayCountExpire   = true;
                
                UIUtil.SetText(label_WeeklyExpire, 960532);
                
                if(null != onWeeklyExpire) {
                    onWeeklyExpire();
                }
            }
        }
        
        // Fires only when Apply read the condition timer as not expired and it expires later. The
        // flag is set before the callback, so the callback runs once.
        if(false == isPlayCountExpire && Singleton<ConditionTimer>.Inst.isExpire) {
            isPlayCountExpire  = true;
            if(null != onPlayCountExpire) {
                onPlayCountExpire();
            }
        }
    }
    
    public void Apply(Challenge.Mode mode, int curDifficult, int[] difficults, ExpireTimer timer) {
        this.timer          = timer;
        
        // Example: a timer already expired when Apply runs leaves isWeeklyExpire true, so Update
        // never raises onWeeklyExpire and never writes the countdown.
        this.isWeeklyExpire     = timer.isExpire;
        this.isPlayCountExpire  = Singleton<ConditionTimer>.Inst.isExpire;

        SetTitle();
        SetCount();
        SetRank();
        SetCommon(mode, curDifficult, difficults);
        SetToolTip();
    }

    public void Refresh_MyClub(Challenge.TieBreak.TeamType type, Roster roster, int teamTID, int overall) {
        if(null != uiCommon) {
            uiCommon.Refresh_MyTeam(type, roster, teamTID, overall);
        }
    }

    public void Refresh_Opponent(int difficult, Roster roster, int teamTID) {
        if(null != uiCommon) {
            uiCommon.Refresh_Opponent(difficult, roster, teamTID);
        }
    }
    
    public void Refresh_PlayCount() {
        SetCount();
        if(null != uiCommon) {
            // A play count change also refreshes the common UI's start button.
            uiCommon.Refresh_StartButton();
        }
    }

    private void SetTitle() {
        UIUtil.SetText(label_Title, weeklyMgr.weeklyData.nameID);
    }
    
    private void SetCount() {
        // isAble is the inverse of isAblePlay. The buy button is enabled, with Down colors, only
        // when the active content cannot be played; otherwise it is disabled, with Up colors.
        bool isAble = (false == challengeMgr.weeklyList.activeContent.playCount.isAblePlay);
        
        UIUtil.SetButtonEnabled(button_Count, isAble);
        
        if(null != label_BuyCount) {
            label_BuyCount.SetColorUnit((isAble) ? ColorUnit.State.Down : ColorUnit.State.Up);
        }
        
        if(null != sprite_Count) {
            sprite_Count.SetColorUnit((isAble) ? ColorUnit.State.Down : ColorUnit.State.Up);
        }
        
        // Example: 2 plays remaining out of a max of 5 shows "2/5".
        UIUtil.SetText(label_Count, string.Format("{0}/{1}",
                            challengeMgr.weeklyList.activeContent.playCount.remainPlayCount,
                            challengeMgr.weeklyList.activeContent.playCount.max));
    }
    
    private void SetRank() {
        int rank = Singleton<ChallengeManager>.Inst.userInfo.weeklyRank;
        // A rank below 1 shows a fixed string. A rank of 1 or more is formatted with money
        // grouping into a separate format string.
        UIUtil.SetText(label_Rank, (1 > rank) ? Manage.Utility.GetString(960545) : Manage.Utility.GetStringFormat(960524, Manage.Utility.GetMoneyText(challengeMgr.userInfo.weeklyRank)));
    }

    private void SetCommon(Challenge.Mode mode, int curDifficult, int[] difficults) {
        if(null != uiCommon) {
            uiCommon.Apply(mode, curDifficult, difficults);
        }
    }
    
    private void SetToolTip() {
        if(null != toolTip_Rule) {
            toolTip_Rule.SetString(Manage.Utility.GetString(960537));
        }
    }

    /// <summary>
    /// Each relay forwards only when the scene has assigned the action, so a click with no action
    /// assigned is dropped.
    /// </summary>
    private void OnClickMyClub(Challenge.Mode mode, Challenge.TieBreak.TeamType type) {
        if(null != onClickMyClub) {
            onClickMyClub(mode, type);
        }
    }

    private void OnClickRecommendTab() {
        if(null != onClickRecommendTab) {
            onClickRecommendTab();
        }
    }
    
    private void OnClickRecommend(Challenge.Mode mode, Challenge.TieBreak.TeamType type, int teamTID) {
        if(null != onClickRecommend) {
            onClickRecommend(mode, type, teamTID);
        }
    }
    
    private void OnClickLineupMyTeam(Challenge.Mode mode, Challenge.TieBreak.TeamType type, int teamTID) {
        if(null != onClickLineupMyTeam) {
            onClickLineupMyTeam(mode, type, teamTID);
        }
    }
    
    private void OnClickDifficult(Challenge.Mode mode, int difficult) {
        if(null != onClickDifficult) {
            onClickDifficult(mode, difficult);
        }
    }
    
    private void OnClickLineupOpponentTeam(Challenge.Mode mode, int selDfficult, int teamTID) {
        if(null != onClickLineupOpponentTeam) {
            onClickLineupOpponentTeam(mode, selDfficult, teamTID);
        }
    }
    
    private void OnClickStart() {
        if(null != onClickStart) {
            onClickStart();
        }
    }

    /// <summary>
    /// Unlike the relays above, these four are public and are not wired to uiCommon in Init.
    /// </summary>
    public void OnClickAcc() {
        if(null != onClickAcc) {
            onClickAcc();
        }
    }
    
    public void OnClickFame() {
        if(null != onClickFame) {
            onClickFame();
        }
    }
    
    public void OnClickRanking() {
        if(null != onClickRanking) {
            onClickRanking();
        }
    }
    
    public void OnClickAddCount() {
        if(null != onClickAddCount) {
            onClickAddCount();
        }
    }
}
