/*
 * Sub-scene for choosing the season difficulty. Enter shows the top bar, activates and initializes
 * the UI, and wires its start callback. It then either requests season play info or, if seasonMgr
 * already reports Complete, fills the UI at once. Refresh is public so the list can also be
 * applied after that response arrives. Exit clears and deactivates the UI.
 */
using MyClub;
using UnityEngine;
using System;

public class MyClubSeasonStartScene : MyClubSubScene
{
	public MyClubSeasonStartSceneUI			subSceneUI					{ get; private set; }

	public MyClubSeasonStartScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();

		MainTopUI.Active(932001);

		// UI 활성화
		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubSeasonStartSceneUI>(MyClubSceneUI.UIType.SeasonStart);
		if(null != subSceneUI)
		{
			subSceneUI.Init();
			// Wired before any Refresh, so confirming in the popup reaches OnSeasonStart as soon
			// as the list is shown.
			subSceneUI.onSeasonStart = OnSeasonStart;
		}

		if(MyClub.SeasonLoadState.Complete != seasonMgr.loadState)
			sceneProtocol.OnSend_R_SEASON_PLAY_INFO();
		else
			Refresh();
	}

	public override void Exit()
	{
		// 정리
		if (null != subSceneUI)
			subSceneUI.Clear();

		// UI 비활성화
		sceneUI.InactiveSubSceneUI<MyClubSeasonStartSceneUI>(MyClubSceneUI.UIType.SeasonStart);

		base.Exit();
	}

	public override bool Back()
	{
		// 플레이 선택 씬으로 돌아간다.
		scene.ChangeSubScene(MyClubSubScene.Type.PlaySelect);
		return true;
	}

	public void Refresh()
	{
		if(null != subSceneUI)
			subSceneUI.Apply();
	}

	private void OnSeasonStart(int difficult)
	{
		// The difficulty is resolved through the table, and the request sends that row's level
		// with the club's team id. An unknown difficulty sends nothing.
		SeasonSettingDifficult sd = SeasonSettingDifficultTBL.GetData(difficult);
		if(null == sd)
			return;
		
		sceneProtocol.OnSend_R_SEASON_START(sd.level, myClubMgr.teamTID);
	}
}
