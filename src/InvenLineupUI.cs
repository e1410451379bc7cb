/*
 * An inventory lineup panel: a top filter and sort bar plus a card list, driven by a shared
 * SetInfo that also holds the current selection. Apply stores the info and pushes it to both
 * children. A click toggles a card in selectedList by cardUID, while a long press only adds. In
 * single-select mode, adding replaces the whole list. A new position filter resets the stat sort
 * and the selection, then reapplies; a new stat sort reapplies and keeps the selection. Each
 * handler then calls the matching callback in SetInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvenLineupUI : UIBase
{
    public class SetInfo
    {
        public int teamTID;
        public Roster teamRoster;
        public Lineup.InvenFilter currentPosSort;
        public int currentStatSort;
        public bool isUserTeam;
        public bool isViewMode;
        public Action<PlayerBase> onSelectPlayer;
        public Action<PlayerBase> onLongPressPlayer;
        public Action onSelPosSort;

        /// <summary>
        /// Defaults to true, and Reset restores it to true, so several cards can be selected unless
        /// a caller turns it off.
        /// </summary>
        public bool isMultiSelect = true;
        public List<PlayerBase> selectedList = new List<PlayerBase>();

        /// <summary>
        /// Recomputed by Filtering on every read, never cached.
        /// </summary>
        public List<PlayerBase> filterSelList => Filtering();

        public void Reset()
        {
            teamTID = 0;
            teamRoster = null;
            currentPosSort = Lineup.InvenFilter.None;
            currentStatSort = 0;
            isUserTeam = false;
            isViewMode = false;
            isMultiSelect = true;
            selectedList.Clear();
        }

        public void ClearCardList()
        {
            if (selectedList != null)
            {
                selectedList.Clear();
            }
        }

        /// <summary>
        /// Drops every entry whose playerTID occurs more than once, including all of its copies;
        /// for example, [A1, A2, B] where A1 and A2 share a playerTID gives [B].
        /// </summary>
        private List<PlayerBase> Filtering()
        {
            List<PlayerBase> lst = new List<PlayerBase>();

            for (int i = 0; i < selectedList.Count; ++i)
            {
                if (IsSame(selectedList[i]))
                {
                    continue;
                }
                lst.Add(selectedList[i]);
            }

            return lst;
        }

        private bool IsSame(PlayerBase pBase)
        {
            int count = 0;

            for (int i = 0; i < selectedList.Count; ++i)
            {
                if (selectedList[i].playerData.playerTID == pBase.playerData.playerTID)
                {
                    count++;
                }
            }
            // The count includes pBase's own entry, so more than one means another card has the
            // same playerTID.
            return 1 < count ? true : false;
        }
    }

    [SerializeField]
    private InvenLineupTopUI topUI;
    [SerializeField]
    private InvenLineupListUI lstUI;

    public SetInfo setInfo;

    public override void Init()
    {
        base.Init();

        if (topUI != null)
        {
            topUI.Init();
            topUI.onFilter = OnPosSortList;
            topUI.onStatSort = OnStatSortList;
        }

        if (lstUI != null)
        {
            lstUI.Init();
            lstUI.onSelectPlayer = OnSelectPlayer;
            lstUI.onLongPress = OnLongPress;
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(SetInfo setInfo)
    {
        // Stored before the null check, so later handlers work on whatever info was last applied.
        this.setInfo = setInfo;

        if (setInfo == null)
        {
            return;
        }

        if (topUI != null)
        {
            topUI.Apply(setInfo);
        }

        if (lstUI != null)
        {
            lstUI.Apply(setInfo);
        }
    }

    private void OnSelectPlayer(PlayerBase playerBase)
    {
        bool duplicate = false;
        bool isMultiSelect = setInfo.isMultiSelect;
        List<PlayerBase> lst = setInfo.selectedList;
        // Matching is by cardUID, and only the first match is removed, which turns a click on a
        // selected card into a deselect.
        for (int i = 0; i < lst.Count; ++i)
        {
            if (lst[i].cardUID == playerBase.cardUID)
            {
                lst.RemoveAt(i);
                duplicate = true;
                break;
            }
        }

        // Single-select: a new card replaces the selection, and clicking the selected card empties
        // it; for example, [X] then click Y gives [Y], while [X] then click X gives [].
        if (isMultiSelect == false)
        {
            if (duplicate == false)
            {
                setInfo.selectedList.Clear();
                setInfo.selectedList.Add(playerBase);
            }
        }
        else
        {
            if (duplicate == false)
            {
                setInfo.selectedList.Add(playerBase);
            }
        }

        if (lstUI != null)
        {
            // The list is told about the player in both the select and deselect cases.
            lstUI.SetSelect(playerBase);
        }

        setInfo.onSelectPlayer?.Invoke(playerBase);
    }

    private void OnLongPress(PlayerBase playerBase)
    {
        bool duplicate = false;
        bool isMultiSelect = setInfo.isMultiSelect;
        List<PlayerBase> lst = setInfo.selectedList;
        // Unlike a click, a long press never removes a card from the selection.
        for (int i = 0; i < lst.Count; ++i)
        {
            if (lst[i].cardUID == playerBase.cardUID)
            {
                duplicate = true;
                break;
            }
        }

        if (duplicate == false)
        {
            if (isMultiSelect == false)
            {
                setInfo.selectedList.Clear();
                setInfo.selectedList.Add(playerBase);
            }
            else
            {
                setInfo.selectedList.Add(playerBase);
            }

            if (null != lstUI)
            {
                lstUI.SetSelect(playerBase);
            }
        }

        // The callback receives null when the card was already selected, and the player when it
        // was just added.
        setInfo.onLongPressPlayer?.Invoke(duplicate ? null : playerBase);
    }

    private void OnPosSortList(Lineup.InvenFilter posSort)
    {
        setInfo.currentPosSort = posSort;
        // A new position filter changes which cards are listed, so the stat sort goes back to 0
        // and the selection is dropped before reapplying.
        setInfo.currentStatSort = 0;
        setInfo.selectedList.Clear();
        Apply(setInfo);

        setInfo.onSelPosSort?.Invoke();
    }

    private void OnStatSortList(int statSort)
    {
        // Only the order changes here, so the selection is kept.
        setInfo.currentStatSort = statSort;
        Apply(setInfo);
    }
}
