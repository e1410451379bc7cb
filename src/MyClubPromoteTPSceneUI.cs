/*
 * Builds the PromoteTPChange screen, like the SP screen but reading the MyClubTP balance. It adds
 * a trainer panel that Unity's per-frame Update keeps ticking. The lineup shows all inventory
 * cards with no extra filter. Point-change requests forward both min and max points, the lineup
 * selection and the club's current trainer. RefreshUI entries 0 and 1 are registered in Init and
 * removed in Clear.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using UnityEngine.UI;
using MyClub;

public class MyClubPromoteTPSceneUI : UIBase
{
    [SerializeField] UnitStringUI unit_Strings;
    [SerializeField] MyClubPromoteLineupUI uiLineup;
    [SerializeField] MyClubPromoteChangeUI uiChange;
    [SerializeField] MyClubPromoteTrainerUI uiTrainer;
    [SerializeField] GameObject go_TabRoot;

    private MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }

    MyClubSubTabUI uiTab = null;
    
    private bool isExpireStaff = false;

    public Action<MyClubSubScene.Type> onSelectTab;
    public Action<long, long, List<PlayerBase>, TeamStaffInfo> onChangePoint;

    public override void Init()
    {
        base.Init();

        if (null != uiLineup)
        {
            uiLineup.Init();
            uiLineup.onSelectPlayer = OnSelectPlayer;
            uiLineup.onFilterPlayer = OnFilterPlayer;
        }

        if(null != uiChange)
        {
            uiChange.Init();
            uiChange.onPointChange = OnPointChange;
            uiChange.onSelectSlot = OnKindSlot;
        }

        // The trainer panel only needs Init here; it gets data in ApplyTrainer.
        if (null != uiTrainer)
        {
            uiTrainer.Init();
        }

        if (null == uiTab)
            uiTab = MyClubSubTabUI.Load(go_TabRoot, new UIResc("MyClub", "Contents/MyClubPromote", "MyClubPromoteSubTabUI"));

        if (null != uiTab)
            uiTab.onClickTab = OnSelectTab;

        RefreshUI.Add(Apply, 0, 0);
        RefreshUI.Add(Refresh_Point, 1, 0);

        UnitStringUI.Set(unit_Strings, 0, 930016);
        UnitStringUI.Set(unit_Strings, 1, 930676);
    }

    public override void Clear()
    {
        if (null != uiLineup) { uiLineup.Clear(); }

        if (null != uiChange) { uiChange.Clear(); }

        // The trainer panel is cleared with the other children before the RefreshUI entries are
        // removed.
        if (null != uiTrainer) { uiTrainer.Clear(); }

        RefreshUI.Remove(0);
        RefreshUI.Remove(1);

        base.Clear();
    }

    /// <summary>
    /// Unity calls Update each frame while this component is enabled, so the trainer panel
    /// refreshes continuously, independent of RefreshUI.
    /// </summary>
    private void Update()
    {
        if (null != uiTrainer) { uiTrainer.UpdateTrainer(); }
    }

    /// <summary>
    /// The trainer panel is applied after the change panel and before the tab bar.
    /// </summary>
    public void Apply()
    {
        ApplyCards();
        ApplyChangeUI();
        ApplyTrainer();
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

        long currTP = UserInfo.Inst.GetMoney(MoneyType.MyClubTP);
        // The TP balance is read fresh each time, so the panel follows MyClubTP changes.
        uiChange.Refreh_Point(currTP);
    }

    public void Reset()
    {
        // Clears only the lineup selection; the change panel is not redrawn here.
        if (null != uiLineup) {  uiLineup.setInfo.ClearSelectPlayer(); }
    }

    private void ApplyCards()
    {
        if (null == uiLineup) { return; }

        // No AddFilter is passed, so every inventory card is listed, unlike the SP screen's skill
        // filter.
        uiLineup.Apply(myClubMgr.roster, RosterType.Inven, true);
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
            uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.PromoteTPChange), MyClubSubScene.Type.PromoteTPChange);
        }
    }

    private void ApplyChangeUI()
    {
        if (null == uiChange) { return; }

        long currTP = UserInfo.Inst.GetMoney(MoneyType.MyClubTP);
        // Passes true where the SP screen passes false.
        uiChange.Apply(currTP, true);
    }

    private void RefreshChangeUI()
    {
        if (null == uiChange) { return; }

        // Without a lineup, the change panel is refreshed with a null selection.
        var selList = (null != uiLineup) ? uiLineup.GetSelectList() : null;

        uiChange.Refresh(selList);
    }

    private void ApplyTrainer()
    {
        if (null == uiTrainer) { return; }

        uiTrainer.Apply();
    }

    private void OnSelectTab(MyClubSubScene.Type type)
    {
        if(null != onSelectTab)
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

        var selList = (null != uiLineup) ? uiLineup.setInfo.selPlayers : null;
        // The trainer is read when the request is made and may be null; the scene treats null as
        // no valid trainer.
        var trainerInfo = MyClubManager.Inst.teamStaff.trainer;

        // Both bounds reach the scene, which shows them in the confirmation text.
        onChangePoint(minPoint, maxPoint, selList, trainerInfo);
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
                    var playerList = uiLineup.setInfo.GetPlayerList();
                    if (null != playerList)
                    {
                        foreach (var player in playerList)
                        {
                            // Every listed player whose cardKindTID matches data.valueMin is
                            // toggled by bSelect; slot types other than CardKind change nothing.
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

        // Runs for any slot type, so the lineup and panel redraw after each slot click.
        Refresh();
    }
}
