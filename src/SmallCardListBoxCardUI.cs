/*
 * SmallCardListBoxCardUI wraps one small player card, instantiated from AppResc.playerCard_Small,
 * plus a selection marker. SmallCardListBoxItemUI is a row of these cards, filled from a shared
 * list starting at a given index. Taps and long presses pass from the card to the card UI and on
 * to the row through Action fields that the list box assigns. The row's SetSelect toggles the card
 * with a matching cardUID and, when multi-select is off, clears the others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SmallCardListBoxCardUI : UIBase
{
    public PlayerBase playerBase { get; private set; }

    [SerializeField]
    private GameObject goCardRoot;
    [SerializeField]
    private GameObject goSelected;

    private PlayerCard_Normal playerCard;
    //=-

    public bool isSelected { get; private set; } = false;

    public Action<PlayerBase> onCardSelected = null;
    public Action<PlayerBase> onCardLongPress = null;

    //=-

    public override void Init()
    {
        base.Init();

        // The card is created only once; later Init calls reuse it.
        if (null == playerCard)
        {

            playerCard = UnityEngine.Object.Instantiate<PlayerCard_Normal>(AppResc.playerCard_Small);
            playerCard.transform.SetParent(goCardRoot.transform);
            playerCard.transform.localScale = Vector3.one;
            playerCard.transform.localPosition = Vector3.zero;



            // Card taps and long presses are routed into this component's handlers, which forward
            // them to the Action fields.
            playerCard.onClickCard.Set(OnClickCard);
            playerCard.onLongPress.Set(OnLongClickCard);
        }
    }


    //=-

    public void Apply(PlayerBase pBase)
    {
        this.playerBase = pBase;

        // A null player is stored, but the card display and selection are left as they were; row
        // matching then skips this slot.
        if(null == this.playerBase) { return; }

        if( null != playerCard)
        {
            playerCard.SetPlayer(playerBase);
        }

        // Each Apply clears the selection, and the list box re-applies selections afterwards.
        isSelected = false;
        SetSelected(isSelected);
    }

    public void SetSelected(bool bSelected)
    {
        isSelected = bSelected;
        UIUtil.SetActive(goSelected, bSelected);
    }

    void OnClickCard(PlayerBase playerBase)
    {
        if (null != onCardSelected)
        {
            onCardSelected(playerBase);
        }
    }

    void OnLongClickCard(PlayerBase playerBase)
    {
        if (null != onCardLongPress)
        {
            onCardLongPress(playerBase);
        }
    }
}




public class SmallCardListBoxItemUI : UIBase
{
    [SerializeField]
    private SmallCardListBoxCardUI[] cardUIs;

    private bool isMultySelect = false;

    //=-

    public Action<PlayerBase> onCardSelect = null;
    public Action<PlayerBase> onCardLongPress = null;

    //=-

    public override void Init()
    {
        base.Init();

        for (int n = 0; n < cardUIs.Length; n++)
        {
            cardUIs[n].Init();
        }
    }

    //=-

    public int Apply(List<PlayerBase> list, int curIndex, bool bMultySelect)
    {
        // Read later by SetSelect to decide whether other cards are cleared.
        isMultySelect = bMultySelect;

        for (int n = 0; n < cardUIs.Length; n++)
        {
            // Example: a list of 10, curIndex 8 and 4 cards show items 8-9 on cards 0-1 and hide
            // cards 2-3. The method returns 12, because the index always advances by the card
            // count, even past the end.
            if (list.Count <= curIndex)
            {
                UIUtil.SetActive(cardUIs[n], false);
            }
            else
            {
                UIUtil.SetActive(cardUIs[n], true);
                cardUIs[n].Apply(list[curIndex]);
                // Plain assignment replaces the handlers, so repeated Apply calls never stack
                // them.
                cardUIs[n].onCardSelected = OnCardSelect;
                cardUIs[n].onCardLongPress = OnLongClickCard;
            }

            curIndex++;
        }

        return curIndex;
    }

    void OnCardSelect(PlayerBase playerBase)
    {
        if (null != this.onCardSelect)
        {
            this.onCardSelect(playerBase);
        }
    }
    void OnLongClickCard(PlayerBase playerBase)
    {
        if (null != onCardLongPress)
        {
            onCardLongPress(playerBase);
        }
    }
    public void SetSelect(int cardUID)
    {
        for (int n = 0; n < cardUIs.Length; n++)
        {
            // A matching card toggles, so a second call with the same UID deselects it. With
            // multi-select off every other card is cleared; with it on they keep their state.
            if(null != cardUIs[n].playerBase && cardUIs[n].playerBase.cardUID == cardUID)
            {
                cardUIs[n].SetSelected(cardUIs[n].isSelected ? false : true);
            }
            else
            {
                if(false == isMultySelect)
                {
                    cardUIs[n].SetSelected(false);
                }
            }
        }
    }
}
