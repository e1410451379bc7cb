/*
 * Sub-scene for choosing a play mode. Enter activates the play-select panel, routes its content
 * clicks to OnClickContents and fills the panel, and Exit hides it again. A content click plays
 * the select sound and switches the owning scene to the chosen sub-scene, while Back returns to
 * the main menu sub-scene.
 */
using UnityEngine;
using UnityEngine.UI;
using MyClub;

public class MyClubMainMenuPlaySelectScene : MyClubSubScene, IScene
{
	public MyClubMainMenuPlaySelectScene( MyClubScene _scene, MyClubSubScene.Type _type, bool bRootScene, bool bBackScene )
		: base( _scene, _type, bRootScene, bBackScene )
	{
	}


	// 서브씬 UI
	public MyClubMainMenuPlaySelectSceneUI subSceneUI { get; private set; }



	// 시작
	public override void Enter()
	{
		base.Enter();

		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubMainMenuPlaySelectSceneUI>(MyClubSceneUI.UIType.PlaySelect);
		// When the panel is not found, the callback and Apply are skipped, but the top bar is
		// still set.
		if( null != subSceneUI ) {
			subSceneUI.onClickContents = OnClickContents;


			Apply();
		}


		// 탑 UI 설정
		MainTopUI.Active(931101);
	}

	// 끝
	public override void Exit()
	{
		if( null != subSceneUI ) {
			sceneUI.InactiveSubSceneUI<MyClubMainMenuPlaySelectSceneUI>(MyClubSceneUI.UIType.PlaySelect);
			// Cleared so that a later Apply or Exit does nothing to the hidden panel.
			subSceneUI = null;
		}


		base.Exit();
	}

	// 뒤로하기
	public override bool Back()
	{
		// 서브씬 이동
		scene.ChangeSubScene(MyClubSubScene.Type.MainMenu);
		return true;
	}

	// 보정값 설정
	public override void Adjust()
	{
		base.Adjust();
	}


	// 뒤로 가기
	public bool OnBack()
	{
		return true;
	}

	// 탭 이동
	public bool OnMove( int subScene, int subTab )
	{
		return false;
	}




	// ------------------------------------------------------------------------------ //
	// 적용하기

	public void Apply() {
		if( null != subSceneUI ) {
			subSceneUI.Apply();
		}
	}



	// 버튼 클릭
	void OnClickContents( MyClubSubScene.Type type, bool forced )
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		scene.ChangeSubScene(type);
	}
}
