/*
 * Runs the popup where a player card is put up for auction. Open hands a SetInfo to Apply, which
 * fills the card, the price graph and the keypad, and resets the sale type to Bid and the time to
 * the first option. The keypad writes each amount back into inputPrice through
 * RefreshFromKeypadAction. The toggle handlers write saleType and registTimeID into the same
 * object, and each change re-checks RefreshRegistButton. OnClickRegist checks the derived fee
 * against gold and, after confirmation, passes the listing to onRegist. ClosePopup resets the
 * toggles and calls onClose.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using MyClub;
using Unit;
using System.Collections.Generic;
using Auction;
using Auction.Regist;
using SetInfo = Auction.Regist.SetInfo;
using Utility = Manage.Utility;

/// <summary>
/// 경매 : 선수 등록 화면.
/// </summary>
public class AuctionRegistBoxUI : UIBase
{
    #region Serialize Unity Editor.

    [SerializeField]
    PopupFrameUI frameUI;

    [SerializeField]
    AuctionPopupCardUI cardUI;

    [SerializeField]
    AuctionBidGraphUI graphUI;

    [SerializeField]
    AuctionKeypadUI keypadUI;

    [SerializeField]
    Unit.UnitStringUI unitStrings;

    [SerializeField]
    Text text_DefaultPrice;

    [SerializeField]
    Text text_InputPrice;

    [SerializeField]
    Text text_InputPriceTitle;

    [SerializeField]
    Text text_RegistBtnLeft;

    [SerializeField]
    Text text_RegistBtnCenter;

    [SerializeField]
    Text text_PriceViewerTitle;

    [SerializeField]
    Text[] toggles_Names;

    [SerializeField]
    Button button_Regist;

    [SerializeField]
    Toggle[] toggles_SaleType;

    [SerializeField]
    Toggle[] toggles_RegistTime;

    [SerializeField]
    ToggleGroup toggleGroup_SaleType;

    [SerializeField]
    ToggleGroup toggleGroup_RegistTime;

    [SerializeField]
    GameObject go_RegistBtnIcon;

    [SerializeField]
    GameObject go_DefaultPriceGroup;

    [SerializeField]
    GameObject go_InputPriceGroup;

    [SerializeField]
    GameObject go_SaleTypeCheckboxGroup;

    #endregion Serialize Unity Editor.

    #region Local ValueType.

    /// <summary>
    /// Each value is the slot index passed to UnitStringUI.Set in ApplyString, so the member order
    /// has to match the slots on unitStrings; reordering them moves texts to other labels.
    /// </summary>
    private enum eString
    {
        Title,
        Cost,
        BidPlus,
        BidMinus,
        BidReset,
        InstantPrice,
        AuctionPrice,
        Hour_6,
        Hour_12,
        Hour_24,
        BidMax,
        Default,
        InstantRegist,
        GameMoneyInformTitle,
        Clear,
        Fees,
        RegistTitle,
    }

    #endregion Local ValueType.

    #region Local Variable.

    /// <summary>
    /// This is the caller's object: the handlers write saleType, registTimeID and inputPrice
    /// straight into it, and onRegist reads them from it.
    /// </summary>
    private SetInfo setInfo;
    /// <summary>
    /// While true, picking either sale type resets the keypad to defaultPrice; while false, only
    /// Apply seeds the keypad with it.
    /// </summary>
    private bool isSetDefaultPriceBySelect = true;

    #endregion Local Variable.

    #region Function.

    //
    // Static.
    //

    public static SetInfo GetSetInfo()
    {
        // Returns null when the popup was never created; if it exists but holds no SetInfo, it
        // returns a new one that is not stored on the UI.
        var ui = MainUI.GetUI<AuctionRegistBoxUI>(UI.AuctionRegistBoxUI);
        if (null != ui)
        {
            SetInfo curSetInfo = ui.setInfo;

            return curSetInfo == null ? new SetInfo() : curSetInfo;
        }

        return null;
    }

    public static AuctionRegistBoxUI Open(SetInfo setInfo)
    {
        if (setInfo == null)
            return null;

        var ui = MainUI.ActiveUI<AuctionRegistBoxUI>(UI.AuctionRegistBoxUI, new UIResc("MyClub", "Contents/MyClubRecruit/Auction", "AuctionRegistBoxUI"), 920, false, false);
        if (null != ui)
        {
            ui.Apply(setInfo);
        }

        UIUtil.SetActive(ui, true);

        return ui;
    }

    public static void Close()
    {
        var ui = MainUI.GetUI<AuctionRegistBoxUI>(UI.AuctionRegistBoxUI);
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

        // Both groups are switched off, then Bid and the first time option are re-highlighted, so
        // the next Open starts from these defaults. toggles_SaleType is indexed by the SellType
        // value, so its order in the editor must follow that enum.
        toggleGroup_RegistTime.SetAllTogglesOff();
        toggleGroup_SaleType.SetAllTogglesOff();
        ActiveToggle(toggles_SaleType, (int)SellType.Bid);
        ActiveToggle(toggles_RegistTime, 0);
    }

    public void Apply(SetInfo setInfo)
    {
        // This is stored before the null check, so passing null drops the previous object and
        // leaves the widgets as they were.
        this.setInfo = setInfo;

        if (setInfo == null)
            return;

        if (frameUI != null)
            frameUI.Apply(930501);

        if (cardUI != null)
            cardUI.Apply(setInfo.playerBase);

        if (graphUI != null)
            graphUI.Apply(setInfo.maxPrice, setInfo.avgPrice, setInfo.minPrice);

        // The keypad starts at defaultPrice, with minPrice and maxPrice as further arguments; each
        // change comes back through RefreshFromKeypadAction into inputPrice.
        if (null != keypadUI)
            keypadUI.Apply(RefreshFromKeypadAction, setInfo.defaultPrice, setInfo.minPrice, setInfo.maxPrice, true);

        // Together these set saleType to Bid and registTimeID to 1 (time toggle 0), and each one
        // already refreshes the button.
        OnClickAuctionType();
        OnClickRegistTime(0);

        UIUtil.SetText(text_DefaultPrice, string.Format("{0:n0}", setInfo.defaultPrice));

        RefreshRegistButton();
        RefreshPriceViewer();
        ApplyRegistTime();

        //무료인지? 유료인지?
        int AuctionImmediately = MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionImmediatelyRecruitOnOff);

        // The sale type checkboxes appear only when the config value is exactly 1; otherwise they
        // stay hidden with Bid selected.
        var activeType = AuctionImmediately == 1 ? true : false;

        UIUtil.SetActive(go_SaleTypeCheckboxGroup, activeType);

        if (isSetDefaultPriceBySelect == false)
        {
            keypadUI.SetNumbersAndRefresh(setInfo.defaultPrice);
        }
    }

    public void OnClose()
    {
        ClosePopup();
    }

    public void OnClickRegist()
    {
        // Only gold is checked. currentFees is recomputed from registTimeID and inputPrice on
        // every read, so it matches the toggles and the keypad at the moment of the click.
        long haveMoney = UserInfo.Inst.GetMoney(MoneyType.Gold);

        if (setInfo.currentFees > haveMoney)
        {
            MessageBoxUI.Open(MsgType.Ok,
                Utility.GetString(930900)); //해당 아이템을 판매하기에 충분한 수수료를 가지고 있지 않습니다.
        }
        else
        {
            // The confirmation uses year % 100, which keeps the last two digits (117 gives 17),
            // followed by the player's name.
            MessageBoxUI.Open(MsgType.OkCancel,
            onMsg: (msgID) =>
            {
                // Cancel only dismisses the dialog. On OK, onRegist gets the card UID, price, time
                // ID and the sale type as an int, and the popup closes even when onRegist is null.
                if (msgID == MsgID.Ok)
                {
                    if (setInfo.onRegist != null)
                        setInfo.onRegist(
                            setInfo.playerBase.cardUID,
                            setInfo.inputPrice,
                            setInfo.registTimeID,
                            (int)
                                setInfo.saleType);


                    OnClose();
                }
            },
            msg: Utility.GetStringFormat(930491, setInfo.playerBase.year % 100, setInfo.playerBase.name),
            ok: Utility.GetString(930408));
        }
    }

    /// <summary>
    /// Switches the sale to BuyOut, moves the highlight to toggle index (int)SellType.BuyOut, and
    /// refreshes the button and price titles; OnClickAuctionType does the same for Bid.
    /// </summary>
    public void OnClickInstantType()
    {
        if (setInfo != null)
            setInfo.saleType = SellType.BuyOut;

        if (null != keypadUI && isSetDefaultPriceBySelect == true)
        {
            keypadUI.SetNumbersAndRefresh(setInfo.defaultPrice);
        }

        ActiveToggle(toggles_SaleType, (int)setInfo.saleType);
        RefreshRegistButton();
        RefreshPriceViewer();
    }

    public void OnClickAuctionType()
    {
        if (setInfo != null)
            setInfo.saleType = SellType.Bid;

        if (null != keypadUI && isSetDefaultPriceBySelect == true)
        {
            keypadUI.SetNumbersAndRefresh(setInfo.defaultPrice);
        }

        ActiveToggle(toggles_SaleType, (int)setInfo.saleType);
        RefreshRegistButton();
        RefreshPriceViewer();
    }

    public void OnClickRegistTime(int index)
    {
        // Toggle index 0 gives registTimeID 1 and index 2 gives 3; this ID feeds the fee lookup
        // and onRegist.
        setInfo.registTimeID = index + 1;

        // The highlight changes only if index falls inside the array; an out-of-range index still
        // sets registTimeID.
        for (int i = 0; i < toggles_RegistTime.Length; i++)
        {
            if (i == index)
            {
                ActiveToggle(toggles_RegistTime, i);
                break;
            }
        }

        RefreshRegistButton();
    }

    //
    // Local.
    //

    private void ApplyString()
    {
        UnitStringUI.Set(unitStrings, (int)eString.Title, 930554);
        // The trailing arguments are format values: 10000 here, the hour counts for the three time
        // labels, and the commission rate from config for GameMoneyInformTitle.
        UnitStringUI.Set(unitStrings, (int)eString.Cost, 930511, 10000);
        UnitStringUI.Set(unitStrings, (int)eString.BidPlus, 930515);
        UnitStringUI.Set(unitStrings, (int)eString.BidMinus, 930516);
        UnitStringUI.Set(unitStrings, (int)eString.BidReset, 930517);
        UnitStringUI.Set(unitStrings, (int)eString.InstantPrice, 930549);
        UnitStringUI.Set(unitStrings, (int)eString.AuctionPrice, 930550);
        UnitStringUI.Set(unitStrings, (int)eString.Hour_6, 930536, 6);
        UnitStringUI.Set(unitStrings, (int)eString.Hour_12, 930536, 12);
        UnitStringUI.Set(unitStrings, (int)eString.Hour_24, 930536, 24);
        UnitStringUI.Set(unitStrings, (int)eString.BidMax, 930517);
        UnitStringUI.Set(unitStrings, (int)eString.Default, 930515);
        UnitStringUI.Set(unitStrings, (int)eString.InstantRegist, 900502);
        UnitStringUI.Set(unitStrings, (int)eString.GameMoneyInformTitle, 930555, MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuictionSalesCommissionRate));
        UnitStringUI.Set(unitStrings, (int)eString.Clear, 930551);
        UnitStringUI.Set(unitStrings, (int)eString.Fees, 930558);
        UnitStringUI.Set(unitStrings, (int)eString.RegistTitle, 930556);
    }

    private void ApplyRegistTime()
    {
        if (toggles_Names != null && toggles_Names.Length > 0)
        {
            List<int> registTimeList = MyClubAuctionRegisterCommissionTBL.GetRegisterTimeList();

            for (int i = 0; i < registTimeList.Count; ++i)
            {
                // List values are seconds. 1800 gives 0 hours and 0 days, so the minutes branch
                // shows 30. 43200 gives 12 hours. Any value of 86400 or more has Days ≥ 1 and is
                // labelled with 24.
                TimeSpan time = new TimeSpan(0, 0, registTimeList[i]);

                if (time.Hours < 1 && time.Days <= 0)
                {
                    UIUtil.SetText(toggles_Names[i], string.Format("{0} 분", time.Minutes));
                }
                else if (time.Days >= 1)
                {
                    UIUtil.SetText(toggles_Names[i], Utility.GetStringFormat(900821, 24));
                }
                else
                {
                    UIUtil.SetText(toggles_Names[i], Utility.GetStringFormat(900821, time.Hours));
                }
            }
        }
    }

    private void ClosePopup()
    {
        // The toggles are reset first, then the caller's onClose runs, then the popup hides.
        // setInfo stays stored, so GetSetInfo still returns it.
        Clear();

        if (setInfo.onClose != null)
            setInfo.onClose();

        SetActive(false);
    }

    private void RefreshRegistButton()
    {
        // Enabled when the type is Bid or BuyOut, inputPrice is at least defaultPrice and
        // registTimeID isn't -1. For example, a default of 5,000 with an input of 4,999 disables
        // it, and 5,000 enables it.
        bool isFullConditions =
            (
                (setInfo.saleType == SellType.Bid && setInfo.inputPrice >= setInfo.defaultPrice)
                || 
                (setInfo.saleType == SellType.BuyOut && setInfo.inputPrice >= setInfo.defaultPrice)
            )
            && setInfo.saleType != SellType.None
            && setInfo.registTimeID != -1;

        UIUtil.SetButtonEnabled(button_Regist, isFullConditions);
        UIUtil.SetActive(text_RegistBtnLeft, isFullConditions);
        UIUtil.SetActive(go_RegistBtnIcon, isFullConditions);
        UIUtil.SetActive(text_RegistBtnCenter, isFullConditions);

        UIUtil.SetText(text_RegistBtnCenter, Utility.GetStringFormat(930557, setInfo.currentFees));
    }

    private void RefreshFromKeypadAction(long value)
    {
        setInfo.inputPrice = value;
        UIUtil.SetText(text_InputPrice, string.Format("{0:n0}", setInfo.inputPrice));
        RefreshRegistButton();
    }

    private void RefreshPriceViewer()
    {
        switch (setInfo.saleType)
        {
            case SellType.None:
                go_DefaultPriceGroup.SetActive(false);
                go_InputPriceGroup.SetActive(false);
                UIUtil.SetText(text_PriceViewerTitle, string.Empty);
                break;
            case SellType.BuyOut:
                go_DefaultPriceGroup.SetActive(true);
                go_InputPriceGroup.SetActive(true);
                UIUtil.SetText(text_PriceViewerTitle, Utility.GetString(930505));
                UIUtil.SetText(text_InputPriceTitle,Utility.GetString(930553));
                break;
            case SellType.Bid:
                go_DefaultPriceGroup.SetActive(true);
                go_InputPriceGroup.SetActive(true);
                UIUtil.SetText(text_PriceViewerTitle, Utility.GetString(930504));
                UIUtil.SetText(text_InputPriceTitle, Utility.GetString(930552));
                break;
        }
    }

    /// <summary>
    /// Exactly one toggle is selected, with Custom1 colouring and isOn; all others get Custom0 and
    /// off. An index outside the array turns them all off.
    /// </summary>
    private void ActiveToggle(Toggle[] toggles, int activeIndex)
    {
        for (int i = 0; i < toggles.Length; ++i)
        {
            if (i == activeIndex)
            {
                ColorSetterUtil.SetColorSetter(toggles[i], ColorSetter.State.Custom1);
                toggles[i].isOn = true;
            }
            else
            {
                ColorSetterUtil.SetColorSetter(toggles[i], ColorSetter.State.Custom0);
                toggles[i].isOn = false;
            }
        }
    }

    #endregion Function.
}

namespace Auction
{
    namespace Regist
    {
        public class SetInfo
        {
            public int registTimeID;
            public long maxPrice;
            public long minPrice;
            public long avgPrice;
            public long inputPrice;
            public long currentInstant;
            public long defaultPrice;
            public SellType saleType = SellType.None;
            public PlayerBase playerBase;

            public System.Action onClose;
            public System.Action onClickRegist;
            public System.Action<int, long, int, int> onRegist;

            /// <summary>
            /// isAbleBid compares inputPrice, and isAbleInstant compares currentInstant, against
            /// defaultPrice; equal values count as allowed.
            /// </summary>
            public bool isAbleBid { get { return defaultPrice <= inputPrice; } }
            public bool isAbleInstant { get { return defaultPrice <= currentInstant; } }

            public bool isFirstGoods { get { return minPrice < 1; } }
            public long currentFees { get { return MyClub.Utility.GetAuctionRegistCommission(registTimeID, inputPrice); } }

            /// <summary>
            /// defaultPrice and onRegist are left untouched, so a reused instance keeps them;
            /// registTimeID returns to 0, not -1.
            /// </summary>
            public void Reset()
            {
                playerBase = null;
                maxPrice = 0;
                minPrice = 0;
                avgPrice = 0;
                inputPrice = 0;
                currentInstant = 0;
                onClose = null;
                onClickRegist = null;
                saleType = SellType.None;
                registTimeID = 0;
            }
        }
    }
}
