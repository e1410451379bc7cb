/*
 * Shows one hot issue entry. Apply stores the slot data and title sprite, then builds or refreshes
 * the small player card, sets the title and writes the detail text. The card is instantiated once
 * under go_CardRoot and reused on later Apply calls, and its long press is forwarded to
 * onCardLongPress.
 */
using UnityEngine;
using UnityEngine.UI;
using Auction;
using Utility = Manage.Utility;

/// <summary>
/// 경매 : 핫이슈 개별 슬롯.
/// </summary>
public class AuctionHotIssueSlotUI : UIBase
{
    #region Serialize Unity Editor.

    [SerializeField]
    private Text text_Title;

    [SerializeField]
    private Text text_Detail;

    [SerializeField]
    private Image image_Title;

    [SerializeField]
    private RectTransform go_CardRoot;

    #endregion Serialize Unity Editor.

    #region SetInfo.

    public class SetInfo
    {
        public MyClubAuctionHotIssueScene.SlotData playerData;
        public Sprite sprite_Title;

        /// <summary>
        /// Clears only playerData; sprite_Title keeps its value.
        /// </summary>
        public void Reset()
        {
            playerData = null;
        }
    }

    #endregion SetInfo.

    #region Local Variable.

    private PlayerCard_Normal uiCard;
    private Sprite sprite_Title;
    private MyClubAuctionHotIssueScene.SlotData playerData;

    #endregion Local Variable.

    #region Delegator.
    public System.Action<PlayerBase> onCardLongPress;
    #endregion Delegator.

    #region Function.

    //
    // Member.
    //

    public void Apply(MyClubAuctionHotIssueScene.SlotData playerData, Sprite sprite_Title)
    {
        this.playerData = playerData;
        this.sprite_Title = sprite_Title;

        ApplyCard();
        ApplyTitle();
        ApplyDetail();
    }

    private void ApplyTitle()
    {
        if (playerData == null)
            return;

        if (null != image_Title)
        {
            image_Title.sprite = sprite_Title;
        }

        // A cardTID of 0 leaves the title empty, and ApplyCard also hides the card root.
        UIUtil.SetText(text_Title, playerData.cardTID != 0 ? Utility.GetStringFormat(playerData.titleStringID) : string.Empty);
    }

    private void ApplyCard()
    {
        if(null != go_CardRoot)
        {
            UIUtil.SetActive(go_CardRoot.gameObject, !(playerData.cardTID == 0));
        }

        // The card is created once and then reused; it copies go_CardRoot's sizeDelta only when it
        // is created.
        if (null == uiCard)
        {
            uiCard = GameObject.Instantiate(AppResc.playerCard_Small);
            uiCard.transform.SetParent(go_CardRoot.transform);
            uiCard.transform.localScale = Vector3.one;
            uiCard.transform.localPosition = Vector3.zero;
            uiCard.rectTransform.sizeDelta = go_CardRoot.sizeDelta;

            UIUtil.SetActive(uiCard, true);
        }

        if(null != uiCard)
        {
            // The long press handler is registered again on every Apply.
            uiCard.onLongPress.Set(OnCardLongPress);
        }

        // A new PlayerBase is built from cardTID on each Apply; if the factory returns null, the
        // card keeps its previous player.
        PlayerBase playerBase = PlayerFactory.BuildNewCard(playerData.cardTID);
        if (playerBase != null)
        {
            playerBase.MyClubInfoInit();
            uiCard.SetPlayer(playerBase);
        }
    }

    void OnCardLongPress( PlayerBase pBase )
    {
        if (onCardLongPress != null)
            onCardLongPress(pBase);
    }

    private void ApplyDetail()
    {
        if (playerData == null)
            return;
        // The type ID is cast to the enum. HighPrice formats value with thousands separators plus
        // a currency string, so 1200000 becomes 1,200,000 followed by it; every other type passes
        // value unformatted into the detail string.
        var hotType = (MyClubAuctionHotIssueScene.HotIssueType)playerData.hotIssueTypeTID;
        switch(hotType)
        {
            case MyClubAuctionHotIssueScene.HotIssueType.HighPrice:
                UIUtil.SetText(text_Detail, playerData.detailStringID, string.Format("{0:n0} {1}", playerData.value, Utility.GetString(900081)));
                break;
            default:
                UIUtil.SetText(text_Detail, playerData.detailStringID, playerData.value);
                break;
        }
        
    }
    #endregion Function.
}
