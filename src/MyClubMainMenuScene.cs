/*
 * Root sub-scene of the club menu. On Enter it activates the main menu panel, wires its content
 * and shop callbacks, fills the panel and sets the top bar, and it moves a club still in the
 * NowCreate state to WasCreated. Content clicks switch the owning scene's sub-scene, Back and
 * OnBack load the app's main menu scene instead, and Exit hides the panel.
 */
using UnityEngine;
using MyClub;


// ---------------------------------------------------------------------------------------- //
// 내 구단 메인 메뉴 씬
// ---------------------------------------------------------------------------------------- //
public class MyClubMainMenuScene : MyClubSubScene, IScene
{
	public MyClubMainMenuScene( MyClubScene _scene, MyClubSubScene.Type _type, bool bRootScene, bool bBackScene )
		: base( _scene, _type, bRootScene, bBackScene )
	{
	}

	// 서브씬 UI
	public MyClubMainMenuSceneUI subSceneUI { get; private set; }


	// 시작
	public override void Enter()
	{
		base.Enter();

		Initialize();
	}
	 
	// 끝
	public override void Exit()
	{
		if( null != subSceneUI ) {
			sceneUI.InactiveSubSceneUI<MyClubMainMenuSceneUI>(MyClubSceneUI.UIType.MainMenu);
			subSceneUI = null;
		}

		base.Exit();
	}


	// 뒤로하기
	public override bool Back()
	{
		// Back leaves the club scene entirely instead of changing to another sub-scene.
		AppScene.Load( SceneType.MainMenuScene );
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
		AppScene.Load( SceneType.MainMenuScene );
		return true;
	}

	// 탭 이동
	public bool OnMove( int subScene, int subTab )
	{
		return false;
	}



	// 초기화
	bool Initialize()
	{
		// If the panel is not found, the callbacks and Apply are skipped, but the top bar and the
		// create-state update still run.
		subSceneUI = sceneUI.ActiveSubSceneUI<MyClubMainMenuSceneUI>(MyClubSceneUI.UIType.MainMenu);
		if( null != subSceneUI ) {
			subSceneUI.onClickContents = OnClickContents;
			subSceneUI.onOpenShop = OnOpenShop;	// 상점 열기
			subSceneUI.Apply();
		}


		// 탑 UI 설정
		MainTopUI.Active(930172);	// 내 구단


		// 생성 상태라면
		if( myClubMgr.createState == CreateState.NowCreate ) {
			// 생성 완료 설정
			myClubMgr.SetCreate( CreateState.WasCreated );
		}

		return true;
	}



	void OnClickBack() {
		AppScene.Load( SceneType.MainMenuScene );
	}

	void OnClickContents( MyClubSubScene.Type contents, bool forced ) {
		scene.ChangeSubScene( contents );
	}


	// 상점을 연다
	void OnOpenShop() {

		ShopBox.SetInfo setInfo = ShopBoxUI.GetSetInfo();
		if( setInfo != null ) {
			ShopIntroData data = ShopIntroTBL.GetData(ShopIntro.MyClub_Main);
			// Missing intro data falls back to kind 0 and category 0, and Set is still called with
			// those values.
			int kind = (data == null) ? 0 : data.shopKind;
			int category = (data == null) ? 0 : data.shopCategory;


			setInfo.Set(kind, category);
		}

		// Open is called even when GetSetInfo returned null, and in that case it is passed null.
		ShopBoxUI.Open(setInfo);
	}
}
