/*
 * Shows a player detail panel with three tabs (stat, position, tree), each backed by its own
 * sub-view. Apply stores the SetInfo, sets up the tab buttons and then selects the stat tab. Every
 * tab click pushes setInfo.pBase into the matching sub-view, recolors the tab buttons and leaves
 * only that sub-view visible. Init must run before Apply so the sub-views are initialised and
 * their callbacks are routed to this panel's public actions.
 */
using Unit;
using UnityEngine;
using UnityEngine.UI;
using System;


public class PlayerDetailStatUI : UIBase
{
    /// <summary>
    /// The enum values double as indexes into button_Tabs, so Stat, Position and Tree use buttons
    /// 0, 1 and 2.
    /// </summary>
    public enum Tab
    {
        Stat = 0,
        Position,
        Tree,
    }

    [SerializeField]
    private UnitStringUI            stringUIs           = null;

    [SerializeField]
    private PlayerDetailStat_StatUI         uiStat      = null;
    [SerializeField]
    private PlayerDetailStat_PositionUI     uiPosition  = null;
    [SerializeField]
    private PlayerDetailStat_TreeUI         uiTree      = null;

    [SerializeField]
    private Button[]        button_Tabs     = null;

    public Action<PlayerData>                       onClickKind         = null;

    public Action<PlayerBase, int>      onClickConditionRecovery    = null;
    public Action<int>                  onExpireBuff                = null;

    /// <summary>
    /// Holds the last value given to Apply. Every tab click reads pBase and isMyPlayer from it, so
    /// Apply must run before any tab is clicked.
    /// </summary>
    private PlayerDetailBoxUI.SetInfo   setInfo = null;

    
    /// <summary>
    /// Child callbacks are set with plain assignment, so calling Init again replaces them instead
    /// of stacking handlers.
    /// </summary>
    public override void         Init()
    {
        base.Init();

        if (null != uiStat)
        {
            uiStat.Init();
            uiStat.onClickConditionRecovery = OnClickRecovery;
            uiStat.onExpireBuff             = OnExpireBuff;
        }

        if (null != uiPosition)
        {
            uiPosition.Init();
        }

        if (null != uiTree)
        {
            uiTree.Init();
            uiTree.onClickKind = OnClickTreeKind;
        }

        SetStaticUIs();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetStaticUIs()
    {

    }

    /// <summary>
    /// Each Apply ends on the stat tab, whichever tab was selected before.
    /// </summary>
    public void Apply(PlayerDetailBoxUI.SetInfo setInfo)
    {
        this.setInfo = setInfo;

        SetButtons(setInfo.pBase);
        OnClickStat();
    }

    public void Refresh()
    {
    }

    /// <summary>
    /// The tree tab button is shown only when the player has club info; the other two are always
    /// shown.
    /// </summary>
    private void SetButtons(PlayerBase pBase)
    {
        SetTabInfo((int)Tab.Stat,       930638,                             true,                   OnClickStat);
        SetTabInfo((int)Tab.Position,   930639,                             true,                   OnClickPosition);
        SetTabInfo((int)Tab.Tree,       930640,                             null != pBase.myClubInfo,    OnClickTree);
    }

    /// <summary>
    /// A null player hides the stat view instead of applying it.
    /// </summary>
    private void SetStat(PlayerBase pBase, bool isMyCard)
    {
        if (null != uiStat)
        {
            if (null == pBase)
            {
                uiStat.SetActive(false);
                return;
            }

            uiStat.SetActive(true);
            uiStat.Apply(pBase, isMyCard);
        }
    }

    private void SetPosition(PlayerBase pBase)
    {
        if (null != uiPosition)
        {
            uiPosition.Apply(pBase);
        }
    }

    private void SetTree(PlayerBase pBase)
    {
        if (null != uiTree)
        {
            uiTree.Apply(pBase);
        }
    }

    private void OnClickStat()          { OnClickButton(Tab.Stat); }
    private void OnClickPosition()      { OnClickButton(Tab.Position); }
    private void OnClickTree()          { OnClickButton(Tab.Tree); }

    /// <summary>
    /// Content is applied before visibility changes, and the selected tab is recolored after all
    /// buttons are reset to Custom0. For example, clicking Position sets buttons 0 and 2 to Custom0
    /// and button 1 to Custom1, then hides uiStat and uiTree and shows uiPosition.
    /// </summary>
    private void OnClickButton(Tab tab)
    {
        switch (tab)
        {
        case Tab.Stat:      SetStat(setInfo.pBase, setInfo.isMyPlayer);     break;
        case Tab.Position:  SetPosition(setInfo.pBase);                 break;
        case Tab.Tree:      SetTree(setInfo.pBase);                     break;
        }

        if (null == button_Tabs)
        { return; }

        for (int i = 0; i < button_Tabs.Length; ++i)
        {
            SetTabState(i, ColorSetter.State.Custom0);
        }

        SetTabState((int)tab, ColorSetter.State.Custom1);

        UIUtil.SetActive(uiStat,        false);
        UIUtil.SetActive(uiPosition,    false);
        UIUtil.SetActive(uiTree,        false);

        switch (tab)
        {
        case Tab.Stat:      UIUtil.SetActive(uiStat,        true);      break;
        case Tab.Position:  UIUtil.SetActive(uiPosition,    true);      break;
        case Tab.Tree:      UIUtil.SetActive(uiTree,        true);      break;
        }

        // Each tab change notifies onClickKind with null, so a listener sees the tree selection as
        // cleared.
        OnClickTreeKind(null);
    }

    private void SetTabInfo(int idx, int stringID, bool isActive, UnityEngine.Events.UnityAction call)
    {
        // Indexes outside button_Tabs are ignored, so with fewer than three buttons the missing
        // tabs are simply not set up.
        if (button_Tabs.Length <= idx || 0 > idx)
        { return; }

        SetTabState(idx, ColorSetter.State.Custom0);

        UIUtil.SetButtonName(button_Tabs[idx], stringID);
        UIUtil.SetButtonAction(button_Tabs[idx], call);
        UIUtil.SetActive(button_Tabs[idx], isActive);
    }

    private void SetTabState(int idx, ColorSetter.State state)
    {
        if (button_Tabs.Length <= idx || 0 > idx)
        { return; }

        ColorSetterUtil.SetColorSetter_Graphics(button_Tabs[idx], state);
    }

    /// <summary>
    /// These forwarding helpers ignore the event when no listener is assigned.
    /// </summary>
    private void OnClickTreeKind(PlayerData pData)
    {
        if (null != onClickKind)
        { onClickKind(pData); }
    }

    private void OnClickRecovery(PlayerBase pBase, int itemUID)
    {
        if (null != onClickConditionRecovery)
        { onClickConditionRecovery(pBase, itemUID); }
    }

    private void OnExpireBuff(int type)
    {
        if (null != onExpireBuff)
        { onExpireBuff(type); }
    }
}
