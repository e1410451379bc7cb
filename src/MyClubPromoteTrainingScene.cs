/*
 * Drives the PromoteTraining sub-scene. Enter activates its UI, wires tab, exp-up, training and
 * upgrade callbacks, then applies it; Exit clears and deactivates it. Exp-up checks the MyClubTP
 * balance against the computed cost and asks for confirmation before sending. Training and upgrade
 * requests go to the server at once, with no prompt.
 */
using Manage;
using MyClub;
using System;
using UnityEngine;

public class MyClubPromoteTrainingScene : MyClubSubScene, IScene
{
    public MyClubPromoteTrainingSceneUI subSceneUI { get; set; }

    public MyClubPromoteTrainingScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(930012, null);

        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubPromoteTrainingSceneUI>(MyClubSceneUI.UIType.PromoteTraining);
        if (null != subSceneUI)
        {
            subSceneUI.Init();
            subSceneUI.onSelectTab = OnSelectTab;
            subSceneUI.onExpUp = OnExpUp;
            subSceneUI.onTraining = OnTraining;
            subSceneUI.onUpgrade = OnUpgrade;
        }
        Apply();
    }

    public override void Exit()
    {
        if (null != subSceneUI)
            subSceneUI.Clear();
        sceneUI.InactiveSubSceneUI<MyClubPromoteTrainingSceneUI>(MyClubSceneUI.UIType.PromoteTraining);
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

    /// <summary>
    /// The sub-scene UI redraws its exp-up state; this does nothing when no UI was activated.
    /// </summary>
    public void Refresh_ExpUp()
    {
        if (null == subSceneUI) { return; }

        subSceneUI.Refresh_ExpUp();
    }

    private void OnSelectTab(MyClubSubScene.Type type)
    {
        scene.ChangeSubScene(type);
    }

    private void OnExpUp(PlayerBase pBase, MyClubEXPIncreaseData data)
    {
        long currTP = UserInfo.Inst.GetMoney(MoneyType.MyClubTP);
        // The cost comes from MyClub.Utility.GetUseTP for this player and increase data.
        int useTP = MyClub.Utility.GetUseTP(pBase, data);

        // A negative remainder means a shortfall. For example, 500 TP and a cost of 800 give -300,
        // so message 930252 shows 300 and nothing is sent.
        long remainTP = currTP - useTP;
        if (0 > remainTP)
        {
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetStringFormat(930252, -remainTP));
            return;
        }

        // The prompt shows the cost, data.value, the current balance and the balance left after
        // paying.
        string msg = Manage.Utility.GetStringFormat(930202,
                                             Manage.Utility.GetMoneyText(useTP), data.value.ToString(), Manage.Utility.GetMoneyText(currTP), Manage.Utility.GetMoneyText(remainTP));

        MessageBoxUI.Open(MsgType.OkCancel, delegate (MsgID msgID)
        {
            if (msgID == MsgID.Ok)
            {
                // Only the card UID and the grade, cast to int, are sent; the cost is not.
                DataGlobalProtocol.Inst.OnSend_R_MYCLUB_CARD_EXPUP(pBase.cardUID, (int)data.grade);
            }
        }, msg, Manage.Utility.GetString(930201));

    }

    private void OnTraining(PlayerBase pBase, int type, int stat, int detailStat)
    {
        // stat and detailStat are narrowed to byte, so only values 0–255 pass through unchanged.
        DataGlobalProtocol.Inst.OnSend_R_MYCLUB_CARD_TRAINING(pBase.cardUID, type, (byte)stat, (byte)detailStat);
    }

    private void OnUpgrade(PlayerBase pBase, int type)
    {
        // Sent straight away, with no balance check or confirmation.
        DataGlobalProtocol.Inst.OnSend_R_MYCLUB_CARD_UPGRADE(pBase.cardUID, type);
    }
}
