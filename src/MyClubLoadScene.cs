/*
 * Drives the club loading step. On Enter it reads the manager's creation state and either jumps
 * straight to the Create sub-scene or sends the next load request that the manager's loadState
 * selects. NextLoad is public so the step can be advanced again after a response updates
 * loadState. Once loadState reaches Complete, ChangeScene sends the mission-contents enter notice
 * and routes to the recorded sub-scene.
 */
using MyClub;

public class MyClubLoadScene : MyClubSubScene, IScene
{
	public MyClubLoadScene(MyClubScene _scene, MyClubSubScene.Type _type, bool bRootScene, bool bBackScene) : base(_scene, _type, bRootScene, bBackScene)
	{
	}
	
	public override void Enter()
	{
		base.Enter();

		Initialize();
	}
	
	public override void Exit()
	{
		base.Exit();
	}
	
	public override bool Back()
	{
		return false;
	}

	public override void Adjust()
	{
		base.Adjust();
	}
	
	public bool OnBack()
	{
		return false;
	}
	
	public bool OnMove(int subScene, int subTab)
	{
		return false;
	}
	
	private void Initialize()
	{
		MyClub.CreateState state = myClubMgr.createState;
		// Any creation state other than the three listed does nothing, so the scene stays on this
		// step.
		switch(state)
		{
		case MyClub.CreateState.NotCreate:
			scene.ChangeSubScene(MyClubSubScene.Type.Create, true);
			break;
		case MyClub.CreateState.NowCreate:
		case MyClub.CreateState.WasCreated:
			NextLoad();
			break;
		default:
			break;
		}
	}

	public void NextLoad()
	{
		// Each call sends at most one request, or switches scene when loading is Complete; an
		// unlisted state does nothing.
		switch(Singleton<MyClubManager>.Inst.loadState)
		{
		case LoadState.MyClubInfo:
			sceneProtocol.OnSend_R_MYCLUB_INFO();
			break;		
		case LoadState.SeasonInfo:
			sceneProtocol.OnSend_R_SEASON_PLAY_INFO();
			break;
		case LoadState.Complete:
			ChangeScene();
			break;
		default:
			break;
		}
	}

	private void ChangeScene()
	{
		if(myClubMgr.isCreate)
		{
			int lastSubSceneType = Singleton<AppScene>.Inst.subSceneType;
			Singleton<DataGlobalProtocol>.Inst.OnSend_N_MISSION_CONTENTS_ENTER(Net.PROTOCOL_TYPE.N_MYCLUB_ENTER);
			// The recorded type is cast back to a sub-scene type. If it is Enter, the user lands
			// on MainMenu instead of re-entering; any other value is reopened as it stands.
			if(MyClubSubScene.Type.Enter == (MyClubSubScene.Type)lastSubSceneType)
				scene.ChangeSubScene(MyClubSubScene.Type.MainMenu);
			else
				scene.ChangeSubScene((MyClubSubScene.Type)lastSubSceneType);
		}
		else
		{
			scene.ChangeSubScene(MyClubSubScene.Type.Create);
		}
	}
}
