/*
 * Runs after a championship match ends. On entry it reports the match status as exited and
 * activates the result UI. It hooks the UI's OK callback to a move into the ChampCustompRoom
 * sub-scene, and shows the top bar without a back button or user info. Exit deactivates the UI and
 * turns the mission guide back on.
 */
using Match;

public class EventModeChampionshipMatchResultScene : EventModeSubScene, IScene
{
    public EventModeChampionshipMatchResultSceneUI subSceneUI { get; private set; } = null;

    //---------------------------------------------------------------------------------------

    public EventModeChampionshipMatchResultScene(EventModeScene _scene, EventModeSubScene.Type _type, bool bRootScene, bool bBackScene)
    : base(_scene, _type, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();
        Initialize();
    }

    public override void Exit()
    {
        // The UI is deactivated only if Initialize got an instance, and the reference is dropped
        // so a later Enter activates it again.
        if (subSceneUI != null)
        {
            sceneUI.InactiveSubSceneUI<EventModeChampionshipMatchResultSceneUI>(EventModeSceneUI.UIType.ChampionshipMatchResult);
            subSceneUI = null;
        }

        MissionGuideUI.Active();

        base.Exit();
    }

    public override bool Back()
    {
        // Back gives no handling of its own: it returns whatever the scene manager's back handling
        // reports.
        if (sceneMgr.OnBack()) { return true; }
        return false;
    }

    public override void Adjust()
    {
        base.Adjust();
    }

    public bool OnBack()
    {
        if (sceneMgr.OnBack()) { return true; }
        return false;
    }

    public bool OnMove(int subScene, int subTab)
    {
        return false;
    }

    private bool Initialize()
    {
        // The exit status is sent before the result UI is shown and applied.
        sceneProtocol.OnSend_N_MATCH_STATUS(MatchStatus.Exit);

        subSceneUI = sceneUI.ActiveSubSceneUI<EventModeChampionshipMatchResultSceneUI>(EventModeSceneUI.UIType.ChampionshipMatchResult, true);
        if (null != subSceneUI)
        {
            // The callback is set before Apply, so the OK button reaches OnResultOK whatever Apply
            // opens on top.
            subSceneUI.onClickOk = OnResultOK;
            subSceneUI.Apply();
        }

        MainTopUI.Active(950004);
        MainTopUI.HideBackButton();
        MainTopUI.DisableUserInfo();
        return true;
    }

    private void OnResultOK()
    {
        scene.ChangeSubScene(EventModeSubScene.Type.ChampCustompRoom,true);
    }
}
