/*
 * Runs the popup for bidding on, or buying out, a listed player. Open passes an
 * Auction.Bid.SetInfo to Apply, which fills the card, graph and keypad and picks texts by
 * sellType. The keypad writes each typed amount into inputPrice through RefreshFromKeypadAction,
 * which re-checks the button. OnClickBid checks the configured extra cost and the gold for
 * inputPrice, then asks for confirmation. On OK it calls onBid with the typed price or onBuyout
 * with defaultPrice, and closes via ClosePopup, which also invokes onClose.
 */
using Auction.Bid;
using Unit;

using UnityEngine;
using UnityEngine.UI;
using System;
using Auction;
using Utility = Manage.Utility;

public class AuctionBidBoxUI : UIBase
{
    #region Serialize Unity Editor.

    [SerializeField]
    private GameObject go_DefaultPriceGroup;

    [SerializeField]
    private GameObject go_InputPriceGroup;

    [SerializeField]
    private GameObject go_Cost;

    [SerializeField]
    private Button button_Bid;

    [SerializeField]
    private Text text_DefaultPrice;

    [SerializeField]
    private Text text_DefaultPriceTitle;

    [SerializeField]
    private Text text_InputPrice;

    [SerializeField]
    private Text text_InputPriceTitle;

    [SerializeField]
    private Text text_PriceViewerTitle;

    [SerializeField]
    private Text text_Cost;

    [SerializeField]
    private Text text_BidButtonText;

    [SerializeField]
    private PopupFrameUI frameUI;

    [SerializeField]
    private AuctionPopupCardUI cardUI;

    [SerializeField]
    private AuctionBidGraphUI graphUI;

    [SerializeField]
    private AuctionKeypadUI keypadUI;

    [SerializeField]
    private Unit.UnitStringUI unitStrings;

    #endregion Serialize Unity Editor.

    #region Local ValueType.

    /// <summary>
    /// Configured cost type meaning no extra cost: OnClickBid then needs 0, and Apply hides the
    /// cost row.
    /// </summary>
    private const int FREE_COST_TYPE = 10;

    /// <summary>
    /// These are slot indices for UnitStringUI.Set in ApplyString, so the order must match the
    /// slots on unitStrings.
    /// </summary>
    private enum eString
    {
        Title,
        Cost,
        BidPlus,
        BidMinus,
        BidReset,
        BidMax,
        Default,
        InstantRegist,
        Clear,
        Input,
        Free,
        Bid,
    }

    #endregion Local ValueType.

    #region Local Variable.

    private Auction.Bid.SetInfo setInfo;

    #endregion Local Variable.

    #region Function.

    //
    // Static.
    //

    public static Auction.Bid.SetInfo GetSetInfo()
    {
        var ui = MainUI.GetUI<AuctionBidBoxUI>(UI.AuctionBidBoxUI);
        if (null != ui)
        {
            Auction.Bid.SetInfo curSetInfo = ui.setInfo;

            // Null when the popup was never created; if it exists without a SetInfo, a new one is
            // returned but not stored.
            return curSetInfo == null ? new Auction.Bid.SetInfo() : curSetInfo;
        }

        return null;
    }

    public static AuctionBidBoxUI Open(Auction.Bid.SetInfo setInfo)
    {
        // A null setInfo opens nothing; otherwise Apply fills the widgets before the popup is
        // activated.
        if (setInfo == null)
            return null;

        var ui = MainUI.ActiveUI<AuctionBidBoxUI>(UI.AuctionBidBoxUI, new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "AuctionBidBoxUI"), 920, false, false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }

        UIUtil.SetActive(ui, true);

        return ui;
    }

    public static void Close()
    {
        var ui = MainUI.GetUI<AuctionBidBoxUI>(UI.AuctionBidBoxUI);
        if (null != ui)
            ui.ClosePopup();
    }

    //
    // Override.
    //

    public override void Init()
    {
        base.Init();
        if (frameUI != null)
            frameUI.Init();

        if (cardUI != null)
            cardUI.Init();

        if (graphUI != null)
            graphUI.Init();

        ApplyString();
    }

    public override bool Shuts()
    {
        ClosePopup();

        return true;
    }

    public override void Clear()
    {
        base.Clear();
    }

    //
    // Member.
    //

    public void Apply(Auction.Bid.SetInfo setInfo)
    {
        this.setInfo = setInfo;
        
        if (setInfo == null)
            return;
        
        if (frameUI != null)
            frameUI.Apply(930910);
        
        if (cardUI != null)
            cardUI.Apply(setInfo.playerBase);
        
        if (graphUI != null)
            graphUI.Apply(setInfo.maxPrice, setInfo.avgPrice, setInfo.minPrice);
        
        // The keypad starts at inputPrice, and its last argument is true only when sellType is
        // Bid.
        if (keypadUI != null)
            keypadUI.Apply(RefreshFromKeypadAction, setInfo.inputPrice, setInfo.minPrice, setInfo.maxPrice, setInfo.sellType == MyClub.SellType.Bid);
        
        UIUtil.SetText(text_DefaultPrice, string.Format("{0:n0}", setInfo.defaultPrice));
        // The button caption depends on the type: BuyOut uses one string, while Bid and None share
        // the other.
        UIUtil.SetText(text_BidButtonText, Utility.GetString(setInfo.sellType == MyClub.SellType.BuyOut ? 930430 : 930429));

        //무료인지? 유료인지?
        int AuctionImmediatelyRecruitCost = MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionImmediatelyRecruitCost);
        // The cost row is hidden for any Bid and when the cost type equals FREE_COST_TYPE;
        // otherwise it shows the configured cost value.
        if (AuctionImmediatelyRecruitCost == FREE_COST_TYPE || setInfo.sellType == MyClub.SellType.Bid)
        {
            UIUtil.SetActive(go_Cost, false);
        }
        else
        {
            UIUtil.SetActive(go_Cost, true);
            UIUtil.SetText(text_Cost, MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionImmediatelyRecruitValue));
        }

        RefreshRegistButton();
        RefreshPriceViewer();
    }

    public void OnClose()
    {
        ClosePopup();
    }

    public void OnClickBid()
    {
        if (setInfo == null)
            return;

        // 현재 돈 계산.
        int costType = MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionImmediatelyRecruitCost);
        // Under FREE_COST_TYPE both needCost and currentMoney are 0, so the next check passes.
        // Otherwise the config cost type is read as a MoneyType, and that currency's balance is
        // compared.
        long needCost =
            (costType != FREE_COST_TYPE ? MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionImmediatelyRecruitValue) : 0);

        long currentMoney =
            (costType != FREE_COST_TYPE ? UserInfo.Inst.GetMoney((MoneyType)costType) : 0);

        // 구입 입찰일경우 확인
        if (currentMoney < needCost && setInfo.sellType == MyClub.SellType.BuyOut)
        {
            string costName = string.Empty;
            switch ((MoneyType)costType)
            {
                case MoneyType.Gold: costName = Utility.GetString(900704); break;
                case MoneyType.Cash: costName = Utility.GetString(900705); break;
                case MoneyType.Mileage: costName = Utility.GetString(900706); break;
            }

            MessageBoxUI.Open(MsgType.Ok, Utility.GetStringFormat(930919, costName));
            return;
        }

        // Every type also needs gold covering inputPrice; for a buyout that is the keypad value,
        // not the defaultPrice that onBuyout receives.
        if (setInfo.inputPrice > UserInfo.Inst.GetMoney(MoneyType.Gold))
        {
            MessageBoxUI.Open(MsgType.Ok, Utility.GetStringFormat(930919, Utility.GetString(900081)));
            return;
        }

        // The message and OK caption IDs depend on sellType: Bid gets one pair, BuyOut and None
        // the other. The message uses year % 100 and the name.
        MessageBoxUI.Open(
            msgType: MsgType.OkCancel,
            onMsg: (msgID) =>
            {
                if (msgID == MsgID.Ok)
                {
                    // A None type calls neither callback but still closes the popup.
                    switch (setInfo.sellType)
                    {
                        case MyClub.SellType.Bid:
                            if (setInfo.onBid != null)
                                setInfo.onBid(setInfo.tradeNum, setInfo.inputPrice);
                            break;
                        case MyClub.SellType.BuyOut:
                            if (setInfo.onBuyout != null)
                                setInfo.onBuyout(setInfo.tradeNum, setInfo.defaultPrice);
                            break;
                    }

                    OnClose();
                }
            },
            msg: Utility.GetStringFormat( setInfo.sellType == MyClub.SellType.Bid ? 930917 : 930918 , setInfo.playerBase.year % 100, setInfo.playerBase.name),
            ok: Utility.GetString( setInfo.sellType == MyClub.SellType.Bid ? 930913 : 930920 ));
    }

    //
    // Local.
    //

    private void ApplyString()
    {
        UnitStringUI.Set(unitStrings, (int)eString.Title, 930554);
        UnitStringUI.Set(unitStrings, (int)eString.Cost, 930511, 10000);
        UnitStringUI.Set(unitStrings, (int)eString.BidPlus, 930515);
        UnitStringUI.Set(unitStrings, (int)eString.BidMinus, 930516);
        UnitStringUI.Set(unitStrings, (int)eString.BidReset, 930517);
        UnitStringUI.Set(unitStrings, (int)eString.BidMax, 930517);
        UnitStringUI.Set(unitStrings, (int)eString.Default, 930515);
        UnitStringUI.Set(unitStrings, (int)eString.InstantRegist, 900502);
        UnitStringUI.Set(unitStrings, (int)eString.Clear, 930914);
        UnitStringUI.Set(unitStrings, (int)eString.Input, 930551);
        UnitStringUI.Set(unitStrings, (int)eString.Free, 900508);
        UnitStringUI.Set(unitStrings, (int)eString.Bid, 930913);
    }

    private void ClosePopup()
    {
        // Only base.Clear runs here; setInfo stays stored, and onClose runs before the popup is
        // hidden.
        Clear();

        if (setInfo.onClose != null)
            setInfo.onClose();

        SetActive(false);
    }

    private void RefreshRegistButton()
    {
        // Enabled for Bid or BuyOut once inputPrice reaches defaultPrice. A default of 2,000 with
        // an input of 1,999 stays disabled; None never enables it.
        bool isFullConditions =
            ((setInfo.sellType == MyClub.SellType.Bid && setInfo.inputPrice >= setInfo.defaultPrice)
                || (setInfo.sellType == MyClub.SellType.BuyOut && setInfo.inputPrice >= setInfo.defaultPrice))
                && setInfo.sellType != MyClub.SellType.None;

        UIUtil.SetButtonEnabled(button_Bid, isFullConditions);
    }
    
    private void RefreshFromKeypadAction(long value)
    {
        // In this class inputPrice changes only here, so the gold check in OnClickBid uses the
        // last keypad value.
        setInfo.inputPrice = value;
        UIUtil.SetText(text_InputPrice, string.Format("{0:n0}", setInfo.inputPrice));
        RefreshRegistButton();
    }

    private void RefreshPriceViewer()
    {
        switch (setInfo.sellType)
        {
            case MyClub.SellType.None:
                UIUtil.SetActive(go_DefaultPriceGroup, false);
                UIUtil.SetActive(go_InputPriceGroup, false);
                UIUtil.SetText(text_PriceViewerTitle, string.Empty);
                break;
            case MyClub.SellType.BuyOut:    // 즉시입찰
                // A buyout hides the default price group and keeps only the input group; Bid shows
                // both and also sets the default price title.
                UIUtil.SetActive(go_DefaultPriceGroup, false);
                UIUtil.SetActive(go_InputPriceGroup, true);
                UIUtil.SetText(text_PriceViewerTitle, Utility.GetString(930549));
                UIUtil.SetText(text_InputPriceTitle, Utility.GetString(930553));
                break;
            case MyClub.SellType.Bid:       // 경매
                UIUtil.SetActive(go_DefaultPriceGroup, true);
                UIUtil.SetActive(go_InputPriceGroup, true);
                UIUtil.SetText(text_DefaultPriceTitle, Utility.GetString(930756));
                UIUtil.SetText(text_PriceViewerTitle, Utility.GetString(930504));
                UIUtil.SetText(text_InputPriceTitle, Utility.GetString(930552));
                break;
        }
    }

    #endregion Function.
}
