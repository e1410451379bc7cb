/*
 * MyClub tab of the user info box, using the same two-pass Apply as the league tab. The first
 * Apply after Clear hides both panels, presets the empty message and requests the viewed account's
 * club data. Later calls read the shared set info. A nonzero team id fills the team emblem, the
 * overall, the action and highlight versus panels and the season panel; zero shows the empty
 * panel.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoPlayBoardMyClubUI : UIBase
{
	[SerializeField]
	private Unit.UnitTeamUI					unitTeam;
	[SerializeField]
	private Unit.UnitStringUI				uiString;

	[SerializeField]
	private GameObject						goMyClubInfo;
	[SerializeField]
	private GameObject						goEmptyClub;
	
	[SerializeField]
	private Text							txtTeamOverall;

	[SerializeField]
	private UserInfoPlayBoardVersusUI		actionUI;
	[SerializeField]
	private UserInfoPlayBoardVersusUI		highlightUI;
	
	[SerializeField]
	private UserInfoPlayBoardSeasonUI		seasonUI;
	[SerializeField]
	private GameObject						go_EmptySeason;

	[SerializeField]
	private Text 							txtEmptyClub;

	private bool isValid;
	
	public override void Init()
	{
		base.Init();

		// Index order decides which label gets which string; several ids repeat across indices, so
		// each repeated label is set on its own.
		Unit.UnitStringUI.Set(uiString, 0,	929113);
		Unit.UnitStringUI.Set(uiString, 1,	929115);
		Unit.UnitStringUI.Set(uiString, 2,	929117);
		Unit.UnitStringUI.Set(uiString, 3,	929120);
		Unit.UnitStringUI.Set(uiString, 4,	929123);
		Unit.UnitStringUI.Set(uiString, 5,	929125);
		Unit.UnitStringUI.Set(uiString, 6,	929114);
		Unit.UnitStringUI.Set(uiString, 7,	929115);
		Unit.UnitStringUI.Set(uiString, 8,	929117);
		Unit.UnitStringUI.Set(uiString, 9,	929120);
		Unit.UnitStringUI.Set(uiString, 10, 929123);
		Unit.UnitStringUI.Set(uiString, 11, 929125);
		Unit.UnitStringUI.Set(uiString, 12,	929148);
		Unit.UnitStringUI.Set(uiString, 13,	929188);
		Unit.UnitStringUI.Set(uiString, 14,	929117);
		Unit.UnitStringUI.Set(uiString, 15,	929120);
		Unit.UnitStringUI.Set(uiString, 16,	929123);
		Unit.UnitStringUI.Set(uiString, 17,	929125);
		Unit.UnitStringUI.Set(uiString, 18,	929145);
		Unit.UnitStringUI.Set(uiString, 19,	929203);
		Unit.UnitStringUI.Set(uiString, 20,	929204);
		Unit.UnitStringUI.Set(uiString, 21, 929154);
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
			// Both panels are hidden during this first pass, whereas the league tab shows its
			// empty panel at this point.
			UIUtil.SetActive(goMyClubInfo, false);
			UIUtil.SetActive(goEmptyClub, false);
			// The empty text is preset here with a different string for the user's own account and
			// for another account.
			UIUtil.SetText( txtEmptyClub,	Utility.GetStringFormat(!setInfo.isMine ? 929162 : 929145));

			Singleton<DataGlobalProtocol>.Inst.OnSend_R_ACCOUNT_PLAYBOARD_MYCLUB(setInfo.account.accountID);
			return;
		}

		// A team id of 0 means there is no club to show.
		if (setInfo.myClubTeamTID != 0)
		{
			UIUtil.SetActive(goMyClubInfo, true);
			UIUtil.SetActive(goEmptyClub, false);
			unitTeam.Apply(setInfo.myClubTeamTID);
			UIUtil.SetText(txtTeamOverall, setInfo.myClubTeamOverall.ToString());
			actionUI.Apply(setInfo.versus.action);
			highlightUI.Apply(setInfo.versus.highlight);
			seasonUI.Apply(setInfo.season);
		}
		else
		{
			UIUtil.SetText( txtEmptyClub,	Utility.GetStringFormat(!setInfo.isMine ? 929162 : 929145));
			UIUtil.SetActive(goMyClubInfo,		false);
			UIUtil.SetActive(goEmptyClub,		true);
		}
	}
}
