/*
 * Lists the bench players who can come in for a substitution, using one fixed array of items.
 * Apply stores the ChangeCache and calls Refresh. When batting, Refresh fills the items from
 * changeMgr.subBatters; when fielding, it uses subPitchers if the src is a pitcher or missing, and
 * subBatters otherwise. Items beyond the list, or whose player has already been changed, are given
 * null and so are hidden. RefreshSelectState marks only the item that matches the chosen dst.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Match;

/// <summary>
/// 선수교체 - 벤치선수 리스트.
/// </summary>
public class GamePlayerChangeSubPlayerUI : UIBase 
{
    [SerializeField]
    GamePlayerChangeItem[]  item_SubPlayers;

    //---------------------------------------------------------------

    public Action<PlayerChangeData> onSelectPlayer;

    Match.UI.ChangeCache            cache;

    //---------------------------------------------------------------

    ChangeManager changeMgr
    {
        get { return cache == null ? null : cache.changeMgr; }
    }

    //---------------------------------------------------------------

    public void Apply(Match.UI.ChangeCache cache)
    {
        this.cache = cache;

        if (cache == null)
            return;

        Refresh();
    }

    public void Refresh()
    {
        if (cache.isOffense)
            ApplyOffense();
        else
            ApplyDefense();
    }

    void ApplyOffense()
    {
        var arrBatters = changeMgr.subBatters;
        int teamTID = cache.myTeam.teamInfo.teamTID;
        for (int i=0; i < item_SubPlayers.Length; i++)
        {
            if (null != item_SubPlayers[i])
            {
                // 리스트에 없거나 교체된 선수면 null 로 설정.
                PlayerChangeData changeData = i >= arrBatters.Count || changeMgr.IsChangedPlayer(arrBatters[i].player.cardTID) ? null : arrBatters[i];
                item_SubPlayers[i].Apply(changeData, teamTID);
                item_SubPlayers[i].onSelectPlayer = OnSelectPlayer;
            }
        }
    }

    void ApplyDefense()
    {
        // 교체할 선수가 없거나 투수면 투수리스트로.
        bool bPitcher = !cache.isSrcValid || cache.srcData.lineupData.IsPitcherPosition();
        int teamTID = cache.myTeam.teamInfo.teamTID;
        // The list is chosen from the current src, so Refresh has to run again after the src
        // changes for the list to switch.
        var arrPlayerChangeDatas = bPitcher ? changeMgr.subPitchers : changeMgr.subBatters;

        for (int i = 0; i < item_SubPlayers.Length; i++)
        {
            if (null != item_SubPlayers[i])
            {
                // 리스트에 없거나 교체된 선수면 null 로 설정.
                PlayerChangeData changeData = i >= arrPlayerChangeDatas.Count || changeMgr.IsChangedPlayer(arrPlayerChangeDatas[i].player.cardTID) ? null : arrPlayerChangeDatas[i];
                item_SubPlayers[i].Apply(changeData, teamTID);
                item_SubPlayers[i].onSelectPlayer = OnSelectPlayer;
            }
        }
    }

    public void RefreshSelectState()
    {
        // Only the dst marker is used here: SetSelect(..., false) always clears the src marker.
        int dstCardTID = cache.isDstValid ? cache.dstData.player.cardTID : 0;

        for (int i = 0; i < item_SubPlayers.Length; i++)
        {
            // Hidden or empty items are skipped, so they keep whatever marker state they already
            // had.
            if (null != item_SubPlayers[i] && item_SubPlayers[i].isActive && item_SubPlayers[i].isValid)
            {
                int itemCardTID = item_SubPlayers[i].cardTID;
                item_SubPlayers[i].SetSelect(dstCardTID == itemCardTID, false);
            }
        }
    }

    private void OnSelectPlayer(PlayerChangeData changeData)
    {
        if (onSelectPlayer != null)
            onSelectPlayer(changeData);
    }
}
