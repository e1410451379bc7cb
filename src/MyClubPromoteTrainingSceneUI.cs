/*
 * Builds the PromoteTraining screen from four parts: a roster lineup, a training panel for one
 * player, a trainer panel ticked each frame, and a sub-tab bar. The first selected lineup player
 * drives the training panel. Apply and roster changes reset the panel to no player. Exp-up,
 * training and upgrade clicks from the panel are passed upward only when the matching action is
 * set. RefreshUI entries 0 and 1 are registered in Init and removed in Clear.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MyClubPromoteTrainingSceneUI : UIBase
{
    [SerializeField] UnitStringUI unit_Strings;
    [SerializeField] MyClubPromoteLineupUI uiLineup;
    [SerializeField] PlayerDetailTrainingUI uiTraining;
    [SerializeField] MyClubPromoteTrainerUI uiTrainer;
    [SerializeField] GameObject go_TabRoot;

    private MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }

    MyClubSubTabUI uiTab = null;

    private bool isExpireStaff = false;

    public Action<MyClubSubScene.Type> onSelectTab;
    public Action<PlayerBase, MyClubEXPIncreaseData> onExpUp;
    public Action<PlayerBase, int, int, int> onTraining;
    public Action<PlayerBase, int> onUpgrade;

    public override void Init()
    {
        base.Init();

        if (null != uiLineup)
        {
            uiLineup.Init();
            uiLineup.onSelectPlayer = OnSelectPlayer;
            // This lineup reports roster changes instead of filter changes; a roster change resets
            // the training panel.
            uiLineup.onChangeRoster = OnChangeRoster;
        }

        if (null != uiTraining)
        {
            uiTraining.Init();
            uiTraining.onClickExpUp = OnExpUp;
            uiTraining.onClickTraining = OnTraining;
            uiTraining.onClickUpgrade = OnUpgrade;
        }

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

        UnitStringUI.Set(unit_Strings, 0, 930945);
        UnitStringUI.Set(unit_Strings, 1, 930946);
    }

    public override void Clear()
    {
        if (null != uiLineup) { uiLineup.Clear(); }

        if (null != uiTraining) { uiTraining.Clear(); }

        RefreshUI.Remove(0);
        RefreshUI.Remove(1);

        base.Clear();
    }

    /// <summary>
    /// Unity calls Update each frame while this component is enabled, keeping the trainer panel
    /// current.
    /// </summary>
    private void Update()
    {
        if (null != uiTrainer) { uiTrainer.UpdateTrainer(); }
    }

    public void Apply()
    {
        ApplyCards();
        // Apply starts the training panel with no player, even if a selection exists.
        RefreshTrainingUI(null);
        ApplyTrainer();
        ApplyTab();
    }

    public void Refresh()
    {
        List<PlayerBase> selList = null;
        if (null != uiLineup)
        {
            // The selection is read before the lineup refreshes, and the training panel then shows
            // its first player.
            selList = uiLineup.GetSelectList();
            uiLineup.Refresh();
        }

        // Uses the first selected player, or null when nothing is selected.
        PlayerBase selPlayer = (null == selList || 0 >= selList.Count) ? null : selList[0];
        RefreshTrainingUI(selPlayer);
    }

    public void Refresh_Point()
    {
        long currTP = UserInfo.Inst.GetMoney(MoneyType.MyClubTP);

        // RefreshTP is called without arguments, so the panel reads the balance itself.
        if (null != uiTraining)
            uiTraining.RefreshTP();
    }

    public void Refresh_ExpUp()
    {
        // A full Refresh runs first, then the selection is read again for the exp-up redraw.
        Refresh();

        var selList = (null != uiLineup) ? uiLineup.GetSelectList() : null;
        PlayerBase selPlayer = (null == selList || 0 >= selList.Count) ? null : selList[0];

        if (null != uiTraining)
            uiTraining.Refresh_ExpUp(selPlayer);
    }

    private void ApplyCards()
    {
        if (null == uiLineup) { return; }

        // Uses the lineup overload without a roster type or filter, with false as its flag.
        uiLineup.Apply(myClubMgr.roster, false);
    }

    private void ApplyTab()
    {
        if (null != uiTab)
        {
            uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.PromoteTraining), MyClubSubScene.Type.PromoteTraining);
        }
    }

    private void RefreshTrainingUI(PlayerBase pBase)
    {
        if (null == uiTraining) { return; }

        uiTraining.Apply(pBase);
    }

    private void ApplyTrainer()
    {
        if (null == uiTrainer) { return; }

        uiTrainer.Apply();
    }

    private void OnSelectTab(MyClubSubScene.Type type)
    {
        if (null != onSelectTab)
            onSelectTab(type);
    }

    private void OnSelectPlayer(List<PlayerBase> selPlayers)
    {
        // Only the first selected player reaches the training panel; any others are ignored.
        PlayerBase selPlayer = (null == selPlayers || 0 >= selPlayers.Count) ? null : selPlayers[0];

        if (null != uiTraining)
            uiTraining.Apply(selPlayer);
    }

    private void OnChangeRoster()
    {
        // A roster change clears the training panel rather than keeping a possibly stale player.
        RefreshTrainingUI(null);
    }

    private void OnExpUp(PlayerBase pBase, MyClubEXPIncreaseData data)
    {
        // Panel clicks are dropped when the scene has not assigned onExpUp; the same holds for
        // training and upgrade below.
        if (null != onExpUp)
            onExpUp(pBase, data);
    }

    private void OnTraining(PlayerBase pBase, int type, int stat, int detailStat)
    {
        if (null != onTraining)
            onTraining(pBase, type, stat, detailStat);
    }

    private void OnUpgrade(PlayerBase pBase, int type)
    {
        if (null != onUpgrade)
            onUpgrade(pBase, type);
    }
}
