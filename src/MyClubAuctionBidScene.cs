/*
 * Runs the auction bid sub-scene. Enter activates the bid UI, connects its callbacks to this
 * class's handlers, keeps it hidden and sends a bid-list request. Apply shows and fills the UI
 * when the scene calls it. Each handler turns a UI event into a protocol request, a player detail
 * popup or a sub-scene change. Exit clears the UI and releases it.
 */
using UnityEngine;
using MyClub;

public class MyClubAuctionBidScene : MyClubSubScene, IScene {
    #region base
    public MyClubAuctionBidScene(MyClubScene root, Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene) {
    }
    public MyClubAuctionBidSceneUI subSceneUI { get; private set; }
    public override void Enter() {
        base.Enter();

        MainTopUI.Active(930822, null, null);
        // If activation returns null, no callbacks are wired, but the bid-list request below is
        // still sent.
        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubAuctionBidSceneUI>(MyClubSceneUI.UIType.AuctionBid, true);
        if( null != subSceneUI ) {
            subSceneUI.Init();
            subSceneUI.onGoodsAction = OnGoodsAction;
            // An expiring item leads to a full bid-list re-request; OnBidList ignores the goods
            // argument.
            subSceneUI.onGoodsExpire = OnBidList;
            subSceneUI.onRefresh = OnClickRefresh;
            subSceneUI.onClickRecord = OnClickRecord;
            subSceneUI.onClickInterest = OnClickInterest;
            subSceneUI.onCardLongPress = OnCardLongPress;
            subSceneUI.onClickTab = OnClickSceneChange;
            // The UI stays hidden until Apply sets it active and fills it.
            UIUtil.SetActive(subSceneUI, false);
        }

        sceneProtocol.OnSend_R_AUCTION_BID_LIST();
    }

    public override void Exit() {
        // The null check covers an Enter where activation returned null.
        if (null != subSceneUI)
            subSceneUI.Clear();
        subSceneUI = null;
        sceneUI.InactiveSubSceneUI<MyClubAuctionBidSceneUI>(MyClubSceneUI.UIType.AuctionBid);

        base.Exit();
    }

    /// <summary>
    /// Back and OnBack do the same thing: they switch to the main menu sub-scene and return true.
    /// </summary>
    public override bool Back()
    {
        scene.ChangeSubScene(MyClubSubScene.Type.MainMenu, false);

        return true;
    }
    #endregion


    #region IScene
    public bool OnBack() {
        scene.ChangeSubScene(MyClubSubScene.Type.MainMenu, false);

        return true;
    }

    public bool OnMove(int subScene, int subTab) {
        // No sub-scene or tab move is handled here, whatever the arguments.
        return false;
    }

    public void Apply()
    {
        // Without a UI, Apply does nothing, so nothing is shown.
        if( null != subSceneUI ) {
            subSceneUI.SetActive(true);
            subSceneUI.Apply();
        }        
    }
    #endregion




    #region Method
    public void Refresh() {
        if( null != subSceneUI ) {
            subSceneUI.Refresh();
        }
    }

    public void Adjust_Interest() {
        if( null != subSceneUI ) {
            subSceneUI.Adjist_Interest();
        }
    }

    private void OnClickRefresh() {
        // The UI's action timer is run before the list is requested again.
        subSceneUI.OnActionTimer();
        sceneProtocol.OnSend_R_AUCTION_BID_LIST();
    }

    private void OnBidList(MyClub.AuctionGoods goods) {
        sceneProtocol.OnSend_R_AUCTION_BID_LIST();
    }

    private void OnGoodsAction(MyClub.AuctionGoods goods) {
        // Items that are in progress or waiting do nothing; only Fail or Success items send a
        // request.
        switch( goods.sellState ) {
            case MyClub.SellState.Ing:
            case MyClub.SellState.Wating:
                break;

            case MyClub.SellState.Fail:
            case MyClub.SellState.Success:
                // 낙찰실패시에도 구매자 리스트를 볼수 있도록 한다.
                sceneProtocol.OnSend_R_AUCTION_RECV_BIDDER(goods.tradeNo);
                break;
        }
    }
        
    private void OnClickInterest( PlayerBase pBase ) {
        // Two callbacks are passed in, the first sending a favorite removal and the second an
        // addition; OnInterestCheck decides which one runs.
        Utility.OnInterestCheck(pBase,
            (int cardTID) => {
                sceneProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_REMOVE(cardTID);
            },
            (int cardTID) => {
                sceneProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_ADD(cardTID);
            }
        );
    }

    private void OnCardLongPress(PlayerBase pBase) {
        // A long press with no player is ignored.
        if( null == pBase ) { return; }

        // The shared setInfo is overwritten field by field for a stat view of a player that is not
        // the user's own, then passed to Open.
        PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;
        setInfo.isMyPlayer = false;
        setInfo.pBase = pBase;
        setInfo.currType = PlayerDetailBoxUI.UIType.Stat;
        PlayerDetailBoxUI.Open(setInfo); 
    }

    private void OnClickSceneChange(MyClubSubScene.Type type) {
        scene.ChangeSubScene(type, false);
    }

    private void OnClickRecord() {
        sceneProtocol.OnSend_R_AUCTION_HISTORY_BUY();
    }
    #endregion
}
