/*
 * Final screen of a championship. It shows the tournament schedule and a top bar with back, user
 * info and home disabled. The reward button sends a tournament reward request. OnRewardComplete,
 * called from outside this file, resets the championship manager, drops the championship server
 * connection if open and returns to the event main menu. Back opens a notice instead of leaving.
 */
using UnityEngine;

public class EventModeChampionshipResultScene : EventModeSubScene, IScene
{
    public EventModeChampionshipResultSceneUI subSceneUI { get; private set; } = null;

    //---------------------------------------------------------------------------------------

    public EventModeChampionshipResultScene(EventModeScene _scene, EventModeSubScene.Type _type, bool bRootScene, bool bBackScene)
    : base(_scene, _type, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();
        Initialize();
    }

    public override void Exit()
    {
        if (subSceneUI != null)
        {
            sceneUI.InactiveSubSceneUI<EventModeChampionshipResultSceneUI>(EventModeSceneUI.UIType.ChampionshipResult);
            subSceneUI = null;
        }

        base.Exit();
    }

    public override bool Back()
    {
        // Back never leaves this scene: it only opens notice 950093 and reports the press as
        // handled.
        MessageBoxUI.Open(MsgType.Ok, 950093);
        return true;
    }

    public override void Adjust()
    {
        base.Adjust();
    }

    public bool OnBack()
    {
        // OnBack differs from Back: it defers to the scene manager's back handling.
        if (sceneMgr.OnBack()) { return true; }
        return false;
    }

    public bool OnMove(int subScene, int subTab)
    {
        return false;
    }

    private bool Initialize()
    {
        subSceneUI = sceneUI.ActiveSubSceneUI<EventModeChampionshipResultSceneUI>(EventModeSceneUI.UIType.ChampionshipResult, true);
        if (null != subSceneUI)
        {
            subSceneUI.onReward = OnRewardView;

            subSceneUI.Apply();
        }


        // The top bar's back action is routed to Back, so it opens the same notice.
        MainTopUI.Active(950003, OnBackInScene);
        MainTopUI.HideBackButton();
        MainTopUI.DisableUserInfo();
        MainTopUI.DisableHome();

        return true;
    }

    private void OnRewardView()
    {
        sceneProtocol.OnSend_R_CHAMP_TOURNAMENT_REWARD();
    }

    public void OnRewardComplete()
    {
        // The championship state is reset before disconnecting and before switching to the main
        // menu sub-scene.
        EventModeManager.Inst.champMgr.Reset();

        // Disconnect is only attempted while the championship server is connected.
        if (NetworkManager.Inst.IsConnected(SERVER_TYPE.CHAMPSERVER))
        {
            NetworkManager.Inst.Disconnect(SERVER_TYPE.CHAMPSERVER);
        }

        (scene as EventModeScene).ChangeSubScene(EventModeSubScene.Type.MainMenu,true);
    }

    private void OnBackInScene()
    {
        Back();
    }
}
