/*
 * Shows a large player card in the auction popups. Apply stores the PlayerBase and, when it isn't
 * null, creates the card under goCardRoot on first use and updates it after that. A long press
 * opens the player detail popup on its stat view, marked as not the user's player.
 */
using UnityEngine;
using UnityEngine.UI;
using Card;

public class AuctionPopupCardUI : UIBase
{
    #region Serialize Unity Editor.

    [SerializeField]
    GameObject goCardRoot;

    #endregion Serialize Unity Editor.

    #region Expression .

    #endregion Expression .

    #region Local Variable.
    
    private PlayerCard_Large playerCard;
    private PlayerBase playerBase;
    
    #endregion Local Variable .

    #region Local Method

    #endregion Local Method

    #region Override Method

    public override void Init()
    {
        base.Init();
    }

    #endregion Override Method

    #region Public Method

    public void Apply(PlayerBase playerBase)
    {
        // This is stored before the null check, so passing null also clears the player for
        // OnLongPressed, which then does nothing.
        this.playerBase = playerBase;

        if (playerBase == null)
            return;

        ApplyCard();
    }

    #endregion Public Method

    #region Visual Method

    private void ApplyCard()
    {
        if(goCardRoot == null && playerBase == null)
        {
            return;
        }

        // The card is created once from the first player and then reused through SetPlayer.
        if (playerCard == null)
        {
            playerCard = Utility.CreatePlayerCard_Detail(playerBase);
            playerCard.transform.SetParent(goCardRoot.transform);
            playerCard.transform.localScale = Vector3.one;
            playerCard.rectTransform.anchoredPosition = Vector3.zero;
        }

        if (playerCard != null)
        {
            playerCard.SetPlayer(playerBase);
        }
    }

    #endregion Visual Method

    #region Listener Method.

    public void OnLongPressed()
    {
        if (playerBase == null)
            return;

        // PlayerDetailBoxUI.setInfo is a shared static object, and its fields are overwritten here
        // before it opens.
        PlayerDetailBoxUI.SetInfo setInfo = PlayerDetailBoxUI.setInfo;

        setInfo.isMyPlayer = false;
        setInfo.pBase = playerBase;
        setInfo.currType = PlayerDetailBoxUI.UIType.Stat;

        PlayerDetailBoxUI.Open(setInfo);
    }

    #endregion Event Method.
}
