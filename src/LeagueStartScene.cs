/// <summary>
/// A new league, after the last one ended (its result's prompt): the level is chosen on
/// LeagueStartSelectLevelUI, whose Next makes the league's teams, the user's (the last league's team)
/// and the computer's, each with its lineup, and asks the server to start it; the reply opens the
/// load page. Prev (and back) leave for the main menu.
/// </summary>
public class LeagueStartScene : LeagueSubScene
{
	public LeagueStartScene(LeagueScene root, Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene)
	{
	}

	public LeagueStartSelectLevelUI subSceneUI { get; private set; }

	public override void Enter()
	{
		base.Enter();

		MainTopUI.Active(940001);

		sceneUI.SetActiveAll(false);
		subSceneUI = sceneUI.ActiveSubSceneUI<LeagueStartSelectLevelUI>(LeagueSceneUI.UIType.Start, true);
		if (null != subSceneUI)
		{
			subSceneUI.onPrevPage = OnPrev;
			subSceneUI.onNextPage = OnLeagueStart;
			subSceneUI.Apply();
		}
	}

	public override void Exit()
	{
		subSceneUI = null;
		if (null != sceneUI)
			sceneUI.InactiveSubSceneUI<LeagueStartSelectLevelUI>(LeagueSceneUI.UIType.Start);

		base.Exit();
	}

	public override bool Back()
	{
		OnPrev();
		return true;
	}

	void OnPrev()
	{
		AppScene.Load(SceneType.MainMenuScene, true);
	}

	void OnLeagueStart(int difficult)
	{
		int userTeamTID = leagueMgr.userTeamTID;
		leagueMgr.teamMgr.Clear();
		League.Utility.BuildKBOLeagueTeam(userTeamTID, true).SetTeamRoster(League.Utility.BuildLeagueRoster(userTeamTID));
		League.Utility.BuildKBOLeagueAITeam(userTeamTID);

		sceneProtocol.OnSend_R_LEAGUE_START(difficult);
	}
}
