/*
 * Renders the hot-issue screen: the sub-scene tab strip, a fixed array of slot widgets, the week
 * label with previous and next buttons, and the date range text. Init creates the tab UI once and
 * wires its clicks through. Apply then fills the tabs, slots, period and description from a page
 * and its schedule row. Clicks and long presses only forward to the Action fields the scene
 * assigns, so this class holds no paging state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Net;

public class MyClubAuctionHotIssueSceneUI : UIBase
{
    [SerializeField] private GameObject group_PlayerSlots = null;
    [SerializeField] private GameObject go_TabRoot = null;
    /// <summary>
    /// Indexed in step with auctionHotIssueSlotUIs: slot i gets sprite i.
    /// </summary>
    [SerializeField] private Sprite[] sprite_TitleBundle = null;
    [SerializeField] private Button button_Previous = null;
    [SerializeField] private Button button_Next = null;
    [SerializeField] private Text text_Period = null;
    [SerializeField] private Text text_Desc = null;
    [SerializeField] private UIBase uiTabPrefab = null;
    [SerializeField] private AuctionHotIssueSlotUI[] auctionHotIssueSlotUIs = null;

    /// <summary>
    /// Created on the first Init under go_TabRoot and kept for later Init calls.
    /// </summary>
    private MyClubSubTabUI uiTab = null;

    public Action onPrevPage = null;
    public Action onNextPage = null;
    public Action<MyClubSubScene.Type> onClickTab = null;
    public Action<PlayerBase> onCardLongPress = null;

    public override void Init()
    {
        base.Init();

        if (null == uiTab)
        {
            uiTab = UIBase.MakeUI<MyClubSubTabUI>(go_TabRoot,
                new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "MyClubAuctionSubTabUI", uiTabPrefab));
        }
        if (null != uiTab)
        {
            uiTab.onClickTab = OnClickTab;
        }
    }

    /// <summary>
    /// A page without a player list hides the whole UI and skips the rest. The later steps
    /// dereference scheduleData, so it must be non-null.
    /// </summary>
    public void Apply(AuctionHotIssueInfo info, MyClubHotIssueScheduleData scheduleData, bool isLastPage)
    {
        // 데이터 처리
        if (info.lstPlayerDatas == null)
        {
            this.SetActive(false);
            return;
        }

        ApplyTab();
        ApplySlots(info.lstPlayerDatas, scheduleData);
        ApplyPeriod(info, scheduleData, isLastPage);
        ApplyDescription(scheduleData);
    }

    private void ApplyTab()
    {
        if (null != uiTab)
        {
            uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.AuctionHotIssue), MyClubSubScene.Type.AuctionHotIssue);
        }
    }

    private void ApplySlots(List<MyClubAuctionHotIssueScene.SlotData> lstPlayerData, MyClubHotIssueScheduleData scheduleData)
    {
        for (int i = 0; i < auctionHotIssueSlotUIs.Length; i++)
        {
            // A slot is filled from the page only when it has a sprite and a matching entry. For
            // example, with three slots and two entries, slot 2 falls to the placeholder branch.
            if (null != auctionHotIssueSlotUIs[i] && i < sprite_TitleBundle.Length && i < lstPlayerData.Count)
            {
                auctionHotIssueSlotUIs[i].onCardLongPress = OnCardLongPress;
                auctionHotIssueSlotUIs[i].Apply(lstPlayerData[i], sprite_TitleBundle[i]);
            }
            else if (null != auctionHotIssueSlotUIs[i])
            {
                // The placeholder uses this slot's hot-issue type from the schedule with cardTID
                // 0, so SlotData picks its empty-slot detail text. No long-press callback is set
                // on this path.
                MyClubAuctionHotIssueScene.SlotData data =
                    new MyClubAuctionHotIssueScene.SlotData(scheduleData.hotIssueTypeTIDs[i], 0, 0);
                auctionHotIssueSlotUIs[i].Apply(data, sprite_TitleBundle[i]);
            }
        }
    }

    private void ApplyPeriod(AuctionHotIssueInfo info, MyClubHotIssueScheduleData scheduleData, bool isLastPage)
    {
        UIUtil.SetText(text_Period, Manage.Utility.GetStringFormat(930921, scheduleData.month, scheduleData.week));
        // A nonzero isPrevExists enables the previous button.
        RefreshPeriod(info.isPrevExists == 0 ? false : true, isLastPage);
    }

    private void ApplyDescription(MyClubHotIssueScheduleData scheduleData)
    {
        // The schedule stores dates as eight-digit numbers. The description prints the year minus
        // 2000 and a zero-padded month and day, so year 2019 becomes 19 and month 3 becomes 03.
        Date startDate = DateUtility.GetDateFromEightDightNumber(scheduleData.startDate);
        Date endDate = DateUtility.GetDateFromEightDightNumber(scheduleData.endDate);

        UIUtil.SetText(text_Desc, Manage.Utility.GetStringFormat(930930,
            startDate.year - 2000, startDate.month.ToString("D2"), startDate.day.ToString("D2"),
            endDate.year - 2000, endDate.month.ToString("D2"), endDate.day.ToString("D2")));
    }

    /// <summary>
    /// Previous follows isEnablePrevious directly, while Next is disabled when isEnableNext is
    /// true, which is the case on the OneWeekAgo page. Each change also switches the button's
    /// colour between Custom1 for disabled and Custom0 for enabled.
    /// </summary>
    private void RefreshPeriod(bool isEnablePrevious, bool isEnableNext)
    {
        if (null != button_Previous)
        {
            if (isEnablePrevious == false)
            {
                UIUtil.SetButtonEnabled(button_Previous, false);
                ColorSetterUtil.SetColorSetter(button_Previous, ColorSetter.State.Custom1);
            }
            else
            {
                UIUtil.SetButtonEnabled(button_Previous, true);
                ColorSetterUtil.SetColorSetter(button_Previous, ColorSetter.State.Custom0);
            }
        }

        if (null != button_Next)
        {
            if (isEnableNext == true)
            {
                UIUtil.SetButtonEnabled(button_Next, false);
                ColorSetterUtil.SetColorSetter(button_Next, ColorSetter.State.Custom1);
            }
            else
            {
                UIUtil.SetButtonEnabled(button_Next, true);
                ColorSetterUtil.SetColorSetter(button_Next, ColorSetter.State.Custom0);
            }
        }
    }

    private void OnCardLongPress(PlayerBase pBase)
    {
        if (onCardLongPress != null)
        {
            onCardLongPress(pBase);
        }
    }

    private void OnClickTab(MyClubSubScene.Type type)
    {
        if (onClickTab != null)
        {
            onClickTab(type);
        }
    }

    /// <summary>
    /// Public so the previous and next buttons can call them; each forwards to the scene's paging
    /// handler if one is set.
    /// </summary>
    public void OnClickPrevious()
    {
        if (onPrevPage != null)
        {
            onPrevPage();
        }
    }

    public void OnClickNext()
    {
        if (onNextPage != null)
        {
            onNextPage();
        }
    }
}
