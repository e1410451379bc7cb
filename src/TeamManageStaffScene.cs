/*
 * Runs the staff management sub-scene of the club scene. Enter activates the staff UI, hooks its
 * recruit, expiry and tab events, fills it from myClubMgr.teamStaff, and sends the staff enter
 * message. A recruit sends a request with the staff type and grade. An expiry clears the matching
 * coach on the manager and redraws. Exit, Back and OnBack all reset teamStaff.saveTab to -1, which
 * makes the next Apply open the Farm tab.
 */
using UnityEngine;

public class TeamManageStaffScene : MyClubSubScene, IScene
{
	public TeamManageStaffScene(MyClubScene root, MyClubSubScene.Type type, bool bRootScene, bool bBackScene) : base(root, type, bRootScene, bBackScene)
	{
	}

	public TeamManageStaffSceneUI subSceneUI{ get; private set; }

	public MyClub.TeamStaff teamStaff{ get { return myClubMgr.teamStaff; } }	
	public Roster roster{ get { return myClubMgr.roster; } }

	public override void Enter ()
	{
		base.Enter ();

		MainTopUI.Active (930009);

		subSceneUI = sceneUI.ActiveSubSceneUI<TeamManageStaffSceneUI> (MyClubSceneUI.UIType.TeamManageStaff, true);
		if (null != subSceneUI) {
			subSceneUI.onClickRecruit = OnClickRecruit;
			subSceneUI.onExpire = OnExpire;
			subSceneUI.onClickTab = OnClickTab;
			Apply ();
		}

		Singleton<DataGlobalProtocol>.Inst.OnSend_N_MISSION_CONTENTS_ENTER(global::Net.PROTOCOL_TYPE.N_MYCLUB_MANAGEMENT_STAFF_ENTER );
	}

	public override void Exit ()
	{
		// Assumes Enter obtained a sub scene UI; the panel is cleared and deactivated before the
		// base exit runs.
		subSceneUI.Clear ();
		sceneUI.InactiveSubSceneUI<TeamManageStaffSceneUI> (MyClubSceneUI.UIType.TeamManageStaff);
		teamStaff.saveTab = -1;

		base.Exit ();
	}

	public override bool Back ()
	{
		teamStaff.saveTab = -1;
		return false;
	}

	public bool OnBack ()
	{
		// The main menu load is requested first; saveTab is reset afterwards so the next visit
		// starts on Farm.
		AppScene.Load (SceneType.MainMenuScene);
		teamStaff.saveTab = -1;
		return true;
	}

	public bool OnMove( int subScene, int subTab )
	{
		return false;
	}

	public void Apply()
	{
		if (null != subSceneUI) {
			subSceneUI.Apply (myClubMgr.teamStaff);
		}
	}

	public void Refresh()
	{
		if (null != subSceneUI) {
			subSceneUI.Refresh (myClubMgr.teamStaff);
		}
	}

	void OnClickRecruit( MyClubStaffConstData data )
	{
		// The enum values are sent as plain ints, and the server reply is handled outside this
		// class.
		sceneProtocol.OnSend_R_MYCLUB_STAFF_RECRUIT( (int)data.type, (int)data.grade );
	}

	void OnExpire( MyClubStaffConstData data )
	{
		// Farm clears the storage coach, Trainer the trainer coach and Scouter the training coach;
		// any other type clears nothing but still refreshes.
		switch (data.type)
		{
		case MyClubStaffConstData.Type.Farm:
			myClubMgr.ClearStorageCoach();
			break;
		case MyClubStaffConstData.Type.Trainer:
			myClubMgr.ClearTrainerCoach();
			break;
		case MyClubStaffConstData.Type.Scouter:
			myClubMgr.ClearTrainingCoach();
			break;
		}
		Refresh();
	}

	void OnClickTab( MyClubSubScene.Type type )
	{
		scene.ChangeSubScene( type );
	}
}
