/*
 * Shows the user's match result, then moves on when OK is pressed. OnNextRound is called as soon
 * as the scene is entered, before OK, so OnNextMatch picks the next sub-scene from the series type
 * left by that call. Either result stage leads to Finish, and every other type leads back to
 * MatchMain.
 */
using System;

using Unit;

using League;
using LeagueSeason;

public class LeagueMatchResultScene : LeagueSubScene
{
	public LeagueMatchResultScene(LeagueScene root, Type type, bool bRootScene, bool bBackScene)
		: base(root, type, bRootScene, bBackScene)
	{
	}

	public LeagueMatchResultSceneUI subSceneUI { get; private set; }

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public override void Enter()
	{
		base.Enter();

		sceneUI.SetActiveAll(false);

		subSceneUI = sceneUI.ActiveSubSceneUI<LeagueMatchResultSceneUI>(LeagueSceneUI.UIType.MatchResult, true);
		if (null != subSceneUI)
		{
			subSceneUI.Apply();
			subSceneUI.onClickOk = OnNextMatch;
		}

		MainTopUI.Active(940001);
		// The top bar stays visible, but its back button and user info are turned off while the
		// result shows.
		MainTopUI.HideBackButton();
		MainTopUI.DisableUserInfo();

		// 다음 경기
		scene.OnNextRound(true, false, false);
	}

	public override void Exit()
	{
		if (null != subSceneUI)
		{
			subSceneUI = null;
		}

		if (null != sceneUI)
		{
			sceneUI.InactiveSubSceneUI<LeagueMatchResultSceneUI>(LeagueSceneUI.UIType.MatchResult);
		}

		MissionGuideUI.Active();

		base.Exit();
	}

	public override bool Back()
	{
		return true;
	}

	public void Refresh()
	{ }

	#region Callback

	private void OnNextMatch()
	{
		var scheduleMgr = Singleton<LeagueManager>.Inst.scheduleMgr;

		switch (scheduleMgr.seriesType)
		{
			case SeriesType.SeriesResult:
				scene.ChangeSubScene(LeagueSubScene.Type.Finish, false);
				break;
			case SeriesType.SeasonResult:
				scene.ChangeSubScene(LeagueSubScene.Type.Finish, false);
				break;
			default:
				scene.ChangeSubScene(LeagueSubScene.Type.MatchMain, false);
				break;
		}
	}

	#endregion
}
