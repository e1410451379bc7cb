/*
 * Runs a two-step popup for choosing how season matches are played: first Play or Highlight, then,
 * only for Highlight, a slider for how many games to run. Apply shows the main group, prepares the
 * slider from the SetInfo and reselects the stored play type. RefreshButton sets isNextStep when
 * Highlight is chosen, which makes the first OK switch to the slider view instead of closing. The
 * final OK hides the popup and passes the same SetInfo, with playType and playCount updated in
 * place, to onMatchStat.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Manage;
using Unit;

public class MyClubSeasonMatchSelectBoxUI : UIBase
{
    [SerializeField] private PopupFrameUI frameUI;
    [SerializeField] private UnitStringUI unit_Strings;

    [Header("MAIN GROUP")]
    [SerializeField] private GameObject go_MainGroup;
    [SerializeField] private Button button_Action;
    [SerializeField] private Button button_Highlight;
    [SerializeField] private Text text_Desc;

    [Header("SLIDER GROUP")]
    [SerializeField] private GameObject go_SliderGroup;
    [SerializeField] private UnitItemUI unit_Item;
    [SerializeField] private Slider slider_Count;
    [SerializeField] private Text text_Count;

    [SerializeField] private RectTransform layoutGroup;


    // My Data
    private SetInfo mSetInfo = null;
    /// <summary>
    /// True only while Highlight is selected and the slider view has not yet been shown; OnClickOK
    /// clears it when it switches views.
    /// </summary>
    private bool isNextStep = false;

    /// <summary>
    /// Carries the callbacks and the choices; the popup writes playType and playCount back into
    /// this same object.
    /// </summary>
    public class SetInfo
    {
        // callback
        public Action<SetInfo> onMatchStat = null;
        public Action<ShopIntro> onOpenShop = null;

        // Param : UI Data
        public Match.PlayType playType { get; set; } // 게임 방식
        public int playCount { get; set; } // 게임 진행수
        public Match.PlayStyle playStyle { get; set; } // 게임 풀스타일
        public PlayRuleType playInning { get { return PlayRuleType.Inning9; } } // 고정되어있다.
        /// <summary>
        /// Read from SeasonDefineTBL on every access.
        /// </summary>
        public int maxPlayCount { get { return SeasonDefineTBL.GetData(SeasonDefineData.SeasonHighlightStreakPlayMax); } }
        /// <summary>
        /// playCount starts at 20 and the ticket fields at zero; playType and playStyle keep their
        /// enum defaults.
        /// </summary>
        public SetInfo()
        {
            playCount = 20;
            ticketUID = 0;
            ticketTID = 0;
            ticketCount = 0;
        }

        public int ticketUID { get; set; } // 요구 스타일의 ticket UID
        public int ticketTID { get; set; } // 요구 스타일의 ticket TID
        public long ticketCount { get; set; } // user 아이템개수
    }


    /// <summary>
    /// Returns the live popup's SetInfo, or a new one when the popup or its SetInfo is missing, so
    /// the result is never null.
    /// </summary>
    public static SetInfo GetSetInfo()
    {
        SetInfo setInfo = null;
        MyClubSeasonMatchSelectBoxUI ui = MainUI.GetUI<MyClubSeasonMatchSelectBoxUI>(UI.MyClubSeasonMatchSelectBoxUI);
        if (null != ui)
            setInfo = ui.mSetInfo;
        return setInfo == null ? new SetInfo() : setInfo;
    }
    /// <summary>
    /// Returns null without activating anything for a null setInfo; otherwise it returns whatever
    /// MainUI.ActiveUI produced, after Apply when that is not null.
    /// </summary>
    public static MyClubSeasonMatchSelectBoxUI Open(SetInfo setInfo)
    {
        if (setInfo == null)
            return null;

        MyClubSeasonMatchSelectBoxUI ui = MainUI.ActiveUI<MyClubSeasonMatchSelectBoxUI>(UI.MyClubSeasonMatchSelectBoxUI,
            new UIResc("MyClub", "Contents/MyClubSeason/SeasonStart", "MyClubSeasonMatchSelectBoxUI"), 920, true, false);
        if (null != ui)
            ui.Apply(setInfo);

        return ui;
    }
    public static void Close()
    {
        MyClubSeasonMatchSelectBoxUI ui = MainUI.GetUI<MyClubSeasonMatchSelectBoxUI>(UI.MyClubSeasonMatchSelectBoxUI);
        if (null != ui)
            ui.ClosePopup();
    }

    public override void Init()
    {
        base.Init();

        if (null != frameUI)
            frameUI.Init();

        InitStrings();
    }

    /// <summary>
    /// A system close hides the popup without calling onMatchStat, so the choice is not reported.
    /// </summary>
    public override bool Shuts()
    {
        ClosePopup();

        return true;
    }

    private void InitStrings()
    {
        UnitStringUI.Set(unit_Strings, 0, 932123); // 게임 플레이 방식
        UnitStringUI.Set(unit_Strings, 1, 932124); // 강공
        UnitStringUI.Set(unit_Strings, 2, 932125); // 최근 업데이트된 선수로 구단을 운영합니다.
        UnitStringUI.Set(unit_Strings, 3, 932126); // 모든 선수를 최소치로 설정하여 운영합니다.
        UnitStringUI.Set(unit_Strings, 4, 940042); // 하이라이트
        UnitStringUI.Set(unit_Strings, 5, 940043); // 누적으로 하이라이트를 한 경기가 50%이상이면 패배로 처리됩니다.
        UnitStringUI.Set(unit_Strings, 6, 932111); // 현재 경기 진행 방식으로 20경기까지 진행합니다.
        UnitStringUI.Set(unit_Strings, 7, 932109); // 취소
        UnitStringUI.Set(unit_Strings, 8, 932110); // 확인
        UnitStringUI.Set(unit_Strings, 9, 900501); // OK
        UnitStringUI.Set(unit_Strings, 10, 900502); // Cancel
    }

    /// <summary>
    /// RefreshButton runs last and sets isNextStep from the stored playType, so reopening with
    /// Highlight already stored brings back the slider step.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        mSetInfo = setInfo;
        if (mSetInfo == null)
            return;

        ApplyMode(false);
        ApplySlider();
        ApplyButtonState();
        ApplyDesc();
        RefreshButton(mSetInfo.playType);
    }

    /// <summary>
    /// The range is 1 to maxPlayCount and the start value is clamped to it; with playCount 20 and a
    /// maximum of 10, the slider starts at 10. The explicit handler call then writes 10 back into
    /// playCount and updates the count text.
    /// </summary>
    private void ApplySlider()
    {
        if (null == slider_Count)
            return;

        slider_Count.minValue = 1;
        slider_Count.maxValue = mSetInfo.maxPlayCount;
        slider_Count.value = Mathf.Min((int)slider_Count.maxValue, mSetInfo.playCount);

        // 숫자 갱신 때문에
        OnChangeValue_Slider();
    }

    /// <summary>
    /// Only one of the two groups is visible at a time, and the frame title switches between 940033
    /// and 940040 to match.
    /// </summary>
    private void ApplyMode(bool bViewSlider)
    {
        UIUtil.SetActive(go_MainGroup, !bViewSlider);
        UIUtil.SetActive(go_SliderGroup, bViewSlider);

        if (null != frameUI)
            frameUI.SetTitle(!bViewSlider ? 940033 : 940040);
    }

    /// <summary>
    /// Stores the choice in SetInfo, marks the matching button as selected and shows its
    /// description. Any other play type marks neither button and leaves the description text
    /// unchanged.
    /// </summary>
    private void RefreshButton(Match.PlayType playType)
    {
        mSetInfo.playType = playType;
        if (null != button_Action)
            ColorSetterUtil.SetColorSetter(button_Action, playType == Match.PlayType.Play ? ColorSetter.State.Select : ColorSetter.State.Normal);
        if (null != button_Highlight)
            ColorSetterUtil.SetColorSetter(button_Highlight, playType == Match.PlayType.Highlight ? ColorSetter.State.Select : ColorSetter.State.Normal);

        if (null != text_Desc)
        {
            if (playType == Match.PlayType.Play)
                UIUtil.SetText(text_Desc, 932121); // bot가 팀을 운영합니다.
            else if (playType == Match.PlayType.Highlight)
                UIUtil.SetText(text_Desc, 932122); // 편의성을 위해 하이라이트를 이용할 수 있습니다.
        }

        isNextStep = mSetInfo.playType == Match.PlayType.Highlight;
    }


    private void ApplyButtonState()
    {
        UIUtil.SetButtonEnabled(button_Action, true);
        UIUtil.SetButtonEnabled(button_Highlight, true);
    }


    private void ApplyIcon()
    {
        if (null == unit_Item)
            return;

        unit_Item.Apply(mSetInfo.ticketTID, mSetInfo.ticketCount, UnitItemUI.NameType.COUNT);
    }

    private void ApplyDesc()
    {
    }

    private void ClosePopup()
    {
        SetActive(false);
    }

    
    /// <summary>
    /// In Highlight mode the first press only switches to the slider view and rebuilds the layout.
    /// A press in Play mode, or the second press after the slider view, closes the popup and
    /// reports the SetInfo.
    /// </summary>
    public void OnClickOK()
    {
        if (isNextStep)
        {
            isNextStep = false;
            ApplyMode(true);
            LayoutRebuilder.ForceRebuildLayoutImmediate(layoutGroup);
        }
        else
        {
            ClosePopup();
            if (mSetInfo.onMatchStat != null)
                mSetInfo.onMatchStat(mSetInfo);
        }
    }

    /// <summary>
    /// Closing here does not call onMatchStat.
    /// </summary>
    public void OnClickClose()
    {
        ClosePopup();
    }

    /// <summary>
    /// The float slider value is rounded to an int and stored in playCount. The layout is rebuilt
    /// at once so the changed count text is positioned in the same frame.
    /// </summary>
    public void OnChangeValue_Slider()
    {
        mSetInfo.playCount = Utility.RoundToInt(slider_Count.value);

        UIUtil.SetText(text_Count, mSetInfo.playCount.ToString());
        LayoutRebuilder.ForceRebuildLayoutImmediate(layoutGroup);
    }


    public void OnClick_Action()
    {
        RefreshButton(Match.PlayType.Play);
    }

    public void OnClick_Highlight()
    {
        RefreshButton(Match.PlayType.Highlight);
    }


    public void OnOkSound() { AppSound.PlayUISound(UIEffectSound.Ok); }
    public void OnCancelSound() { AppSound.PlayUISound(UIEffectSound.Cancel); }
    public void OnSelectSound() { AppSound.PlayUISound(UIEffectSound.MenuSelect); }
}
