/*
 * Drives the PromoteSPChange sub-scene. Enter activates its UI, wires the tab and point-change
 * callbacks, then applies it. Exit clears and deactivates it. Apply, Refresh and Reset pass
 * through to the UI and do nothing when no UI was activated. A point-change request builds a
 * confirmation message from the selected players, and pressing Ok sends their card UIDs to the
 * server.
 */
using Manage;
using MyClub;
using System;
using System.Collections.Generic;

public class MyClubPromoteSPScene : MyClubSubScene, IScene
{
    public MyClubPromoteSPSceneUI subSceneUI { get; set; }

    public MyClubPromoteSPScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(931205, null);

        // ActiveSubSceneUI can yield null, so every later call to subSceneUI is guarded.
        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubPromoteSPSceneUI>(MyClubSceneUI.UIType.PromoteSPChange);
        if (null != subSceneUI)
        {
            subSceneUI.Init();
            subSceneUI.onSelectTab = OnSelectTab;
            subSceneUI.onChangePoint = OnPointChange;
        }
        // Runs after the callbacks are assigned, so actions raised during the first Apply already
        // reach this scene.
        Apply();
    }

    public override void Exit()
    {
        if (null != subSceneUI)
            subSceneUI.Clear();
        // Deactivation runs even when no UI was activated.
        sceneUI.InactiveSubSceneUI<MyClubPromoteSPSceneUI>(MyClubSceneUI.UIType.PromoteSPChange);
        base.Exit();
    }

    public bool OnBack()
    {
        // Back always leaves for the main menu, and returning true marks the back action as
        // handled.
        AppScene.Load(SceneType.MainMenuScene);
        return true;
    }

    public bool OnMove(int subScene, int subTab)
    {
        // No move target is handled here; the arguments are ignored.
        return false;
    }

    public void Apply()
    {
        if (null == subSceneUI) { return; }

        subSceneUI.Apply();
    }

    public void Refresh()
    {
        if (null == subSceneUI) { return; }

        subSceneUI.Refresh();
    }

    public void Reset()
    {
        if (null == subSceneUI) { return; }

        subSceneUI.Reset();
    }

    private void OnSelectTab(MyClubSubScene.Type type)
    {
        scene.ChangeSubScene(type);
    }

    private void OnPointChange(long addPoint, List<PlayerBase> selPlayers)
    {
        // A null or empty selection exits without showing any message box.
        if (null == selPlayers || 0 >= selPlayers.Count) { return; }

        string msg = string.Empty;
        
        PlayerBase mainPlayer = selPlayers[0];
        // The first selected player heads the message, and the year is cut to two digits. For
        // example, with three players and year 2019, format 930703 gets 19, the name, 2 others and
        // addPoint.
        if (1 < selPlayers.Count)
            msg = Manage.Utility.GetStringFormat(930703, mainPlayer.year % 100, mainPlayer.name, selPlayers.Count - 1, addPoint);
        else
            msg = Manage.Utility.GetStringFormat(930702, mainPlayer.year % 100, mainPlayer.name, addPoint);

        MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID msgID)
        {
            if (msgID == MsgID.Ok)
            {
                // The delegate captures the selPlayers list itself, so the UIDs are gathered when
                // Ok is pressed, not when the box opens.
                List<int> cardUIDList = new List<int>();
                for (int i = 0; i < selPlayers.Count; ++i)
                    cardUIDList.Add(selPlayers[i].cardUID);

                DataGlobalProtocol.Inst.OnSend_R_MYCLUB_CARD_CHANGE_SKILLPOINT(cardUIDList);
            }
        }, msg, Manage.Utility.GetString(930704));
    }
}
