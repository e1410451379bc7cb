/*
 * Drives the auction registration (selling) screen. Enter wires the registration UI's events to
 * handlers here, keeps the UI hidden and requests the registered goods list; Apply later shows and
 * fills the UI. A listing starts from a small card list box of inventory players filtered for
 * auction, where one pick leads to a registration info request. Tapping a listed item acts on its
 * sell state: it offers a cancel while waiting, or sends a seller receive request once the sale
 * has succeeded or failed. Refresh clicks and expiring items both re-request the registered list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyClubAuctionRegistScene : MyClubSubScene, IScene
{
    public MyClubAuctionRegistScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene) :
        base(root, type, bRootScene, bBackScene)
    {
    }

    public MyClubAuctionRegistSceneUI subSceneUI { get; private set; }
    
    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(930823, null); 

        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubAuctionRegistSceneUI>(MyClubSceneUI.UIType.AuctionRegist);

        if (null != subSceneUI)
        {
            subSceneUI.Init();
            // Here onRegist opens the player picker rather than sending a registration.
            subSceneUI.onRegist             = OnOpenSmallBox;   
            subSceneUI.onGoodsAction        = OnGoodsAction;
            // An expiring item reloads the whole registered list.
            subSceneUI.onGoodsExpire        = OnRegistList;
            subSceneUI.onRefresh            = OnClickRefresh;
            subSceneUI.onClickInterest      = OnClickInterest;
            subSceneUI.onCardLongPress      = OnCardLongPress;
            subSceneUI.onClickRecord        = OnClickRecord;   
            subSceneUI.onClickTab           = OnClickSceneChange;
            // Hidden until Apply shows it.
            UIUtil.SetActive(subSceneUI, false);
        }

        // No page argument is sent; the whole registered list is requested.
        sceneProtocol.OnSend_R_AUCTION_REGIST_LIST();
    }

    public override void Exit()
    {
        // Only the UI is cleared and inactivated here; the registration manager's state is left as
        // it is.
        if (null != subSceneUI)
            subSceneUI.Clear();
        subSceneUI = null;

        sceneUI.InactiveSubSceneUI<MyClubAuctionRegistSceneUI>(MyClubSceneUI.UIType.AuctionRegist);

        base.Exit();
    }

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

    public void Adjust_Interest()
    {
        if (null != subSceneUI)
            subSceneUI.Adjist_Interest();
    }

    private void OnClickRefresh()
    {
        // Starts the page UI's refresh timer before re-requesting the list.
        subSceneUI.OnActionTimer();

        sceneProtocol.OnSend_R_AUCTION_REGIST_LIST();
    }

    private void OnRegistList(MyClub.AuctionGoods goods)
    {
        sceneProtocol.OnSend_R_AUCTION_REGIST_LIST();
    }

    /// <summary>
    /// 스몰박스를 연다.
    /// </summary>
    private void OnOpenSmallBox()
    {
        // Fills the picker's settings: text ids for the title, ok button, errors, count and empty
        // messages, a descending sort and a single selection. The candidates are the inventory
        // players that GetAuctionRegistable keeps.
        SmallCardListBoxUI.SetInfo setInfo  = SmallCardListBoxUI.GetSetInfo();
        if (setInfo != null)
        {
            int registMax = MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionRegistMax);

            setInfo.Reset();
            setInfo.titleNo             = 930405;
            setInfo.okNo                = 930406;
            setInfo.errorTitleNo        = 930408;
            setInfo.errorMsgNo          = 930407;
            setInfo.countMsgNo          = 930091;
            setInfo.emptyMsgNo          = 930497;
            setInfo.isSortDesc          = true;
            setInfo.isSelMove           = true;
            // A selectCount of 1 matches OnClickSlotPlayer, which uses only the first selected
            // player.
            setInfo.selectCount         = 1;

            setInfo.lstPlayerBase       = MyClub.Utility.GetAuctionRegistable(Singleton<MyClubManager>.Inst.roster.GetInvenPlayers());
            setInfo.onOk                = OnClickSlotPlayer;
        }

        SmallCardListBoxUI.Open(setInfo);
    }
    
    private void OnClickSlotPlayer(List<PlayerBase> selLst)
    {
        // An empty selection does nothing. Otherwise the first player's cardTID and cardUID go to
        // the registration info request.
        if (selLst.Count < 1)
            return;

        OnOpenRegistBox(selLst[0].cardTID, selLst[0].cardUID);
    }

    private void OnOpenRegistBox(int cardTID, int cardUID)
    {
        sceneProtocol.OnSend_R_AUCTION_REGIST_INFO(cardTID, cardUID);
    }
    
    private void OnRegist(int cardUID, long price, int timeTID, int sellType)
    {
        // Sends the registration with the card's cardUID, a long price, timeTID and sellType.
        sceneProtocol.OnSend_R_AUCTION_REGIST(cardUID, price, timeTID, sellType);
    }

    private void OnGoodsAction(MyClub.AuctionGoods goods)
    {
        // Waiting items can be cancelled after an Ok/Cancel confirmation, and in-progress items
        // ignore the tap. Finished items, whether sold or not, send R_AUCTION_RECV_SELLER for
        // their trade number.
        switch (goods.sellState)
        {
            case MyClub.SellState.Wating:
                MessageBoxUI.Open(MsgType.OkCancel,
                                MsgID =>
                                {
                                    // Only the Ok result sends the cancel.
                                    if (MsgID == MsgID.Ok)
                                        sceneProtocol.OnSend_R_AUCTION_REGIST_CANCEL(goods.tradeNo);
                                },
                                Manage.Utility.GetString(930818), Manage.Utility.GetString(930819));
                break;

            case MyClub.SellState.Ing:
                break;

            case MyClub.SellState.Success:
            case MyClub.SellState.Fail:
                sceneProtocol.OnSend_R_AUCTION_RECV_SELLER(goods.tradeNo);
                break;
        }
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
        // A null player is ignored. Otherwise the detail box opens on the Stat tab, showing a
        // player that is not the user's.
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

    private void OnClickRecord()
    {
        // Requests the registration history.
        sceneProtocol.OnSend_R_AUCTION_HISTORY_REGIST();
    }
}
