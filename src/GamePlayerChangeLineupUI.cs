/*
 * Lists my team's current starting players for a substitution, with one fixed array of items for
 * batting and another for fielding. Apply stores the shared ChangeCache, shows only the group that
 * matches cache.isOffense, and fills that group's array from changeMgr.mainPlayers by index. Each
 * item's selection is forwarded to onSelectPlayer. RefreshSelectState then marks the items whose
 * card IDs match the cache's src and dst.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Match;
using Unit;

/// <summary>
/// 선수교체 - 출전선수목록 리스트.
/// </summary>
public class GamePlayerChangeLineupUI : UIBase 
{
    [SerializeField]
    GameObject              go_OffenseGroup;
    [SerializeField]
    GameObject              go_DefenseGroup;

    [SerializeField]
    GamePlayerChangeItem[]  item_Offense;
    [SerializeField]
    GamePlayerChangeItem[]  item_Defense;

    //---------------------------------------------------------------

    public Action<PlayerChangeData> onSelectPlayer;

    Match.UI.ChangeCache            cache;

    //---------------------------------------------------------------

    ChangeManager changeMgr
    {
        // The manager is null while no cache is stored.
        get { return cache == null ? null : cache.changeMgr; }
    }

    //---------------------------------------------------------------

    public void Apply(Match.UI.ChangeCache cache)
    {
        this.cache = cache;

        if (cache == null)
            return;

        if (cache.isOffense)
            ApplyOffense();
        else
            ApplyDefense();
    }

    public void RefreshSelectState()
    {
        // This expects Apply to have stored a non-null cache, and it picks the same array that
        // Apply filled.
        if (cache.isOffense)
            RefreshSelectState(ref item_Offense);
        else
            RefreshSelectState(ref item_Defense);
    }

    private void ApplyOffense()
    {
        UIUtil.SetActive(go_OffenseGroup, true);
        UIUtil.SetActive(go_DefenseGroup, false);

        if (item_Offense == null)
            return;

        int nCount = item_Offense.Length;
        int teamTID = cache.myTeam.teamInfo.teamTID;
        for (int i=0; i < nCount; i++)
        {
            // A missing item ends the loop, so any items after it are left unfilled.
            if (null == item_Offense[i])
                return;

            // Item i maps to mainPlayers[i], so the list must hold at least as many entries as the
            // items filled before the first missing one.
            PlayerChangeData changeData = changeMgr.mainPlayers[i];
            item_Offense[i].Apply(changeData, teamTID);
            // Assigning the handler rather than adding it replaces any earlier one, so repeated
            // Apply calls do not stack callbacks.
            item_Offense[i].onSelectPlayer = OnSelectPlayer;
        }
    }

    void ApplyDefense()
    {
        UIUtil.SetActive(go_OffenseGroup, false);
        UIUtil.SetActive(go_DefenseGroup, true);

        if (item_Defense == null)
            return;

        int nCount = item_Defense.Length;
        int teamTID = cache.myTeam.teamInfo.teamTID;
        for (int i = 0; i < nCount; i++)
        {
            if (null == item_Defense[i])
                return;

            // Defense reads the same mainPlayers as offense; only the item array and the shown
            // group differ.
            PlayerChangeData changeData = changeMgr.mainPlayers[i];
            item_Defense[i].Apply(changeData, teamTID);
            item_Defense[i].onSelectPlayer = OnSelectPlayer;
        }
    }

    void RefreshSelectState(ref GamePlayerChangeItem[] arrItems)
    {
        if (cache == null || arrItems == null)
            return;

        // 0 stands for no selection on that side, and an item is matched against src before dst.
        int srcCardTID = cache.isSrcValid ? cache.srcData.cardTID : 0;
        int dstCardTID = cache.isDstValid ? cache.dstData.cardTID : 0;

        for (int i = 0; i < arrItems.Length; i++)
        {
            if (arrItems[i].isValid)
            {
                int itemCardTID = arrItems[i].cardTID;
                // For example, with src 101 and dst 0, the item with card ID 101 gets the src
                // marker and every other valid item has both markers cleared. Invalid items keep
                // whatever markers they had.
                if (itemCardTID == srcCardTID)              { arrItems[i].SetSelect(true, true); }
                else if (itemCardTID == dstCardTID)         { arrItems[i].SetSelect(true, false); }
                else                                        { arrItems[i].SetSelect(false, true); }
            }
        }
    }

    private void OnSelectPlayer(PlayerChangeData changeData)
    {
        if (onSelectPlayer != null)
            onSelectPlayer(changeData);
    }
}
