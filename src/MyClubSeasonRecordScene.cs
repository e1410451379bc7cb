/*
 * Activates the season record sub-scene UI and applies it on Enter, then releases and deactivates
 * it on Exit.
 */
using System;
using UnityEngine;

public class MyClubSeasonRecordScene : MyClubSubScene, IScene
{
    public MyClubSeasonRecordSceneUI subSceneUI { get; private set; }


    public MyClubSeasonRecordScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubSeasonRecordSceneUI>(MyClubSceneUI.UIType.SeasonRecord);
        if (null != subSceneUI)
            subSceneUI.Apply();
    }

    public override void Exit()
    {
        // The reference is cleared and the UI deactivated before base.Exit runs.
        if (null != subSceneUI) subSceneUI = null;
        if (null != sceneUI) sceneUI.InactiveSubSceneUI<MyClubSeasonRecordSceneUI>(MyClubSceneUI.UIType.SeasonRecord);

        base.Exit();
    }

    public override bool Back()
    {
        return base.Back();
    }

    // IScene
    public bool OnBack() { return false; }
    /// <summary>
    /// Like OnBack, it reports the request as not handled.
    /// </summary>
    public bool OnMove(int subScene, int subTab = 0) { return false; }
}
