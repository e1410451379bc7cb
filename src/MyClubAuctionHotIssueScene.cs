/*
 * Drives the auction hot-issue sub-scene, which shows player highlights for one week at a time and
 * lets the user page through earlier weeks. Enter clears the page cache, binds the UI callbacks
 * and requests the page for one week back through sceneProtocol. RefreshPage takes a received
 * page, stamps the schedule's year, month and week onto its slots, draws the UI, caches the page
 * by start date and makes it current. OnPreviousPage and OnNextPage move weekAgo and look up the
 * neighbouring week in that cache, and only the previous direction falls back to a server request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net;

public class MyClubAuctionHotIssueScene : MyClubSubScene, IScene
{
    public const int HOT_ISSUE_SLOT_COUNT = 3;
    public class SlotData
    {
        public int hotIssueTypeTID;
        public int cardTID;
        public int titleStringID;
        public int detailStringID;
        public int year;
        public int month;
        public int week;
        public long value;

        /// <summary>
        /// The type row must exist, because data is dereferenced without a check. A cardTID of 0
        /// marks an empty slot and swaps in a fixed detail string id in place of the type's own.
        /// </summary>
        public SlotData(int hotIssueTypeTID, int cardTID, long value)
        {
            MyClubHotIssueTypeData data = MyClubAuctionHotIssueTypeTBL.GetData(hotIssueTypeTID);

            this.hotIssueTypeTID = hotIssueTypeTID;
            this.titleStringID = data.titleStringID;

            if (cardTID == 0)
            {
                this.detailStringID = 930931;
            }
            else
            {
                this.detailStringID = data.detailStringID;
            }

            this.cardTID = cardTID;
            this.value = value;
        }
    }

    /// <summary>
    /// Max follows the five real types and serves as a count sentinel.
    /// </summary>
    public enum HotIssueType : int
    {
        None = 0,
        MostBid,
        HighPrice,
        MostTrade,
        MostFavorite,
        MostRegist,
        Max,
    }

    // 一주일 전부터 4주일 전까지
    public enum PageType : int
    {
        /// <summary>
        /// Each value is the number of weeks back from the current week, which lets paging clamp it
        /// as an int between Current and FourWeekAgo.
        /// </summary>
        Current = 0,
        OneWeekAgo,
        TwoWeekAgo,
        ThreeWeekAgo,
        FourWeekAgo,
        Max,
    }

    private MyClubAuctionHotIssueSceneUI subSceneUI = null;
    // 보고 있는 페이지
    PageType weekAgo;
    // 플레이어 데이터
    Dictionary<int, AuctionHotIssueInfo> dicPage;
    /// <summary>
    /// Start date of the page last passed to RefreshPage; neighbouring weeks are computed from it
    /// and looked up in dicPage.
    /// </summary>
    int currentDate;

    public MyClubAuctionHotIssueScene(MyClubScene root, Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(930825, null, null);
        // Runs before any request, so cached pages from an earlier visit are not reused.
        Reset();

        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubAuctionHotIssueSceneUI>(MyClubSceneUI.UIType.AuctionHotIssue);
        if (null != subSceneUI)
        {
            subSceneUI.onPrevPage = this.OnPreviousPage;
            subSceneUI.onNextPage = this.OnNextPage;
            subSceneUI.onClickTab = OnClickSceneChange;
            subSceneUI.onCardLongPress = OnCardLongPress;
            // Paging starts at one week back, and RefreshPage treats that week as the last page.
            weekAgo = PageType.OneWeekAgo;
            // No request is sent if the sub-scene UI could not be activated.
            sceneProtocol.OnSend_R_AUCTION_HOT_ISSUE_PLAYER((byte)weekAgo);
        }
    }

    public override void Exit()
    {
        base.Exit();
        subSceneUI = null;
        sceneUI.InactiveSubSceneUI<MyClubAuctionHotIssueSceneUI>(MyClubSceneUI.UIType.AuctionHotIssue);
    }

    public override bool Back()
    {
        scene.ChangeSubScene(MyClubSubScene.Type.MainMenu);
        return true;
    }

    /// <summary>
    /// If no schedule row exists for the start date, the slots keep their old year, month and week,
    /// and sche is passed to the UI as null.
    /// </summary>
    public void RefreshPage(AuctionHotIssueInfo info)
    {
        // UI 갱신
        MyClubHotIssueScheduleData sche = MyClubAuctionHotIssueScheduleTBL.GetData(info.startDate);
        if (sche != null)
        {
            foreach (SlotData data in info.lstPlayerDatas)
            {
                data.year = sche.year;
                data.week = sche.week;
                data.month = sche.month;
            }
        }
        if (null != subSceneUI)
        {
            // isLastPage is true only while viewing OneWeekAgo; the UI uses it to set the next
            // button.
            subSceneUI.Apply(info, sche, weekAgo == PageType.OneWeekAgo ? true : false);
        }

        // 페이지 저장
        if (dicPage != null && !dicPage.ContainsKey(info.startDate))
        {
            dicPage.Add(info.startDate, info);
        }
        currentDate = info.startDate;
    }

    private void Reset()
    {
        // The dictionary is created once and reused across visits, only being emptied.
        if (dicPage == null)
        {
            dicPage = new Dictionary<int, AuctionHotIssueInfo>();
        }

        dicPage.Clear();
        weekAgo = PageType.OneWeekAgo;
    }

    public void OnPreviousPage()
    {
        // Moving back increases weekAgo within 0 to 4: from FourWeekAgo it stays at 4.
        weekAgo = (PageType)Mathf.Clamp((int)weekAgo + 1, (int)PageType.Current, (int)PageType.FourWeekAgo);
        // A cached page for the previous week is shown without a server call; otherwise the
        // clamped weekAgo is requested.
        int[] nexts = MyClub.Utility.GetPreviousWeekFromStatDates(currentDate, 1);

        AuctionHotIssueInfo info;
        if (nexts != null && 0 < nexts.Length && dicPage.TryGetValue(nexts[0], out info))
        {
            RefreshPage(info);
        }
        else
        {
            sceneProtocol.OnSend_R_AUCTION_HOT_ISSUE_PLAYER((byte)weekAgo);
        }
    }

    public void OnNextPage()
    {
        // Forward paging only reads the cache, and no request is sent when the next week is not
        // cached.
        weekAgo = (PageType)Mathf.Clamp((int)weekAgo - 1, (int)PageType.Current, (int)PageType.FourWeekAgo);
        int[] nexts = MyClub.Utility.GetNextWeekFromStatDates(currentDate, 1);

        AuctionHotIssueInfo info;
        if (nexts != null && 0 < nexts.Length && dicPage.TryGetValue(nexts[0], out info))
        {
            RefreshPage(info);
        }
    }

    public bool OnBack()
    {
        scene.ChangeSubScene(MyClubSubScene.Type.MainMenu);
        return true;
    }

    public bool OnMove(int subScene, int subTab)
    {
        return false;
    }

    private void OnCardLongPress(PlayerBase pBase)
    {
        if (pBase == null)
        {
            return;
        }

        // Sets the detail box options before opening it: no tabs, not the user's own player,
        // starting on the stat view.
        PlayerDetailBoxUI.SetInfo info = PlayerDetailBoxUI.setInfo;
        info.isUseTab = false;
        info.isMyPlayer = false;
        info.pBase = pBase;
        info.currType = PlayerDetailBoxUI.UIType.Stat;
        PlayerDetailBoxUI.Open(info);
    }

    private void OnClickSceneChange(MyClubSubScene.Type type)
    {
        scene.ChangeSubScene(type);
    }
}
