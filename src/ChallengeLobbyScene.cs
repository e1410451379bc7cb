/// <summary>
/// The challenge lobby: asks the server for the week's content and the daily contents, then lists
/// them; a daily content opens its tie-break, the weekly one the weekly tie-break, and the homerun
/// race its own part. Back leaves for the main menu.
/// </summary>
public class ChallengeLobbyScene : ChallengeSubScene, IScene
{
    public ChallengeLobbySceneUI subSceneUI { get; private set; }
    ChallengeManager challengeMgr { get { return Singleton<ChallengeManager>.Inst; } }

    public ChallengeLobbyScene(ChallengeScene _scene, Type _type, bool bRootScene, bool bBackScene)
        : base(_scene, _type, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(960002, () => Back());
        subSceneUI = sceneUI.ActiveSubSceneUI<ChallengeLobbySceneUI>(ChallengeSceneUI.UIType.LobbySceneUI, false);
        if (null != subSceneUI)
        {
            subSceneUI.onClickDaily = OnClickDaily;
            subSceneUI.onClickWeekly = () => scene.ChangeSubScene(Type.TieBreakWeekly);
            subSceneUI.onClickHomerunRace = () => scene.ChangeSubScene(Type.HomerunRace);
        }
        // The lobby shows once the server's answer has set the contents (Adjust).
        sceneProtocol.OnSend_R_CHALLENGE_LOBBY_ENTER();
    }

    public override void Exit()
    {
        if (null != subSceneUI)
        {
            sceneUI.InactiveSubSceneUI<ChallengeLobbySceneUI>(ChallengeSceneUI.UIType.LobbySceneUI);
            subSceneUI = null;
        }
        base.Exit();
    }

    public override bool Back()
    {
        AppScene.Load(SceneType.MainMenuScene);
        return true;
    }

    public override void Adjust()
    {
        if (null != subSceneUI)
        {
            subSceneUI.SetActive(true);
            subSceneUI.Apply(challengeMgr.dailyList, challengeMgr.weeklyList);
        }
    }

    void OnClickDaily(int contentTID)
    {
        if (challengeMgr.dailyList.SetDailyContent(contentTID))
            scene.ChangeSubScene(Type.TieBreakDaily);
    }
}
