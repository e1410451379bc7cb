/*
 * Shows the team picked in the creation flow, with a description panel for the team and a player
 * list built from that team's roster. The confirm and reset buttons do nothing themselves and only
 * forward to the onClickConfirm and onClickTeamReset actions assigned by the owning screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyClubCreateTeamInfoUI : UIBase
{
	[System.Serializable]
	public class TeamDescUI
	{
		public Unit.UnitStringUI stringUIs = null;
		public Unit.UnitTeamUI uiTeam = null;
		public Text text_TeamName = null;

		public GameObject go_This = null;

		public void Init()
		{
			Unit.UnitStringUI.Set(stringUIs, 0, 930458);
			Unit.UnitStringUI.Set(stringUIs, 1, 930459);
		}

		public void Apply(int teamTID)
		{
			SetTeamResc(teamTID);
			SetName();
		}

		private void SetTeamResc(int teamTID)
		{
			if (null != uiTeam)
			{
				uiTeam.Apply(teamTID);
			}
		}

		/// <summary>
		/// The name line is formatted from the account name, not from teamTID, so it reads the same
		/// for every team.
		/// </summary>
		private void SetName()
		{
			UIUtil.SetText(this.text_TeamName, Manage.Utility.GetStringFormat(930460, Singleton<UserInfo>.Inst.accountName));
		}

		public void SetActive(bool isActive)
		{
			UIUtil.SetActive(this.go_This, isActive);
		}
	}

	[SerializeField]
	private TeamDescUI uiTeamDesc = null;	

	[SerializeField]
	private MyClubCreatePlayerListUI uiPlayerList = null;

	[SerializeField]
	private Button button_Confirm = null;

	public System.Action onClickTeamReset;
	public System.Action onClickConfirm;

	public override void Init()
	{
		base.Init();

		if (null != this.uiTeamDesc)
			this.uiTeamDesc.Init();

		if (null != this.uiPlayerList)
			this.uiPlayerList.Init();

		UIUtil.SetButtonName(this.button_Confirm, 930472);
	}

	/// <summary>
	/// teamTID is 0 when the owning screen has no selection panel, and it is passed on unchanged to
	/// both the description and the roster lookup.
	/// </summary>
	public void Apply(int teamTID)
	{
		SetTeamDesc(teamTID);
		SetPlayerList(teamTID);
	}

	private void SetTeamDesc(int teamTID)
	{
		if (uiTeamDesc != null)
		{
			uiTeamDesc.Apply(teamTID);
		}
	}

	private void SetPlayerList(int teamTID)
	{
		// A null roster returns early and leaves the player list showing whatever it held before.
		var roster = RosterFactory.BuildRoster_MyClubSelectTeam(teamTID);
		if (null == roster) return;

		if (null != uiPlayerList)
		{
			uiPlayerList.Apply(roster);
		}
	}

	public void OnClickTeamReset()
	{
		if (null != this.onClickTeamReset)
			this.onClickTeamReset();
	}

	public void OnClickConfirm()
	{
		if (null != this.onClickConfirm)
			this.onClickConfirm();
	}
}
