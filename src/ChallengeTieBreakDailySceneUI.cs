/*
 * Shows the daily tie-break lobby: the content's title, the user's challenge points and a shared
 * tie-break panel where the teams and difficulty are chosen. Init builds that panel once and binds
 * its events to this class's callbacks. Apply fills everything and starts watching the condition
 * timer. Update fires onCPExpire at most once per Apply, when the timer runs out after Apply.
 * Refresh_MyClub and Refresh_Opponent only pass their values on to the panel.
 */
using System;
using UnityEngine;
using Unit;
using Gong.UI;

/// <summary>
/// Daily tie-break lobby view: the content's title and the user's challenge points (CP) over the
/// common tie-break UI, whose events it forwards to the scene; when the CP condition timer runs
/// out it tells the scene once.
/// </summary>
public class ChallengeTieBreakDailySceneUI : UIBase
{
    [SerializeField] private UnitStringUI stringsUIs;
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UILabel label_CP;
    [SerializeField] private GameObject go_RootCommon;

    private ChallengeTieBreakCommonUI uiCommon;
    private bool isCPExpire;

    public Action<Challenge.Mode, Challenge.TieBreak.TeamType>          onClickMyClub;
    public Action                                                       onClickRecommendTab;
    public Action<Challenge.Mode, Challenge.TieBreak.TeamType, int>     onClickRecommend;
    public Action<Challenge.Mode, Challenge.TieBreak.TeamType, int>     onClickLineupMyTeam;
    public Action<Challenge.Mode, int>                                  onClickDifficult;
    public Action<Challenge.Mode, int, int>                             onClickLineupOpponentTeam;
    public Action                                                       onClickStart;
    public Action                                                       onCPExpire;

    private Challenge.TieBreak.Daily dailyMgr { get { return Singleton<ChallengeManager>.Inst.exInningMgr.daily; } }

    public override void Init()
    {
        base.Init();

        // The common UI is built once (the same part the weekly lobby builds); its events are set again on every Init.
        if (null == uiCommon)
            uiCommon = MakeUI<ChallengeTieBreakCommonUI>(go_RootCommon, new UIResc(13020), true, true);

        if (null != uiCommon)
        {
            // Each wrapper reads this class's field when called, so a callback assigned after Init
            // is used, and an unset one makes the event do nothing.
            uiCommon.onClickMyClub              = (mode, type) => { if (null != onClickMyClub) onClickMyClub(mode, type); };
            uiCommon.onClickRecommendTab        = () => { if (null != onClickRecommendTab) onClickRecommendTab(); };
            uiCommon.onClickRecommend           = (mode, type, tid) => { if (null != onClickRecommend) onClickRecommend(mode, type, tid); };
            uiCommon.onClickLineupMyTeam        = (mode, type, tid) => { if (null != onClickLineupMyTeam) onClickLineupMyTeam(mode, type, tid); };
            uiCommon.onClickDifficult           = (mode, difficult) => { if (null != onClickDifficult) onClickDifficult(mode, difficult); };
            uiCommon.onClickLineupOpponentTeam  = (mode, difficult, tid) => { if (null != onClickLineupOpponentTeam) onClickLineupOpponentTeam(mode, difficult, tid); };
            uiCommon.onClickStart               = () => { if (null != onClickStart) onClickStart(); };
        }

        UnitStringUI.Set(stringsUIs, 0, 960042);
        // Nothing is watched until Apply.
        isCPExpire = true;
    }

    private void Update()
    {
        // The latch makes this fire once: after it flips to true, Update stays quiet until the
        // next Apply resets it.
        if (false == isCPExpire && Singleton<ConditionTimer>.Inst.isExpire)
        {
            isCPExpire = true;
            if (null != onCPExpire)
                onCPExpire();
        }
    }

    public void Apply(Challenge.Mode mode, int curDifficult, int[] difficults)
    {
        // Starting from the timer's present state means a timer that has already expired at Apply
        // never fires onCPExpire; only a change from running to expired does.
        isCPExpire = Singleton<ConditionTimer>.Inst.isExpire;
        // No daily data gives an empty title instead of a string lookup.
        UIUtil.SetText(label_Title, null == dailyMgr.dailyData ? string.Empty : Manage.Utility.GetString(dailyMgr.dailyData.nameID));
        Refresh_CP();
        if (null != uiCommon)
            uiCommon.Apply(mode, curDifficult, difficults);
    }

    /// <summary>The user's challenge points, and the start button that depends on them.</summary>
    public void Refresh_CP()
    {
        // The balance is read from UserInfo on every call, so calling this after points change
        // shows the new amount.
        UIUtil.SetText(label_CP, Manage.Utility.GetMoneyText(Singleton<UserInfo>.Inst.GetMoney(MoneyType.ChallengePoint)));
        if (null != uiCommon)
            uiCommon.Refresh_StartButton();
    }

    public void Refresh_MyClub(Challenge.TieBreak.TeamType type, Roster roster, int teamTID, int overall)
    {
        // Without a panel (Init not run, or MakeUI gave null) these refreshes are dropped.
        if (null != uiCommon)
            uiCommon.Refresh_MyTeam(type, roster, teamTID, overall);
    }

    public void Refresh_Opponent(int difficult, Roster roster, int teamTID)
    {
        if (null != uiCommon)
            uiCommon.Refresh_Opponent(difficult, roster, teamTID);
    }
}
