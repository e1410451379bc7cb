/*
 * Runs a two-step club creation screen with a team-select panel and a team-info panel, each held
 * in a base slot indexed by Step, and shows only the current step's panel. Init loads both panels
 * and wires the team-info buttons back to this class. Apply then opens a greeting box and enters
 * TeamSelect. Next moves to TeamInfo and reset returns to TeamSelect. Confirm and lineup report
 * the current selection out through onClickComfirm and onViewLineup.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;

public class MyClubCreateSceneUI : UIManager
{
	/// <summary>
	/// Step values double as base slot indices, and Max is both the slot count and the initial
	/// no-step value of curStep.
	/// </summary>
	public enum Step : int
	{
		TeamSelect = 0,
		TeamInfo,
		Max,
	}
	[SerializeField]
	private Unit.UnitStringUI unit_String = null;

	[SerializeField]
	private Button button_Lineup = null;

	[SerializeField]
	private Button button_Next = null;

	private TeamSelectUI uiTeamSelect = null;
	private MyClubCreateTeamInfoUI uiTeamInfo = null;

	private Step curStep = Step.Max;

	public Action<int> onClickComfirm;
	public Action<int> onNextPage;
	public Action<int> onViewLineup;

	/// <summary>
	/// Falls back to 0 when the team-select panel was never loaded, so callers get 0 instead of a
	/// null dereference.
	/// </summary>
	private int selTeamTID
	{
		get { return (null != uiTeamSelect) ? uiTeamSelect.selectTeamTID : 0; }
	}

	private int selTeamGroupTID
	{
		get { return (null != uiTeamSelect) ? uiTeamSelect.selectGroupTID : 0; }
	}

	public override void Init()
	{
		// Slots are sized to Step.Max, which is two, before base.Init runs and before the Active
		// calls fill slot 0 and slot 1.
		NewBases((int)Step.Max);

		base.Init();

		MainTopUI.Active(930031, OnBack, null);

		uiTeamSelect = Active<TeamSelectUI>((int)Step.TeamSelect, new UIResc("Common", "TeamSelect/TeamSelectUI"), null, false, true);
		uiTeamInfo = Active<MyClubCreateTeamInfoUI>((int)Step.TeamInfo, new UIResc("MyClub", "Contents/MyClubCreate", "MyClubCreateTeamInfoUI"), null, false, true);
		// Team-info's confirm reports the selected group, and its reset sends the screen back to
		// TeamSelect.
		if (null != uiTeamInfo)
		{
			uiTeamInfo.onClickConfirm = OnClickComfirm;
			uiTeamInfo.onClickTeamReset = OnClickTeamReset;
		}

		SetActiveAll(true);

		InitString();
	}

	public override void Clear()
	{
		uiTeamSelect = null;

		base.Clear();		
	}

	private void OnBack()
	{
		AppScene.Load(SceneType.MainMenuScene);
	}

	private void InitString()
	{
		Unit.UnitStringUI.Set(this.unit_String, 0, 990619);
		Unit.UnitStringUI.Set(this.unit_String, 1, 990604);
	}

	public void Apply()
	{
		curStep = Step.TeamSelect;
		SetGreetingMsg();
		SetStep(curStep);
	}

	private void SetGreetingMsg()
	{
		MessageBoxUI.Open(MsgType.Ok, null, Manage.Utility.GetString(930461), Manage.Utility.GetString(930467));
	}

	private void SetTeamSelect()
	{
		if (uiTeamSelect != null)
		{
			TeamSelect.SetInfo info = new TeamSelect.SetInfo();
            // Teams are listed in ascending sortingOrder, entries with isUse false are skipped,
            // and each team TID is derived from its group TID. If several entries have isStart
            // set, the last one in sorted order becomes the start team.
            List<MyClubCreateTeamData> lst = MyClubCreateTeamTBL.GetList();
            lst.Sort(SortTeam);
            for (int i = 0; i < lst.Count; i++)
            {
                if (false == lst[i].isUse) continue;

                int teamGroupTID = lst[i].teamGroupTID;
                TeamSelect.TeamBase team = new TeamSelect.TeamBase();
                team.teamGroupTID = teamGroupTID;
                team.teamTID = Manage.Utility.GetTeamTIDFromTeamGroupTID(teamGroupTID);

                info.lstTeams.Add(team);

                if (lst[i].isStart) info.startTeam = team;
            }
			
			SetActive(true, (int)Step.TeamSelect);
			uiTeamSelect.Apply(info);

			// The lineup and next buttons are shown again only here, so in TeamInfo they stay
			// hidden after SetStep turns them off.
			UIUtil.SetActive(button_Lineup, true);
			UIUtil.SetActive(button_Next, true);
		}		
	}

	private void SetTeamInfo()
	{
		if (null != uiTeamInfo)
		{
			uiTeamInfo.Apply(this.selTeamTID);
		}
	}

	private void SetStep(Step step)
	{
		if (curStep != step)
		{
			curStep		= step;
		}

		// Everything is hidden first, and then only the slot matching curStep is shown before that
		// step's content is filled.
		UIUtil.SetActive(button_Lineup, false);
		UIUtil.SetActive(button_Next, false);

		SetActiveAll(false);
		SetActive(true, (int)this.curStep);

		switch (this.curStep)
		{
		case Step.TeamSelect: SetTeamSelect(); break;
		case Step.TeamInfo: SetTeamInfo(); break;
		}
	}

	private void OnClickTeamReset()
	{
		SetStep(Step.TeamSelect);
	}

	private void OnClickComfirm()
	{
		// Confirm reports the group TID while lineup view reports the team TID, and both are 0 if
		// no selection panel exists.
		if (null != onClickComfirm)
			onClickComfirm(this.selTeamGroupTID);
	}

	public void OnClickNextPage()
	{
		SetStep(Step.TeamInfo);		
	}

	public void OnClickLineupView()
	{
		if (null != onViewLineup)
			onViewLineup(this.selTeamTID);
	}

	public void OnOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

    /// <summary>
    /// Sorts ascending by sortingOrder and returns 0 on ties; List.Sort is unstable, so tied teams
    /// may come out in any order.
    /// </summary>
    int SortTeam(MyClubCreateTeamData ltd,MyClubCreateTeamData rtd)
    {
        if (ltd.sortingOrder < rtd.sortingOrder) return -1;
        if (ltd.sortingOrder > rtd.sortingOrder) return 1;
        return 0;
    }
}
