/*
 * League tab of the user info box, redrawn by Apply whenever the tab is shown. The first Apply
 * after Clear only sends a league request for the viewed account and shows the empty panel. A
 * later Apply reads the shared set info and shows either the team, overall and league details or
 * the empty message. Clear resets the flag, so the next show requests data again.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoPlayBoardLeagueUI : UIBase
{
	[SerializeField]
	private Unit.UnitTeamUI			unitTeam;
	[SerializeField]
	private Unit.UnitStringUI		uiString;

	[SerializeField]
	private GameObject				goLeagueInfo;
	[SerializeField]
	private GameObject				goEmptyLeague;

	[SerializeField]
	private Text					txtTeamOverall;

	[SerializeField]
	private UserInfoPlayBoardLeagueInfoUI	leagueUI;
	[SerializeField]
	private Text					txtEmptyClub;

	private bool isValid;

	public override void Init()
	{
		base.Init();

		// Binds the ten fixed labels, by index, to string ids.
		Unit.UnitStringUI.Set(uiString,  0, 929150);
		Unit.UnitStringUI.Set(uiString,  1, 929111);
		Unit.UnitStringUI.Set(uiString,  2, 929112);
		Unit.UnitStringUI.Set(uiString,  3, 929151);
		Unit.UnitStringUI.Set(uiString,  4, 929152);
		Unit.UnitStringUI.Set(uiString,  5, 929117);
		Unit.UnitStringUI.Set(uiString,  6, 929119);
		Unit.UnitStringUI.Set(uiString,  7, 929120);
		Unit.UnitStringUI.Set(uiString,  8, 929123);
		Unit.UnitStringUI.Set(uiString,  9, 929153);
	}

	public override void Clear()
	{
		isValid = false;

		base.Clear();
	}

	public override void SetActive(bool value)
	{
		base.SetActive(value);

		if (value == true)
		{
			Apply();
		}
	}

	public void Apply()
	{
		// Calls made while hidden are dropped; the next SetActive(true) redraws the tab.
		if (isActive == false)
		{
			return;
		}

		UserInfoBoxUI.SetInfo setInfo = UserInfoBoxUI.GetSetInfo();

		if (isValid == false)
		{
			isValid = true;
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_PLAYBOARD_LEAGUE(setInfo.account.accountID);

			UIUtil.SetActive(goLeagueInfo,		false);
			UIUtil.SetActive(goEmptyLeague,		true);
			return;
		}

		// A positive series number means there is a league entry to show; zero or less shows the
		// empty panel. The empty text differs between the user's own account and another account.
		if (0 < setInfo.league.leagueSeries)
		{
			UIUtil.SetText(txtEmptyClub, Utility.GetStringFormat(!setInfo.isMine ? 929163 : 929153));			// 현재 등급이 없는 구단입니다.
			UIUtil.SetActive(goLeagueInfo,		true);
			UIUtil.SetActive(goEmptyLeague,		false);
			unitTeam.Apply(setInfo.league.teamTID);
			UIUtil.SetText(txtTeamOverall,		setInfo.league.overall.ToString());
			leagueUI.Apply(setInfo.league);
		}
		else
		{
			UIUtil.SetText(txtEmptyClub, Utility.GetStringFormat(!setInfo.isMine ? 929163 : 929153));
			UIUtil.SetActive(goLeagueInfo,		false);
			UIUtil.SetActive(goEmptyLeague,		true);
		}
	}
}
