/*
 * Shows one auction-goods slot, choosing between an empty placeholder, a registration prompt and a
 * goods card drawn by one of several panel classes. Apply hides every panel, then shows one: the
 * empty panel for null goods, the registration panel for goods that are not valid, or the goods
 * panel picked by Type. Each goods panel fills its texts, images, card and buttons from one
 * AuctionGoods. On each Update the active panel redraws its timer-driven parts until the goods
 * expire. Button, expiry, interest and long-press events go from the panels through this
 * component's private handlers to its public events. Init must run before Apply so that the cards
 * exist and the handlers are wired.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MyClub;

/// <summary>
/// Owns serialized sub-panels (plain classes) and switches between them. The stored Type decides
/// which goods panel Update, Adjust_Interest and SetGoods work on.
/// </summary>
public class MyClubAuctionGoodsUI : UIBase
{
    #region Static Variable & Tool Method
    /// <summary>
    /// Selects the goods panel. None is the default value of the type field, so Update and
    /// Adjust_Interest do nothing until Apply stores another value. Recruit and Interest share
    /// uiRecruitGoods in SetGoods, Update and Adjust_Interest.
    /// </summary>
    public enum Type
    {
        None,
        Recruit,
        Bid,
        Regist,
        Interest,
    }

    /// <summary>
    /// Placeholder shown when Apply receives null goods. It has no events, so its button is shown
    /// but never does anything.
    /// </summary>
    [System.Serializable]
    public class EmptyUI
    {
        // 판매상태 / 물품등록 버튼
        public Image image_SellState;
        public Button button_Action;

        // root
        public GameObject go_This;

        #region Sub Method
        /// <summary>
        /// Shows the root, sets the state image, then leaves the action button disabled with an
        /// empty label and no click handler bound.
        /// </summary>
        public void Apply()
        {
            SetActive(true);
            SetState();

            UIUtil.SetButtonEnabled(button_Action, false);
            UIUtil.SetButtonName(button_Action, string.Empty);
        }

        private void SetState()
        {
            // The MyClub sprite atlas is fetched from the AssetManager on every call. A null
            // image_SellState is skipped, so the panel works without that image.
            UnityEngine.U2D.SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<UnityEngine.U2D.SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "MyClub");
            if (null != image_SellState)
                UIUtil.SetImageWithAtlas(image_SellState, atlas, "MC_IMG_017");
        }

        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
        #endregion // Sub Method
    }

    /// <summary>
    /// Prompt shown when Apply receives goods whose isVaild is false. Its single button raises
    /// onRegist, which the outer Init connects to this component's onRegist event.
    /// </summary>
    [System.Serializable]
    public class RegistUI
    {
        public Unit.UnitStringUI stringUIs;
        public Image image_SellState;
        public Button button_Action;

        // root
        public GameObject go_This;

        /// <summary>
        /// Set by the outer Init. It stays null if Init never ran, and OnAction then does nothing.
        /// </summary>
        public System.Action onRegist;

        #region Sub Method
        /// <summary>
        /// Sets the labels, image and button again on each Apply, so the panel holds no state
        /// between calls apart from the onRegist delegate.
        /// </summary>
        public void Apply()
        {
            SetActive(true);
            SetStaticUIs();
            SetState();
            SetButton();
        }

        private void SetStaticUIs()
        {
            // Fills text slots 0 and 1 of the shared UnitStringUI from the string table; the ids
            // are fixed, so the text never depends on the goods.
            Unit.UnitStringUI.Set(stringUIs, 0, 930763);
            Unit.UnitStringUI.Set(stringUIs, 1, 930764);
        }

        private void SetState()
        {
            UnityEngine.U2D.SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<UnityEngine.U2D.SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "MyClub");
            if (null != image_SellState)
                UIUtil.SetImageWithAtlas(image_SellState, atlas, "MC_IMG_017");
        }

        private void SetButton()
        {
            // The button is always enabled here, unlike EmptyUI, and its click goes through
            // OnAction so that a null onRegist is tolerated.
            UIUtil.SetButtonEnabled(button_Action, true);
            UIUtil.SetButtonName(button_Action, 930758);
            UIUtil.SetButtonAction(button_Action, OnAction);
            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom0);
        }

        private void OnAction()
        {
            if (null != onRegist)
                onRegist();
        }
        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }
        #endregion // Sub Method
    }

    /// <summary>
    /// Base goods card: sell type, sell state, player card, card background, "my goods" marker,
    /// count and price texts, action button and favourite button. The subclasses override
    /// SetGoodsDesc, SetGoodsPrice, SetButton and SetActiveMy to choose texts and button state per
    /// sell type and sell state.
    /// </summary>
    [System.Serializable]
    public class GoodsUI
    {
        // 판매 타입 아이콘, 판매 상태
        public Image image_SellType;
        public Image image_SellState;

        // 텍스트
        public Text text_SellType;
        public Text text_SellState;
        public Text text_Desc_Count;
        public Text text_Count;
        public Text text_Desc_Price;
        public Text text_Price;

        public Image image_Bg_CardKind;
        public Image image_My;

        public Image image_button;
        public Button button_Action;

        public Button button_Favorite;

        public GameObject go_CardRoot;

        // root
        public GameObject go_This;

        /// <summary>
        /// Wired by the outer Init. Each is checked for null before it is invoked, so an unwired
        /// panel still draws but raises nothing.
        /// </summary>
        public System.Action<AuctionGoods> onGoodsAction;
        public System.Action<AuctionGoods> onGoodsExpire;
        public System.Action<PlayerBase> onClickInterest;
        public System.Action<PlayerBase> onCardLongPress;


        #region Sub Method
        /// <summary>
        /// Null after Clear and before the first successful Apply. Update and Adjust_Interest check
        /// for that; the Set methods assume it is set and are reached only through Apply, Update or
        /// Refresh_Button.
        /// </summary>
        protected AuctionGoods goods;
        
        /// <summary>
        /// Latch that stops Update from refreshing. It is true for goods that are already Success
        /// or Fail when applied, and it becomes true once remainTimer expires, so onGoodsExpire
        /// fires at most once for each Apply.
        /// </summary>
        private bool isExpireRemain = false;

        /// <summary>
        /// Small player card created once in Init under go_CardRoot and reused for every goods
        /// shown.
        /// </summary>
        private PlayerCard_Normal uiCard;

        /// <summary>
        /// Can be called again: the card is instantiated only when uiCard is null, while the
        /// long-press handler and the expiry latch are set on every call. The card starts hidden
        /// and only SetPlayer shows it.
        /// </summary>
        public virtual void Init()
        {
            if (null == uiCard)
            {
                uiCard = GameObject.Instantiate<PlayerCard_Normal>(AppResc.playerCard_Small);
                // Parenting, then unit scale and zero local position, keep the card on the root's
                // origin at the root's scale.
                uiCard.transform.SetParent(go_CardRoot.transform);
                uiCard.transform.localScale = Vector3.one;
                uiCard.transform.localPosition = Vector3.zero;
                UIUtil.SetActive(uiCard, false);
            }

            // Sends long presses on the card through OnCardLongPress to the panel's own
            // onCardLongPress event.
            if (null != uiCard)
                uiCard.onLongPress.Set(OnCardLongPress);

            isExpireRemain = false;
        }
        /// <summary>
        /// Drops the goods so that Update stops redrawing. Nothing on screen is reset here; the
        /// outer SetActiveAll hides the root right after.
        /// </summary>
        public virtual void Clear()
        {
            goods = null;
        }
        /// <summary>
        /// Meant to be driven every frame by the outer Update. It redraws the state text,
        /// description and button while the sale is still waiting or running. Example: an Ing sale
        /// whose remainTimer hits zero gets one last redraw, then onGoodsExpire(goods) once, and
        /// the latch then stops all later redraws.
        /// </summary>
        public virtual void Update()
        {
            if (goods == null)
                return;

            if (isExpireRemain == false)
            {
                // 바뀔수 잇으니 항상 호출해준다.
                SetSellState();
                SetGoodsDesc();
                SetButton();

                // 더이상 세팅할 것이 없으면 하지 마라.
                if (goods.remainTimer.isExpire)
                {
                    if (onGoodsExpire != null)
                        onGoodsExpire(goods);

                    // Set after the final redraw so the finished state stays on screen and no
                    // further expire events follow.
                    isExpireRemain = true;
                }
            }
        }

        /// <summary>
        /// Goods in SellState.None are rejected: the root stays hidden and this.goods is not
        /// replaced. When called through the outer SetGoods, the earlier Clear means goods stays
        /// null, so Update stays idle.
        /// </summary>
        public virtual void Apply(AuctionGoods goods)
        {            
            // Hides first so the root stays hidden if the rejection below returns early. The latch
            // is reset so that goods taking over a finished card start to tick again.
            SetActive(false);
            isExpireRemain = false;

            if (SellState.None == goods.sellState)
            {
                // 아이템이 잘못 설정됨.
                return;
            }            

            this.goods = goods;

            SetActive(true);
            // Must run after goods is assigned; it overrides the latch reset above for goods that
            // are already finished.
            SetActiveTimer();

            // Order here: static parts first (type, state, player, background, marker), then the
            // virtual texts and button that subclasses define, and the favourite button last.
            SetSellType();
            SetSellState();
            SetPlayer();
            SetCardKindBg();
            SetActiveMy();

            SetGoodsDesc();
            SetGoodsPrice();
            SetButton();
            SetFavorite();
        }

        /// <summary>
        /// Redraws only the parts that change over time, for callers that know the goods data has
        /// changed without a new Apply.
        /// </summary>
        public void Refresh_Button()
        {
            SetGoodsDesc();
            SetButton();
        }

        /// <summary>
        /// With no goods the favourite button is disabled. Otherwise its color shows whether the
        /// player's cardTID is in the interest list: Custom2 if it is, Custom1 if not. The button's
        /// enabled state is left unchanged in that case.
        /// </summary>
        public virtual void Adjust_Interest()
        {
            if (null == goods)
            {
                UIUtil.SetButtonEnabled(button_Favorite, false);
                return;
            }

            bool isReg = MyClub.Utility.IsInterest( goods.pBase.cardTID );

            if (null != button_Favorite)
                ColorSetterUtil.SetColorSetter_Graphics(button_Favorite, isReg ? ColorSetter.State.Custom2 : ColorSetter.State.Custom1);
        }

        /// <summary>
        /// Picks the label and icon from sellType. For any other value the label is cleared, but
        /// the icon keeps whatever sprite it had before.
        /// </summary>
        private void SetSellType()
        {
            switch (goods.sellType)
            {
                case SellType.BuyOut:
                    UIUtil.SetText(text_SellType, 930746);
                    SetImage(image_SellType, "MC_IMG_021");
                    break;
                case SellType.Bid:
                    UIUtil.SetText(text_SellType, 930745);
                    SetImage(image_SellType, "MC_IMG_022");
                    break;
                default:
                    UIUtil.SetText(text_SellType, string.Empty);
                    break;
            }
        }

        /// <summary>
        /// Also called on each Update, so the Wating and Ing texts count down live. Wating formats
        /// waitingTimer into a string-table format; Ing shows remainTimer directly. Only Fail uses
        /// the Custom1 text color. A state not listed here leaves the previous text and image in
        /// place.
        /// </summary>
        private void SetSellState()
        {
            switch (goods.sellState)
            {
                case SellState.Wating:
                    UIUtil.SetText(text_SellState, Manage.Utility.GetStringFormat(930749, goods.waitingTimer.ToTimerString(true)));
                    ColorSetter.SetColorGraphics(text_SellState.gameObject, ColorSetter.State.Custom0);
                    SetImage(image_SellState, "MC_IMG_019");
                    break;
                case SellState.Ing:
                    UIUtil.SetText(text_SellState, goods.remainTimer.ToTimerString(true));
                    ColorSetter.SetColorGraphics(text_SellState.gameObject, ColorSetter.State.Custom0);
                    SetImage(image_SellState, "MC_IMG_019");
                    break;
                case SellState.Success:
                    UIUtil.SetText(text_SellState, Manage.Utility.GetString(930747));
                    ColorSetter.SetColorGraphics(text_SellState.gameObject, ColorSetter.State.Custom0);
                    SetImage(image_SellState, "MC_IMG_020");
                    break;
                case SellState.Fail:
                    UIUtil.SetText(text_SellState, Manage.Utility.GetString(930748));
                    ColorSetter.SetColorGraphics(text_SellState.gameObject, ColorSetter.State.Custom1);
                    SetImage(image_SellState, "MC_IMG_018");
                    break;
            }
        }

        /// <summary>
        /// Loads the MyClub atlas on each call. A null image is skipped, so optional images may be
        /// left unassigned in the inspector.
        /// </summary>
        private void SetImage(Image image, string name)
        {
            UnityEngine.U2D.SpriteAtlas atlas = Singleton<AssetManager>.Inst.LoadAssetRes<UnityEngine.U2D.SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "MyClub");
            if (null != image)
                UIUtil.SetImageWithAtlas(image, atlas, name);
        }

        /// <summary>
        /// Fills the reused card from goods.pBase and shows it. The card stays hidden when Init has
        /// not created it.
        /// </summary>
        private void SetPlayer()
        {
            if (null != uiCard)
            {
                uiCard.SetPlayer(goods.pBase);
                UIUtil.SetActive(uiCard, true);
            }
            else
                UIUtil.SetActive(uiCard, false);
        }

        /// <summary>
        /// Looks up the card resource row by pBase.cardKindTID. If no row is found it returns
        /// before any change, so the background keeps the previous goods' sprite.
        /// </summary>
        private void SetCardKindBg()
        {
            //////////////////////////////////
            //// 카드 관련 TABLE 정보+카드정보

            PlayerCardResouceData cardData = PlayerCardResouceTBL.GetData(goods.pBase.cardKindTID);
            if (cardData == null) // 카드 정보
            {
                return;
            }

            //////////////////////////////////
            // bg이미지
            UnityEngine.U2D.SpriteAtlas cardAtlas = Singleton<AssetManager>.Inst.LoadAssetRes<UnityEngine.U2D.SpriteAtlas>(RESOURCE_TYPE.UI, "UIAtlas", string.Empty, "PlayerCardBG");

            if (null != image_Bg_CardKind)
                UIUtil.SetImageWithAtlas(image_Bg_CardKind, cardAtlas, cardData.cardBG_Large);
        }

        /// <summary>
        /// Running states keep the latch open; finished states close it so Update never redraws
        /// them or raises expiry. Any other state leaves the value that Apply reset to false.
        /// </summary>
        private void SetActiveTimer()
        {
            switch (goods.sellState)
            {
                case SellState.Ing:
                case SellState.Wating:
                    isExpireRemain = false;
                    break;

                case SellState.Fail:
                case SellState.Success:
                    isExpireRemain = true;
                    break;
            }
        }

        /// <summary>
        /// Enables the favourite button and binds it on each Apply, then colors it by
        /// Adjust_Interest.
        /// </summary>
        private void SetFavorite()
        {
            UIUtil.SetButtonEnabled(button_Favorite, true);
            UIUtil.SetButtonAction(button_Favorite, OnClickInterest);

            Adjust_Interest();
        }

        /// <summary>
        /// Passes the player of the current goods and not the goods itself; listeners receive
        /// PlayerBase.
        /// </summary>
        private void OnClickInterest()
        {
            if (onClickInterest != null)
                onClickInterest(goods.pBase);
        }

        private void OnCardLongPress(PlayerBase pBase)
        {
            if (onCardLongPress != null) onCardLongPress(pBase);
        }

        /// <summary>
        /// Passes the current goods, which is null after Clear, so listeners must handle a null
        /// argument if a click can arrive then.
        /// </summary>
        public virtual void OnAction()
        {
            if (onGoodsAction != null)
                onGoodsAction(goods);
        }

        public virtual void SetActive(bool isActive)
        {
            UIUtil.SetActive(go_This, isActive);
        }

        /// <summary>
        /// Turns both count texts back on before the subclass fills them, because Recruit_GoodsUI
        /// hides text_Count for BuyOut goods and a reused card would otherwise keep it hidden.
        /// </summary>
        public virtual void SetGoodsDesc() // 유동
        {
            UIUtil.SetActive(text_Desc_Count, true);
            UIUtil.SetActive(text_Count, true);
        }

        /// <summary>
        /// Also turns both price texts on first, so a subclass only has to set or clear their
        /// contents.
        /// </summary>
        public virtual void SetGoodsPrice() // 고정
        {
            UIUtil.SetActive(text_Desc_Price, true);
            UIUtil.SetActive(text_Price, true);
        }

        /// <summary>
        /// Empty in the base class. Each subclass sets the action button itself and binds its click
        /// to OnAction.
        /// </summary>
        public virtual void SetButton() // 유동
        {

        }

        /// <summary>
        /// Shows the marker only for goods flagged isMyGoods. Regist_GoodsUI always hides it
        /// instead.
        /// </summary>
        public virtual void SetActiveMy()
        {
            UIUtil.SetActive(image_My, goods.isMyGoods);
        }
        #endregion // Sub Method
    }

    /// <summary>
    /// Card for goods other users have put up for sale, also used for Type.Interest. Bid goods show
    /// a bid count while running; BuyOut goods hide the count text. Finished goods clear both
    /// texts.
    /// </summary>
    [System.Serializable]
    public class Recruit_GoodsUI : GoodsUI
    {
        #region Sub Method

        public override void SetGoodsDesc() // 유동
        {
            base.SetGoodsDesc();

            // Example: a Bid sale in Ing with bidCount 3 sets text_Count to format 930755 applied
            // to GetMoneyText(3), and sets text_Desc_Count to 930750.
            switch (goods.sellType)
            {
                case SellType.Bid:
                    switch (goods.sellState)
                    {
                        case SellState.Wating:
                            UIUtil.SetText(text_Count, string.Empty);
                            UIUtil.SetText(text_Desc_Count, 930753);
                            break;

                        case SellState.Ing:
                            UIUtil.SetText(text_Count, Manage.Utility.GetStringFormat(930755, Manage.Utility.GetMoneyText(goods.bidCount)));
                            UIUtil.SetText(text_Desc_Count, 930750);
                            break;

                        case SellState.Success:
                        case SellState.Fail:
                            UIUtil.SetText(text_Count, string.Empty);
                            UIUtil.SetText(text_Desc_Count, string.Empty);
                            break;
                    }
                    break;

                case SellType.BuyOut:
                    switch (goods.sellState)
                    {
                        case SellState.Wating:
                            // Hides the count text itself rather than clearing it; the base
                            // SetGoodsDesc turns it back on at the next call.
                            UIUtil.SetActive(text_Count, false);
                            UIUtil.SetText(text_Desc_Count, 930753);
                            break;

                        case SellState.Ing:
                            UIUtil.SetActive(text_Count, false);
                            UIUtil.SetText(text_Desc_Count, 930752);
                            break;

                        case SellState.Success:
                        case SellState.Fail:
                            UIUtil.SetText(text_Count, string.Empty);
                            UIUtil.SetText(text_Desc_Count, string.Empty);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// While waiting or running, both sell types show startPrice with a label that differs by
        /// type. Finished goods clear both price texts.
        /// </summary>
        public override void SetGoodsPrice() // 고정
        {
            base.SetGoodsPrice();

            switch (goods.sellType)
            {
                case SellType.Bid:
                    switch (goods.sellState)
                    {
                        case SellState.Ing:
                        case SellState.Wating:
                            UIUtil.SetText(text_Desc_Price, 930756);
                            UIUtil.SetText(text_Price, Manage.Utility.GetMoneyText(goods.startPrice));
                            break;

                        case SellState.Success:
                        case SellState.Fail:
                            UIUtil.SetText(text_Desc_Price, string.Empty);
                            UIUtil.SetText(text_Price, string.Empty);
                            break;
                    }
                    break;

                case SellType.BuyOut:
                    switch (goods.sellState)
                    {
                        case SellState.Ing:
                        case SellState.Wating:
                            UIUtil.SetText(text_Desc_Price, 930771);
                            UIUtil.SetText(text_Price, Manage.Utility.GetMoneyText(goods.startPrice));
                            break;

                        case SellState.Success:
                        case SellState.Fail:
                            UIUtil.SetText(text_Desc_Price, string.Empty);
                            UIUtil.SetText(text_Price, string.Empty);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only the running state can enable the button, and then only for a buyer who is neither
        /// the seller nor already bidding.
        /// </summary>
        public override void SetButton() // 유동
        {
            base.SetButton();

            // Without a button assigned, nothing is changed and no click handler is bound.
            if (null == button_Action) return;
            

            switch (goods.sellState)
            {
                case SellState.Wating:
                    UIUtil.SetButtonEnabled(button_Action, false);
                    UIUtil.SetButtonName(button_Action, 930775); //  등록 대기 
                    ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom1);
                    break;

                case SellState.Ing: // 입찰이나 매수 하려고 시도.
                    // The seller is checked before isRegistBid. Own goods always get the disabled
                    // label 930761, whatever the bid flag is.
                    if(goods.isMyGoods) // 판매자와 영입자가 같을 경우 버튼 비활성화 (2016.04.22)
                    {
                        UIUtil.SetButtonEnabled(button_Action, false);
                        UIUtil.SetButtonName(button_Action, 930761);
                        ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom1);
                    }
                    else if(goods.isRegistBid) // 입찰하고 있는 영입자의 경우 버튼 비활성화 (2016.05.23)
                    {
                        UIUtil.SetButtonEnabled(button_Action, false);
                        UIUtil.SetButtonName(button_Action, 930781);    // 최고가 입찰
                        ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom1);
                    }
                    else
                    {
                        // The only enabled case. The click goes through OnAction to onGoodsAction
                        // with the current goods.
                        UIUtil.SetButtonEnabled(button_Action, true);
                        UIUtil.SetButtonName(button_Action, 930765);
                        ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom0);
                    }

                    break;

                case SellState.Fail:
                case SellState.Success:
                    UIUtil.SetButtonEnabled(button_Action, false);
                    UIUtil.SetButtonName(button_Action, string.Empty);
                    ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom1);
                    break;                
            }
            // The handler is bound after every state, including the disabled ones; clicks are
            // expected to be blocked by the disabled state.
            UIUtil.SetButtonAction(button_Action, OnAction);
        }

        public override void SetActiveMy()
        {
            UIUtil.SetActive(image_My, goods.isMyGoods);
        }

        #endregion // Sub Method
    }

    /// <summary>
    /// Card for goods the user has bid on or bought. It shows the bid count and the highest price
    /// for Bid goods from Ing onward. BuyOut goods show their texts only after Success.
    /// </summary>
    [System.Serializable]
    public class Bid_GoodsUI : GoodsUI
    {
        #region Sub Method

        public override void SetGoodsDesc() // 유동
        {
            base.SetGoodsDesc();

            switch (goods.sellType)
            {
                // Example: a Bid sale in Fail still shows bidCount, with label 930750, so a lost
                // auction keeps its final count.
                case SellType.Bid:
                    switch (goods.sellState)
                    {
                        case SellState.Wating:
                            UIUtil.SetText(text_Count, string.Empty);
                            UIUtil.SetText(text_Desc_Count, string.Empty);
                            break;

                        case SellState.Ing:
                        case SellState.Success:
                        case SellState.Fail:
                            UIUtil.SetText(text_Count, Manage.Utility.GetStringFormat(930755, Manage.Utility.GetMoneyText(goods.bidCount)));
                            UIUtil.SetText(text_Desc_Count, 930750);
                            break;
                    }
                    break;

                case SellType.BuyOut:
                    switch (goods.sellState)
                    {
                        case SellState.Ing:
                        case SellState.Wating:
                        case SellState.Fail:
                            UIUtil.SetText(text_Count, string.Empty);
                            UIUtil.SetText(text_Desc_Count, string.Empty);
                            break;

                        // A successful BuyOut shows label 930752 with an empty count, and no
                        // number.
                        case SellState.Success:
                            UIUtil.SetText(text_Count, string.Empty);
                            UIUtil.SetText(text_Desc_Count, 930752);
                            break;
                    }
                    break;
            }
        }

        public override void SetGoodsPrice() // 고정
        {
            base.SetGoodsPrice();

            switch (goods.sellType)
            {
                // Bid goods show highPrice, the current top bid, and not startPrice. Only the
                // Wating state clears the price texts.
                case SellType.Bid:
                    switch (goods.sellState)
                    {
                        case SellState.Wating:
                            UIUtil.SetText(text_Desc_Price, string.Empty);
                            UIUtil.SetText(text_Price, string.Empty);
                            break;
                        case SellState.Ing:
                        case SellState.Success:
                        case SellState.Fail:
                            UIUtil.SetText(text_Desc_Price, 930770);
                            UIUtil.SetText(text_Price, Manage.Utility.GetMoneyText(goods.highPrice));
                            break;
                    }
                    break;

                // Only a successful BuyOut shows a price, and it is startPrice under label 930756.
                case SellType.BuyOut:
                    switch (goods.sellState)
                    {
                        case SellState.Ing:
                        case SellState.Wating:
                        case SellState.Fail:
                            UIUtil.SetText(text_Desc_Price, string.Empty);
                            UIUtil.SetText(text_Price, string.Empty);
                            break;
                        case SellState.Success:
                            UIUtil.SetText(text_Desc_Price, 930756);
                            UIUtil.SetText(text_Price, Manage.Utility.GetMoneyText(goods.startPrice));
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// For Bid goods the button is enabled only after the sale has ended: Success uses 930762,
        /// Fail uses 930777. For BuyOut goods it is enabled only on Success, with the same 930762
        /// label.
        /// </summary>
        public override void SetButton() // 유동
        {
            base.SetButton();

            if (null == button_Action) return;

            switch (goods.sellType)
            {
                case SellType.Bid:
                    switch (goods.sellState)
                    {
                        case SellState.Wating:
                            UIUtil.SetButtonEnabled(button_Action, false);
                            UIUtil.SetButtonName(button_Action, string.Empty);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom1);
                            break;

                        // A running bid is shown with the disabled label 930761, the same one
                        // Recruit_GoodsUI uses for the seller's own goods.
                        case SellState.Ing:
                            UIUtil.SetButtonEnabled(button_Action, false);
                            UIUtil.SetButtonName(button_Action, 930761);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom1);
                            break;

                        case SellState.Success:
                            UIUtil.SetButtonEnabled(button_Action, true);
                            UIUtil.SetButtonName(button_Action, 930762);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom0);
                            break;
                        case SellState.Fail:
                            UIUtil.SetButtonEnabled(button_Action, true);
                            UIUtil.SetButtonName(button_Action, 930777);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom0);
                            break;
                    }
                    break;

                case SellType.BuyOut:
                    switch (goods.sellState)
                    {
                        case SellState.Ing:
                        case SellState.Wating:
                        case SellState.Fail:
                            UIUtil.SetButtonEnabled(button_Action, false);
                            UIUtil.SetButtonName(button_Action, string.Empty);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom1);
                            break;

                        case SellState.Success:
                            UIUtil.SetButtonEnabled(button_Action, true);
                            UIUtil.SetButtonName(button_Action, 930762);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom0);
                            break;
                    }
                    break;
            }
            UIUtil.SetButtonAction(button_Action, OnAction);
        }

        public override void SetActiveMy()
        {
            UIUtil.SetActive(image_My, goods.isMyGoods);
        }

        #endregion // Sub Method
    }

    /// <summary>
    /// Card for goods the user has registered for sale. It describes all four states for both sell
    /// types, and the button can act while waiting and after the sale ends.
    /// </summary>
    [System.Serializable]
    public class Regist_GoodsUI : GoodsUI
    {
        #region Sub Method

        public override void SetGoodsDesc() // 유동
        {
            base.SetGoodsDesc();

            switch (goods.sellType)
            {
                // For Bid goods, text_Count shows bidCount in Ing and Success and the fixed string
                // 930754 in Fail. Success and Fail share the label 930751.
                case SellType.Bid:
                    switch (goods.sellState)
                    {
                        case SellState.Wating:
                            UIUtil.SetText(text_Count, string.Empty);
                            UIUtil.SetText(text_Desc_Count, 930753);
                            break;

                        case SellState.Ing:
                            UIUtil.SetText(text_Count, Manage.Utility.GetStringFormat(930755, Manage.Utility.GetMoneyText(goods.bidCount)));
                            UIUtil.SetText(text_Desc_Count, 930750);
                            break;

                        case SellState.Success:
                            UIUtil.SetText(text_Count, Manage.Utility.GetStringFormat(930755, Manage.Utility.GetMoneyText(goods.bidCount)));
                            UIUtil.SetText(text_Desc_Count, 930751);
                            break;

                        case SellState.Fail:
                            UIUtil.SetText(text_Count, 930754);
                            UIUtil.SetText(text_Desc_Count, 930751);
                            break;
                    }
                    break;

                // BuyOut goods show no count in any state; only the label changes between Wating
                // and the other states.
                case SellType.BuyOut:
                    switch (goods.sellState)
                    {
                        case SellState.Wating:
                            UIUtil.SetText(text_Count, string.Empty);
                            UIUtil.SetText(text_Desc_Count, 930753);
                            break;

                        case SellState.Ing:
                        case SellState.Fail:
                        case SellState.Success:
                            UIUtil.SetText(text_Count, string.Empty);
                            UIUtil.SetText(text_Desc_Count, 930752);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Both sell types always show startPrice. Only Success changes the label, to 930757;
        /// otherwise Bid uses 930756 and BuyOut uses 930771.
        /// </summary>
        public override void SetGoodsPrice() // 고정
        {
            base.SetGoodsPrice();

            switch ( goods.sellType) 
            {
                case SellType.Bid:
                    switch (goods.sellState)
                    {
                        case SellState.Ing:
                        case SellState.Wating:
                        case SellState.Fail:
                            UIUtil.SetText(text_Desc_Price, 930756);
                            UIUtil.SetText(text_Price, Manage.Utility.GetMoneyText(goods.startPrice));
                            break;

                        case SellState.Success:
                            UIUtil.SetText(text_Desc_Price, 930757);
                            UIUtil.SetText(text_Price, Manage.Utility.GetMoneyText(goods.startPrice));
                            break;
                    }
                    break;

                case SellType.BuyOut:
                    switch (goods.sellState)
                    {
                        case SellState.Ing:
                        case SellState.Wating:
                        case SellState.Fail:
                            UIUtil.SetText(text_Desc_Price, 930771);
                            UIUtil.SetText(text_Price, Manage.Utility.GetMoneyText(goods.startPrice));
                            break;

                        case SellState.Success:
                            UIUtil.SetText(text_Desc_Price, 930757);
                            UIUtil.SetText(text_Price, Manage.Utility.GetMoneyText(goods.startPrice));
                            break;
                    }
                    break;
            }
        }

        public override void SetButton() // 유동
        {
            base.SetButton();

            if (null == button_Action) return;

            switch (goods.sellType)
            {
                // Both sell types share one button table. Wating is enabled with 930759, Ing is
                // disabled with 930761, and Success and Fail are enabled with 930760 and 930762.
                case SellType.Bid:
                case SellType.BuyOut:
                    switch (goods.sellState)
                    {
                        case SellState.Wating:
                            UIUtil.SetButtonEnabled(button_Action, true);
                            UIUtil.SetButtonName(button_Action, 930759);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom0);
                            break;

                        case SellState.Ing:
                            UIUtil.SetButtonEnabled(button_Action, false);
                            UIUtil.SetButtonName(button_Action, 930761);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom1);
                            break;

                        case SellState.Success:
                            UIUtil.SetButtonEnabled(button_Action, true);
                            UIUtil.SetButtonName(button_Action, 930760);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom0);
                            break;
                        case SellState.Fail:
                            UIUtil.SetButtonEnabled(button_Action, true);
                            UIUtil.SetButtonName(button_Action, 930762);
                            ColorSetter.SetColorGraphics(button_Action.gameObject, ColorSetter.State.Custom0);
                            break;
                    }
                    break;
            }
            UIUtil.SetButtonAction(button_Action, OnAction);
        }

        /// <summary>
        /// The owner's own list never shows the "my goods" marker, whatever isMyGoods says.
        /// </summary>
        public override void SetActiveMy()
        {
            UIUtil.SetActive(image_My, false);
        }
        #endregion // Sub Method
    }

    /// <summary>
    /// Adds no overrides, so it would draw with the base GoodsUI behaviour. SetGoods sends
    /// Type.Interest goods to uiRecruitGoods instead.
    /// </summary>
    [System.Serializable]
    public class Interest_GoodsUI : GoodsUI { }
    #endregion // Static Variable & Tool Method

    #region Variable
    /// <summary>
    /// Each panel field may be left unassigned; every use below checks for null before touching it.
    /// </summary>
    [SerializeField]
    private EmptyUI uiEmpty;

    [SerializeField]
    private RegistUI uiRegist;

    [SerializeField]
    private Recruit_GoodsUI uiRecruitGoods;

    [SerializeField]
    private Bid_GoodsUI uiBidGoods;

    [SerializeField]
    private Regist_GoodsUI uiRegistGoods;

    [SerializeField]
    private Interest_GoodsUI uiInterestGoods;

    /// <summary>
    /// Serialized, but not used by Init, SetGoods, Update or SetActiveAll.
    /// </summary>
    [SerializeField]
    private GoodsUI uiGoods;

    // 이벤트
    public System.Action onRegist;
    /// <summary>
    /// Re-raised from the sub-panels by the private On… handlers below, which check for null, so a
    /// listener can subscribe at any time after Init.
    /// </summary>
    public System.Action<AuctionGoods> onGoodsAction;
    public System.Action<AuctionGoods> onGoodsExpire;
    public System.Action<PlayerBase> onClickInterest;
    public System.Action<PlayerBase> onCardLongPress;

    /// <summary>
    /// Set by Apply only for non-null goods. After Apply(null) it keeps the previous value, but the
    /// cleared panels make Update do nothing.
    /// </summary>
    private Type type;
    #endregion // Variable

    #region Base Method
    /// <summary>
    /// Calls Init on each goods panel (creating its player card) and points its events at this
    /// component's handlers. uiEmpty and uiGoods get no wiring. Must run before Apply for the cards
    /// and events to exist.
    /// </summary>
    public override void Init()
    {
        base.Init();

        //////////////////////////////////////////////////
        // Ragist이벤트 설정
        if (uiRegist != null)
        {
            // Only the event is wired here; RegistUI has no Init of its own.
            uiRegist.onRegist = OnRegist;
        }

        /////////////////////////////////////////////////
        // 영입 중인 상품 설정
        if (uiRecruitGoods != null)
        {
            uiRecruitGoods.Init();
            uiRecruitGoods.onGoodsAction = OnGoodsAction;
            uiRecruitGoods.onGoodsExpire = OnGoodsExpire;
            uiRecruitGoods.onClickInterest = OnClickInterest;
            uiRecruitGoods.onCardLongPress = OnCardLongPress;
        }

        //////////////////////////////////////////////////
        // 입찰 중인 상품 설정
        if (uiBidGoods != null)
        {
            uiBidGoods.Init();
            uiBidGoods.onGoodsAction = OnGoodsAction;
            uiBidGoods.onGoodsExpire = OnGoodsExpire;
            uiBidGoods.onClickInterest = OnClickInterest;
            uiBidGoods.onCardLongPress = OnCardLongPress;
        }

        //////////////////////////////////////////////////
        // 등록 중인 상품
        if (uiRegistGoods != null)
        {
            uiRegistGoods.Init();
            uiRegistGoods.onGoodsAction = OnGoodsAction;
            uiRegistGoods.onGoodsExpire = OnGoodsExpire;
            uiRegistGoods.onClickInterest = OnClickInterest;
            uiRegistGoods.onCardLongPress = OnCardLongPress;
        }

        //////////////////////////////////////////////////
        // 등록 목록 상품
        if (uiInterestGoods != null)
        {
            uiInterestGoods.Init();
            uiInterestGoods.onGoodsAction = OnGoodsAction;
            uiInterestGoods.onGoodsExpire = OnGoodsExpire;
            uiInterestGoods.onClickInterest = OnClickInterest;
            uiInterestGoods.onCardLongPress = OnCardLongPress;
        }
    }

    /// <summary>
    /// Forwards the tick to the panel chosen by type; that panel returns at once while it has no
    /// goods or after expiry. Type.None does nothing.
    /// </summary>
    private void Update()
    {
        switch(type)
        {
            case Type.Recruit:
                if(uiRecruitGoods != null)
                    uiRecruitGoods.Update();
                break;

            case Type.Bid:
                if (uiBidGoods != null)
                    uiBidGoods.Update();
                break;

            case Type.Regist:
                if (uiRegistGoods != null)
                    uiRegistGoods.Update();
                break;

            // Interest goods are drawn by uiRecruitGoods in SetGoods, so that panel is the one
            // ticked here, too.
            case Type.Interest:
                if (uiRecruitGoods != null)
                    uiRecruitGoods.Update();
                break;
        }
    }
    #endregion // Base Method

    #region API Method
    /// <summary>
    /// Always shows this component first, then picks one panel. Null goods show the empty panel and
    /// return before type is stored. Valid goods go to the panel for type; invalid goods show the
    /// registration prompt.
    /// </summary>
    public void Apply(AuctionGoods goods, Type type)
    {
        SetActive(true);

        if (goods == null)
        {
            SetEmpty();
            return;
        }

        // Stored before the isVaild check, so a registration slot also records its type; Update
        // then ticks a panel whose goods were just cleared.
        this.type = type;

        if (goods.isVaild)
            SetGoods(goods);
        else
            SetRegist();
    }

    /// <summary>
    /// Recolors only the favourite button of the panel for the stored type, for callers that change
    /// the interest list without a new Apply.
    /// </summary>
    public void Adjust_Interest()
    {
        switch( type )
        {
            case Type.Recruit:
            case Type.Interest:
                if (uiRecruitGoods != null) uiRecruitGoods.Adjust_Interest();
                break;
                
            case Type.Bid:
                if (uiBidGoods != null) uiBidGoods.Adjust_Interest();
                break;

            case Type.Regist:
                if (uiRegistGoods != null) uiRegistGoods.Adjust_Interest();
                break;
        }
    }
    #endregion // API Method

    #region Sub Method
    /// <summary>
    /// Hides and clears every panel before showing the empty one, so no goods panel keeps ticking.
    /// </summary>
    private void SetEmpty()
    {
        SetActiveAll(false);

        if (uiEmpty != null)
        {
            uiEmpty.SetActive(true);
            uiEmpty.Apply();
        }
    }

    /// <summary>
    /// Same hide-then-show order as SetEmpty, for the registration prompt.
    /// </summary>
    private void SetRegist()
    {
        SetActiveAll(false);

        if (uiRegist != null)
        {
            uiRegist.SetActive(true);
            uiRegist.Apply();
        }
    }

    /// <summary>
    /// SetActiveAll first clears every goods panel, so only the panel applied below holds goods and
    /// reacts to Update. A missing panel leaves the slot blank.
    /// </summary>
    private void SetGoods(AuctionGoods goods)
    {
        SetActiveAll(false);

        switch (type)
        {
            case Type.Recruit:
            case Type.Interest:
                if (uiRecruitGoods != null)
                    uiRecruitGoods.Apply(goods);
                break;

            case Type.Bid:
                if (uiBidGoods != null)
                    uiBidGoods.Apply(goods);
                break;

            case Type.Regist:
                if (uiRegistGoods != null)
                    uiRegistGoods.Apply(goods);
                break;
        }
    }

    /// <summary>
    /// These handlers let the panels be wired once in Init, while outside listeners subscribe to or
    /// replace the public events later.
    /// </summary>
    private void OnRegist()
    {
        if (onRegist != null) onRegist();
    }

    private void OnGoodsAction(AuctionGoods goods)
    {
        if (onGoodsAction != null) onGoodsAction(goods);
    }

    private void OnGoodsExpire(AuctionGoods goods)
    {
        if (onGoodsExpire != null) onGoodsExpire(goods);
    }

    private void OnClickInterest(PlayerBase pBase)
    {
        if (onClickInterest != null) onClickInterest(pBase);
    }

    private void OnCardLongPress( PlayerBase pBase)
    {
        if (onCardLongPress != null) onCardLongPress(pBase);
    }

    /// <summary>
    /// Used only with false in this code. Goods panels are cleared before being hidden, so a hidden
    /// panel stops redrawing in Update and its OnAction sends null.
    /// </summary>
    private void SetActiveAll(bool isActive)
    {
        if (uiEmpty != null)
            uiEmpty.SetActive(isActive);

        if (uiRegist != null)
            uiRegist.SetActive(isActive);

        if (uiRecruitGoods != null)
        {
            uiRecruitGoods.Clear();
            uiRecruitGoods.SetActive(isActive);
        }

        if (uiRegistGoods != null)
        {
            uiRegistGoods.Clear();
            uiRegistGoods.SetActive(isActive);
        }

        if (uiBidGoods != null)
        {
            uiBidGoods.Clear();
            uiBidGoods.SetActive(isActive);
        }
        
        if(uiInterestGoods != null)
        {
            uiInterestGoods.Clear();
            uiInterestGoods.SetActive(isActive);
        }
    }
    #endregion // Sub Method
}
