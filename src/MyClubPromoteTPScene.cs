/*
 * Drives the PromoteTPChange sub-scene with the same Enter/Exit, Apply/Refresh/Reset and back
 * behaviour as the SP scene. A point-change request carries both a min and a max point plus the
 * current trainer info. The confirmation text names the trainer's grade only when that info is
 * valid. Pressing Ok sends the selected card UIDs through the training-change request.
 */
using Manage;
using MyClub;
using System;
using System.Collections.Generic;

public class MyClubPromoteTPScene : MyClubSubScene, IScene
{
    public MyClubPromoteTPSceneUI subSceneUI { get; set; }

    public MyClubPromoteTPScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        // The title uses a different text ID from the SP screen; the rest of Enter mirrors it.
        MainTopUI.Active(931203, null);

        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubPromoteTPSceneUI>(MyClubSceneUI.UIType.PromoteTPChange);
        if (null != subSceneUI)
        {
            subSceneUI.Init();
            subSceneUI.onSelectTab = OnSelectTab;
            subSceneUI.onChangePoint = OnPointChange;
        }
        Apply();
    }

    public override void Exit()
    {
        if (null != subSceneUI)
            subSceneUI.Clear();
        sceneUI.InactiveSubSceneUI<MyClubPromoteTPSceneUI>(MyClubSceneUI.UIType.PromoteTPChange);
        base.Exit();
    }

    public bool OnBack()
    {
        AppScene.Load(SceneType.MainMenuScene);
        return true;
    }

    public bool OnMove(int subScene, int subTab)
    {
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

    private void OnPointChange(long minPoint, long maxPoint, List<PlayerBase> selPlayers, TeamStaffInfo trainerInfo)
    {
        // A null or empty selection exits before any message is built.
        if (null == selPlayers || 0 >= selPlayers.Count) { return; }

        string msg = string.Empty;

        // True only when the trainer info exists and its isVaild flag is set. It chooses between
        // the grade-naming formats 930503/930502 and the plain 930700/930699.
        bool isExpireStaff = (null != trainerInfo && trainerInfo.isVaild) ? true : false;

        PlayerBase mainPlayer = selPlayers[0];
        // There are four message cases. For example, two players with a valid trainer use 930503
        // with the first player's two-digit year, name, 1 other, the grade name, minPoint and
        // maxPoint.
        if (1 < selPlayers.Count)
        {
            if (isExpireStaff)
            {
                string gradeName = MyClub.Utility.GetStaffGradeName(trainerInfo.grade);
                msg = Manage.Utility.GetStringFormat(930503, mainPlayer.year % 100, mainPlayer.name, selPlayers.Count - 1, gradeName, minPoint, maxPoint);
            }
            else
                msg = Manage.Utility.GetStringFormat(930700, mainPlayer.year % 100, mainPlayer.name, selPlayers.Count - 1, minPoint, maxPoint);
        }
        else
        {
            if (isExpireStaff)
            {
                string gradeName = MyClub.Utility.GetStaffGradeName(trainerInfo.grade);
                msg = Manage.Utility.GetStringFormat(930502, mainPlayer.year % 100, mainPlayer.name, gradeName, minPoint, maxPoint);
            }
            else
                msg = Manage.Utility.GetStringFormat(930699, mainPlayer.year % 100, mainPlayer.name, minPoint, maxPoint);
        }

        MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID msgID)
        {
            if (msgID == MsgID.Ok)
            {
                // The list is read inside the delegate, so the UIDs come from selPlayers at the
                // moment Ok is pressed.
                List<int> cardUIDList = new List<int>();
                for (int i = 0; i < selPlayers.Count; ++i)
                    cardUIDList.Add(selPlayers[i].cardUID);

                // The first argument is a fixed 0, followed by the UIDs of every selected card.
                DataGlobalProtocol.Inst.OnSend_R_MYCLUB_CARD_CHANGE_TRAINING(0, cardUIDList);
            }
        }, msg, Manage.Utility.GetString(930701));
    }
}
