/*
 * Builds the PromoteSPChange screen from three parts: a lineup of inventory cards, a change panel
 * showing the MyClubSP balance, and a sub-tab bar. Init wires the child callbacks and registers
 * Apply and Refresh_Point with RefreshUI; Clear removes them again. Selecting players pushes the
 * lineup selection into the change panel. Filtering or toggling a kind slot refreshes both the
 * lineup and the panel. Point-change requests from the panel go upward through onChangePoint,
 * together with the lineup's selected players.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MyClubPromoteSPSceneUI: UIBase
{
    [SerializeField] UnitStringUI unit_Strings;
    [SerializeField] MyClubPromoteLineupUI uiLineup;
    [SerializeField] MyClubPromoteChangeUI uiChange;
    [SerializeField] GameObject go_TabRoot;

    /// <summary>
    /// Resolves the singleton on every access instead of caching it.
    /// </summary>
    private MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }

    MyClubSubTabUI uiTab = null;

    private bool isExpireStaff = false;

    public Action<MyClubSubScene.Type> onSelectTab;
    public Action<long, List<PlayerBase>> onChangePoint;

    public override void Init()
    {
        base.Init();

        if (null != uiLineup)
        {
            uiLineup.Init();
            uiLineup.onSelectPlayer = OnSelectPlayer;
            uiLineup.onFilterPlayer = OnFilterPlayer;
        }

        if (null != uiChange)
        {
            uiChange.Init();
            uiChange.onPointChange = OnPointChange;
            uiChange.onSelectSlot = OnKindSlot;
        }

        // The tab bar loads only on the first Init, and later Init calls reuse it. Load can return
        // null, which is why the next assignment is guarded.
        if (null == uiTab)
            uiTab = MyClubSubTabUI.Load(go_TabRoot, new UIResc("MyClub", "Contents/MyClubPromote", "MyClubPromoteSubTabUI"));

        if(null != uiTab)
            uiTab.onClickTab = OnSelectTab;

        // Clear removes entries 0 and 1, so these registrations must stay paired with those Remove
        // calls.
        RefreshUI.Add(Apply, 0, 0);
        RefreshUI.Add(Refresh_Point, 1, 0);
        
        // Slots 0 and 1 of unit_Strings get fixed text IDs.
        UnitStringUI.Set(unit_Strings, 0, 930017);
        UnitStringUI.Set(unit_Strings, 1, 930696);
    }

    public override void Clear()
    {
        if (null != uiLineup) { uiLineup.Clear(); }

        if (null != uiChange) { uiChange.Clear(); }

        RefreshUI.Remove(0);
        RefreshUI.Remove(1);

        base.Clear();
    }

    /// <summary>
    /// The change panel gets only the balance here, not the selection; the selection reaches it
    /// through RefreshChangeUI.
    /// </summary>
    public void Apply()
    {
        ApplyCards();
        ApplyChangeUI();
        ApplyTab();
    }

    public void Refresh()
    {
        RefreshCards();
        RefreshChangeUI();
    }

    public void Refresh_Point()
    {
        if (null == uiChange) { return; }

        // The balance is read fresh from UserInfo each time, so the panel follows MyClubSP
        // changes.
        long currSP = UserInfo.Inst.GetMoney(MoneyType.MyClubSP);
        uiChange.Refreh_Point(currSP);
    }

    public void Reset()
    {
        // Clears only the lineup selection; the change panel keeps its state until the next
        // refresh.
        if (null != uiLineup) { uiLineup.setInfo.ClearSelectPlayer(); }
    }

    private void ApplyCards()
    {
        if (null == uiLineup) { return; }

        // Shows inventory cards, limited by the IsHaveSkill filter.
        uiLineup.Apply(myClubMgr.roster, RosterType.Inven, true,
                       MyClubPromoteLineupUI.AddFilter.IsHaveSkill);
    }

    private void RefreshCards()
    {
        if (null == uiLineup) { return; }

        uiLineup.Refresh();
    }
    
    private void ApplyTab()
    {
        if (null != uiTab)
        {
            uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.PromoteSPChange), MyClubSubScene.Type.PromoteSPChange);
        }
    }

    private void ApplyChangeUI()
    {
        if (null == uiChange) { return; }

        long currSP = UserInfo.Inst.GetMoney(MoneyType.MyClubSP);
        // The false flag is the one difference from the TP screen, which passes true.
        uiChange.Apply(currSP, false);
    }
    
    private void RefreshChangeUI()
    {
        if (null == uiChange) { return; }

        // Without a lineup, the panel is refreshed with a null selection.
        var selList = (null != uiLineup) ? uiLineup.GetSelectList() : null;

        uiChange.Refresh(selList);
    }

    private void OnSelectTab(MyClubSubScene.Type type)
    {
        if (null != onSelectTab)
            onSelectTab(type);
    }

    private void OnSelectPlayer(List<PlayerBase> selPlayers)
    {
        RefreshChangeUI();
    }

    private void OnFilterPlayer()
    {
        Refresh();
    }

    private void OnPointChange(long minPoint, long maxPoint)
    {
        if (null == onChangePoint) { return; }
        
        // Reads setInfo.selPlayers directly, whereas RefreshChangeUI uses GetSelectList.
        var selList = (null != uiLineup) ? uiLineup.setInfo.selPlayers : null;

        // Only minPoint is forwarded, where the scene uses it as addPoint; maxPoint is dropped.
        onChangePoint(minPoint, selList);
    }

    private void OnKindSlot(int slotIdx, MyClubPointChangeData data, bool bSelect)
    {
        if (null == data) { return; }

        if (null == uiLineup) { return; }

        var type = data.type;
        switch (type)
        {
            case MyClubPointChangeData.Type.CardKind:
                {
                    // For a CardKind slot, every listed player whose cardKindTID equals
                    // data.valueMin is selected or released, according to bSelect.
                    var playerList = uiLineup.setInfo.GetPlayerList();
                    if (null != playerList)
                    {
                        foreach (var player in playerList)
                        {
                            if (player.cardKindTID == data.valueMin)
                            {
                                if (bSelect)    { uiLineup.setInfo.SelectPlayer(player);    }
                                else            { uiLineup.setInfo.ReleasePlayer(player);   }
                            }
                        }
                    }
                }
                break;
        }

        // Runs for every slot type, including types the switch ignores, so the lineup and panel
        // always redraw after a slot click.
        Refresh();
    }
}
