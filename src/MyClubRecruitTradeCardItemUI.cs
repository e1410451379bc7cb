/*
 * Shows one trade source slot as either an empty placeholder or a player card. A card click and a
 * slot click both raise the same parameterless onSlotClick.
 */
using Manage;
using System;
using UnityEngine;

public class MyClubRecruitTradeCardItemUI : UIBase
{
    [SerializeField]
    GameObject go_EmptyGroup = null;
    [SerializeField]
    Unit.UnitCardUI unit_Card = null;

    PlayerBase playerBase = null;

    public Action onSlotClick = null;


    public void Apply(PlayerBase playerBase)
    {
        this.playerBase = playerBase;

        // A null player shows the empty group and hides the card.
        if (playerBase == null)
        {
            go_EmptyGroup.SetActive(true);
            unit_Card.SetActive(false);
        }
        else
        {
            go_EmptyGroup.SetActive(false);
            unit_Card.SetActive(true);


            if (null != unit_Card)
            {
                unit_Card.Apply(playerBase);
                // The clicked player is dropped, so listeners learn only that the slot was
                // clicked.
                unit_Card.onClickCard = OnClickCard;
            }
        }
    }

    void OnClickCard(PlayerBase pBase)
    {
        if (onSlotClick == null) return;
        onSlotClick();
    }

    public void OnClickSlot()
    {
        if (onSlotClick == null) return;
        onSlotClick();
    }
}
