/*
 * MatchSelectInfo carries one match request between a caller and the SingleMatchSelectBoxUI popup:
 * the chosen play type, a play count, quick-ticket data, a resource descriptor and two callbacks.
 * Open activates the popup through MainUI with that descriptor and calls Apply, which shows the
 * main group, clamps the slider, marks the selected type button and enables or disables Start. On
 * OK, a ticket-checked type with more than one ticket first switches to the slider group.
 * Otherwise the popup closes, stores the slider value in playCount and calls onMatchStat. Two bit
 * flags, indexed by the integer value of Match.PlayType, record which types are auto-play and
 * which need the ticket check.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

using Manage.Localize;

using Gong.UI;

//------------------------- MatchSelectInfo -------------------------//

public class MatchSelectInfo
{
    /// <summary>
    /// Called by OnClickOK with this same object after the popup has closed; when null, OK only
    /// closes the popup.
    /// </summary>
    public System.Action<MatchSelectInfo>   onMatchStat = null;
    /// <summary>
    /// Called by OnClickShopOpen with shopIntroType, after the popup has been closed through the
    /// static Close.
    /// </summary>
    public System.Action<ShopIntro>         onOpenShop = null;

    /// <summary>
    /// Selected mode; Apply re-applies it to the buttons, and each type button's handler overwrites
    /// it.
    /// </summary>
    public Match.PlayType playType { get; set; }

    /// <summary>
    /// Requested number of plays; SetSlider clamps it to 1..maxPlayCount, and OnClickOK writes the
    /// slider value back into it.
    /// </summary>
    public int playCount { get; set; }
    public Match.PlayStyle playStyle { get; set; }

    /// <summary>
    /// Read-only and constant; nothing here can change it.
    /// </summary>
    public PlayRuleType playInning { get { return PlayRuleType.Inning9; } }

    /// <summary>
    /// Slider maximum, fixed at 20. The constructor's default playCount is the same 20, so a fresh
    /// request starts at the maximum.
    /// </summary>
    public int maxPlayCount { get { int ret = 20; return ret; } }

    public int quickTicketUID { get; set; }
    /// <summary>
    /// Item id shown on the type buttons and on the slider-step icon.
    /// </summary>
    public int quickTicketTID { get; set; }
    /// <summary>
    /// Held ticket amount. Zero or less disables Start for a ticket-checked type, and only more
    /// than one leads OK into the slider step.
    /// </summary>
    public int quickTicketCount { get; set; }

    /// <summary>
    /// Handed to onOpenShop; the constructor sets it to ShopIntro.None.
    /// </summary>
    public ShopIntro shopIntroType { get; set; }

    /// <summary>
    /// Passed to MainUI.ActiveUI as uiResc when the popup opens; SetRescource fills its members.
    /// </summary>
    UIResc rescData = new UIResc();

    /// <summary>
    /// Holds one bit per Match.PlayType value for types that need the ticket check. In this class
    /// it is only set, in SetAutoPlayType, and never cleared.
    /// </summary>
    Bit32Flag checkFlag;
    /// <summary>
    /// Holds one bit per Match.PlayType value for types registered through SetAutoPlayType.
    /// </summary>
    Bit32Flag autoFlag;

    public Bit32Flag ticketCheckFlag { get { return checkFlag; } }
    public Bit32Flag autoPlayFlag { get { return autoFlag; } }

    //=-

    public UIResc uiResc { get { return this.rescData; }}

    //=-

    public MatchSelectInfo() : base()
    {
        // This is the same value as maxPlayCount, so SetSlider leaves it unchanged unless the
        // caller lowers it.
        this.playCount = 20;
        this.shopIntroType = ShopIntro.None;
    }

    //=-

    public void SetAutoPlayType(Match.PlayType playType, bool isTicketCheck)
    {
        // Every call marks the type as auto-play. The ticket-check bit is added only when asked
        // for, and an earlier bit stays set even if a later call passes false.
        autoFlag.Active((int)playType);

        if (isTicketCheck)
        {
            checkFlag.Active((int)playType);
        }
    }


    //=-

    public void SetRescource(string contents, string path, string name)
    {
        // rescData is written member by member. It is passed as uiResc when
        // the popup is opened.
        this.rescData.uiContents = contents;
        this.rescData.uiPath = path;
        this.rescData.uiName = name;
    }
}


//------------------------- SingleMatchSelectBoxUI -------------------------//
public class SingleMatchSelectBoxUI : UIBase
{
    #region Object Variables
    //------------------------- Object Variables -------------------------//

    //=-
    //Main Group
    //=-
    [SerializeField]
    PopupFrameUI frameUI = null;

    /// <summary>
    /// Label slots 0..10 are filled by index in InitStrings, so the indices there must line up with
    /// this component's string list.
    /// </summary>
    [SerializeField]
    Unit.UnitStringUI unit_Strings = null;

    /// <summary>
    /// Group shown in the first step (type choice). SetMode hides it when the slider group is
    /// shown.
    /// </summary>
    [Header("MAIN GROUP")]
	[SerializeField]
	GameObject go_MainGroup = null;

    [SerializeField]
    Button button_Start = null;

    /// <summary>
    /// One play-type toggle. go_Select marks the choice, and the item icon and count always show
    /// the quick ticket, whichever type the button stands for.
    /// </summary>
    [System.Serializable]
    public class ButtonItem
    {
        public Button button_Object = null;
        public GameObject go_Select = null;
        public Unit.UnitItemUI unit_ItemUI = null;

        public Text text_ItemCount = null;

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(button_Object, bActive);
        }

        /// <summary>
        /// Only shows or hides the selection marker; the button itself stays usable.
        /// </summary>
        public void SetValue(bool bOn)
        {
            UIUtil.SetActive(go_Select, bOn);
        }
    }

    [SerializeField]
    ButtonItem button_Action = null;

    [SerializeField]
    ButtonItem button_Highlight = null;

    [SerializeField]
    ButtonItem button_Quick = null;

    //=-
    //Slider Group
    //=-
    [Header("SLIDER GROUP")]
    [SerializeField]
    GameObject go_SliderGroup = null;

    /// <summary>
    /// Ticket icon in the slider step, set from quickTicketTID by ApplySliderIcon.
    /// </summary>
    [SerializeField]
    Unit.UnitItemUI unit_Item = null;

    /// <summary>
    /// Given a range of 1..maxPlayCount in SetSlider; OnClickOK reads its value as the final
    /// playCount.
    /// </summary>
    [SerializeField]
    Slider slider_Count = null;

    [SerializeField]
    Text text_CountDesc = null;

    //=============================================================================

    #endregion // Object Variables

    #region Properties
    //------------------------- Properties -------------------------//

    public MatchSelectInfo setInfo { get; private set; }

    /// <summary>
    /// True when the selected type carries the ticket-check bit. OnClickOK consumes it, so the
    /// slider step is shown at most once per selection.
    /// </summary>
    bool isNextStep { get; set; }
    /// <summary>
    /// False from Init until the end of the first Apply. Slider change events raised while
    /// SetSlider sets the range and value are therefore ignored by OnChangeValue_Slider.
    /// </summary>
    bool isInit { get; set; }

    //=============================================================================

    #endregion // Properties
    #region Functions
    //------------------------- Functions -------------------------//
    public static MatchSelectInfo GetSetInfo()
    {
        // The open popup's own object is returned, so edits by the caller change the live popup's
        // data. A new default object is returned when no popup or info exists.
        MatchSelectInfo setInfo = null;

        SingleMatchSelectBoxUI selectBox = MainUI.GetUI<SingleMatchSelectBoxUI>(UI.SingleMatchSelectBoxUI);
        if(null != selectBox)
        {
            setInfo = selectBox.setInfo;
        }

        return setInfo == null ? new MatchSelectInfo() : setInfo;
    }

    public static SingleMatchSelectBoxUI Open(MatchSelectInfo setInfo)
    {
        // A null request opens nothing and returns null.
        if(null == setInfo) { return null; }

        // Apply runs only when MainUI returns the popup; otherwise null goes back to the caller.
        SingleMatchSelectBoxUI ui = MainUI.ActiveUI<SingleMatchSelectBoxUI>(UI.SingleMatchSelectBoxUI, setInfo.uiResc, 920, true);
        if(null != ui)
        {
            ui.Apply(setInfo);
        }

        return ui;
    }

    public static void Close()
    {
        // Static close used by other screens and by OnClickShopOpen; it does nothing when the
        // popup is not loaded.
        SingleMatchSelectBoxUI ui = MainUI.GetUI<SingleMatchSelectBoxUI>(UI.SingleMatchSelectBoxUI);
        if(null != ui)
        {
            ui.ClosePopup();
        }
    }


    /// <summary>
    /// Clears isInit so the slider guard is active again until the next Apply finishes. The fixed
    /// labels are set here once per Init, not on each Apply.
    /// </summary>
    public override void Init()
    {
        base.Init();

        isInit = false;

        if(null != frameUI)
        {
            frameUI.Init();
        }

        InitStrings();
    }

    /// <summary>
    /// Closes through the same path as the close button and always returns true.
    /// </summary>
    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }

    //=-
    public void Apply(MatchSelectInfo selectInfo)
    {
        // Order matters: the main group is shown first, then the slider is clamped. SetButton
        // marks the type and computes isNextStep, and RefreshButtonState reads the stored
        // playType. isInit is set last so slider events are handled only after setup.
        this.setInfo = selectInfo;

        SetMode(true);
        SetSlider();
        SetButton(selectInfo.playType);
        ApplySliderIcon();

        RefreshButtonState();

        isInit = true;
    }

    void RefreshButtonState()
    {
        // Start is enabled by default and disabled only for a ticket-checked type. Example: type
        // Quick checked with quickTicketCount 0 gives disabled, and with 3 gives enabled.
        UIUtil.SetButtonEnabled(button_Start, true);

        if (setInfo.ticketCheckFlag.IsActive((int)setInfo.playType))
        {
            UIUtil.SetButtonEnabled(button_Start, 0 >= this.setInfo.quickTicketCount ? false : true);
        }
    }

    void ApplySliderIcon()
    {
        if(null != unit_Item)
        {
            unit_Item.Apply(this.setInfo.quickTicketTID);
        }
    }

    //=-
    void InitStrings()
    {
        Unit.UnitStringUI.Set(unit_Strings, 0, 940034);//"플레이"
        Unit.UnitStringUI.Set(unit_Strings, 1, 940035);//"하이라이트"
        Unit.UnitStringUI.Set(unit_Strings, 2, 940036);//"퀵"

        Unit.UnitStringUI.Set(unit_Strings, 3, 940037);//"플레이"
        Unit.UnitStringUI.Set(unit_Strings, 4, 940038);//"하이라이트"
        Unit.UnitStringUI.Set(unit_Strings, 5, 940039);//"퀵"

        Unit.UnitStringUI.Set(unit_Strings, 6, 940042);
        Unit.UnitStringUI.Set(unit_Strings, 7, 940043);
        Unit.UnitStringUI.Set(unit_Strings, 8, 900502);

        Unit.UnitStringUI.Set(unit_Strings, 9, 900501);

        Unit.UnitStringUI.Set(unit_Strings, 10, 932041);//"관전권 확인창을 다음부터 표시안함"
    }
    //=-
    void SetButton(Match.PlayType playType)
    {
        setInfo.playType = playType;

        if (null != button_Action)
        {
            // Each of the three buttons is switched on or off, and only the matching one
            // recomputes isNextStep. If no button field matches, for example because it is null,
            // isNextStep keeps its earlier value.
            bool bValue = Match.PlayType.Play == playType ? true : false;
            SetButton(ref button_Action, bValue);

            if (true == bValue)
            {
                isNextStep = this.setInfo.ticketCheckFlag.IsActive((int)playType);
            }
        }

        if (null != button_Highlight)
        {
            bool bValue = Match.PlayType.Highlight == playType ? true : false;
            SetButton(ref button_Highlight, bValue);

            if (true == bValue)
            {
                isNextStep = this.setInfo.ticketCheckFlag.IsActive((int)playType);
            }
        }

        if (null != button_Quick)
        {
            bool bValue = Match.PlayType.Quick == playType ? true : false;
            SetButton(ref button_Quick, bValue);

            if (true == bValue)
            {
                isNextStep = this.setInfo.ticketCheckFlag.IsActive((int)playType);
            }
        }
    }

    void SetButton(ref ButtonItem buttonItem, bool bValue)
    {
        // Every button, selected or not, shows the same quick ticket icon and count.
        if(null == buttonItem) { return; }

        buttonItem.SetValue(bValue);

        if(null != buttonItem.unit_ItemUI)
        {
            buttonItem.unit_ItemUI.Apply(this.setInfo.quickTicketTID);
        }

        if (null != buttonItem.text_ItemCount)
        {
            UIUtil.SetText(buttonItem.text_ItemCount, setInfo.quickTicketCount.GetNumberString());
        }
    }

    void SetMode(bool bMain)
    {
        // bMain true shows the type choice and hides the slider step; false does the reverse and
        // also swaps the title.
        UIUtil.SetActive(go_MainGroup, bMain);
        UIUtil.SetActive(go_SliderGroup, false == bMain);

        if(null != frameUI)
        {
            frameUI.SetTitle(false == bMain ? 940040 : 940033);// "관전권 셋팅" : "관전 플레이") ;
        }
    }

    void SetSlider()
    {
        if(null == slider_Count) { return; }

        // The lowest count is 1, so a request can never be for zero plays.
        slider_Count.minValue = 1;
        slider_Count.maxValue = setInfo.maxPlayCount;

        // Example: playCount 25 with max 20 gives a slider value of 20, and 20 is written back.
        // playCount 0 is raised to the slider minimum of 1 by Slider's own range clamp.
        slider_Count.value = Mathf.Min((int)slider_Count.maxValue, setInfo.playCount);
        setInfo.playCount = (int)slider_Count.value;

        UIUtil.SetText(text_CountDesc, Manage.Utility.GetStringFormat(940041, setInfo.playCount));
    }

    void ClosePopup()
    {
        SetActive(false);
    }

    //=-

    public void OnClickOK()
    {
        // With a ticket-checked type and two or more tickets, the first OK switches to the slider
        // step and clears isNextStep, so the next OK starts the match. Example: quickTicketCount 1
        // skips the slider and starts at once.
        if(true == isNextStep && 1 < this.setInfo.quickTicketCount)
        {
            isNextStep = false;

            SetMode(false);
        }
        else
        {
            // The popup closes before the callback runs. playCount is read from the slider even
            // when the slider step was never shown, so it carries the value SetSlider placed
            // there.
            ClosePopup();

            setInfo.playCount = (int)slider_Count.value;

            if (null != setInfo.onMatchStat)
            {
                setInfo.onMatchStat(setInfo);
            }
        }
    }

    public void OnClickClose()
    {
        ClosePopup();
    }

    public void OnChangeValue_Slider()
    {
        // Ignores events raised before Apply has finished its setup.
        if(false == isInit) { return; }

        // The float slider value is rounded to a whole count before being shown and stored.
        setInfo.playCount = slider_Count.value.RoundToInt();

        UIUtil.SetText(text_CountDesc, Manage.Utility.GetStringFormat(940041, setInfo.playCount));
    }

    public void OnClickShopOpen()
    {
        // Requires both an info object and a shop callback; otherwise the tap does nothing and the
        // popup stays open.
        if(null != this.setInfo && null != this.setInfo.onOpenShop)
        {
            Close();

            this.setInfo.onOpenShop(this.setInfo.shopIntroType);
        }
    }

    //=-

    public void OnClick_Action()
    {
        // Re-running SetButton moves the marker and recomputes isNextStep, and the refresh then
        // updates Start for the new type. The Highlight and Quick handlers below do the same.
        SetButton(Match.PlayType.Play);

        RefreshButtonState();
    }

    public void OnClick_Highlight()
    {
        SetButton(Match.PlayType.Highlight);

        RefreshButtonState();
    }

    public void OnClick_Quick()
    {
        SetButton(Match.PlayType.Quick);

        RefreshButtonState();
    }

    //=-

    public void OnOkSound()
    {
        // Sound-only handlers; they change no state.
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
    //=============================================================================

    #endregion // Functions
}
