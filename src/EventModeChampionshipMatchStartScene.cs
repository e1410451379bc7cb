/*
 * Sub-scene shown just before a championship match starts. Initialize activates the match-start
 * UI, points its start callback at OnMatchStart, applies it and hides the top bar. When the UI
 * fires the start, the game data is switched to the championship event-match mode, the loading
 * page opens and the gameplay scene loads. Both back paths leave for the main menu.
 */
using System;
using Manage;
using Match;
using UnityEngine;

public class EventModeChampionshipMatchStartScene : EventModeSubScene, IScene
{
    public EventModeChampionshipMatchStartSceneUI subSceneUI { get; private set; } = null;

    private bool isPacketSend = false;
    private float currStartTime;

    //---------------------------------------------------------------------------------------

    public EventModeChampionshipMatchStartScene(EventModeScene _scene, EventModeSubScene.Type _type, bool bRootScene, bool bBackScene)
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
            // The UI is deactivated only when Initialize obtained it, and the reference is cleared
            // for the next Enter.
            sceneUI.InactiveSubSceneUI<EventModeChampionshipMatchStartSceneUI>(EventModeSceneUI.UIType.ChampionshipMatchStart);
            subSceneUI = null;
        }
        base.Exit();
    }

    public override bool Back()
    {
        // Back always loads the main menu and reports the back press as handled.
        AppScene.Load(SceneType.MainMenuScene);
        return true;
    }

    public override void Adjust()
    {
        base.Adjust();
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

    private bool Initialize()
    {
        isPacketSend = false;
        currStartTime = 5f;

        subSceneUI = sceneUI.ActiveSubSceneUI<EventModeChampionshipMatchStartSceneUI>(EventModeSceneUI.UIType.ChampionshipMatchStart, true);
        if (null != subSceneUI)
        {
            subSceneUI.onMatchStart = OnMatchStart;

            subSceneUI.Apply();
        }

        MainTopUI.Hide();

        return true;
    }

    private void OnMatchStart()
    {
        Debug.LogWarning("=========== OnMatchStart ===========");
        // The game mode is set before the loading page opens and the gameplay scene load begins.
        GameData.OnMatchMode(GameMode.EventMatch, GameSubMode.EventMatch_Champ);
        GameLoadingPageUI.Open();
        AppScene.Load(SceneType.GamePlayScene);
    }
}
