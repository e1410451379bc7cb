/*
 * Hides the other scene UI, shows the season result UI and wires its four callbacks. The normal
 * callbacks send the season-end request and move the season state forward. The reconnect callbacks
 * are used when the season is already in an end state, and they only switch sub-scenes.
 */
using System;
using UnityEngine;
using LeagueSeason;
using Manage;

public class MyClubSeasonResultScene : MyClubSubScene
{
    public MyClubSeasonResultSceneUI subSceneUI { get; private set; }

    public MyClubSeasonResultScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        // Everything else is hidden first so that only the result UI stays visible.
        sceneUI.SetActiveAll(false);
        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubSeasonResultSceneUI>(MyClubSceneUI.UIType.SeasonResult);
        if (null != subSceneUI)
        {
            subSceneUI.onNormalRestart = OnNormalRestart;
            subSceneUI.onNormalNoStart = OnNormalNoStart;
            subSceneUI.onReconnectRestart = OnReconnectRestart;
            subSceneUI.onReconnectNoStart = OnReconnectNoStart;
            subSceneUI.Apply();
        }
    }

    public override void Exit()
    {
        MainTopUI.Hide();

        if (null != subSceneUI) subSceneUI = null;
        if (null != sceneUI) sceneUI.InactiveSubSceneUI<MyClubSeasonResultSceneUI>(MyClubSceneUI.UIType.SeasonResult);
        

        base.Exit();
    }

    public override bool Back()
    {
        return base.Back();
    }


    /// <summary>
    /// Restart and no-start both send the season-end request first; they differ only in the next
    /// state, End or EndToMain.
    /// </summary>
    private void OnNormalRestart()
    {
        sceneProtocol.OnSend_R_SEASON_END();
        seasonMgr.OnSeasonState(ProgressState.End);
    }

    private void OnNormalNoStart()
    {
        sceneProtocol.OnSend_R_SEASON_END();
        seasonMgr.OnSeasonState(ProgressState.EndToMain);
    }


    /// <summary>
    /// On reconnect no request is sent; the scene switches straight to the season start or main
    /// menu sub-scene.
    /// </summary>
    private void OnReconnectRestart()
    {
        scene.ChangeSubScene(MyClubSubScene.Type.SeasonStart, false);
    }

    private void OnReconnectNoStart()
    {
        scene.ChangeSubScene(MyClubSubScene.Type.MainMenu, false);
    }
    
}
