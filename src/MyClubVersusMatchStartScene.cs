/*
 * Runs the pre-match screen of a versus match. Enter activates the start sub-UI, hooks its start
 * callback and fills it with the match data. It passes the action or the highlight match info
 * depending on the play type, then hides the mission guide and the top bar. When the sub-UI
 * reports a start, a placement match sends a start request instead of loading, while any other
 * match sets the game mode and loads the game play scene directly. Back only shows a message box
 * and OnMove refuses every move.
 */
using System;
using MyClub;
using UnityEngine;

public class MyClubVersusMatchStartScene : MyClubSubScene, IScene
{	
	public MyClubVersusMatchStartSceneUI		subSceneUI		{ get; private set; }		

	private bool isPacketSend;

	//------------------------------------------------------//
	public MyClubVersusMatchStartScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene)
	{
		isPacketSend  = false;
	}

	//------------------------------------------------------//
	public override void Enter()
	{
		base.Enter();

		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubVersusMatchStartSceneUI>(MyClubSceneUI.UIType.VersusMatchStart, true);

		if(null != subSceneUI)
		{
			subSceneUI.onMatchStart = OnMatchStart;
			Apply();
		}

		MissionGuideUI.Inactive();
		MainTopUI.Hide();
	}

	public override void Exit()
	{
		if (null != subSceneUI)
			subSceneUI.Clear();
		sceneUI.InactiveSubSceneUI<MyClubVersusMatchStartSceneUI>(MyClubSceneUI.UIType.VersusMatchStart);

		base.Exit();
	}

	public override bool Back()
	{
		MessageBoxUI.Open(MsgType.Ok, "대전이 곧 시작하므로 나갈 수 없습니다");
		return true;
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

	//-------------------------------------------------------//
	public void Apply()
	{
		if(null != subSceneUI)
		{
			// The play type chooses the match info that is shown: Play uses versus.action, and
			// every other type uses versus.highlight.
			bool bPlay = Match.PlayType.Play == myClubMgr.versus.matchDataMgr.playType;
			subSceneUI.Apply(myClubMgr.versus.matchDataMgr, bPlay ? myClubMgr.versus.action.matchInfo : myClubMgr.versus.highlight.matchInfo);
		}
	}

	//-------------------------------------------------------//
	void OnMatchStart()
	{
		Debug.LogWarning("=========== OnMatchStart ===========");

		if(myClubMgr.placementMatch.IsPlacementMatch())
			sceneProtocol.OnSend_R_VERSUS_PLACEMENT_MATCH_START(myClubMgr.placementMatch.matchInfo.versusType);
		else
		{
			GameData.OnMatchMode(Match.GameMode.MyClub, Match.GameSubMode.MyClub_Versus);
			GameLoadingPageUI.Open();
			AppScene.Load(SceneType.GamePlayScene, false);		// 경기 씬으로 바로 이동
		}
	}
}
