/*
 * Shows the auction bid page. It reads the bid list from the auction manager, splits it into pages
 * and renders the current page as Bid-type goods. An empty-state object is shown when the current
 * page has no items. Apply also sets up the refresh control and tabs, while Refresh only redoes
 * the paging.
 */
using UnityEngine;
using UnityEngine.UI;
using MyClub;

public class MyClubAuctionBidSceneUI : MyClubAuctionPageUI {
    #region UI
    [SerializeField] GameObject go_Empty;
    [SerializeField] Text text_Empty;
    #endregion


    #region properties
    /// <summary>
    /// The bid list is looked up through the singleton on each access, so the current manager data
    /// is always read.
    /// </summary>
    private MyClub.AuctionBid bidMgr { get { return Singleton<MyClubManager>.Inst.auctionMgr.bid; } }
    #endregion


    #region method
    public override void Init() {
        base.Init();

        UIUtil.SetText(text_Empty, 930778);
    }

    public override void Clear() {
        base.Clear();
    }

    public override void Apply() {
        base.Apply();

        // The page is built from the whole bid list and its count before the current page's goods
        // are rendered.
        SetPage(bidMgr.lst, bidMgr.lst.Count);
        SetGoodsList(setInfo.lstCurrPage, MyClubAuctionGoodsUI.Type.Bid);
        SetRefresh();
        SetTab();

        // For example, an empty bid list gives a page count of 0, so the empty message is shown.
        UIUtil.SetActive(go_Empty, setInfo.lstCurrPage.Count < 1);
    }

    public override void Refresh() {
        base.Refresh();

        SetPage(bidMgr.lst, bidMgr.lst.Count);
        SetGoodsList(setInfo.lstCurrPage, MyClubAuctionGoodsUI.Type.Bid);
        UIUtil.SetActive(go_Empty, setInfo.lstCurrPage.Count < 1);
    }

    public override void SetTab() {
        base.SetTab();

        if( null != uiTab) {
            // The AuctionBid sub-scene's tab list is applied with AuctionBid as the selected tab.
            uiTab.Apply(Utility.GetSubSceneTypeList(MyClubSubScene.Type.AuctionBid), MyClubSubScene.Type.AuctionBid);
        }
    }

    public void OnClickPrev() {
        // Prev and Next differ only in the first argument, true for the previous page and false
        // for the next.
        Refreh_Page(true, bidMgr.lst, MyClubAuctionGoodsUI.Type.Bid);
    }

    public void OnClickNext() {
        Refreh_Page(false, bidMgr.lst, MyClubAuctionGoodsUI.Type.Bid);
    }
    #endregion
}
