/*
 * Runs the player training popup for one player, in two modes picked by the Choice and Combine
 * buttons. Open activates the popup and calls Init, then Apply, which shows the player, fills six
 * summary stat slots and leaves both modes off with OK disabled. In choice mode the user picks a
 * summary stat and optionally one of two detail stats; in combine mode no stat is picked.
 * OnClickOk shows a confirmation with the cost from the training table. On confirm it invokes
 * onClickTraining with the player, mode type and selected stats, then closes. PlayerStat.Max and
 * PlayerDetailStat.Max mean no selection throughout.
 */
using UnityEngine;
using UnityEngine.UI;

using Unit;
using System;


public class PlayerDetailTrainingBoxUI : UIBase
{
    /// <summary>
    /// Cost display: a money icon plus value text, or the icon hidden and a free label.
    /// </summary>
    [Serializable]
    public class MoneyGroup
    {
        public RectTransform            rectTransform   = null;
        public Text                     text_MoneyValue = null;
        public Image                    image_MoneyIcon = null;

        /// <summary>
        /// Layout is rebuilt right after the text changes so the group resizes to fit the new
        /// value.
        /// </summary>
        public void SetMoney(int moneyType, long value)
        {
            UIUtil.SetActive(image_MoneyIcon, true);
            Manage.Utility.SetMoneyIcon(image_MoneyIcon, moneyType);
            UIUtil.SetText(text_MoneyValue, Manage.Utility.GetMoneyText(value));
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }

        public void SetFree()
        {
            UIUtil.SetActive(image_MoneyIcon, false);
            UIUtil.SetText(text_MoneyValue, 900823);
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }
    }


    [SerializeField]
    private UnitStringUI                        stringUIs           = null;
    [SerializeField]
    private PopupFrameUI                        uiFrame             = null;

    /// <summary>
    /// Six summary slots are filled by SetSummaryStat in a fixed order, and two detail slots are
    /// filled by SetDetailStat.
    /// </summary>
    [SerializeField]
    private PlayerDetailTrainingStatUI[]        uiSummaryStats      = null;
    [SerializeField]
    private PlayerDetailTrainingStatUI[]        uiDetailStats       = null;
    [SerializeField]
    private Text                                text_TrainingPoint  = null;

    [SerializeField]
    private Button                              button_Choice       = null;
    [SerializeField]
    private Button                              button_Combine      = null;
    [SerializeField]
    private Button                              button_Ok           = null;

    [SerializeField]
    private MoneyGroup                          uiChoiceMoney       = null;
    [SerializeField]
    private MoneyGroup                          uiRandomMoney       = null;

    [SerializeField]
    private Unit.UnitPlayerUI                         uiPlayer            = null;
    [SerializeField]
    private Unit.UnitTeamUI                           uiTeam              = null;

    [SerializeField]
    private GameObject                          goRoot_Card         = null;
    [SerializeField]
    private GameObject                          go_Block            = null;

    /// <summary>
    /// Current selection state, with Max in summaryStat and detailStat meaning none. OnClickOk's
    /// confirm handler reads these fields when the user presses OK, not when the message box opens.
    /// </summary>
    private PlayerBase                          pBase               = null;
    private PlayerStat                          summaryStat;
    private PlayerDetailStat                    detailStat;

    private PlayerCard_Large                          uiCard              = null;
    
    public Action<PlayerBase, int, int, int>    onClickTraining     = null;

    /// <summary>
    /// At most one mode is on. Both are false after Apply, and OnClickOk then does nothing.
    /// </summary>
    private bool                                isChoice            = false;
    private bool                                isRandom            = false;


    /// <summary>
    /// Init runs before every Apply, so each opening re-binds the slot callbacks and resets slot
    /// state. A null player leaves the popup open with its previous content.
    /// </summary>
    public static PlayerDetailTrainingBoxUI Open(PlayerBase pBase)
    {
        PlayerDetailTrainingBoxUI ui = MainUI.ActiveUI<PlayerDetailTrainingBoxUI>(UI.PlayerDetailTrainingBoxUI, new UIResc("PlayerDetail", "PlayerDetailTrainingBoxUI"), 950, true, false);
        if (null != ui)
        {   
            ui.Init();
            ui.Apply(pBase);
        }

        return ui;
    }

    public static void Close()
    {
        PlayerDetailTrainingBoxUI ui = MainUI.GetUI<PlayerDetailTrainingBoxUI>(UI.PlayerDetailTrainingBoxUI);
        if (null != ui)
        {
            ui.Closed();
        }
    }

    public override void Init()
    {
        base.Init();

        SetStaticUIs();

        if (null != uiFrame)
        { uiFrame.Init(); }

        // The large card is instantiated once under goRoot_Card and kept for later Init calls.
        if (null == uiCard)
        {
            uiCard = UnityEngine.Object.Instantiate<PlayerCard_Large>(AppResc.playerCard_Large);
            uiCard.transform.SetParent(goRoot_Card.transform);
            uiCard.transform.localScale     = Vector3.one;
            uiCard.transform.localPosition  = Vector3.zero;
        }
        
        // Callbacks are assigned, not added, so repeated Init calls leave one handler per slot.
        for (int i = 0; i < uiSummaryStats.Length; ++i)
        {
            uiSummaryStats[i].Reset();
            uiSummaryStats[i].onClickSummaryStat = OnClickSummaryStat;
        }

        for (int i = 0; i < uiDetailStats.Length; ++i)
        {
            uiDetailStats[i].Reset();
            uiDetailStats[i].onClickDetailStat = OnClickDetailStat;
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Clears the selection and closes, then reports true to the caller.
    /// </summary>
    public override bool Shuts()
    {
        Reset();
        Closed();
        return (true);
    }

    private void SetStaticUIs()
    {
        UnitStringUI.Set(stringUIs, 0, 930210);     // 핵심 보유능력
        UnitStringUI.Set(stringUIs, 1, 930209);     // 세부 보유능력
        UnitStringUI.Set(stringUIs, 2, 930212);     // 타입 (선택)
        UnitStringUI.Set(stringUIs, 3, 930213);     // 타입 (조합)
        UnitStringUI.Set(stringUIs, 4, 930227);     // 비용

        UIUtil.SetButtonName(button_Choice, 930205);    // 선택
        UIUtil.SetButtonName(button_Combine, 930206);    // 조합
    }

    /// <summary>
    /// Shuts calls this before closing, so the closed popup holds no player and no selection.
    /// </summary>
    private void Reset()
    {
        pBase       = null;
        summaryStat = PlayerStat.Max;
        detailStat  = PlayerDetailStat.Max;

        SetOkButtonEnabled(false);
    }

    /// <summary>
    /// Leaves both detail slots empty and not toggleable, and disables OK until a new choice is
    /// made.
    /// </summary>
    private void ResetDetailStat()
    {
        for (int i = 0; i < uiDetailStats.Length; ++i)
        {
            uiDetailStats[i].Reset();
            uiDetailStats[i].SetEnabledToggle(false);
        }
        SetOkButtonEnabled(false);
    }

    /// <summary>
    /// Order matters: pBase must be stored before SetPlayer and SetSummaryStat read it, and the
    /// mode flags must be cleared before SetButtons colors the buttons. SetChoiceMoney runs with
    /// detailStat at Max, so the shown choice cost is moneyValue_1 alone.
    /// </summary>
    public void Apply(PlayerBase pBase)
    {
        if (null == pBase)
        { return; }

        Reset();

        this.pBase = pBase;

        SetPlayer();
        ResetDetailStat();
        SetSummaryStat();

        isChoice    = false;
        isRandom    = false; 

        SetButtons();
        SetChoiceMoney();
        SetRandomMoney();

        // Toggles stay disabled until a mode is picked, so nothing can be selected yet.
        ResetStatStateSummary(false);
        ResetStatStateDetail(false);

        UIUtil.SetActive(go_Block, false);
    }

    private void SetPlayer()
    {
        if (null != uiCard)
        {
            uiCard.SetPlayer(pBase);
        }

        if (null != uiPlayer)
        {
            uiPlayer.SetActive(true);
            uiPlayer.Apply(pBase);
        }

        if (null != uiTeam)
        { uiTeam.Apply(TeamUnit.BuildByGroupTID(pBase.teamGroupTID)); }

        // Reads pBase.myClubInfo.training, so the player must carry club info.
        UIUtil.SetText(text_TrainingPoint, Manage.Utility.GetStringFormat(930215, pBase.myClubInfo.training.trainingPoint));     // 팀 훈련 포인트: %d
    }

    /// <summary>
    /// Slots 4 and 5 show defense and throw for both roles. Slots 0 to 3 hold pitching stats for
    /// pitchers and batting or running stats otherwise.
    /// </summary>
    private void SetSummaryStat()
    {
        if (true == pBase.isPitcher)
        {
            SetStatUI(0, PlayerStat.P_Control,  pBase.GetStat(PlayerStat.P_Control));
            SetStatUI(1, PlayerStat.P_BallPower, pBase.GetStat(PlayerStat.P_BallPower));
            SetStatUI(2, PlayerStat.P_Stamina,  pBase.GetStat(PlayerStat.P_Stamina));
            SetStatUI(3, PlayerStat.P_Mental,   pBase.GetStat(PlayerStat.P_Mental));
            SetStatUI(4, PlayerStat.D_Defense,  pBase.GetStat(PlayerStat.D_Defense));
            SetStatUI(5, PlayerStat.D_Throw,    pBase.GetStat(PlayerStat.D_Throw));
        }
        else
        {
            SetStatUI(0, PlayerStat.B_Contact,  pBase.GetStat(PlayerStat.B_Contact));
            SetStatUI(1, PlayerStat.B_Power,    pBase.GetStat(PlayerStat.B_Power));
            SetStatUI(2, PlayerStat.B_BattingEye,   pBase.GetStat(PlayerStat.B_BattingEye));
            SetStatUI(3, PlayerStat.R_Sense,    pBase.GetStat(PlayerStat.R_Sense));
            SetStatUI(4, PlayerStat.D_Defense,  pBase.GetStat(PlayerStat.D_Defense));
            SetStatUI(5, PlayerStat.D_Throw,    pBase.GetStat(PlayerStat.D_Throw));
        }

    }

    /// <summary>
    /// Maps summaryStat back to its slot in the SetSummaryStat layout; Max and any unlisted stat
    /// map to 0.
    /// </summary>
    private int GetIndexToSummaryStat()
    {
        switch (summaryStat)
        {
        case PlayerStat.B_Contact:  return 0;
        case PlayerStat.B_Power:    return 1;
        case PlayerStat.B_BattingEye:   return 2;
        case PlayerStat.R_Sense:    return 3;
        case PlayerStat.D_Defense:  return 4;
        case PlayerStat.D_Throw:    return 5;

        case PlayerStat.P_Control:  return 0;
        case PlayerStat.P_BallPower: return 1;
        case PlayerStat.P_Stamina:  return 2;
        case PlayerStat.P_Mental:   return 3;

        default:                    return 0;
        }
    }

    /// <summary>
    /// Detail slot 0 gets stat1 and slot 1 gets stat2, each with the player's current value.
    /// </summary>
    private void SetDetailStat(PlayerDetailStat stat1, PlayerDetailStat stat2)
    {
        SetStatUI(0, stat1, pBase.GetStat(stat1));
        SetStatUI(1, stat2, pBase.GetStat(stat2));
    }

    private void SetStatUI(int idx, PlayerStat stat, int value)
    {
        if (uiSummaryStats.Length <= idx)
        { return; }

        uiSummaryStats[idx].Apply(stat, value);
    }

    /// <summary>
    /// Indexes past the array are ignored. A written slot is reset before Apply and has its toggle
    /// enabled, so it becomes selectable.
    /// </summary>
    private void SetStatUI(int idx, PlayerDetailStat stat, int value)
    {
        if (uiDetailStats.Length <= idx)
        { return; }

        uiDetailStats[idx].Reset();
        uiDetailStats[idx].Apply(stat, value);
        uiDetailStats[idx].SetEnabledToggle(true);
    }

    private void SetButtons()
    {
        SetButton(button_Choice, isChoice ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
        SetButton(button_Combine, isRandom ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
    }

    private void SetButton(Button ui, ColorSetter.State stat)
    {
        if (null != ui)
        { ColorSetterUtil.SetColorSetter(ui, stat); }
    }

    /// <summary>
    /// A negative moneyType marks the choice training as free. Otherwise the cost is moneyValue_1,
    /// plus moneyValue_2 once a detail stat is picked. With 100 and 50, the label shows 100 for a
    /// summary stat alone and 150 with a detail stat.
    /// </summary>
    private void SetChoiceMoney()
    {
        if (null == uiChoiceMoney)
        { return; }

        MyClubTrainingData data = MyClubTrainingTBL.GetData((int)MyClubTrainingData.Type.Choice);
        if (null == data)
        { return; }

        if (data.moneyType < 0) { uiChoiceMoney.SetFree(); }
        else
        { 
            long cost = data.moneyValue_1;
            if (PlayerDetailStat.Max != detailStat)
            {
                cost += data.moneyValue_2;
            }

            uiChoiceMoney.SetMoney(data.moneyType, cost);
        }
    }

    /// <summary>
    /// The combine cost never includes moneyValue_2 and does not depend on the selection.
    /// </summary>
    private void SetRandomMoney()
    {
        if (null == uiRandomMoney)
        { return; }

        MyClubTrainingData data = MyClubTrainingTBL.GetData((int)MyClubTrainingData.Type.Random);
        if (null == data)
        { return; }

        if (data.moneyType < 0) { uiRandomMoney.SetFree(); }
        else 
        { uiRandomMoney.SetMoney(data.moneyType, data.moneyValue_1); }
    }

    /// <summary>
    /// Besides the enabled flag, the OK graphics switch between the Custom0 and Disabled color
    /// states.
    /// </summary>
    private void SetOkButtonEnabled(bool isEnabled)
    {
        UIUtil.SetButtonEnabled(button_Ok, isEnabled);
        if (null != button_Ok)
        { ColorSetterUtil.SetColorSetter_Graphics(button_Ok, isEnabled ? ColorSetter.State.Custom0 : ColorSetter.State.Disabled); }
    }

    /// <summary>
    /// Clears the summary selection to Max and turns every slot off, enabling or disabling their
    /// toggles as asked.
    /// </summary>
    private void ResetStatStateSummary(bool bEnable)
    {
        summaryStat = PlayerStat.Max;
        if (null != uiSummaryStats && 0 < uiSummaryStats.Length)
        {
            for (int i = 0; i < uiSummaryStats.Length; ++i)
            {
                uiSummaryStats[i].SetEnabledToggle(bEnable);
                uiSummaryStats[i].SetOn(false);
            }
        }
    }

    private void ResetStatStateDetail(bool bEnable)
    {
        detailStat = PlayerDetailStat.Max;

        for (int i = 0; i < uiDetailStats.Length; ++i)
        {
            uiDetailStats[i].SetEnabledToggle(bEnable);
            uiDetailStats[i].SetOn(false);
        }
    }

    /// <summary>
    /// Picking a summary stat always clears the detail selection. Max, meaning the summary was
    /// deselected, disables the detail slots and OK. Any other stat fills the two detail slots for
    /// it, refreshes the choice cost back to moneyValue_1 alone and enables OK.
    /// </summary>
    private void OnClickSummaryStat(PlayerStat stat)
    {
        summaryStat = stat;
        detailStat  = PlayerDetailStat.Max;
        if (PlayerStat.Max == stat)
        { 
            ResetDetailStat();
            ResetStatStateDetail(false);
            SetOkButtonEnabled(false); 
            UnitStringUI.Set(stringUIs, 3, 930229);     // 핵심 보유능력으로 이미 선정됨
        }
        else
        { 
            ResetStatStateDetail(true);
            SetDetailStat(Manage.Utility.GetDetailStatByStat(stat, 0), Manage.Utility.GetDetailStatByStat(stat, 1));
            SetChoiceMoney();
            SetOkButtonEnabled(true);
            UnitStringUI.Set(stringUIs, 3, 930230);     // 보류
        }
    }

    /// <summary>
    /// Ignored until a summary stat is chosen. Both branches refresh the cost and keep OK enabled;
    /// only the label text differs between no detail stat and a chosen one.
    /// </summary>
    private void OnClickDetailStat(PlayerDetailStat stat)
    {
        if (PlayerStat.Max == summaryStat)
        { return; }

        detailStat = stat;
        if (PlayerDetailStat.Max == stat)
        { 
            SetChoiceMoney();
            SetOkButtonEnabled(true);
            UnitStringUI.Set(stringUIs, 3, 930230);     // 보류
        }
        else
        {
            SetChoiceMoney();
            SetOkButtonEnabled(true);
            UnitStringUI.Set(stringUIs, 3, 930373);     // 이걸 핵심으로 커즌다.
        }
    }

    /// <summary>
    /// Pressing the active mode again does nothing. Entering choice mode makes the summary slots
    /// selectable but not the detail slots, and keeps OK disabled until a summary stat is picked.
    /// </summary>
    public void OnClickChoice()
    {
        if (true == isChoice)
        { return; }

        isChoice = true;
        isRandom = false;
        
        SetButtons();
        SetChoiceMoney();

        ResetStatStateSummary(true);
        ResetStatStateDetail(false);

        SetOkButtonEnabled(false);
        UIUtil.SetActive(go_Block, false);
        UnitStringUI.Set(stringUIs, 3, 930229);     // 핵심 보유능력으로 이미 선정됨
    }

    /// <summary>
    /// Combine needs no selection: both stat selections are reset to Max with toggles disabled, OK
    /// is enabled at once and go_Block is shown.
    /// </summary>
    public void OnClickCombine()
    {
        if (true == isRandom)
        { return; }

        isRandom = true;
        isChoice = false;
        SetButtons();

        ResetStatStateSummary(false);
        ResetStatStateDetail(false);

        SetChoiceMoney();       // 항상 해야 함 (선택 취소하고 조합할 때를 위해)

        SetOkButtonEnabled(true);
        UIUtil.SetActive(go_Block, true);
        UnitStringUI.Set(stringUIs, 3, 930228);     // 보류
    }

    public void OnClickOk()
    {
        // Choice mode does nothing without a summary stat or training data.
        if (true == isChoice)
        {
            // 선택
            if (PlayerStat.Max == summaryStat)
            { return; }

            MyClubTrainingData data = MyClubTrainingTBL.GetData((int)MyClubTrainingData.Type.Choice);
            if (null == data)
            { return; }

            string  value1 = null;
            // Each of money0 to money2 carries the cost only when moneyType matches 0, 1 or 2
            // respectively; otherwise it starts at -1.
            int     money0 = (0 == data.moneyType ? data.moneyValue_1 : -1);
            int     money1 = (1 == data.moneyType ? data.moneyValue_1 : -1);
            int     money2 = (2 == data.moneyType ? data.moneyValue_1 : -1);



            if (PlayerDetailStat.Max == detailStat)
            {
                value1 = Manage.Utility.GetStringFormat(930204, Manage.Utility.GetStatName(summaryStat));      // %@ 을(를) 상승시키시겠습니까?
            }
            else
            {
                // With a detail stat, the matching slot also gains moneyValue_2. For example,
                // moneyType 1 with moneyValue_1 100 and moneyValue_2 50 gives money1 = 150.
                money0 += (0 == data.moneyType ? data.moneyValue_2 : -1);
                money1 += (1 == data.moneyType ? data.moneyValue_2 : -1);
                money2 += (2 == data.moneyType ? data.moneyValue_2 : -1);
                value1 = Manage.Utility.GetStringFormat(930204, Manage.Utility.GetStatName(detailStat));      // %@ 을(를) 상승시키시겠습니까?
            }
            MessageBoxUI.Open(MsgType.OkCancel, (msgID) =>
            {
                if (MsgID.Ok == msgID)
                {
                    // Money is checked again when the user confirms, against moneyValue_1 plus
                    // moneyValue_2 when a detail stat is set. A shortfall shows a message and
                    // leaves the popup open without calling onClickTraining.
                    long    curValue = Singleton<UserInfo>.Inst.GetMoney((MoneyType)data.moneyType);
                    long    cost     = data.moneyValue_1;
                    if (PlayerDetailStat.Max != detailStat)
                    { cost += data.moneyValue_2; }

                    if (curValue < cost)
                    {
                        // 재화 부족.
                        MessageBoxUI.Open(MsgType.Ok, 930523, 0.0f);
                        return;
                    }

                    // The listener gets the mode type and both stats as ints, with Max values for
                    // no selection.
                    if (null != onClickTraining)
                    { onClickTraining(pBase, (int)MyClubTrainingData.Type.Choice, (int)summaryStat, (int)detailStat); }

                    Closed();
                }
            }, value1, money0, money1, money2, Manage.Utility.GetString(930205/*선택 훈련*/), null, null, null);
        }
        else if (true == isRandom)
        {
            // 조합
            MyClubTrainingData data = MyClubTrainingTBL.GetData((int)MyClubTrainingData.Type.Random);
            if (null == data)
            { return; }

            // Uses the same per-type cost slots as choice mode, from moneyValue_1 only.
            int     money0 = (0 == data.moneyType ? data.moneyValue_1 : -1);
            int     money1 = (1 == data.moneyType ? data.moneyValue_1 : -1);
            int     money2 = (2 == data.moneyType ? data.moneyValue_1 : -1);
            
            // The confirm handler goes straight to onClickTraining. After OnClickCombine both
            // stats are Max, so those are the values the listener receives.
            MessageBoxUI.Open(MsgType.OkCancel, (msgID) => 
            {
                if (MsgID.Ok == msgID)
                {
                    if (null != onClickTraining)
                    { onClickTraining(pBase, (int)MyClubTrainingData.Type.Random, (int)summaryStat, (int)detailStat); }

                    Closed();
                }
            }, Manage.Utility.GetString(930253),        // 초과 보유능력 치수가 감소됩니다.\n훈련을 하시겠습니까?
            money0, money1, money2, Manage.Utility.GetString(930206/*조합 훈련*/), null, null, null);
        }
    }

    /// <summary>
    /// Clears and then hides the popup. The static Close helper and both confirmed trainings end
    /// here.
    /// </summary>
    public void Closed()
    {
        Clear();
        SetActive(false);
    }
}
