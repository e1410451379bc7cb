/*
 * Drives the screen shown after a versus match ends. On entry it activates and fills the result
 * sub-UI, wires its OK button, and sends end-of-match messages. Which messages go out depends on
 * whether the match was played or watched as a highlight, and on whether it is a placement match.
 * While this scene is active the back key only opens a message box and OnMove refuses every move,
 * so the OK button and OnClickOk are the way out. Exit clears and hides the sub-UI and
 * re-activates the mission guide before the base exit runs.
 */
using System;
using MyClub;
using UnityEngine;

public class MyClubVersusMatchResultScene : MyClubSubScene, IScene
{	
	public MyClubVersusMatchResultSceneUI		subSceneUI		{ get; private set; }		

	//------------------------------------------------------//
	public MyClubVersusMatchResultScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene)
	{
	}

	//------------------------------------------------------//
	public override void Enter()
	{
		base.Enter();

		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubVersusMatchResultSceneUI>(MyClubSceneUI.UIType.VersusMatchResult, true);

		if(null != subSceneUI)
		{
			// Init has to run before Apply, because Init creates the inner result view that Apply
			// writes to; the OK callback is wired before the first Apply.
			subSceneUI.Init();
			subSceneUI.onClickOk = OnClickOk;			
			Apply();
		}

		bool bPlay = Match.PlayType.Play == myClubMgr.versus.matchDataMgr.playType;
			
		// A played match reports its exit status first; a placement match then also sends its end
		// message and drops the game's missions.
		if (bPlay)
		{
			sceneProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.Exit);

			if(myClubMgr.placementMatch.matchInfo.isPlacemnetMatch)
			{
				sceneProtocol.OnSend_R_VERSUS_PLACEMENT_MATCH_END(VersusType.Action);
				myClubMgr.versus.matchDataMgr.RemoveGameMission();		// its game's missions end with it (no result box shows them)
			}
		}
		else
		{
			// In highlight mode a placement match sends its end message before the exit status,
			// the reverse of the played order; an ordinary highlight sends only the highlight end
			// message.
			if(myClubMgr.placementMatch.matchInfo.isPlacemnetMatch)
			{
				sceneProtocol.OnSend_R_VERSUS_PLACEMENT_MATCH_END(VersusType.Highlight);
				sceneProtocol.OnSend_N_MATCH_STATUS(Match.MatchStatus.Exit);
			}
			else
				sceneProtocol.OnSend_R_VERSUS_HIGHLIGHT_MATCH_END();
		}

		MainTopUI.Active(bPlay ? Manage.Utility.GetString(930269) : Manage.Utility.GetString(930267), null);
		MainTopUI.HideBackButton();
		MainTopUI.DisableUserInfo();
	}

	public override void Exit()
	{
		if (null != subSceneUI)
			subSceneUI.Clear();
		sceneUI.InactiveSubSceneUI<MyClubVersusMatchResultSceneUI>(MyClubSceneUI.UIType.VersusMatchResult);
		MissionGuideUI.Active();

		base.Exit();
	}

	public override bool Back()
	{
		MessageBoxUI.Open(MsgType.Ok, "대전 결과창에서는 뒤로 갈 수 없습니다");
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
			subSceneUI.Apply();
	}

	void OnClickOk()
	{
		// Play sends lobby code 3 and Highlight sends code 4; any other play type sends nothing,
		// so the button has no effect.
		switch(myClubMgr.versus.matchDataMgr.playType)
		{
		case Match.PlayType.Play:
			sceneProtocol.OnSend_R_VERSUS_LOBBY_INFO(3);	
			break;

		case Match.PlayType.Highlight:
			sceneProtocol.OnSend_R_VERSUS_LOBBY_INFO(4);	
			break;
		}
	}
}
