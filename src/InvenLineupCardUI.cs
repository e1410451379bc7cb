/*
 * An inventory lineup card: it sets up the base card, then hooks the normal card's click and long
 * press. A long press opens the player detail popup as the user's own player with the club's team
 * TID, refreshes this card when the popup closes, and then notifies onLongPress. A click is
 * ignored while the long-press trigger reports a long press, so one press does not also select.
 */
using System;
using Card;
using UnityEngine;

public class InvenLineupCardUI : BaseLineupCardUI
{
    public Action<PlayerBase> onLongPress;

    public override void Apply(PlayerBase pb, bool bViewMode)
    {
        base.Apply(pb, bViewMode);

        SetNormalCard();

        if (null != normalCardUI)
        {
            normalCardUI.onClickCard.Set(OnClickEvent);
            normalCardUI.onLongPress.Set(OnLongPressEvent);
        }

        // Refresh after hooking the handlers, so the card reflects the player just applied.
        RefreshCard();
    }

    public void Refresh()
    {
        RefreshCard();
    }

    private void OnLongPressEvent(PlayerBase playerBase)
    {
        if (playerBase == null)
        {
            return;
        }

        var setInfo = PlayerDetailBoxUI.setInfo;
        setInfo.isMyPlayer = true;
        setInfo.pBase = playerBase;
        setInfo.teamTID = Singleton<MyClubManager>.Inst.teamTID;
        setInfo.currType = PlayerDetailBoxUI.UIType.Stat;
        // Closing the detail popup refreshes this card, which picks up any changes made there.
        setInfo.onClose = RefreshCard;
        PlayerDetailBoxUI.Open(setInfo);

        onLongPress?.Invoke(playerBase);
    }

    private void OnClickEvent(PlayerBase playerBase)
    {
        if (playerBase == null)
        {
            return;
        }

        // Both press events reach this card, so this check stops a long press from also counting
        // as a select.
        if (null != lpTrigger && lpTrigger.isLongPress)
        {
            return;
        }

        onSelectPlayer?.Invoke(playerBase);
    }
}
