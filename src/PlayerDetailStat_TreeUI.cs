/*
 * Builds a scrollable list of a player's card variants grouped by class. Apply refreshes the
 * tooltip, then either clears and hides the view for a null player or rebuilds the list. GetTree
 * looks up every PlayerData sharing the player's unique TID, sends upgradable ones to the single
 * normal-kind view and groups the rest by cardClassTID. SetList then walks the class table in its
 * own order and adds one pooled row per class that has entries. Kind clicks from the rows and from
 * the normal-kind view all funnel into onClickKind.
 */
using Unit;
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;


public class PlayerDetailStat_TreeUI : UIBase
{
    [SerializeField]
    private UnitScrollRectUI                uiScrollRect        = null;
    [SerializeField]
    private PlayerDetailStat_TreeKindUI     uiNormalKind        = null;
    [SerializeField]
    private GameObject                      itemPrefab          = null;
    [SerializeField]
    private RectTransform                   content             = null;
    [SerializeField]
    private ToolTipUI                       uiToolTip           = null;

    public  Action<PlayerData>              onClickKind         = null;

    /// <summary>
    /// Pool for the class rows. Init creates it from itemPrefab only when none has been assigned.
    /// </summary>
    public  GameObjectPool                  goPool              = null;

    public override void Init()
    {
        base.Init();

        if (null == goPool)
        { goPool = GameObjectPool.MakeComponent(gameObject, itemPrefab, 5, 2); }

        if (null != uiNormalKind)
        { uiNormalKind.onClickIcon = OnClickKind; }

        if (null != uiToolTip)
        { uiToolTip.Init(); }
    }

    public void Apply(PlayerBase pBase)
    {
        SetToolTip();

        if (null == pBase)
        {
            ClearList();
            SetActive(false);
            return;
        }

        SetActive(true);
        SetList(pBase);
    }

    /// <summary>
    /// Rows come from goPool under content, so they are removed through the same pool.
    /// </summary>
    public void ClearList()
    {
        if (null != goPool)
        { goPool.Remove(content.gameObject); }
    }

    private void SetToolTip()
    {
        if (null != uiToolTip)
        { uiToolTip.Apply(930672, ToolTipRC.Pivot.RightBottom); }
    }

    private void SetNormalKind(PlayerBase pBase, PlayerData data)
    {
        if (null != uiNormalKind)
        { uiNormalKind.gameObject.SetActive(true); uiNormalKind.Apply(pBase.cardKindTID, data); }
    }

    /// <summary>
    /// Clearing first keeps repeated Apply calls from piling up rows. Display order follows
    /// PlayerDefineClassTBL rather than the dictionary, and classes with no grouped players are
    /// skipped. The layout is rebuilt and the scroll position reset even when nothing was added.
    /// </summary>
    private void SetList(PlayerBase pBase)
    {
        ClearList();

        List<PlayerDefineClassData>    definedList = PlayerDefineClassTBL.GetClassList();
        if (null != definedList)
        {
            Dictionary<int, List<PlayerData>> treeList
                = GetTree(pBase);

            if (null != treeList)
            {
                // The idx passed to AddItem is the position in definedList, not the count of rows
                // added, so a row whose class index is above treeList.Count - 1 hides its line.
                // For example, with 3 grouped classes maxCount is 2, and a row for definedList
                // index 4 hides it.
                int treeListMaxCount = treeList.Count - 1;

                for (int i = 0; i < definedList.Count; ++i)
                {
                    int                 cardClassTID = definedList[i].tID;
                    List<PlayerData>    list;

                    if (false == treeList.TryGetValue(cardClassTID, out list))
                    { continue; }

                    AddItem(i, treeListMaxCount, cardClassTID, pBase.cardKindTID, list);
                }
            }
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(content);
        if (null != uiScrollRect)
        { uiScrollRect.ResetPosition(); }
    }

    private void AddItem(int idx, int maxCount, int cardClassTID, int cardKindTID, List<PlayerData> players)
    {
        GameObject  go = goPool.AddChild(content.gameObject);

        if (null != go)
        {
            PlayerDetailStat_TreeClassUI    ui = go.GetComponent<PlayerDetailStat_TreeClassUI>();

            if (null != ui)
            {
                // The click callback is assigned every time a pooled row is reused, replacing any
                // handler from its previous use.
                ui.onClickKind  = OnClickKind;
 
                ui.Init();
                ui.Apply(cardClassTID, cardKindTID, players);

                if (maxCount < idx)
                { ui.SetActiveLine(false); }
            }
        }
    }

    private void OnClickKind(PlayerData data)
    { if (null != onClickKind) { onClickKind(data); } }

    /// <summary>
    /// A kind with no promote data counts as upgradable.
    /// </summary>
    private bool IsAbleUpgrade(int cardKindTID)
    {
        MyClubPlayerPromteDefineData    data    = MyClubPlayerPromteDefineTBL.GetData(cardKindTID);

        if (null == data)
        { return true; }

        return data.isAbleUpgrade;
    }

    /// <summary>
    /// The normal-kind view is hidden first and reappears only if some player qualifies. When
    /// several qualify, each call re-applies the view, so the last one in the list is shown.
    /// Returns null when the lookup yields no list.
    /// </summary>
    private Dictionary<int, List<PlayerData>> GetTree(PlayerBase pBase)
    {
        if (null != uiNormalKind)
        { uiNormalKind.gameObject.SetActive(false); }

        List<PlayerData>    players = PlayerTBL.FindUniqueTID(pBase.playerTID);

        if (null != players)
        {
            Dictionary<int, List<PlayerData>>    result = new Dictionary<int, List<PlayerData>>();

            for (int i = 0; i < players.Count; ++i)
            {
                if (IsAbleUpgrade(players[i].cardKindTID))
                { SetNormalKind(pBase, players[i]); continue; }

                List<PlayerData>    list = null;

                if (false == result.TryGetValue(players[i].cardClassTID, out list))
                {
                    list = new List<PlayerData>();
                    result.Add(players[i].cardClassTID, list);
                }

                list.Add(players[i]);
            }

            return result;
        }

        return null;
    }
}
