/*
 * Drives the auction recruit (buying) screen. On entry it wires the recruit UI's events to
 * handlers here, keeps the UI hidden, requests page 1 of the default list and opens the search
 * box. Later, Apply shows and fills the UI, Refresh redraws it and Adjust_Interest updates
 * interest marks. Every list request picks the default list or a filtered search by
 * recruitMgr.isDefault, takes its page from recruitMgr.currPage and, for searches, re-sends the
 * filters kept in searchInfo. Exit tears the UI down and clears the recruit manager's state.
 */
using UnityEngine;

public class MyClubAuctionRecruitScene : MyClubSubScene, IScene
{
    public MyClubAuctionRecruitScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene) :
        base(root, type, bRootScene, bBackScene)
    {
    }

    public MyClubAuctionRecruitSceneUI subSceneUI { get; private set; }

    /// <summary>
    /// Filters of the last confirmed detail search. They are re-sent on every page change, refresh
    /// and expiry while the list is not the default one, and Enter resets them to a new empty
    /// instance.
    /// </summary>
    public MyClub.AuctionSearchInfo searchInfo { get; private set; }

    /// <summary>
    /// Read through the manager singleton on each access, not cached, so it matches the same
    /// recruit state the UI class reads.
    /// </summary>
    private MyClub.AuctionRecruit recruitMgr { get { return Singleton<MyClubManager>.Inst.auctionMgr.recruit; } }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(930821, null);

        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubAuctionRecruitSceneUI>(MyClubSceneUI.UIType.AuctionRecruit);

        if (null != subSceneUI)
        {
            subSceneUI.Init();
            subSceneUI.onGoodsAction        = OnGoodsAction;
            subSceneUI.onGoodsExpire        = OnGoodsExpire;
            subSceneUI.onClickPrev          = OnClickPrev;
            subSceneUI.onClickNext          = OnClickNext;
            subSceneUI.onClickRefresh       = Refresh_Timer;
            subSceneUI.onClickDetailSearch  = OnClickDetail;
            subSceneUI.onClickInterest      = OnClickInterest;
            subSceneUI.onCardLongPress      = OnCardLongPress;
            subSceneUI.onClickTab           = OnClickSceneChange;
            // The UI stays hidden here; only Apply makes it visible.
            subSceneUI.SetActive(false);
        }

        // Each visit starts with empty filters, so a search from an earlier visit is not reused.
        searchInfo = new MyClub.AuctionSearchInfo();

        // Opening the screen asks for the first page of the default list.
        sceneProtocol.OnSend_R_AUCTION_DEFAULT_LIST(1);

        AuctionSearchBoxUI.SetInfo setInfo  = new AuctionSearchBoxUI.SetInfo();
        setInfo.Reset();
        setInfo.onDetailConfirm             = OnDetailConfirm;
        // The search box gets freshly reset settings whose confirm callback is OnDetailConfirm,
        // the same wiring that OnClickDetail uses.
        AuctionSearchBoxUI.Active(setInfo);
    }

    public override void Exit()
    {
        // The UI is cleared before it is inactivated. Dropping the reference turns later Apply,
        // Refresh and Adjust_Interest calls into no-ops.
        if (null != subSceneUI)
            subSceneUI.Clear();
        subSceneUI = null;

        sceneUI.InactiveSubSceneUI<MyClubAuctionRecruitSceneUI>(MyClubSceneUI.UIType.AuctionRecruit);

        // Clearing the recruit state keeps this visit's list and page from appearing on the next
        // Enter.
        recruitMgr.Clear();

        base.Exit();
    }

    /// <summary>
    /// Back and OnBack both return to the main menu and report the back press as handled.
    /// </summary>
    public override bool Back()
    {
        scene.ChangeSubScene(MyClubSubScene.Type.MainMenu, false);

        return true;
    }

    public bool OnBack()
    {
        scene.ChangeSubScene(MyClubSubScene.Type.MainMenu, false);

        return true;
    }

    public bool OnMove(int subScene, int subTab)
    {
        // Returns false for every request, so this screen handles no move requests.
        return false;
    }

    public void Apply()
    {
        if (null != subSceneUI)
        {
            subSceneUI.SetActive(true);
            subSceneUI.Apply();
        }
    }

    public void Refresh()
    {
        if (null != subSceneUI)
            subSceneUI.Refresh();
    }

    /// <summary>
    /// Starts the refresh button's cooldown and then re-requests the current page. For example, on
    /// page 3 of a search it sends the stored filters with page 3.
    /// </summary>
    public void Refresh_Timer()
    {
        if (null != subSceneUI)
            subSceneUI.Refresh_Timer();

        if (recruitMgr.isDefault)
            sceneProtocol.OnSend_R_AUCTION_DEFAULT_LIST(recruitMgr.currPage);
        else
            sceneProtocol.OnSend_R_AUCTION_SEARCH(searchInfo.lstRes, recruitMgr.currPage, searchInfo.lstsellType);
    }

    public void Adjust_Interest()
    {
        if (null != subSceneUI)
            subSceneUI.Adjist_Interest();       
    }

    /// <summary>
    /// Asks the server for the tapped item's details by its trade number.
    /// </summary>
    private void OnGoodsAction(MyClub.AuctionGoods goods)
    {
        sceneProtocol.OnSend_R_AUCTION_GOODS_INFO(goods.tradeNo);
    }

    /// <summary>
    /// When an item's time runs out, the current page is fetched again with the same branching as
    /// Refresh_Timer, but no cooldown is started.
    /// </summary>
    private void OnGoodsExpire(MyClub.AuctionGoods goods)
    {
        if (recruitMgr.isDefault)
            sceneProtocol.OnSend_R_AUCTION_DEFAULT_LIST(recruitMgr.currPage);
        else
            sceneProtocol.OnSend_R_AUCTION_SEARCH(searchInfo.lstRes, recruitMgr.currPage, searchInfo.lstsellType);
    }

    private void OnClickInterest(PlayerBase pBase)
    {
        // OnInterestCheck chooses between the two callbacks: the first sends a favorite removal
        // and the second a favorite add for the given cardTID.
        MyClub.Utility.OnInterestCheck(pBase,
                (int cardTID) =>
                {
                    sceneProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_REMOVE(cardTID);
                },
                (int cardTID) =>
                {
                    sceneProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_ADD(cardTID);
                });
    }

    private void OnCardLongPress(PlayerBase pBase)
    {
        // A null player is ignored. Otherwise the settings from PlayerDetailBoxUI.setInfo are set
        // to show a player that is not the user's, opened on the Stat tab.
        if (pBase == null)
            return;

        PlayerDetailBoxUI.SetInfo setInfo   = PlayerDetailBoxUI.setInfo;
        setInfo.isMyPlayer                  = false;
        setInfo.pBase                       = pBase;
        setInfo.currType                    = PlayerDetailBoxUI.UIType.Stat;

        PlayerDetailBoxUI.Open(setInfo);
    }

    private void OnClickSceneChange(MyClubSubScene.Type type)
    {
        scene.ChangeSubScene(type, false);
    }

    /// <summary>
    /// The page number comes from currPage - 1 with no bound check here; the UI disables the Prev
    /// button while recruitMgr.isMinPage holds.
    /// </summary>
    private void OnClickPrev()
    {
        if (recruitMgr.isDefault)
            sceneProtocol.OnSend_R_AUCTION_DEFAULT_LIST(recruitMgr.currPage - 1);
        else
            sceneProtocol.OnSend_R_AUCTION_SEARCH(searchInfo.lstRes, recruitMgr.currPage - 1, searchInfo.lstsellType);
    }

    /// <summary>
    /// Mirrors OnClickPrev with currPage + 1; the UI disables Next while recruitMgr.isMaxPage
    /// holds.
    /// </summary>
    private void OnClickNext()
    {
        if (recruitMgr.isDefault)
            sceneProtocol.OnSend_R_AUCTION_DEFAULT_LIST(recruitMgr.currPage + 1);
        else
            sceneProtocol.OnSend_R_AUCTION_SEARCH(searchInfo.lstRes, recruitMgr.currPage + 1, searchInfo.lstsellType);
    }

    private void OnClickDetail()
    {
        AuctionSearchBoxUI.SetInfo setInfo  = new AuctionSearchBoxUI.SetInfo();
        setInfo.Reset();
        setInfo.onDetailConfirm             = OnDetailConfirm;
        AuctionSearchBoxUI.Open(setInfo);
    }

    private void OnDetailConfirm(MyClub.AuctionSearchInfo info)
    {
        // searchInfo is replaced even when the confirmed filters have no lstRes entries. In that
        // case nothing is sent and the current list stays; otherwise the search restarts from page
        // 1.
        searchInfo = info;

        if (searchInfo.lstRes.Count < 1)
            return;

        sceneProtocol.OnSend_R_AUCTION_SEARCH(searchInfo.lstRes, 1, searchInfo.lstsellType);
    }
}
