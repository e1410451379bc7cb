/*
 * Shows the filtered and sorted inventory players as rows of three cards inside a recycling scroll
 * view, and forwards taps and long presses to whoever owns the list. Apply stores the screen's
 * SetInfo and calls ApplyScroll. ApplyScroll clears the rows, filters the roster's inventory
 * players by the chosen position and sorts them by the chosen stat. It then builds the first
 * visible rows and registers UpdateItems. The scroll view calls UpdateItems to refill a recycled
 * row from the same filteredList, so the list and setInfo must stay set between those calls.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
using Manage;

using Lineup;

public class InvenLineupListUI : UIBase
{
    [SerializeField] Unit.UnitScrollRectUI unitScroll;
    [SerializeField] InfiniteScrollRect infiniteScroll;

    /// <summary>
    /// Raised when a card in any row reports a selection or a long press; the owning screen
    /// subscribes to these.
    /// </summary>
    public Action<PlayerBase> onSelectPlayer;
    public Action<PlayerBase> onLongPress;

    /// <summary>
    /// Result of the last ApplyScroll, kept so UpdateItems can refill recycled rows without
    /// filtering and sorting again.
    /// </summary>
    List<PlayerBase> filteredList;

    /// <summary>
    /// Number of cards in one row; UpdateItems and SetSelect rely on every row holding this many
    /// slots.
    /// </summary>
    private int childCount { get { return 3; } }

    /// <summary>
    /// Last info passed to Apply; GetStat, ConvertPosition, UpdateItems and SetSelect all read the
    /// current position filter, stat sort and roster from it.
    /// </summary>
    InvenLineupUI.SetInfo setInfo;

    public override void Init()
    {
        if (null != unitScroll)
        {
            unitScroll.Init();
        }
    }

    public void Apply(InvenLineupUI.SetInfo setInfo)
    {
        this.setInfo = setInfo;

        // The null info is still stored above, but the scroll is left as it was.
        if (setInfo == null)
            return;

        ApplyScroll(setInfo);
    }

    private void ApplyScroll(InvenLineupUI.SetInfo setInfo)
    {
        // Old rows are removed first so repeated Apply calls do not keep adding rows.
        ClearItems();

        // Only players in the inventory roster are listed; Filtering drops nulls and players whose
        // main position differs from the chosen filter.
        filteredList = setInfo.teamRoster.GetPlayers(RosterType.Inven);
        // Filtering
        filteredList = Utility.Filter<PlayerBase>(filteredList, Filtering);

        // Sorting
        if (filteredList != null)
            filteredList.Sort(Sorting);

        int invCount = setInfo.teamRoster.invenCount;
        int invMax = setInfo.teamRoster.invenMaxCount;
        bool isSelectMode = setInfo.isViewMode;

        // 인벤은 3명씩 보여야하기에 3으로 나눠준다.
        int totalScrollCount = Mathf.CeilToInt(invMax / (float)3);
        // Rows come from the inventory capacity, not the current count, so empty slots get rows
        // too; with invMax 50 there are ceil(50 / 3.0) = 17 rows, and only min(viewCount, 17) row
        // objects are created.
        int targetActiveCount = Mathf.Min(infiniteScroll.viewCount, totalScrollCount);

        int playerIdx = 0;

        // The scroll view is told the visible row count and the total row count before rows are
        // added.
        infiniteScroll.OnStart(infiniteScroll.viewCount, totalScrollCount);
        // Listeners are cleared before adding UpdateItems so a second ApplyScroll does not
        // register it twice.
        infiniteScroll.onItemUpdated.RemoveAllListeners();
        infiniteScroll.onItemUpdated.AddListener(UpdateItems);

        for (int j = 0; j < targetActiveCount; j++)
        {
            // playerIdx is passed by ref, so each row can move the shared index forward and the
            // next row starts where the last one stopped.
            var item = unitScroll.AddItem<InvenLineupCardSetUI>();
            if (null != item)
            {
                // 포지션에 맞춰 데이타세팅
                item.Apply(filteredList, ref playerIdx, setInfo);
                // 액션 설정
                item.onSelectPlayer = OnSelectPlayer;
                item.onLongPress = OnLongPress;
            }
        }

        // The layout is rebuilt at once so row sizes and positions are correct in the same frame
        // the rows were added.
        LayoutRebuilder.ForceRebuildLayoutImmediate(unitScroll.content);
    }

    /// <summary>
    /// Toggles the card whose cardUID matches playerBase; when multi-select is off, every other
    /// filled card is deselected. playerBase must not be null, because its cardUID is read for each
    /// filled card.
    /// </summary>
    public void SetSelect(PlayerBase playerBase)
    {
        for (int i = 0; i < unitScroll.count; i++)
        {
            InvenLineupCardSetUI set = unitScroll.FindItem<InvenLineupCardSetUI>(i);
            if (set == null)
                continue;

            // Slots that hold no card or no player are skipped, so empty inventory spaces never
            // change state.
            for (int j = 0; j < childCount; j++)
            {
                InvenLineupCardUI card = set.GetCardItem(j);
                if (card == null || card.playerBase == null)
                    continue;

                if (card.playerBase.cardUID == playerBase.cardUID)
                {
                    card.SetSelect(!card.isSelected, Lineup.CardSelect.Normal);
                }
                else
                {
                    if (!setInfo.isMultiSelect)
                        card.SetSelect(false, Lineup.CardSelect.Normal);
                }
            }
        }
    }

    private void ClearItems()
    {
        unitScroll.RemoveAll();
    }

    /// <summary>
    /// Called by the scroll view when a recycled row moves to a new position; only the select
    /// handler is reattached here.
    /// </summary>
    private void UpdateItems(RectTransform item, int realIndex)
    {
        int invCount = setInfo.teamRoster.invenCount;
        int invMax = setInfo.teamRoster.invenMaxCount;
        bool isSelectMode = setInfo.isViewMode;

        // 인벤은 3명씩 보여야하기에 3으로 나눠준다.
        int totalScrollCount = Mathf.CeilToInt(invMax / (float)childCount);
        int targetActiveCount = Mathf.Min(infiniteScroll.viewCount, totalScrollCount);

        // The row's first player comes from its position: realIndex 4 starts at filteredList index
        // 4 * 3 = 12.
        int playerIdx = realIndex * childCount;

        InvenLineupCardSetUI set = item.GetComponent<InvenLineupCardSetUI>();
        if (set != null)
        {
            set.Apply(filteredList, ref playerIdx, setInfo);
            set.onSelectPlayer = OnSelectPlayer;
        }
    }

    private void OnSelectPlayer(PlayerBase playerBase)
    {
        if (onSelectPlayer != null)
        {
            onSelectPlayer(playerBase);
        }
    }

    private void OnLongPress(PlayerBase playerBase)
    {
        if (onLongPress != null)
        {
            onLongPress.Invoke(playerBase);
        }
    }

    // 포지션 and 스텟 정렬용
    private int GetStat(PlayerBase playerBase)
    {
        // A null player sorts with value 0.
        if (playerBase == null)
            return 0;

        // Groups the position filter: 2 for pitcher filters, 1 for the fielder and DH filters, 0
        // for any other filter value; the stat sort index is read per group.
        int posType = 0;
        switch (setInfo.currentPosSort)
        {
            case InvenFilter.SP: 
            case InvenFilter.RP:
            case InvenFilter.CP: posType = 2; break;

            case InvenFilter.C:
            case InvenFilter.FB:
            case InvenFilter.SB:
            case InvenFilter.TB:
            case InvenFilter.SS:
            case InvenFilter.LF:
            case InvenFilter.CF:
            case InvenFilter.RF:
            case InvenFilter.DH: posType = 1; break;
        }
        // Index 0 is always overall. Indices 1 to 4 use batting stats for groups 0 and 1 and
        // pitching stats for group 2. Indices 5 to 8 give a pitching stat only for group 0; groups
        // 1 and 2 get 0 there. Example: filter SP with sort 2 gives group 2 and returns
        // P_BallPower.
        switch (setInfo.currentStatSort)
        {
            case 0: return playerBase.overall; // overall
            case 1:
                switch (posType)
                {
                    case 0: return playerBase.GetStat(PlayerStat.B_Contact);
                    case 1: return playerBase.GetStat(PlayerStat.B_Contact);
                    case 2: return playerBase.GetStat(PlayerStat.P_Control);
                }
                break;
            case 2:
                switch (posType)
                {
                    case 0: return playerBase.GetStat(PlayerStat.B_Power);
                    case 1: return playerBase.GetStat(PlayerStat.B_Power);
                    case 2: return playerBase.GetStat(PlayerStat.P_BallPower);
                }
                break;
            case 3:
                switch (posType)
                {
                    case 0: return playerBase.GetStat(PlayerStat.B_BattingEye);
                    case 1: return playerBase.GetStat(PlayerStat.B_BattingEye);
                    case 2: return playerBase.GetStat(PlayerStat.P_Stamina);
                }
                break;
            case 4:
                switch (posType)
                {
                    case 0: return playerBase.GetStat(PlayerStat.R_Sense);
                    case 1: return playerBase.GetStat(PlayerStat.R_Sense);
                    case 2: return playerBase.GetStat(PlayerStat.P_Mental);
                }
                break;
            case 5:
                switch (posType)
                {
                    case 0: return playerBase.GetStat(PlayerStat.P_Control);
                    case 1: return 0;
                    case 2: return 0;
                }
                break;
            case 6:
                switch (posType)
                {
                    case 0: return playerBase.GetStat(PlayerStat.P_BallPower);
                    case 1: return 0;
                    case 2: return 0;
                }
                break;
            case 7:
                switch (posType)
                {
                    case 0: return playerBase.GetStat(PlayerStat.P_Stamina);
                    case 1: return 0;
                    case 2: return 0;
                }
                break;
            case 8:
                switch (posType)
                {
                    case 0: return playerBase.GetStat(PlayerStat.P_Mental);
                    case 1: return 0;
                    case 2: return 0;
                }
                break;
        }
        return 0;
    }

    /// <summary>
    /// Maps each position filter to the matching player position; any other filter value returns
    /// PlayerPosition.Max, meaning no position filter.
    /// </summary>
    private PlayerPosition ConvertPosition()
    {
        switch (setInfo.currentPosSort)
        {
            case InvenFilter.SP: return PlayerPosition.SP;
            case InvenFilter.RP: return PlayerPosition.RP;
            case InvenFilter.CP: return PlayerPosition.CP;

            case InvenFilter.C: return PlayerPosition.C;
            case InvenFilter.FB: return PlayerPosition.FB;
            case InvenFilter.SB: return PlayerPosition.SB;
            case InvenFilter.TB: return PlayerPosition.TB;
            case InvenFilter.SS: return PlayerPosition.SS;
            case InvenFilter.LF: return PlayerPosition.LF;
            case InvenFilter.CF: return PlayerPosition.CF;
            case InvenFilter.RF: return PlayerPosition.RF;
            case InvenFilter.DH: return PlayerPosition.DH;
        }
        return PlayerPosition.Max;
    }

    /// <summary>
    /// Predicate for the inventory filter: rejects null, keeps everyone when no position is chosen,
    /// and otherwise keeps only players whose main position matches.
    /// </summary>
    private bool Filtering(PlayerBase pb)
    {
        if (pb == null)
            return false;

        PlayerPosition convertPosition = ConvertPosition();

        if (convertPosition == PlayerPosition.Max)
            return true;

        if (convertPosition == pb.mainPosition)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Orders players from highest to lowest. Stat 80 against 75 returns -1, so the 80 player comes
    /// first.
    /// </summary>
    private int Sorting(PlayerBase lpb, PlayerBase rpb)
    {
        int lstat = GetStat(lpb);
        int rstat = GetStat(rpb);

        if (lstat > rstat)
            return -1;
        else if (lstat < rstat)
            return 1;
        else
        {
            // On equal stats the higher cardTID comes first.
            if (lpb.cardTID > rpb.cardTID)
                return -1;
            else if (lpb.cardTID < rpb.cardTID)
                return 1;
            else
            {
                // The higher cardUID breaks the last tie; 0 is returned only when stat, cardTID
                // and cardUID all match.
                if (lpb.cardUID > rpb.cardUID)
                    return -1;
                else if (lpb.cardUID < rpb.cardUID)
                    return 1;
                else
                    return 0;
            }
        }
    }
}
