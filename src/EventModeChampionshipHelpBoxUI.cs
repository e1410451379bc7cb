/*
 * Shows a championship help popup with three pages: base rules, a round-interval wait graph, and
 * win/lose rules, switched by toggles. Init caches the original text positions and graph sizes,
 * and each Apply puts them back before redrawing, so repeated opens do not add up. Apply stores
 * the SetInfo, resets the toggles, shows the requested page, fills the time labels from SetInfo,
 * builds the base-rule text from the championship manager's current room and option tables, then
 * sizes the wait graph. The page buttons recolor the toggles and switch the page. Closing only
 * hides the box.
 */
using Utility = Manage.Utility;
using Manage;
using System;
using EventMode;
using EventMode.Championship;
using UnityEngine;
using UnityEngine.UI;
using Unit;
using System.Collections.Generic;

public class EventModeChampionshipHelpBoxUI : UIBase
{
    /// <summary>
    /// SetPage and IsValid cast the value straight to a group_Pages index, so the enum order must
    /// match the array order. Max is a page only if the array has a fourth entry.
    /// </summary>
    public enum PageType
    {
        BaseRule,
        RoundInterval,
        WinLoseProcessingRule,
        Max
    }

    /// <summary>
    /// singlePlayTime, shutdownTime and maxTime are passed to GetStringMinuteToHour for the labels.
    /// When singlePlayTime equals shutdownTime, the graph switches to its widened layout.
    /// </summary>
    public class SetInfo
    {
        public PageType currentPageType;        
        public int singlePlayTime;          // 1:1 시간.
        public int shutdownTime;             // 진출 마감시간.
        public int maxTime;                  // 최대 소요 시간.
    }

    [SerializeField]
    private PopupFrameUI    popupFrameUI;
    [SerializeField]
    private UnitStringUI    unitStringUI;
    [SerializeField]
    private GameObject[]    group_Pages;
    [SerializeField]
    private Toggle[]        toggle_Toggles;

    // 경기 기본 룰.
    [SerializeField]
    private Text            text_BaseRuleDesc;
    // 승패 기준 안내.
    [SerializeField]
    private Text            text_WinLoseDesc;

    // 라운드 간격.
    [SerializeField]
    private Text            text_MarkingStart;
    [SerializeField]
    private Text            text_MarkingEnd;
    [SerializeField]
    private Text            text_MarkingSinglePlayTime;
    [SerializeField]
    private Text            text_MarkingShutdownTime;
    [SerializeField]
    private Text            text_RoundInterval;
    
    [SerializeField]
    private GameObject    group_Marking_1;
    [SerializeField]
    private GameObject    group_WaitGraph;

    // 1:1은 경기 수가 적어 대기 시간이 줄어듭니다.
    [SerializeField]
    private GameObject    group_PossibleSinglePlayGraph;

    [SerializeField]
    private RectTransform rt_WaitGraphParent;
    [SerializeField]
    private RectTransform rt_SinglePlayParent;
    [SerializeField]
    private RectTransform rt_WaitGraphHead;
    [SerializeField]
    private RectTransform rt_WaitGraphBody;
    [SerializeField]
    private RectTransform rt_WaitGraphDesc;
   
    // 경기 기본 룰 설명.
    private Vector2 baseRuleDescOriginPosition;
    // 승패 기준 안내 텍스트 원본 위치.
    private Vector2 winLoseDescOriginPosition;
    
    /// <summary>
    /// These sizes are captured in Init and restored at the start of each ApplyRoundIntervalGraph,
    /// so widening is applied once and not added on again each time.
    /// </summary>
    private Vector2 waitGraphParentOriginSize;
    private Vector2 waitGraphHeadOriginSize;
    private Vector2 waitGraphBodyOriginSize;
    private Vector2 waitGraphDescOriginSize;

    /// <summary>
    /// Assigned by Apply and read by ApplyGauge and ApplyRoundIntervalGraph. GetSetInfo returns it,
    /// or a new SetInfo when it is null.
    /// </summary>
    private SetInfo setInfo;

    // -------------------------------------------------------------------
    public static EventModeChampionshipHelpBoxUI Open(SetInfo setInfo)
    {
        if (null == setInfo)
        {
            return null;
        }

        // The box comes from MainUI.ActiveUI with its resource path, and Apply runs only when a
        // box is returned.
        EventModeChampionshipHelpBoxUI ui = MainUI.ActiveUI<EventModeChampionshipHelpBoxUI>( UI.EventModeChampionshipHelpBoxUI, 
                                                                        new UIResc("EventMode", "Championship", "EventModeChampionshipHelpBoxUI"),920,false,false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }
        ui.SetActive(true);

        return null;
    }

    public static SetInfo GetSetInfo()
    {
        EventModeChampionshipHelpBoxUI ui = MainUI.GetUI<EventModeChampionshipHelpBoxUI>(UI.EventModeChampionshipHelpBoxUI);
        if (null != ui)
        {
            var setInfo = ui.setInfo;
            return null == setInfo ? new SetInfo() : setInfo;
        }

        return new SetInfo();
    }

    public static void Close()
    {
        EventModeChampionshipHelpBoxUI ui = MainUI.GetUI<EventModeChampionshipHelpBoxUI>(UI.EventModeChampionshipHelpBoxUI);
        if (null != ui)
        {
            ui.ClosePopup();
        }
    }

    public bool IsValid(PageType pageType)
    {
        // Checks the index against the array length and rejects null slots; SetPage uses this
        // before indexing.
        return (int)pageType < group_Pages.Length && null != group_Pages[(int)pageType];
    }

    public override void Init()
    {
        base.Init();

        if (null != popupFrameUI)
        {
            popupFrameUI.Init();
            // Unlike the result box, the title and labels here are set only when their components
            // are present.
            popupFrameUI.SetTitle(950564);
        }

        if (null != unitStringUI)
        {
            unitStringUI.Init();
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_BASIC_GONGDAN_CHNMP_1    , 950565);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_BASIC_GONGDAN_CHNMP_2    , 950566);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_BASIC_GONGDAN_CHNMP_3    , 950567);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_ROUND_GONGDAN_CHNMP_1    , 950569);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_ROUND_GONGDAN_CHNMP_2    , 950573);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_ROUND_GONGDAN_CHNMP_3    , 950574);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_ROUND_GONGDAN_CHNMP_4    , 950575);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_ROUND_GONGDAN_CHNMP_5    , 950576);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_ROUND_GONGDAN_CHNMP_6    , 950577);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_ROUND_GONGDAN_CHNMP_7    , 950578);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_ROUND_GONGDAN_CHNMP_8    , 950579);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_WINLOSE_GONGDAN_CHNMP_1  , 950580);
            UnitStringUI.Set(unitStringUI, (int)TextUnitType.FANTASY_LABEL_WINLOSE_GONGDAN_CHNMP_2  , 950582);
        }        

        // World positions are stored as Vector2, so restoring them later writes z as 0.
        baseRuleDescOriginPosition   = text_BaseRuleDesc.transform.position;
        winLoseDescOriginPosition      = text_WinLoseDesc.transform.position;

        waitGraphParentOriginSize   = rt_WaitGraphParent.sizeDelta;
        waitGraphDescOriginSize     = rt_WaitGraphDesc.sizeDelta;
        waitGraphHeadOriginSize     = rt_WaitGraphHead.sizeDelta;
        waitGraphBodyOriginSize     = rt_WaitGraphBody.sizeDelta;
    }

    public override bool Shuts()
    {
        ClosePopup();
        return true;
    }
    // -------------------------------------------------------------------
    public void Apply(SetInfo setInfo)
    {
        // setInfo is stored before the steps that read it. ResetToggle turns on the first toggle
        // and off the rest before SetPage shows the requested page.
        this.setInfo = setInfo;
        ResetToggle();
        SetPage(setInfo.currentPageType);
        ApplyGauge();
        ApplyBaseRuleDesc();
        ApplyRoundIntervalGraph();
    }
    // -------------------------------------------------------------------
    private void ApplyBaseRuleDesc()
    {
        // Room data comes from the global championship manager, not from SetInfo. If the room has
        // no set info, the method returns and the previous description stays.
        ChampionshipManager champMgr = Singleton<EventModeManager>.Inst.champMgr;
        var roomSetInfo = champMgr.roomInfo.roomSetInfo;
        if (null == roomSetInfo)
        {
            return;
        }

        int costOptionTID   = roomSetInfo.costOptionTID;
        int entryOptionTID  = roomSetInfo.entryOptionTID;
        int inningOptionTID = roomSetInfo.inningOptionTID;
        int playerTypeTID   = 1; // 국내용.

        string roomName     = roomSetInfo.roomName;

        ChampionshipInningOptionData    inningData  = ChampionshipInningOptionTBL.GetData(inningOptionTID);
        ChampionshipEntryOptionData     entryData   = ChampionshipEntryOptionTBL.GetData(entryOptionTID);
        ChampionshipCostOptionData      costData    = ChampionshipCostOptionTBL.GetData(costOptionTID);
        ChampionshipPlayerTypeOptionData playerData = ChampionshipPlayerTypeOptionTBL.GetData(playerTypeTID);

        int entryMin                        = entryData.entryMin;
        int entryMax                        = entryData.entryMax;

        // Play time comes from the ChampionshipRecruitTime define and the interval from the room's
        // inning option. Each gets its own suffix text.
        string playTime = Manage.Utility.GetStringMinuteToHour(ChampionshipDefineTBL.GetData(ChampionshipDefineData.ChampionshipRecruitTime), Utility.GetString(950540));
        string interval = Manage.Utility.GetStringMinuteToHour(inningData.intervalTime, Utility.GetString(950541));

        // Text 950568 takes nine arguments in this order: room name, the fixed literal, inning
        // name, entry min and max, guest cost, play time, interval, and player type name.
        string desc = Manage.Utility.GetStringFormat(950568,
            roomName,
            "액션 플레이",
            Manage.Utility.GetString(inningData.inningStringID),
            entryMin,
            entryMax,
            Manage.Utility.GetMonyValue((MoneyType)costData.guestCostType, costData.guestCost,true),
            playTime,
            interval,
            Manage.Utility.GetString(playerData.playerTypeStringID));
                
        // The position is restored before the text is set, so an earlier move of this text is
        // undone.
        text_BaseRuleDesc.transform.position = baseRuleDescOriginPosition;
        UIUtil.SetText(text_BaseRuleDesc, desc);
    }
    // -------------------------------------------------------------------
    private void ApplyRoundIntervalGraph()
    {
        // When singlePlayTime equals shutdownTime, the first marking and the single-play graph are
        // hidden, and the wait graph takes over their width.
        bool active = setInfo.singlePlayTime == setInfo.shutdownTime;

        UIUtil.SetActive(group_Marking_1, !active);
        UIUtil.SetActive(group_PossibleSinglePlayGraph, !active);

        // Without the parent rect, the groups above are still toggled but no sizes change.
        if (null == rt_WaitGraphParent)
        {
            return;
        }

        // Resetting to the Init sizes first makes the widening below apply once per call.
        rt_WaitGraphParent.sizeDelta = waitGraphParentOriginSize;
        rt_WaitGraphHead.sizeDelta = waitGraphHeadOriginSize;
        rt_WaitGraphBody.sizeDelta = waitGraphBodyOriginSize;
        rt_WaitGraphDesc.sizeDelta = waitGraphDescOriginSize;

        if (active)
        {
            // Each rect grows by the single-play parent's width. For example, 400 plus 120 gives
            // 520 on every Apply, not 640 on the second.
            rt_WaitGraphParent.sizeDelta = new Vector2(rt_WaitGraphParent.sizeDelta.x + rt_SinglePlayParent.sizeDelta.x, rt_WaitGraphParent.sizeDelta.y);
            rt_WaitGraphHead.sizeDelta = new Vector2(rt_WaitGraphHead.sizeDelta.x + rt_SinglePlayParent.sizeDelta.x, rt_WaitGraphHead.sizeDelta.y);
            rt_WaitGraphBody.sizeDelta = new Vector2(rt_WaitGraphBody.sizeDelta.x + rt_SinglePlayParent.sizeDelta.x, rt_WaitGraphBody.sizeDelta.y);
            rt_WaitGraphDesc.sizeDelta = new Vector2(rt_WaitGraphDesc.sizeDelta.x + rt_SinglePlayParent.sizeDelta.x, rt_WaitGraphDesc.sizeDelta.y);
        }
    }

    private void ResetToggle()
    {
        for (var i = 0; i < toggle_Toggles.Length; ++i)
        {
            toggle_Toggles[i].isOn = (0 == i ? true : false);
        }
    }

    private void ApplyGauge()
    {   
        // The inning option table list is read here; when it is null or empty, all the time labels
        // keep their previous text.
        List<ChampionshipInningOptionData> lst = Singleton<ChampionshipInningOptionTBL>.Inst.lst;
        if (null == lst || 0 == lst.Count)
        {
            return;
        }
        
        int minIntervalTime = lst[0].intervalTime;
        int maxIntervalTime = lst[lst.Count-1].intervalTime;
        
        // Passing an empty suffix gives the time text with nothing appended, unlike the
        // descriptions that add 950540 or 950541.
        string maxText      = Manage.Utility.GetStringMinuteToHour(setInfo.maxTime, string.Empty);
        string shutdownText = Manage.Utility.GetStringMinuteToHour(setInfo.shutdownTime, string.Empty);
        string singlePlayText = Manage.Utility.GetStringMinuteToHour(setInfo.singlePlayTime, string.Empty);

        // maxTime fills both the round-interval sentence and the end mark of the gauge, so the two
        // always agree.
        UIUtil.SetText(text_RoundInterval, Manage.Utility.GetStringFormat(950570,maxText));
        // The gauge start mark is text 950571 formatted with 0.
        UIUtil.SetText(text_MarkingStart,                      Manage.Utility.GetStringFormat(950571, 0));
        UIUtil.SetText(text_MarkingEnd,                      maxText);
        UIUtil.SetText(text_MarkingShutdownTime,          shutdownText);
        UIUtil.SetText(text_MarkingSinglePlayTime,     singlePlayText);
    }

    private void SetPage(PageType pageType)
    {
        // An invalid page is ignored, and the current page stays visible.
        if (!IsValid(pageType))
        {
            return;
        }

        // Text pages get their description position back whenever they are shown.
        if (PageType.BaseRule == pageType)
        {
            text_BaseRuleDesc.transform.position = baseRuleDescOriginPosition;
        }
        else if (PageType.WinLoseProcessingRule == pageType)
        {
            text_WinLoseDesc.transform.position = winLoseDescOriginPosition;
        }

        // Every page is hidden before the chosen one is shown, so exactly one valid page stays
        // active.
        foreach (var group in group_Pages)
        {
            UIUtil.SetActive(group, false);
        }

        UIUtil.SetActive(group_Pages[(int)pageType], true);
    }

    private void RefreshToggle()
    {
        // Each toggle's color follows its isOn state at the time of the click; null toggles are
        // skipped.
        foreach (var toggle in toggle_Toggles)
        {
            if (null != toggle)
            {
                ColorSetterUtil.SetColorSetter(toggle, toggle.isOn ? ColorSetter.State.ON : ColorSetter.State.NONE);
            }
        }
    }

    // -------------------------------------------------------------------
    public void ClosePopup()
    {
        // Only hides the box: unlike the result box, it does not call Clear and has no close
        // callback.
        SetActive(false);
    }

    public void OnClickBaseRule()
    {
        // Each page button recolors the toggles first and then switches to its page.
        RefreshToggle();
        SetPage(PageType.BaseRule);
    }

    public void OnClickRoundInterval()
    {
        RefreshToggle();
        SetPage(PageType.RoundInterval);
    }

    public void OnClickWinLoseProcessingRule()
    {
        RefreshToggle();
        SetPage(PageType.WinLoseProcessingRule);
    }
}
