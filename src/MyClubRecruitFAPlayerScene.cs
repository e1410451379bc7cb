/*
 * Drives the free-agent recruit sub-scene. Enter shows the top bar, hides the bottom bar and
 * activates the recruit UI. It then wires the UI's callbacks to this scene, draws the UI from the
 * club manager's data and asks the server for scout info. The UI reports clicks and timer expiries
 * back here: recruit and slot-open clicks pass through an OK/Cancel box before a request is sent,
 * and staff or tab clicks switch sub-scenes. Exit clears and deactivates the UI before the base
 * exit runs.
 */
using UnityEngine;

public class MyClubRecruitFAPlayerScene : MyClubSubScene, IScene
{
    public MyClubRecruitFAPlayerSceneUI subSceneUI { get; private set;}

    public MyClubRecruitFAPlayerScene( MyClubScene root, MyClubSubScene.Type type , bool bRootScene, bool bBackScene ) : base( root, type, bRootScene, bBackScene)
    {
        
    }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(930033, null, null);
        MainBottomUI.InActive();

        // Callbacks are wired and Apply runs only when the sub-scene UI was found; the two
        // requests below are sent either way.
        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubRecruitFAPlayerSceneUI>(MyClubSceneUI.UIType.RecruitFAPlayer);
        if (null != subSceneUI)
        {
            subSceneUI.onExpirePlayer = OnExpirePlayer;
            subSceneUI.onExpireStaff = OnExpireStaff;
            subSceneUI.onClickOpen = OnClickOpen;
            subSceneUI.onClickRecruit = OnClickRecruit;
            subSceneUI.onClickStaff = OnClickStaff;
            subSceneUI.onClickTab = OnClickTab;

            Apply();
        }

        // Sent after the local draw, so the first draw uses whatever data the manager already
        // holds.
        sceneProtocol.OnSend_R_MYCLUB_SCOUT_INFO();
        Singleton<DataGlobalProtocol>.Inst.OnSend_N_MISSION_CONTENTS_ENTER(Net.PROTOCOL_TYPE.N_MYCLUB_RECRUIT_ENTER);
    }

    public override void Exit()
    {
        if (null != subSceneUI)
            subSceneUI.Clear();
        sceneUI.InactiveSubSceneUI<MyClubRecruitFAPlayerSceneUI>(MyClubSceneUI.UIType.RecruitFAPlayer);
        base.Exit();
    }
    public override bool Back()
    {
        // Returns false here; going back is handled by OnBack, which loads the main menu and
        // reports true.
        return false;
    }
    public bool OnBack()
    {
        AppScene.Load(SceneType.MainMenuScene, false);
        return true;
    }
    public bool OnMove(int subScene, int subTab)
    {
        return false;
    }

    public void Apply()
    {
        if( null != subSceneUI)
        {
            // Passes the scouter-side farm data and the FA data together; Refresh below redraws
            // only the slots.
            subSceneUI.Apply(myClubMgr.teamStaff.farm, myClubMgr.faData);
        }
    }

    public void Refresh()
    {
        if( null != subSceneUI)
        {
            subSceneUI.SetActive(true);
            // Re-shows the UI and redraws only the slots, leaving the staff text and expiry flags
            // as they were.
            subSceneUI.Refresh(myClubMgr.faData);
        }
    }
    public override void Adjust()
    {
        if (null != subSceneUI)
        {
            subSceneUI.Adjust();
        }
    }

    private void OnExpireStaff()
    {
        // The coach is cleared in the manager first, so Apply draws from the cleared staff state.
        myClubMgr.ClearTrainingCoach();
        Apply();
    }
    
    private void OnExpirePlayer()
    {
        // Only re-requests scout info; nothing is redrawn here.
        sceneProtocol.OnSend_R_MYCLUB_SCOUT_INFO();
    }

    void OnClickRecruit(MyClub.RecruitFASlot data)
    {
        string str = null;
        // Maps the money type to a label; any other type leaves str null in the message.
        switch (data.recruitMoneyType)
        {
            case MoneyType.Gold: str = Manage.Utility.GetString(900704); break;
            case MoneyType.Cash: str = Manage.Utility.GetString(900705); break;
            case MoneyType.Mileage: str = Manage.Utility.GetString(900706); break;
        }

        // Only OK sends the recruit request for this slot number. The message gets the grouped
        // price, the money label, the player's year modulo 100 (2019 gives 19) and the player's
        // name.
        MessageBoxUI.Open(      MsgType.OkCancel,
                                delegate (MsgID id) {       if(id == MsgID.Ok)
                                                            {
                                                                sceneProtocol.OnSend_R_MYCLUB_SCOUT_RECRUIT(data.slotNo);
                                                            }},
                                Manage.Utility.GetStringFormat(930519, Manage.Utility.GetNumberString(data.recruitMoney), str, data.slotPlayer.year % 100, data.slotPlayer.name));
    }

    void OnClickOpen(MyClub.RecruitFASlot data)
    {
        string str = null;
        switch (data.openMoneyType)
        {
            case MoneyType.Gold: str = Manage.Utility.GetString(900704); break;
            case MoneyType.Cash: str = Manage.Utility.GetString(900705); break;
            case MoneyType.Mileage: str = Manage.Utility.GetString(900706); break;
        }

        // Same flow as recruiting, but OK sends the slot-extend request, and the open price is
        // passed without number formatting.
        MessageBoxUI.Open(      MsgType.OkCancel,
                                delegate (MsgID msgID) {    if(msgID == MsgID.Ok)
                                                            {
                                                                sceneProtocol.OnSend_R_MYCLUB_SCOUT_SLOTEXTEND(data.slotNo);
                                                            }},
                                Manage.Utility.GetStringFormat(930613, data.openMoney, str));
    }

    void OnClickStaff()
    {
        MessageBoxUI.Open(      MsgType.OkCancel, delegate (MsgID msgID)
                                {
                                    if(msgID == MsgID.Ok)
                                    {
                                        // The tab value is stored on the shared staff data before
                                        // switching to the staff management sub-scene.
                                        myClubMgr.teamStaff.saveTab = 1;
                                        scene.ChangeSubScene(Type.TeamManageStaff);
                                    }
                                },
                                Manage.Utility.GetString(930035), Manage.Utility.GetString(930036));
    }

    void OnClickTab(MyClubSubScene.Type type)
    {
        scene.ChangeSubScene(type);
    }
}
