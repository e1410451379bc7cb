/*
 * Renders the recruit list: five goods slots, a page counter with Prev and Next buttons, an
 * empty-state message, the remaining bid count, a refresh button with cooldown, and sub-scene
 * tabs. Init creates the slots and the tab widget once and routes their events, plus the refresh
 * click, to public Action fields that the owning scene assigns. Each forwarder does nothing while
 * its field is null. All displayed data is read from the recruit manager singleton. Apply draws
 * everything, while Refresh redraws only the page, goods and bid count, leaving the cooldown and
 * tabs untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubAuctionRecruitSceneUI : UIBase
{
    [SerializeField]
    private GameObject go_GoodsRoot;
    [SerializeField]
    private UIBase uiGoodsPrefab;
    [SerializeField]
    private GameObject go_TabRoot;
    [SerializeField]
    private UIBase uiTabPrefab;
    [SerializeField]
    private BidUI uiBid;
    [SerializeField]
    private MyClubAuctionRefreshButtonUI uiRefresh;
    [SerializeField]
    private Text text_Page;
    [SerializeField]
    private GameObject go_Empty;
    [SerializeField]
    private Text text_Empty;
    [SerializeField]
    private Button button_Prev;
    [SerializeField]
    private Button button_Next;
    [SerializeField]
    private Button button_DetailSearch;

    /// <summary>
    /// Fixed at five slots, so one page shows at most five goods.
    /// </summary>
    private MyClubAuctionGoodsUI[]  uiGoodsList = new MyClubAuctionGoodsUI[5];
    private MyClubSubTabUI          uiTab;
    
    public System.Action<MyClub.AuctionGoods>   onGoodsAction;
    public System.Action<MyClub.AuctionGoods>   onGoodsExpire;
    public System.Action                        onClickPrev;
    public System.Action                        onClickNext;
    public System.Action                        onClickRefresh;
    public System.Action                        onClickDetailSearch;
    public System.Action<PlayerBase>            onClickInterest;
    public System.Action<PlayerBase>            onCardLongPress;
    public System.Action<MyClubSubScene.Type>   onClickTab;

    private MyClub.AuctionRecruit recruitMgr { get { return Singleton<MyClubManager>.Inst.auctionMgr.recruit; } }

    /// <summary>
    /// True while the refresh button's cooldown is running; false when no refresh button is
    /// assigned.
    /// </summary>
    public bool isRefreshAction { get { return null != uiRefresh && uiRefresh.isAction; } }

    public override void Init()
    {
        base.Init();

        for (int i = 0; i < uiGoodsList.Length; ++i)
        {
            // Slots are created only while still null, so a second Init reuses them and just
            // rewires the callbacks.
            if (null == uiGoodsList[i])
                uiGoodsList[i] = MakeUI<MyClubAuctionGoodsUI>(go_GoodsRoot, new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "MyClubAuctionGoodsUI", uiGoodsPrefab));

            if (null != uiGoodsList[i])
            {
                uiGoodsList[i].onGoodsAction    = OnGoodsAction;
                uiGoodsList[i].onGoodsExpire    = OnGoodsExpire;
                uiGoodsList[i].onClickInterest  = OnClickInterest;
                uiGoodsList[i].onCardLongPress  = OnCardLongPress;
            }
        }

        if (null == uiTab)
            uiTab = MakeUI<MyClubSubTabUI>(go_TabRoot, new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "MyClubAuctionSubTabUI", uiTabPrefab));

        if (null != uiTab)
            uiTab.onClickTab = OnClickTab;

        if (null != uiRefresh)
            uiRefresh.onClickRefresh = OnClickRefresh;

        UIUtil.SetButtonName(button_DetailSearch, 930767);
    }

    public override void Clear()
    {
        if (null != uiRefresh)
            uiRefresh.Clear();

        base.Clear();
    }

    /// <summary>
    /// This is the full draw. Unlike Refresh, it also resets the refresh button to its idle state
    /// and rebuilds the tabs.
    /// </summary>
    public void Apply()
    {
        SetPage();
        SetGoodsList();
        SetBid();
        SetRefresh();
        SetTab();
    }

    /// <summary>
    /// This partial redraw keeps a running refresh cooldown intact.
    /// </summary>
    public void Refresh()
    {
        SetPage();
        SetGoodsList();
        SetBid();
    }

    public void Refresh_Timer()
    {
        if (null != uiRefresh)
            uiRefresh.Refresh();
    }

    public void Adjist_Interest()
    {
        // Asks each of the five slots to update its interest mark.
        for (int i = 0; i < uiGoodsList.Length; ++i)
            uiGoodsList[i].Adjust_Interest();
    }

    private void SetPage()
    {
        // Shows "current/max", for example "2/7". Next is disabled on the last page and Prev on
        // the first, which is the only paging bound the scene relies on.
        UIUtil.SetText(text_Page, "{0}/{1}", recruitMgr.currPage, recruitMgr.maxPage);
        SetButtonEnable(button_Next, !recruitMgr.isMaxPage);
        SetButtonEnable(button_Prev, !recruitMgr.isMinPage);
    }

    private void SetGoodsList()
    {
        SetActiveEmpty();

        for (int i = 0; i < uiGoodsList.Length; ++i)
        {
            // Slots past the end of the list get null. For example, with three goods, slots 0 to 2
            // show items and slots 3 and 4 are blanked.
            if (recruitMgr.lst.Count <= i)
                uiGoodsList[i].Apply(null, MyClubAuctionGoodsUI.Type.Recruit);
            else if (null != uiGoodsList[i])
                uiGoodsList[i].Apply(recruitMgr.lst[i], MyClubAuctionGoodsUI.Type.Recruit);
        }
    }

    private void SetBid()
    {
        // Shows the remaining bid count against the maximum; skipped when no bid panel is
        // assigned.
        if (uiBid != null)
            uiBid.Apply(recruitMgr.remainBicCount, recruitMgr.maxBidCount);
    }

    private void SetRefresh()
    {
        if (null != uiRefresh)
            uiRefresh.Apply();
    }
    
    private void SetButtonEnable(Button button, bool isEnable)
    {
        // A disabled button also gets the Custom5 color state; an enabled one goes back to
        // Default.
        UIUtil.SetButtonEnabled(button, isEnable);

        if (null != button)
            button.SetColorSetter(isEnable ? ColorSetter.State.Default : ColorSetter.State.Custom5);
    }

    private void SetActiveEmpty()
    {
        UIUtil.SetActive(go_Empty, recruitMgr.isEmpty);
        // The empty-state text differs between the default list and a search result.
        UIUtil.SetText(text_Empty, recruitMgr.isDefault ? 930807 : 930774);
    }

    private void SetTab()
    {
        // Builds the tab row from the sub-scenes listed for AuctionRecruit and marks
        // AuctionRecruit as the current tab.
        if (null != uiTab)
            uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.AuctionRecruit), MyClubSubScene.Type.AuctionRecruit);
    }

    private void OnGoodsAction(MyClub.AuctionGoods goods)
    {
        // This and the On... methods below relay slot, tab and button events to the Action fields
        // set by the scene; a null field makes the event a no-op.
        if (onGoodsAction != null)
            onGoodsAction(goods);
    }

    private void OnGoodsExpire(MyClub.AuctionGoods goods)
    {
        if (onGoodsExpire != null)
            onGoodsExpire(goods);
    }

    private void OnClickInterest(PlayerBase pBase)
    {
        if (onClickInterest != null)
            onClickInterest(pBase);
    }

    private void OnCardLongPress(PlayerBase pBase)
    {
        if (onCardLongPress != null)
            onCardLongPress(pBase);
    }

    public void OnClickPrev()
    {
        if (onClickPrev != null)
            onClickPrev();
    }

    public void OnClickNext()
    {
        if (onClickNext != null)
            onClickNext();
    }

    public void OnClickDetail()
    {
        if (onClickDetailSearch != null)
            onClickDetailSearch();
    }

    private void OnClickRefresh()
    {
        if (onClickRefresh != null)
            onClickRefresh();
    }

    private void OnClickTab(MyClubSubScene.Type type)
    {
        if (onClickTab != null)
            onClickTab(type);
    }

    // 입찰권

    [System.Serializable]
    public class BidUI
    {
        /// <summary>
        /// Marked Serializable, so Unity stores these Text references as part of the parent's uiBid
        /// field.
        /// </summary>
        public Text     text_Title;
        public Text     text_Count;

        private int remainCount;
        private int maxCount;

        public void Apply(int remainCount, int maxCount)
        {
            // Stores both counts and redraws; the title text is set again on every call.
            this.remainCount    = remainCount;
            this.maxCount       = maxCount;

            UIUtil.SetText(text_Title, 930768);
            SetCount();
        }

        private void SetCount()
        {
            // The color rule is: a full count uses Custom0, zero or less uses Custom2, and
            // anything in between uses Custom1. For example, 3/3 is Custom0, 1/3 is Custom1 and
            // 0/3 is Custom2. A 0/0 count matches the first branch and gets Custom0.
            if (remainCount == maxCount)
            {
                UIUtil.SetText(text_Count, string.Format("{0}/{1}", remainCount, maxCount));
                ColorSetter.SetColor(text_Count.gameObject, ColorSetter.State.Custom0);
            }
            else if (remainCount <= 0)
            {
                UIUtil.SetText(text_Count, string.Format("{0}/{1}", remainCount, maxCount));
                ColorSetter.SetColor(text_Count.gameObject, ColorSetter.State.Custom2);
            }
            else if (1 <= remainCount)
            {
                UIUtil.SetText(text_Count, string.Format("{0}/{1}", remainCount, maxCount));
                ColorSetter.SetColor(text_Count.gameObject, ColorSetter.State.Custom1);
            }
        }
    }
}
