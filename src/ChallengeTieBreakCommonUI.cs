/*
 * Shared team-comparison panel that works for any Challenge.Mode. It wires the my-team and
 * opponent child panels to its own public events, so the owning scene receives every click and
 * feeds results back through Refresh_MyTeam and Refresh_Opponent. Each refresh pushes one side's
 * roster into CompareUI, which averages three stats per side into CompareBarUI bars and derives an
 * overall verdict from them. After every change, the start button's enabled state and label colour
 * are recomputed from that verdict and, in weekly mode, from whether the active content still
 * allows a play. Init must run before Apply so the child callbacks and compare title are set.
 */
using UnityEngine;
using Gong.UI;
using Manage;

/// <summary>
/// 이닝대결, 연속이닝, 주말리그(팀대결) 공용 UI
/// </summary>
public class ChallengeTieBreakCommonUI : UIBase
{
    [SerializeField] ChallengeTieBreakCommonUI.CompareUI uiCompare   = null;
    [SerializeField] ChallengeTieBreakMyTeamUI           uiMyTeam   = null;
    [SerializeField] ChallengeTieBreakOpponentTeamUI     uiOpponent = null;
    [SerializeField] UnityEngine.UI.Button button_Start = null;
    [SerializeField] UILabel label_Start = null;

    /// <summary>
    /// Mode last passed to Apply; SetEnableButton reads it to decide whether the weekly play-count
    /// check applies.
    /// </summary>
    private Challenge.Mode mode  = Challenge.Mode.None;

    /// <summary>
    /// Public events re-raised from the child panels; each is invoked only when assigned, so a
    /// click with no subscriber does nothing.
    /// </summary>
    public System.Action<Challenge.Mode, Challenge.TieBreak.TeamType> onClickMyClub;
    public System.Action onClickRecommendTab;
    public System.Action<Challenge.Mode, Challenge.TieBreak.TeamType, int> onClickRecommend;
    public System.Action<Challenge.Mode, Challenge.TieBreak.TeamType, int> onClickLineupMyTeam;
    public System.Action<Challenge.Mode, int> onClickDifficult;
    public System.Action<Challenge.Mode, int, int> onClickLineupOpponentTeam;
    public System.Action onClickStart;

    /// <summary>
    /// True while a comparison finds at least one side's bar missing, as it does from Apply until
    /// both teams are chosen.
    /// </summary>
    public bool isNoneSelect { get { return null != uiCompare && CompareResult.Empty == uiCompare.result; } }

    #region overridable

    public override void Init()
    {
        base.Init();

        if (null != uiCompare)
        {
            uiCompare.Init();   
        }

        // Each child's Init runs before its callbacks are assigned, and each callback points at a
        // private forwarder rather than at the public event, so subscribers attached after Init
        // still receive clicks.
        if (null != uiMyTeam)
        {
            uiMyTeam.Init();
            uiMyTeam.onClickMyClub      = OnClickMyClub;
            uiMyTeam.onClickRecommendTab = OnClickRecommendTab;
            uiMyTeam.onClickRecommend   = OnClickRecommend;
            uiMyTeam.onClickLineupMyTeam = OnClickLineupMyTeam;
        }

        if (null != uiOpponent)
        {
            uiOpponent.Init();
            uiOpponent.onClickDifficult = OnClickDifficult;
            uiOpponent.onClickLineupOpponent = OnClickLineupOpponentTeam;
        }
    }

	public override void Clear ()
	{
 	    base.Clear ();
	}

    #endregion

    /// <summary>
    /// Resets the comparison before any team is chosen, labels the start button with the name of
    /// the current mode's content and disables it until both teams are chosen.
    /// </summary>
    public void Apply(Challenge.Mode mode, int curDifficult, int[] difficults)
    {
        // Stored before SetEnableButton runs below, since that method branches on it.
        this.mode = mode;
        // Drives every bar to zero, which makes the verdict Empty, so the button starts disabled
        // until both sides are refreshed.
        if (null != uiCompare) { uiCompare.Apply(); }
        if (null != uiMyTeam)
        {
            uiMyTeam.Apply(mode);
        }
        if (null != uiOpponent)
        {
            uiOpponent.Apply(mode, curDifficult, difficults);
        }

        SetStartName(mode);
        SetEnableButton();
    }

    /// <summary>
    /// Overall is shown as passed in, unlike Refresh_Opponent, which computes it from the roster's
    /// main players.
    /// </summary>
    public void Refresh_MyTeam(Challenge.TieBreak.TeamType type, Roster roster, int teamTID, int overall)
    {
        if (null != uiMyTeam)
        {
            uiMyTeam.Refresh(type, teamTID, overall);
        }

        if (null != uiCompare)
        {
            // A null roster gives 0 on all three bars, which hides this side's bars so each bar
            // compares as Empty.
            uiCompare.Refresh(true, roster);
        }

        // Re-evaluated last so the button reflects the verdict uiCompare has just computed.
        SetEnableButton();
    }

    public void Refresh_Opponent(int difficult, Roster roster, int teamTID)
    {
        if (null != uiOpponent)
        {
            // Opponent overall is the average over the roster's main players, computed by
            // Manage.Utility.GetAVGOverall.
            uiOpponent.Refresh(difficult, teamTID, Manage.Utility.GetAVGOverall(roster.GetMainRosterPlayers()));
        }

        if (null != uiCompare)
        {
            uiCompare.Refresh(false, roster);
        }

        SetEnableButton();
    }

    /// <summary>
    /// Lets the owner re-check the button when nothing in this panel changed, for example when the
    /// weekly play count may have changed.
    /// </summary>
    public void Refresh_StartButton()
    {
        SetEnableButton();
    }

    private void SetStartName(Challenge.Mode mode)
    {
        // Modes other than Daily and Weekly leave the name empty and still format string 960536
        // with it.
        string name = string.Empty;

        switch (mode)
        {
            case Challenge.Mode.Daily:  name = Utility.GetString(ChallengeManager.Inst.exInningMgr.daily.dailyData.nameID);   break;
            case Challenge.Mode.Weekly: name = Utility.GetString(ChallengeManager.Inst.exInningMgr.weekly.weeklyData.nameID); break;
        }

        UIUtil.SetText(label_Start, Utility.GetStringFormat(960536, name));
    }

    private void SetEnableButton()
    {
        // Weekly mode also requires the active weekly content to allow another play; the label is
        // Default whenever the button is disabled and Custom0 when it is enabled, so the two stay
        // in step.
        if (mode == Challenge.Mode.Weekly)
        {
            var isActiveContent = ChallengeManager.Inst.weeklyList.activeContent.playCount.isAblePlay;

            if (null != label_Start)
            {
                ColorUnitUtility.SetColorUnit(label_Start, (isNoneSelect || !isActiveContent) ? ColorUnit.State.Default : ColorUnit.State.Custom0);
            }
            UIUtil.SetButtonEnabled(button_Start, (isNoneSelect) ? false : isActiveContent);
        }
        else
        {
            // Other modes enable the button as soon as the verdict is anything but Empty.
            UIUtil.SetButtonEnabled(button_Start, !isNoneSelect);

            if (null != label_Start)
            {
                ColorUnitUtility.SetColorUnit(label_Start, isNoneSelect ? ColorUnit.State.Default : ColorUnit.State.Custom0);
            }
        }
    }






    #region 클릭 이벤트

    private void OnClickMyClub(Challenge.Mode mode, Challenge.TieBreak.TeamType type)
    {
        if (null != onClickMyClub) { onClickMyClub(mode, type); }
    }

    private void OnClickRecommendTab()
    {
        if (null != onClickRecommendTab) { onClickRecommendTab(); }
    }
    private void OnClickRecommend(Challenge.Mode mode, Challenge.TieBreak.TeamType type, int lineupTID)
    {
        if (null != onClickRecommend) { onClickRecommend(mode, type, lineupTID); }
    }

    private void OnClickLineupMyTeam(Challenge.Mode mode, Challenge.TieBreak.TeamType type, int teamTID)
    {
        if (null != onClickLineupMyTeam) { onClickLineupMyTeam(mode, type, teamTID); }
    }

    private void OnClickDifficult(Challenge.Mode mode, int difficult)
    {
        if (null != onClickDifficult) { onClickDifficult(mode, difficult); }
    }

    private void OnClickLineupOpponentTeam(Challenge.Mode mode, int selDfficult, int teamTID)
    {
        if (null != onClickLineupOpponentTeam) { onClickLineupOpponentTeam(mode, selDfficult, teamTID); }
    }

    /// <summary>
    /// Unlike the other handlers, this one is public and is not wired in Init; it only re-raises
    /// onClickStart.
    /// </summary>
    public void OnClickStart()
    {
        if (null != onClickStart) { onClickStart(); }
    }

    #endregion

    /// <summary>
    /// 능력치 비교 UI
    /// </summary>
    [System.Serializable]
    public class CompareUI
    {
        public Unit.UnitStringUI stringUIs;
        public UILabel label_Result    = null;
        /// <summary>
        /// Verdict shown by label_Result; Apply sets None and SetResult overwrites it straight
        /// away.
        /// </summary>
        public CompareResult result    { get; private set; }

        /// <summary>
        /// Fixed layout: Apply indexes 0, 1 and 2 (batting, pitching, defence) without a length
        /// check, so at least three bars are required.
        /// </summary>
        public CompareBarUI[] uiStats;

        public void Init()
        {
            Unit.UnitStringUI.Set(stringUIs, 0, 960504); // 팀 능력치 비교
        }

        public void Apply()
        {
            result = CompareResult.None;
            uiStats[0].Apply(Utility.GetString(960516)); // 타력
            uiStats[1].Apply(Utility.GetString(960517)); // 투력
            uiStats[2].Apply(Utility.GetString(960518)); // 대인
            SetResult();
        }

        public void Refresh(bool isMy, Roster roster)
        {
            // Batting and defence both average the main-roster batters; pitching averages the
            // main-roster pitchers.
            SetStat(0, isMy, (null == roster) ? 0 : Challenge.Utility.GetAVGAttack(roster.GetMainRosterBatters()));
            SetStat(1, isMy, (null == roster) ? 0 : Challenge.Utility.GetAVGThorw(roster.GetMainRosterPitchers()));
            SetStat(2, isMy, (null == roster) ? 0 : Challenge.Utility.GetAVGDiffense(roster.GetMainRosterBatters()));
            SetResult();
        }

        private void SetStat(int index, bool isMy, int stat)
        {
            // Indices outside uiStats are ignored.
            if (index < 0 || uiStats.Length <= index) { return; }

            if (isMy) { uiStats[index].Refresh_MyTeam(stat); }
            else { uiStats[index].Refresh_OpponentTeam(stat); }
        }

        /// <summary>
        /// 결과 처리
        /// </summary>
        private void SetResult()
        {
            // Counts per-bar outcomes from my team's side. An Empty bar sets the verdict to Empty
            // and stops the scan, but wins, losses or ties already counted on earlier bars still
            // go through the tally below. With no counts at all, the verdict stays as it was.
            var myTeamWinCount      = 0;
            var opponenetTeamWinCount  = 0;
            var equalCount          = 0;

            for (int i = 0; i < uiStats.Length; ++i)
            {
                if (uiStats[i].GetCompreByMyTeam() == Compare.Empty)
                {
                    result = CompareResult.Empty;
                    break;
                }

                if (uiStats[i].GetCompreByMyTeam() == Compare.High) { myTeamWinCount++; }
                else if (uiStats[i].GetCompreByMyTeam() == Compare.Low) { opponenetTeamWinCount++; }
                if (uiStats[i].GetCompreByMyTeam() == Compare.Equal) { equalCount++; }
            }

            // Example: High, Low, Equal gives 1 win, 1 loss and 1 tie, so neither side leads and
            // the verdict is Equal; High, High, Low gives MyTeam. All three Equal also ends on
            // Equal through the tie branch.
            if (0 < myTeamWinCount || 0 < opponenetTeamWinCount || 0 < equalCount)
            {
                if(opponenetTeamWinCount < myTeamWinCount) { result = CompareResult.MyTeam; }
                else if(myTeamWinCount < opponenetTeamWinCount) { result = CompareResult.OpponentTeam; }
                else if(myTeamWinCount == opponenetTeamWinCount || equalCount == uiStats.Length) { result = CompareResult.Equal; }
            }

            // None has no case here, so label_Result keeps its previous text for it.
            switch (result)
            {
                case CompareResult.Empty:        UIUtil.SetText(label_Result, 960510); break; // 팀을 먼저 결정해주세요.
                case CompareResult.Equal:        UIUtil.SetText(label_Result, 960531); break; // 비슷한 수준의 게임입니다.
                case CompareResult.OpponentTeam: UIUtil.SetText(label_Result, 960511); break; // 상대 팀의 전력이 우세합니다.
                case CompareResult.MyTeam:       UIUtil.SetText(label_Result, 960512); break; // 우리 팀의 전력이 우세합니다.
            }
        }
    }
    
    /// <summary>
    /// 바 그래프 UI
    /// </summary>
    [System.Serializable]
    public class CompareBarUI
    {
        public BarGraphEx opponentTeam;
        public BarGraphEx myTeam;
        public UILabel label_Stat      = null;

        /// <summary>
        /// Upper bound for every bar, read from the global status limit each time a bar is set.
        /// </summary>
        private float maxStat       { get { return GameGlobal.Inst.maxStatusLimit; } }
        /// <summary>
        /// Bar fill values returned by SetBar; comparisons use these rather than the raw stats, and
        /// 0 means that side has no value.
        /// </summary>
        private float opponenetRate = 0f;
        private float myRate        = 0f;

        private void Reset()
        {
            opponenetRate = 0.0f;
            myRate        = 0.0f;
        }

        public void Apply(string stat)
        {
            // Clears both rates, then drives both bars with 0, which hides them and leaves this
            // bar Empty.
            Reset();
            UIUtil.SetText(label_Stat, stat);

            Refresh_MyTeam(0);
            Refresh_OpponentTeam(0);
        }

        public void Refresh_MyTeam(int myStat)
        {
            myRate = SetBar(myTeam, myStat);
            SetColor();
        }
        public void Refresh_OpponentTeam(int opponentStat)
        {
            opponenetRate = SetBar(opponentTeam, opponentStat); 
            SetColor();
        }

        private float SetBar(BarGraphEx ui, int stat)
        {
            if (null == ui) { return 0.0f; }

            // A stat below 1 hides the bar and reports 0, the same value GetCompreByMyTeam treats
            // as missing.
            if (stat < 1) { UIUtil.SetActive(ui, false); return 0.0f; }

            UIUtil.SetActive(ui, true);
            // The returned rate is whatever the bar reports after being set within 0..maxStat.
            ui.SetValue(0.0f, maxStat, stat); 
            return ui.value;
        }

        private void SetColor()
        {
            // The higher side gets Custom1 and the other Custom0; Empty and Equal leave both at
            // Custom0.
            switch (GetCompreByMyTeam())
            {
                case Compare.Empty:
                case Compare.Equal:
                    opponentTeam.SetColor(ColorUnit.State.Custom0);
                    myTeam.SetColor(ColorUnit.State.Custom0);
                    break;
                case Compare.Low:
                    opponentTeam.SetColor(ColorUnit.State.Custom1);
                    myTeam.SetColor(ColorUnit.State.Custom0);
                    break;
                case Compare.High:
                    opponentTeam.SetColor(ColorUnit.State.Custom0);
                    myTeam.SetColor(ColorUnit.State.Custom1);
                    break;
            }
        }

        public Compare GetCompreByMyTeam()
        {
            // Either side at 0 means Empty, whatever the other side holds; otherwise High means my
            // rate is strictly above the opponent's. Example: my 0.6 against 0.4 gives High.
            if (opponenetRate == 0 || myRate == 0) { return Compare.Empty; }
            if (opponenetRate == myRate) { return Compare.Equal; }
            else { return (opponenetRate < myRate) ? Compare.High : Compare.Low; }
        }
    }

    public enum CompareResult
    {
        /// <summary>
        /// None is the state Apply sets before SetResult runs; Empty means some bar lacked a value.
        /// </summary>
        None,
        Empty,
        Equal,          // 비슷한 수준
        OpponentTeam,   // 상대팀
        MyTeam,         // 우리팀
    }

    public enum Compare
    {
        None,
        Empty,
        Low,
        Equal,
        High,
    }
}
