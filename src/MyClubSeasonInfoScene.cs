/*
 * Season info sub-scene: Enter shows and fills the season-info panel, and Exit drops the reference
 * and hides the panel. For IScene, OnBack and OnMove return false, while Back defers to the base
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubSeasonInfoScene : MyClubSubScene, IScene
{
    public MyClubSeasonInfoSceneUI subSceneUI { get; private set; }

    public MyClubSeasonInfoScene(MyClubScene root, Type type,
            bool bRootScene, bool bBackScene) :
        base(root, type, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        // sceneUI is used here without a null check, unlike in Exit.
        subSceneUI = sceneUI.ActiveSubSceneUI<MyClubSeasonInfoSceneUI>(MyClubSceneUI.UIType.SeasonInfo);
        if (null != subSceneUI)
        {
            subSceneUI.Apply();
        }
    }
    public override void Exit()
    {
        if (null != this.subSceneUI)
        {
            subSceneUI = null;
        }

        if (null != sceneUI)
        {
            sceneUI.InactiveSubSceneUI<MyClubSeasonInfoSceneUI>(MyClubSceneUI.UIType.SeasonInfo);
        }

        base.Exit();
    }
    
    public override bool Back()
    {
        return base.Back();
    }

    public bool OnBack()
    {
        return false;
    }

    public bool OnMove(int subScene, int subTab = 0)
	{
		return false;
	}
}
