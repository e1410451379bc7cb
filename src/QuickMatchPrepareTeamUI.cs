/*
 * Drives one side's panel (own or opponent) on the quick-match preparation screen, showing that
 * side's team, starting pitcher, ready state and bookmarked teams. Nearly all state is read from
 * and written to the shared QuickMatchManager singleton; the panel itself keeps only its side
 * (fieldType) and the team it displays (teamTID). The owner should call SetFieldType first,
 * because isMyTeam compares that side with the manager's MyTeamField and every refresh method
 * branches on it. Click handlers play the UI sound and forward to public Action callbacks that the
 * owner assigns; the panel performs no match logic itself.
 */
using Manage;
using Manage.Emblem;
using QuickMatch;
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuickMatchPrepareTeamUI : UIBase {
	[SerializeField]
	private GameObject go_TeamInfo;
	[SerializeField]
	private GameObject go_Menu;
	[SerializeField]
	private GameObject go_Empty;
	[SerializeField]
	private Unit.UnitTeamUI[] unit_TeamUI;
	[SerializeField]
	private Unit.UnitPlayerUI unit_Pitcher;
	[SerializeField]
	private Unit.UnitRecordUI unit_Record;
	[SerializeField]
	private Text text_UserName;
	[SerializeField]
	private Text text_PitcherName;
	[SerializeField]
	private GameObject go_textMY;
	[SerializeField]
	private GameObject[] button_LineupView;
	[SerializeField]
	private GameObject button_LineupEdit;
	[SerializeField]
	private GameObject button_pitcherChange;
	[SerializeField]
	private Image[] image_UserEmblem;
	[SerializeField]
	private Image image_Change;
	[SerializeField]
	private GameObject go_RandomMenu;
	[SerializeField]
	private GameObject go_FriendMenu;
	[SerializeField]
	private GameObject go_RandomMatching;
	[SerializeField]
	private Toggle toggle_Bookmark;
	[SerializeField]
	private Button button_TeamInfo;
	[SerializeField]
	private Button[] button_Bookmark;
	[SerializeField]
	private Text[] text_Bookmark;
	[SerializeField]
	private Button[] button_DelBookmark;
	[SerializeField]
	private Button button_Matching;
	[SerializeField]
	private Unit.UnitPaginationUI[] paginationUI;
	[SerializeField]
	private Text text_LineupChange;
	[SerializeField]
	private Text text_Ready;
	[SerializeField]
	private Text text_OVR;
	[SerializeField]
	private Text text_Hand;
	[SerializeField]
	private Text text_Record_ERA;
	[SerializeField]
	private Text text_Record_W;
	[SerializeField]
	private Text text_Record_L;
	[SerializeField]
	private Text text_Desc;
	[SerializeField]
	private GameObject[] go_teamMenu;

	/// <summary>
	/// Every callback is null-checked before it is invoked, so an unassigned one is silently
	/// skipped.
	/// </summary>
	public Action onClickChooseTeam;

	public Action onClickChooseSP;

	public Action onClickTeamDetailInfo;

	public Action onClickLineupView;

	public Action onClickLineup;

	public Action onClickPitcher;

	public Action onClickVersusRandom;

	public Action onClickVersusFriend;

	public Action onClickRandomCancel;

	/// <summary>
	/// These two receive this panel's team TID, while onClickBookmarkTeam and onClickDelBookmark
	/// receive a bookmark slot index.
	/// </summary>
	public Action<int> onAddBookmark;

	public Action<int> onDelBookmark;

	public Action<int> onClickBookmarkTeam;

	public Action<int> onClickDelBookmark;

	private FieldType fieldType;

	/// <summary>
	/// A value of 0 or below is treated as "no team chosen" by RefreshActiveUI.
	/// </summary>
	private int teamTID;

	private QuickMatchManager quickMatchMgr => Singleton<QuickMatchManager>.Inst;

	/// <summary>
	/// The setter writes through to the manager, so any other panel reading qmState sees the
	/// change.
	/// </summary>
	private QuickMatch.QuickMatchState qmState {
		get {
			return quickMatchMgr.state;
		}
		set {
			quickMatchMgr.state = value;
		}
	}

	private QuickMatchMode playMode {
		get {
			return quickMatchMgr.PlayMode;
		}
		set {
			quickMatchMgr.PlayMode = value;
		}
	}

	private FieldType myTeamField {
		get {
			return quickMatchMgr.MyTeamField;
		}
		set {
			quickMatchMgr.MyTeamField = value;
		}
	}

	private int myTeamTID => quickMatchMgr.MyTeamTID;

	/// <summary>
	/// Compares this panel's side with the manager's record of which side is the user's.
	/// </summary>
	public bool isMyTeam => myTeamField == fieldType;

	/// <summary>
	/// Closes the menu and clears every pagination toggle, tolerating a missing pagination array.
	/// </summary>
	public void Init() {
		UIUtil.SetActive(go_Menu, false);
		UIUtil.SetText(text_LineupChange, 920012);
		if (paginationUI != null) {
			foreach (Unit.UnitPaginationUI unitPaginationUI in paginationUI) {
				unitPaginationUI.SetToggleSelect(false);
			}
		}
	}

	public void SetFieldType(FieldType type) {
		fieldType = type;
	}

	public void SetTeam(int teamTID) {
		// The TID is stored even when the manager has no such team, so RefreshActiveUI still
		// treats any positive value as a chosen team.
		this.teamTID = teamTID;
		Team team = quickMatchMgr.GetTeam(teamTID);
		if (team != null) {
			Unit.TeamUnit teamUnit = Unit.TeamUnit.Build(teamTID);
			if (teamUnit != null) {
				for (int i = 0; i < unit_TeamUI.Length; i++) {
					unit_TeamUI[i].Apply(teamUnit);
				}
			}
		}
		// Random and the three friend states give the opponent side its own description; every
		// other state shows the same text on both sides.
		if (quickMatchMgr.state == QuickMatch.QuickMatchState.Random) {
			UIUtil.SetText(text_Desc, isMyTeam ? 920020 : 992015);
		} else if (quickMatchMgr.state == QuickMatch.QuickMatchState.Friend || quickMatchMgr.state == QuickMatch.QuickMatchState.Friend_Invite || quickMatchMgr.state == QuickMatch.QuickMatchState.Friend_ChangeLineup) {
			UIUtil.SetText(text_Desc, isMyTeam ? 920020 : 992016);
		} else {
			UIUtil.SetText(text_Desc, 920020);
		}
	}

	public void SetUserName(string name) {
		UIUtil.SetText(text_UserName, name);
	}

	public void SetUserEmblem(int emblemTID) {
		for (int i = 0; i < image_UserEmblem.Length; i++) {
			UIUtil.SetImage(image_UserEmblem[i], Manage.Emblem.Utility.GetUserEmblem(emblemTID));
		}
	}

	/// <summary>
	/// Returns early without touching the display if the card TID has no table row, leaving the
	/// previous pitcher shown.
	/// </summary>
	public void SetPitcher(int cardTID) {
		PlayerData data = PlayerTBL.GetData(cardTID);
		if (data == null) {
			return;
		}
		unit_Pitcher.Apply(cardTID);
		// If building the card fails, unit_Pitcher has already been updated but the record,
		// overall and hand texts keep their old values.
		PlayerBase playerBase = PlayerFactory.BuildNewCard(cardTID);
		if (playerBase == null) {
			return;
		}
		unit_Record.Apply(playerBase.realRecord);
		// The string table entry is used as a format string, with the overall value filling its
		// placeholder.
		UIUtil.SetText(text_OVR, string.Format(StringTBL.GetString(934010), playerBase.overall.ToString()));
		UIUtil.SetText(text_Record_ERA, 934007);
		UIUtil.SetText(text_Record_W, 934008);
		UIUtil.SetText(text_Record_L, 934009);
		// Only the six listed hand types set text; any other value leaves text_Hand unchanged.
		switch (playerBase.pitcherHand) {
		case PlayerPitcherHand.R_Over:
			UIUtil.SetText(text_Hand, 934011);
			break;
		case PlayerPitcherHand.R_Side:
			UIUtil.SetText(text_Hand, 934012);
			break;
		case PlayerPitcherHand.R_Under:
			UIUtil.SetText(text_Hand, 934013);
			break;
		case PlayerPitcherHand.L_Over:
			UIUtil.SetText(text_Hand, 934014);
			break;
		case PlayerPitcherHand.L_Side:
			UIUtil.SetText(text_Hand, 934015);
			break;
		case PlayerPitcherHand.L_Under:
			UIUtil.SetText(text_Hand, 934016);
			break;
		}
	}

	/// <summary>
	/// Example: VS_AI mode, opponent side, teamTID 0 gives text_Ready hidden, image_Change shown,
	/// go_Empty shown and go_TeamInfo hidden. In Random state with the same opponent panel,
	/// go_Empty is hidden instead, so the slot shows neither the team nor the empty placeholder.
	/// </summary>
	public void RefreshActiveUI() {
		UIUtil.SetActive(text_Ready, playMode != QuickMatchMode.VS_AI && !isMyTeam);
		UIUtil.SetActive(image_Change, isMyTeam || playMode == QuickMatchMode.VS_AI);
		if (isMyTeam) {
			UIUtil.SetActive(go_RandomMatching, qmState == QuickMatch.QuickMatchState.Random_Search);
			// Once the own side has a team, both versus menus are hidden; otherwise the menu
			// matching the current state is shown.
			if (0 < teamTID) {
				UIUtil.SetActive(go_RandomMenu, false);
				UIUtil.SetActive(go_FriendMenu, false);
			} else {
				UIUtil.SetActive(go_RandomMenu, qmState == QuickMatch.QuickMatchState.Random);
				UIUtil.SetActive(go_FriendMenu, qmState == QuickMatch.QuickMatchState.Friend);
			}
		}
		if (0 < teamTID) {
			UIUtil.SetActive(go_TeamInfo, true);
			UIUtil.SetActive(go_Empty, false);
		} else {
			if (playMode == QuickMatchMode.VS_AI) {
				UIUtil.SetActive(go_Empty, true);
			} else if (qmState == QuickMatch.QuickMatchState.Random || qmState == QuickMatch.QuickMatchState.Random_Search || qmState == QuickMatch.QuickMatchState.Friend || qmState == QuickMatch.QuickMatchState.Friend_Invite) {
				UIUtil.SetActive(go_Empty, isMyTeam);
			} else {
				UIUtil.SetActive(go_Empty, true);
			}
			UIUtil.SetActive(go_TeamInfo, false);
		}
		if (null != button_Matching) {
			// Keyed to the manager's own-team TID rather than this panel's team, so both panels
			// agree on it.
			button_Matching.interactable = (0 < myTeamTID);
		}
		// Any open menu is closed on every refresh.
		UIUtil.SetActive(go_Menu, false);
	}

	/// <summary>
	/// In VS_AI mode the pitcher-change button shows on both sides and the second lineup-view
	/// button is always hidden.
	/// </summary>
	public void ApplyField() {
		UIUtil.SetActive(button_LineupView[0], !isMyTeam);
		UIUtil.SetActive(button_LineupEdit, isMyTeam);
		UIUtil.SetActive(button_pitcherChange, (playMode != QuickMatchMode.VS_AI) ? isMyTeam : true);
		UIUtil.SetActive(button_LineupView[1], (playMode != QuickMatchMode.VS_AI) ? (!isMyTeam) : false);
		UIUtil.SetActive(go_textMY, isMyTeam);
		UIUtil.SetActive(button_TeamInfo, isMyTeam);
		UIUtil.SetActive(toggle_Bookmark, isMyTeam);
		UIUtil.SetActive(go_teamMenu[0], isMyTeam);
		UIUtil.SetActive(go_teamMenu[1], isMyTeam);
	}

	/// <summary>
	/// Toggles the Text component's enabled flag, not its GameObject, so the object activated by
	/// RefreshActiveUI stays active while the label shows or hides.
	/// </summary>
	public void ApplyReady() {
		if (!isMyTeam) {
			text_Ready.enabled = quickMatchMgr.isOpponentReady;
		}
	}

	/// <summary>
	/// Slot colouring compares each bookmark with the manager's own-team TID, while the toggle
	/// reflects whether this panel's teamTID is bookmarked.
	/// </summary>
	public void UpdateBookmarkCheck() {
		if (!isMyTeam) {
			return;
		}
		for (int i = 0; i < quickMatchMgr.bookmarkTeamCount; i++) {
			int bookmarkTeamTID = quickMatchMgr.GetBookmarkTeamTID(i);
			if (bookmarkTeamTID == myTeamTID) {
				button_Bookmark[i].GetComponent<ColorSetter>().SetColor(ColorSetter.State.Custom1);
			} else {
				button_Bookmark[i].GetComponent<ColorSetter>().SetColor(ColorSetter.State.Custom0);
			}
		}
		bool isBookmark = Singleton<QuickMatchManager>.Inst.IsBookmarkID(teamTID);
		if (isBookmark != toggle_Bookmark.isOn) {
			toggle_Bookmark.isOn = isBookmark;
		}
	}

	/// <summary>
	/// A slot TID of 0 marks an empty slot, which shows "-" and hides its delete button.
	/// </summary>
	public void ApplyBookmarkList() {
		if (!isMyTeam) {
			return;
		}
		for (int i = 0; i < quickMatchMgr.bookmarkTeamCount; i++) {
			int bookmarkTeamTID = quickMatchMgr.GetBookmarkTeamTID(i);
			if (bookmarkTeamTID == 0) {
				UIUtil.SetText(text_Bookmark[i], "-");
				UIUtil.SetActive(button_DelBookmark[i], false);
			} else {
				UIUtil.SetText(text_Bookmark[i], Manage.Utility.GetTeamNameFromTeamTID(bookmarkTeamTID));
				UIUtil.SetActive(button_DelBookmark[i], true);
			}
		}
	}

	public void OnClickChooseTeam() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickChooseTeam != null) {
			onClickChooseTeam();
		}
	}

	/// <summary>
	/// During Random, Random_Search, Friend and Friend_Invite the pitcher choice is blocked with a
	/// message box and no sound or callback; Friend_ChangeLineup and other states proceed.
	/// </summary>
	public void OnClickChooseSP() {
		if (quickMatchMgr.state == QuickMatch.QuickMatchState.Random || quickMatchMgr.state == QuickMatch.QuickMatchState.Random_Search || quickMatchMgr.state == QuickMatch.QuickMatchState.Friend_Invite || quickMatchMgr.state == QuickMatch.QuickMatchState.Friend) {
			MessageBoxUI.Open(MsgType.Ok, null, Manage.Utility.GetString(920175), Manage.Utility.GetString(900085), (string)null, (string)null, (string)null);
			return;
		}
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickChooseSP != null) {
			onClickChooseSP();
		}
	}

	/// <summary>
	/// On the own side the bookmark menu opens and its list is refreshed; on the opponent side the
	/// click goes straight to team details.
	/// </summary>
	public void OnClickOpenMenu() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (isMyTeam) {
			UIUtil.SetActive(go_Menu, true);
			ApplyBookmarkList();
		} else {
			OnClickTeamDetailInfo();
		}
	}

	public void OnClickCloseMenu() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		UIUtil.SetActive(go_Menu, false);
	}

	public void OnClickFormation() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickLineupView != null) {
			onClickLineupView();
		}
	}

	public void OnClickLineup() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickLineup != null) {
			onClickLineup();
		}
	}

	/// <summary>
	/// Applies the same state block as OnClickChooseSP before forwarding.
	/// </summary>
	public void OnClickPitcher() {
		if (quickMatchMgr.state == QuickMatch.QuickMatchState.Random || quickMatchMgr.state == QuickMatch.QuickMatchState.Random_Search || quickMatchMgr.state == QuickMatch.QuickMatchState.Friend_Invite || quickMatchMgr.state == QuickMatch.QuickMatchState.Friend) {
			MessageBoxUI.Open(MsgType.Ok, null, Manage.Utility.GetString(920175), Manage.Utility.GetString(900085), (string)null, (string)null, (string)null);
			return;
		}
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickPitcher != null) {
			onClickPitcher();
		}
	}

	public void OnClickTeamDetailInfo() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickTeamDetailInfo != null) {
			onClickTeamDetailInfo();
		}
	}

	/// <summary>
	/// Adds or removes the bookmark by this panel's team TID depending on the new toggle value.
	/// </summary>
	public void OnToggleBookmark(bool isOn) {
		if (isOn) {
			if (onAddBookmark != null) {
				onAddBookmark(teamTID);
			}
		} else if (onDelBookmark != null) {
			onDelBookmark(teamTID);
		}
	}

	/// <summary>
	/// Only a slot holding a team TID of 1 or more closes the menu and forwards the index; empty
	/// slots do nothing beyond the sound.
	/// </summary>
	public void OnClickBookmarkTeam(int index) {
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (quickMatchMgr.GetBookmarkTeamTID(index) >= 1) {
			OnClickCloseMenu();
			if (onClickBookmarkTeam != null) {
				onClickBookmarkTeam(index);
			}
		}
	}

	public void OnClickDelBookmark(int index) {
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickDelBookmark != null) {
			onClickDelBookmark(index);
		}
	}

	/// <summary>
	/// The searching view is shown before the callback runs, so the UI switches even if no callback
	/// is assigned.
	/// </summary>
	public void OnClickVersusRandom() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		UIUtil.SetActive(go_RandomMatching, true);
		UIUtil.SetActive(go_RandomMenu, false);
		if (onClickVersusRandom != null) {
			onClickVersusRandom();
		}
	}

	public void OnClickVersusFriend() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickVersusFriend != null) {
			onClickVersusFriend();
		}
	}

	/// <summary>
	/// Reverses OnClickVersusRandom by hiding the searching view and restoring the random menu
	/// before notifying the owner.
	/// </summary>
	public void OnClickCancel_RandomMatching() {
		AppSound.PlayUISound(UIEffectSound.Ok);
		UIUtil.SetActive(go_RandomMatching, false);
		UIUtil.SetActive(go_RandomMenu, true);
		if (onClickRandomCancel != null) {
			onClickRandomCancel();
		}
	}
}
