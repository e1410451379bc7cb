/*
 * Club-creation sub-scene. Enter activates the Create sub-scene UI, resets the chosen team id and
 * applies the UI. Confirming a team sends the club-create request, and viewing a lineup opens the
 * lineup box on that team's roster. Back, OnBack and OnMove always return false. Exit deactivates
 * the UI and hides the top and bottom bars before the base exit.
 */
using System;
using UnityEngine;

public class MyClubCreateScene : MyClubSubScene, IScene
{
	public MyClubCreateScene(MyClubScene _scene, MyClubSubScene.Type _type, Boolean bRootScene, Boolean bBackScene)
		: base(_scene, _type, bRootScene, bBackScene)
	{
	}

    public MyClubCreateSceneUI subSceneUI { get; private set; }
    public int teamGroupTID { get; private set; }
	public Roster roster { get; private set; }

    public override void Enter()
	{
		base.Enter();
        Initialize();
    }

	public override void Exit()
	{
        if(subSceneUI != null)
        {
            sceneUI.InactiveSubSceneUI<MyClubCreateSceneUI>(MyClubSceneUI.UIType.Create);
            subSceneUI = null;
        }
        MainTopUI.Hide();
        MainBottomUI.InActive();

        base.Exit();
    }

	public override Boolean Back()
    {
        return false;
    }

    public override void Adjust()
	{
		base.Adjust();
	}

    public Boolean OnBack()
    {
        return false;
    }

    public Boolean OnMove(int subScene, int subTab)
    {
        return false;
    }
    
    Boolean Initialize()
    {
        Reset();

		{
			subSceneUI = sceneUI.ActiveSubSceneUI<MyClubCreateSceneUI>(MyClubSceneUI.UIType.Create, true);
			if(subSceneUI != null)
			{
				subSceneUI.onClickComfirm = OnSelectTeam;
                subSceneUI.onViewLineup = OnLienupView;
            }
		}

		Apply();

        return true;
    }

    public void Apply()
    {
		if (null != subSceneUI)
		{
            subSceneUI.Apply();
		}
    }

    public void Reset()
    {
		teamGroupTID = 0;
	}

	void OnSelectTeam(int teamGroupTID)
    {
        // The team id is narrowed to a byte, so only values 0 to 255 arrive unchanged; 300 would
        // be sent as 44.
        sceneProtocol.OnSend_R_MYCLUB_CREATE((byte)teamGroupTID);
    }

	void OnLienupView(int teamTID)
    {
        // setInfo is reached through the type, so it is shared between callers. Reset clears any
        // values left from an earlier open before this page's values are set.
        LineupBoxUI.SetInfo info = LineupBoxUI.setInfo;
		info.Reset();

        info.activePage = LineupBoxUI.Page.Management;
		info.teamTID = teamTID;
		info.teamRoster = RosterFactory.BuildRoster_MyClubSelectTeam(teamTID);
		info.isManageView = true;
		info.isSeconds = false;
		info.isManageStorageTab = false;
        info.isManageInvenTab = false;
        info.isDetailBoxTab = true;
		info.isMyPlayer = false;

		LineupBoxUI.Open(info);
	}

	void OnOpenFormationView(int teamTID)
    {
        LineupBoxUI.SetInfo info = LineupBoxUI.setInfo;
		info.Reset();

        info.activePage = LineupBoxUI.Page.Formation;
		info.teamTID = teamTID;
		info.teamRoster = roster;
		info.isManageView = true;
		info.isDetailBoxTab = true;
		info.isMyPlayer = false;

		LineupBoxUI.Open(info);
	}
}
