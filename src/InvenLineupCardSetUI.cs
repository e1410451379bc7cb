/*
 * One group of inventory card widgets, filled from a running index shared across groups. Apply
 * walks its cards in order and uses curCount as the index into the full player list. It advances
 * curCount once per card whether the card was filled or not, so groups sharing the same ref
 * counter show consecutive slices. Cards past the players but below maxCount show empty, and cards
 * beyond that are hidden. Card clicks and long presses are relayed out through onSelectPlayer and
 * onLongPress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InvenLineupCardSetUI : UIBase
{
    [SerializeField]
    private List<InvenLineupCardUI> lstCards;

    public Action<PlayerBase> onLongPress;

    public int childCount => lstCards == null ? 0 : lstCards.Count;
    public Action<PlayerBase> onSelectPlayer { get; set; }

    public void Apply(List<PlayerBase> lstPlayers, List<PlayerBase> lstSelect, int maxCount, ref int curCount, bool isViewMode = false)
    {
        var invenMaxCount = maxCount;
        for (int i = 0; i < lstCards.Count; ++i)
        {
            // Example with 4 cards, curCount 6, 7 players and maxCount 9: card 0 shows player 6,
            // cards 1 and 2 show empty, card 3 is hidden, and curCount ends at 10.
            if ((lstPlayers != null && curCount < lstPlayers.Count))
            {
                PlayerBase pBase = lstPlayers[curCount];
                lstCards[i].SetActive(true);
                lstCards[i].Apply(pBase, isViewMode);
                // A card is marked selected when its player object is in lstSelect.
                lstCards[i].SetSelect(lstSelect.Contains(pBase), Lineup.CardSelect.Normal);
                lstCards[i].onSelectPlayer = OnSelectPlayer;
                lstCards[i].onLongPress = OnLongPress;
            }
            else if (curCount < invenMaxCount)
            {
                lstCards[i].SetActive(true);
                lstCards[i].Apply(null, isViewMode);
            }
            else
            {
                lstCards[i].SetActive(false);
            }

            curCount++;
        }
    }

    public void Apply(List<PlayerBase> lstPlayers, ref int curCount, InvenLineupUI.SetInfo setInfo)
    {
        // The cap comes from the roster's invenMaxCount, and the selection from the shared
        // selectedList.
        Apply(lstPlayers, setInfo.selectedList, setInfo.teamRoster.invenMaxCount, ref curCount, setInfo.isViewMode);
    }
    
    public InvenLineupCardUI GetCardItem(int index)
    {
        // An index at or past the end returns null rather than a card.
        if (lstCards.Count <= index)
        {
            return null;
        }
        return lstCards[index];
    }

    private void OnSelectPlayer(PlayerBase playerBase)
    {
        onSelectPlayer?.Invoke(playerBase);
    }

    private void OnLongPress(PlayerBase playerBase)
    {
        onLongPress?.Invoke(playerBase);
    }
}
