/*
 * Fills the stat panel of a player detail screen: six stat rows, a condition section and a buff
 * section, with prev and next buttons choosing between the two sections. Apply picks the pitcher
 * or batter stat set. Each StatUnitUI row shows a summary for a main stat plus two DetailUI rows
 * for the detail stats mapped to it. Init wires the sub-panels' recovery and buff-expiry events
 * through to onClickConditionRecovery and onExpireBuff, and it resets the page, so it must run
 * before Apply.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDetailStat_StatUI : UIBase
{
    /// <summary>
    /// Sub-page selection; None is only the state right after Init, before Apply has opened a page.
    /// </summary>
    public enum Page
    {
        None,
        Contidion,
        Buff,
    }

    [Serializable]
    public class SummaryUI
    {
        public Unit.UnitStatSliderUI slider_Add;
        public Slider slider_Base;
        public ColorSetter colorSetter_Fill;
        public GameObject go_This;

        /// <summary>
        /// Read afresh on every use from the global stat limit and truncated to int; both bar fills
        /// are computed against this limit.
        /// </summary>
        private int maxValue
        {
            get
            {
                return (int)Singleton<GameGlobal>.Inst.maxStatusLimit;
            }
        }

        /// <summary>
        /// A null player or PlayerStat.Max leaves the row untouched. Any other stat fills both
        /// bars, but only stats in the groups listed in SetColor change the fill color.
        /// </summary>
        public void Apply(PlayerBase pBase, PlayerStat stat)
        {
            if (pBase == null)
                return;
            if (stat == PlayerStat.Max)
                return;

            int baseValue = pBase.baseStatus.Get(stat);
            SetBase(baseValue, stat);
            SetAdd(pBase, stat);

            SetColor(stat);
        }

        private void SetBase(int baseValue,  PlayerStat stat)
        {
            float value = Manage.Utility.Division(baseValue, maxValue);
            UIUtil.SetSlider(slider_Base, value);
        }

        private void SetAdd(PlayerBase pBase, PlayerStat stat)
        {
            if (null != slider_Add)
                slider_Add.Apply(pBase, stat);
        }

        /// <summary>
        /// Colors the fill by stat group. Contact, power, batting eye and running sense use
        /// Custom1. Defense and throw use Custom2. The four pitching stats use Custom0. Any other
        /// stat leaves the current color.
        /// </summary>
        private void SetColor(PlayerStat stat)
        {
            if (null == colorSetter_Fill)
                return;

            switch (stat)
            {
                case PlayerStat.B_Contact:
                case PlayerStat.B_Power:
                case PlayerStat.B_BattingEye:
                case PlayerStat.R_Sense:
                    {
                        colorSetter_Fill.SetColorGraphics(ColorSetter.State.Custom1);
                    }
                    break;
                case PlayerStat.D_Defense:
                case PlayerStat.D_Throw:
                    {
                        colorSetter_Fill.SetColorGraphics(ColorSetter.State.Custom2);
                    }
                    break;
                case PlayerStat.P_Control:
                case PlayerStat.P_BallPower:
                case PlayerStat.P_Stamina:
                case PlayerStat.P_Mental:
                    {
                        colorSetter_Fill.SetColorGraphics(ColorSetter.State.Custom0);
                    }
                    break;
            }
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    [Serializable]
    public class DetailUI
    {
        /// <summary>
        /// Two bars scaled by the same limit: slider_Base from the base status, slider_Add from
        /// pBase.GetStat.
        /// </summary>
        public Slider slider_Add;
        public Slider slider_Base;
        public Text text_Name;
        public Text text_Value;
        public GameObject go_This;

        private int maxValue
        {
            get
            {
                return (int)Singleton<GameGlobal>.Inst.maxStatusLimit;
            }
        }
        
        /// <summary>
        /// Returns early for a null player or PlayerDetailStat.Max, so an unmapped detail stat
        /// leaves the row as it was.
        /// </summary>
        public void Apply(PlayerBase pBase, PlayerDetailStat stat)
        {
            if (pBase == null)
                return;
            if (stat == PlayerDetailStat.Max)
                return;

            int baseValue = pBase.baseStatus.Get(stat);
            SetBase(baseValue, stat);
            SetAdd(pBase, stat);
            SetName(stat);
            SetValue(pBase, stat);
        }

        private void SetBase(int baseValue, PlayerDetailStat stat)
        {
            float value = Manage.Utility.Division(baseValue, maxValue);
            UIUtil.SetSlider(slider_Base, value);
        }

        private void SetAdd(PlayerBase pBase, PlayerDetailStat stat)
        {
            int statValue = pBase.GetStat(stat);
            float value = Manage.Utility.Division(statValue, maxValue);
            UIUtil.SetSlider(slider_Add, value);
        }

        private void SetName(PlayerDetailStat stat)
        {
            UIUtil.SetText(text_Name, Manage.Utility.GetStatName(stat));
        }

        /// <summary>
        /// The added part is the sum of playerStatus entries 0 to 4. It is counted only when the
        /// player has myClubInfo, and then those five entries must exist. Example: base 55 with
        /// entries 3, 0, 2, 0 and 0 gives 5, so the text is format 930637 applied to 55 and 5. A
        /// sum of zero or less shows just the plain base value.
        /// </summary>
        private void SetValue(PlayerBase pBase, PlayerDetailStat stat)
        {
            int basevalue = pBase.baseStatus.Get(stat);
            int addValue = 0;

            if (pBase.myClubInfo != null)
            {
                for (int i = 0; i < 5; i++)
                    addValue += pBase.playerStatus[i].Get(stat);
            }

            UIUtil.SetText(text_Value, (addValue <= 0) ? basevalue.ToString() : Manage.Utility.GetStringFormat(930637, basevalue, addValue));
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    /// <summary>
    /// One stat row: a summary for the main stat and two detail rows for its first and second
    /// detail stats.
    /// </summary>
    [Serializable]
    public class StatUnitUI
    {
        public SummaryUI uiSummary;
        public DetailUI uiDetail00;
        public DetailUI uiDetail01;

        public GameObject go_This;

        public void Apply(PlayerBase pBase, PlayerStat stat)
        {
            if (uiSummary != null)
            {
                uiSummary.Apply(pBase, stat);
            }

            if (uiDetail00 != null)
            {
                uiDetail00.Apply(pBase, GetDetailStat(stat, 0));
            }

            if (uiDetail01 != null)
            {
                uiDetail01.Apply(pBase, GetDetailStat(stat, 1));
            }
        }

        /// <summary>
        /// Each of the ten handled main stats maps to two detail stats; idx 0 picks the first and
        /// any other idx the second. Example: B_Power with idx 1 gives B_FollowSwing. Any other
        /// stat returns PlayerDetailStat.Max, which makes DetailUI.Apply return without touching
        /// its row.
        /// </summary>
        private PlayerDetailStat GetDetailStat(PlayerStat stat, int idx)
        {
            switch (stat)
            {
                case PlayerStat.B_Contact:
                    {
                        return (idx == 0) ? PlayerDetailStat.B_ContactHit : PlayerDetailStat.B_BatControl;
                    }
                case PlayerStat.B_Power:
                    {
                        return (idx == 0) ? PlayerDetailStat.B_Impact : PlayerDetailStat.B_FollowSwing;
                    }
                case PlayerStat.B_BattingEye:
                    {
                        return (idx == 0) ? PlayerDetailStat.B_GuessHit : PlayerDetailStat.B_Acuity;
                    }
                case PlayerStat.R_Sense:
                    {
                        return (idx == 0) ? PlayerDetailStat.R_RunningSense : PlayerDetailStat.R_StealSense;
                    }
                case PlayerStat.D_Defense:
                    {
                        return (idx == 0) ? PlayerDetailStat.D_STABILITY : PlayerDetailStat.D_AGILITY;
                    }
                case PlayerStat.D_Throw:
                    {
                        return (idx == 0) ? PlayerDetailStat.D_THROW_POWER : PlayerDetailStat.D_THROW_BALANCE;
                    }
                case PlayerStat.P_Control:
                    {
                        return (idx == 0) ? PlayerDetailStat.P_Command_Normal : PlayerDetailStat.P_Command_Crisis;
                    }
                case PlayerStat.P_BallPower:
                    {
                        return (idx == 0) ? PlayerDetailStat.P_BallPower_FastBall : PlayerDetailStat.P_BallPower_Others;
                    }
                case PlayerStat.P_Stamina:
                    {
                        return (idx == 0) ? PlayerDetailStat.P_PitchLimit : PlayerDetailStat.P_Recovery;
                    }
                case PlayerStat.P_Mental:
                    {
                        return (idx == 0) ? PlayerDetailStat.P_Balance : PlayerDetailStat.P_PitchControl;
                    }
            }
            return PlayerDetailStat.Max;
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
    }

    /// <summary>
    /// Filled by slot index 0 to 5; indexes beyond the array length are skipped, and extra rows
    /// keep whatever they last showed.
    /// </summary>
    [SerializeField] private StatUnitUI[] uiStats;

    [SerializeField] private PlayerDetailStat_ConditionUI uiCondition;
    [SerializeField] private PlayerDetailStat_BuffUI uiBuff;

    [SerializeField] private Button button_Prev;
    [SerializeField] private Button button_Next;

    /// <summary>
    /// Set only by the prev and next handlers and read only by OnClickPage.
    /// </summary>
    private Page page;

    public System.Action<PlayerBase, int> onClickConditionRecovery;
    public System.Action<int> onExpireBuff;

    public PlayerDetailStat_StatUI() { }
    
    public override void Init()
    {
        base.Init();

        if (null != uiCondition)
        {
            uiCondition.Init();
            uiCondition.onClickRecovery = OnClickRecovery;
        }

        if (null != uiBuff)
        {
            uiBuff.Init();
            uiBuff.onExpire = OnExpireBuff;
        }

        page = Page.None;
        UIUtil.SetButtonAction(button_Prev, OnClickPrev);
        UIUtil.SetButtonAction(button_Next, OnClickNext);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// A null player hides the panel. Otherwise the rows are filled by role, then the condition and
    /// buff sections. For the player's own card the buttons appear and the condition page opens
    /// through OnClickPrev. For other cards the buttons and the buff panel are hidden, and the
    /// condition panel keeps its current active state.
    /// </summary>
    public void Apply(PlayerBase pBase, bool isMyCard)
    {
        if (pBase == null)
        {
            SetActive(false);
            return;
        }

        if (pBase.isPitcher)
        {
            SetPitcher(pBase);
        }
        else
        {
            SetBatter(pBase);
        }

        SetCondition(pBase, isMyCard);
        SetBuffs(pBase, isMyCard);

        if (isMyCard)
        {
            UIUtil.SetActive(button_Prev, true);
            UIUtil.SetActive(button_Next, true);
            OnClickPrev();
        }
        else
        {
            UIUtil.SetActive(button_Prev, false);
            UIUtil.SetActive(button_Next, false);
        }
    }

    /// <summary>
    /// Rows 4 and 5 show defense and throw for both roles; only rows 0 to 3 differ between pitcher
    /// and batter.
    /// </summary>
    private void SetPitcher(PlayerBase pBase)
    {
        SetStatUnit(0, pBase, PlayerStat.P_Control);
        SetStatUnit(1, pBase, PlayerStat.P_BallPower);
        SetStatUnit(2, pBase, PlayerStat.P_Stamina);
        SetStatUnit(3, pBase, PlayerStat.P_Mental);
        SetStatUnit(4, pBase, PlayerStat.D_Defense);
        SetStatUnit(5, pBase, PlayerStat.D_Throw);
    }

    private void SetBatter(PlayerBase pBase)
    {
        SetStatUnit(0, pBase, PlayerStat.B_Contact);
        SetStatUnit(1, pBase, PlayerStat.B_Power);
        SetStatUnit(2, pBase, PlayerStat.B_BattingEye);
        SetStatUnit(3, pBase, PlayerStat.R_Sense);
        SetStatUnit(4, pBase, PlayerStat.D_Defense);
        SetStatUnit(5, pBase, PlayerStat.D_Throw);
    }

    private void SetStatUnit(int idx, PlayerBase pBase, PlayerStat stat)
    {
        if (uiStats.Length <= idx)
            return;

        uiStats[idx].Apply(pBase, stat);
    }

    private void SetCondition(PlayerBase pBase, bool isMyCard)
    {
        if (null != uiCondition)
            uiCondition.Apply(pBase, isMyCard);
    }

    /// <summary>
    /// Buffs are filled only for the player's own card; for other cards the buff panel is just
    /// hidden.
    /// </summary>
    private void SetBuffs(PlayerBase pBase, bool isMyCard)
    {
        if (! isMyCard)
        {
            UIUtil.SetActive(uiBuff, false);
            return;
        }

        if (null != uiBuff)
            uiBuff.Apply(pBase);
    }

    private void OnClickRecovery(PlayerBase pBase, int itemUID)
    {
        if (null != onClickConditionRecovery)
        {
            onClickConditionRecovery(pBase, itemUID);
        }
    }
    
    private void OnExpireBuff(int type)
    {
        if (null != onExpireBuff)
        {
            onExpireBuff(type);
        }
    }

    /// <summary>
    /// Prev always selects the condition page and Next the buff page, so each button jumps to a
    /// fixed page rather than stepping.
    /// </summary>
    private void OnClickPrev()
    {
        page = Page.Contidion;
        OnClickPage();
    }

    private void OnClickNext()
    {
        page = Page.Buff;
        OnClickPage();
    }

    /// <summary>
    /// The button for the page now shown is disabled and tinted Custom1, the other is enabled and
    /// tinted Custom0, and only that page's panel is active. Page.None matches no case, so nothing
    /// changes.
    /// </summary>
    private void OnClickPage()
    {
        switch (page)
        {
            case Page.Contidion:
                {
                    if (null != button_Prev)
                    {
                        UIUtil.SetButtonEnabled(button_Prev, false);
                        ColorSetterUtil.SetColorSetter_Graphics(button_Prev, ColorSetter.State.Custom1);
                    }
                    if (null != button_Next)
                    {
                        UIUtil.SetButtonEnabled(button_Next, true);
                        ColorSetterUtil.SetColorSetter_Graphics(button_Next, ColorSetter.State.Custom0);
                    }

                    UIUtil.SetActive(uiCondition, true);
                    UIUtil.SetActive(uiBuff, false);
                }
                break;
            case Page.Buff:
                {
                    if (null != button_Prev)
                    {
                        UIUtil.SetButtonEnabled(button_Prev, true);
                        ColorSetterUtil.SetColorSetter_Graphics(button_Prev, ColorSetter.State.Custom0);
                    }
                    if (null != button_Next)
                    {
                        UIUtil.SetButtonEnabled(button_Next, false);
                        ColorSetterUtil.SetColorSetter_Graphics(button_Next, ColorSetter.State.Custom1);
                    }

                    UIUtil.SetActive(uiCondition, false);
                    UIUtil.SetActive(uiBuff, true);
                }
                break;
        }
    }
}
