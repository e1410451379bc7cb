/*
 * Displays the storage and inventory lineups side by side, together with the storage count, the
 * storage coach's status and the sub-tabs. Init prepares the child views, builds the tab once and
 * registers Apply with RefreshUI. Clear removes that registration. Apply rebuilds both lineup
 * SetInfo objects from the club manager and redraws everything, while Refresh reapplies the
 * current SetInfo objects without resetting them. Button clicks are not acted on here. They are
 * forwarded through the public Action fields, which the owning scene assigns.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Unit;

public class TeamManageStorageManageSceneUI : UIBase
{
	//===================================================
	#region Public

	[SerializeField] private UnitStringUI stringsUIs;

	[Header("SecondLineup")]
	[SerializeField] private Text text_SecondCount;
	[SerializeField] private Text text_Staff;
	[SerializeField] private Image image_StaffLight;
	[SerializeField] private Button button_MoveInve;
	[SerializeField] private Image image_ExtendStorageIcon;
	[SerializeField] private Button button_ExtendStorage;
	[SerializeField] private SecondLineupUI uiSecond;
	[SerializeField]
	private ToolTipUI uiToolTip_Staff;

	[Header ("Inven")]
	[SerializeField] private Button button_MoveSecond;
	[SerializeField] private Image image_ExtendInvenIcon;
	[SerializeField] private Button button_ExtendInven;
	[SerializeField] private InvenLineupUI uiInven;

	[SerializeField] private GameObject go_TabRoot;
	[SerializeField] private UIBase uiTabPrefab;
	private MyClubSubTabUI uiTab;
	#endregion

	//-------------------------------------------------
	private MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }
	private MyClub.TeamStaffInfo staffInfo { get { return myClubMgr.teamStaff.farm; } }

	/// <summary>
	/// This latch stops Update from reacting again after the coach timer expires. Apply re-arms it.
	/// </summary>
	private bool isExpireStaff = false;
	/// <summary>
	/// This is true only when staff info exists and reports itself valid.
	/// </summary>
	private bool isVaildStaff
	{
		get
		{
			bool valid = true;
			return (null != staffInfo && valid == staffInfo.isVaild);
		}
	}

	/// <summary>
	/// Both accessors read the SetInfo held by the lineup views, so they return null when a view is
	/// missing.
	/// </summary>
	public SecondLineupUI.SetInfo setInfo_Second { get { return (null == uiSecond) ? null : uiSecond.setInfo; } }
	public InvenLineupUI.SetInfo setInfo_Inven { get { return (null == uiInven) ? null : uiInven.setInfo; } }

	//-------------------------------------------------
	public Action onClickSecondExtend;
	/// <summary>
	/// The move-to-inventory callback gets the storage lineup's SetInfo, and the move-to-storage
	/// callback gets the inventory lineup's SetInfo.
	/// </summary>
	public Action<SecondLineupUI.SetInfo> onClickMoveInven;

	public Action onClickInvenExtend;
	public Action<InvenLineupUI.SetInfo> onClickMoveSecond;

	public Action<MyClubSubScene.Type> onClickTab;

	//-------------------------------------------------
	public override void Init()
	{
		base.Init();

		if (null != uiSecond)
		{
			uiSecond.Init();
		}
		if (null != uiInven)
		{
			uiInven.Init();
		}

		if (null != uiToolTip_Staff)
			uiToolTip_Staff.Init();

		InitTab();
		SetStaticUIs();

		// Apply runs again whenever RefreshUI fires, until Clear removes the registration.
		RefreshUI.Add(Apply);
	}

	//-------------------------------------------------
	public override void Clear()
	{
		// RefreshUI.Remove runs before base.Clear, which undoes the registration made in Init.
		RefreshUI.Remove();

		base.Clear();
	}

	//-------------------------------------------------
	private void SetStaticUIs()
	{
		UnitStringUI.Set(stringsUIs, 0, 930684);
		UnitStringUI.Set(stringsUIs, 1, 930685);
		UIUtil.SetButtonName(button_MoveInve, 930687);
		UIUtil.SetButtonName(button_MoveSecond, 930688);
	}

	//-------------------------------------------------
	private void InitTab()
	{
		if (null == uiTab)
		{
			// The tab UI is built from the prefab only once. Later Init calls reuse it and just
			// rebind its click handler.
			UIResc resc = new UIResc("MyClub", "Contents/TeamManage", "MyClubTeamManageSubTabUI", uiTabPrefab);
			uiTab = UIBase.MakeUI<MyClubSubTabUI>(go_TabRoot, resc);
		}

		if (null != uiTab)
		{
			uiTab.onClickTab = OnClickTab;
		}
	}

	//-------------------------------------------------
	private void Update()
	{
		// While the coach is valid and not yet marked expired, the staff text is rewritten so the
		// remaining time keeps updating.
		if (!isExpireStaff && null != staffInfo && staffInfo.isVaild)
		{
			// 코치 남은 시간 변경 시점.
			SetStaff();

			// 코칭 만료.
			if (staffInfo.remainTimer.isExpire)
			{
				// The latch is set before the coach is cleared, so this branch runs only once per
				// expiry.
				isExpireStaff = true;

				// After the manager clears the coach, the second SetStaff call shows the state
				// without a coach.
				myClubMgr.ClearStorageCoach();

				// 만료되었기 때문에 다시 코치 표시
				SetStaff();
			}
		}
	}
	
	//-------------------------------------------------
	public void ClearSel()
	{
		if (null != setInfo_Second)
		{
			setInfo_Second.selectedList.Clear();
		}
		if (null != setInfo_Inven)
		{
			setInfo_Inven.selectedList.Clear();
		}
	}

	//-------------------------------------------------
	public void Apply()
	{
		// The latch is reset from the current coach validity, so a new valid coach restarts the
		// countdown in Update.
		isExpireStaff = !isVaildStaff;
		UIUtil.SetActive(text_Staff, true);

		SetSecond();
		SetInven();

		SetStaff();
		SetStaffLight();

		SetStaffToolTip();
		SetTab();
	}

	//-------------------------------------------------
	public void Refresh()
	{
		// Unlike Apply, this does not Reset or rebind the SetInfo objects. It only redraws the
		// views, the storage count, the move buttons, the extend buttons and the staff display.
		if (null != uiSecond)
		{
			uiSecond.Apply(setInfo_Second);
			SetSecondCount();
			OnSelSecondPlayer(null);

			if (null != text_SecondCount)
			{
				// The count text's layout is rebuilt immediately, so its rect fits the new text
				// this frame.
				UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(text_SecondCount.rectTransform);
			}
			SetExtendButton(true);
		}
		if (null != uiInven)
		{
			uiInven.Apply(setInfo_Inven);
			OnSelInvenPlayer(null);

			SetExtendButton(false);
		}

		SetStaff();
		SetStaffLight();
	}

	//-------------------------------------------------
	private void SetTab()
	{
		if (null != uiTab)
		{
			uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.TeamManageStorageManage), MyClubSubScene.Type.TeamManageStorageManage);
		}
	}

	//-------------------------------------------------
	private void SetSecond()
	{
		if (null == uiSecond)
			return;

		// If the view has no SetInfo yet, a new one is made. It is then reset and refilled with
		// the club's team and roster before the view applies it.
		var setInfo = setInfo_Second;
		if (null == setInfo)
		{
			setInfo = new SecondLineupUI.SetInfo();
		}
		setInfo.Reset();

		setInfo.teamTID = myClubMgr.teamTID;
		setInfo.teamRoster = myClubMgr.roster;
		setInfo.isUserTeam = true;
		setInfo.isMultiSelect = true;
		setInfo.onSelectPlayer = OnSelSecondPlayer;
		setInfo.onLongPressPlayer = OnSelSecondPlayer;
		// The position-sort callback re-runs the move-button check, just as a selection change
		// does.
		setInfo.onSelPosSort = Adjust_MoveInven;

		uiSecond.Apply(setInfo);
		SetSecondCount();
		OnSelSecondPlayer(null);

		// The extend button reads the roster through setInfo_Second, so it is updated only after
		// the lineup has been applied.
		SetExtendButton(true);
	}

	//-------------------------------------------------
	private void SetSecondCount()
	{
		if (null == setInfo_Second)
			return;

		// The text shows the storage count over its maximum, for example 12/30.
		int curCount = setInfo_Second.teamRoster.storageCount;
		int maxCount = setInfo_Second.teamRoster.storageMaxCount;

		UIUtil.SetText(text_SecondCount, $"{curCount}/{maxCount}");
	}
	
	//-------------------------------------------------
	private void SetStaff()
	{
		if (isVaildStaff)
		{
			// The rate is multiplied by 100 for display, so a rate of 0.15 shows as 15, next to
			// the grade name and the remaining time.
			string strStaff = Manage.Utility.GetStringFormat(930686, MyClub.Utility.GetStaffGradeName(staffInfo.grade), staffInfo.rate * 100d, Manage.Utility.ToExpireTimerString_Colon(staffInfo.remainTimer));
			UIUtil.SetText(text_Staff, strStaff);
		}
		else
		{
			UIUtil.SetText(text_Staff, 931152);
		}
	}

	//-------------------------------------------------
	private void SetStaffLight()
	{
		if (null != image_StaffLight)
		{
			ColorSetterUtil.SetColorSetter(image_StaffLight, isVaildStaff ? ColorSetter.State.LC : ColorSetter.State.LG);
		}
	}

	//-------------------------------------------------
	private void SetStaffToolTip()
	{
		if (null != uiToolTip_Staff)
		{
            uiToolTip_Staff.SetString(931151);
		}
	}
	
	//-------------------------------------------------
	private void SetInven()
	{
		if (null == uiInven)
			return;

		// The inventory lineup is set up the same way as storage, but with view mode off and with
		// its own selection and sort callbacks.
		var setInfo = setInfo_Inven;
		if (null == setInfo)
		{
			setInfo = new InvenLineupUI.SetInfo();
		}
		setInfo.Reset();

		setInfo.teamTID = myClubMgr.teamTID;
		setInfo.teamRoster = myClubMgr.roster;
		setInfo.isUserTeam = true;
		setInfo.isViewMode = false;
		setInfo.isMultiSelect = true;
		setInfo.onSelectPlayer = OnSelInvenPlayer;
		setInfo.onLongPressPlayer = OnSelInvenPlayer;
		setInfo.onSelPosSort = Adjust_MoveSecond;

		uiInven.Apply(setInfo);
		OnSelInvenPlayer(null);

		SetExtendButton(false);
	}

	//-------------------------------------------------
	private void SetExtendButton(bool isStorage)
	{
		// The extend icon and the extend button show only while one more extension still fits. For
		// example, a current count of 30 with an extension of 10 and a maxCount of 40 keeps them
		// on, while a maxCount of 35 turns both off.
		MyClubInventoryData tabledata = MyClubInventoryTBL.GetData(isStorage ? (int)MyClubInventoryTBL.TYPE.STORAGE : (int)MyClubInventoryTBL.TYPE.INVENTORY);
		if (null == tabledata)
			return;

		// The roster comes through the lineup SetInfo, so this runs after that lineup's Apply.
		int currentCount = isStorage ? setInfo_Second.teamRoster.storageMaxCount : setInfo_Inven.teamRoster.invenMaxCount;
		int newCount = currentCount + tabledata.extensionCount;

		UIUtil.SetActive(isStorage ? image_ExtendStorageIcon : image_ExtendInvenIcon, (tabledata.maxCount >= newCount));
		UIUtil.SetButtonEnabled(isStorage ? button_ExtendStorage : button_ExtendInven, (tabledata.maxCount >= newCount));
	}
	
	//-------------------------------------------------
	private void Adjust_MoveInven()
	{
		OnSelSecondPlayer(null);
	}

	private void OnSelSecondPlayer(PlayerBase pBase)
	{
		// The player argument is ignored. The move button is enabled whenever at least one storage
		// player is selected.
		bool bEnable = (1 <= setInfo_Second.selectedList.Count);

		UIUtil.SetButtonEnabled(button_MoveInve, bEnable);
		if (null != button_MoveInve)
		{
			ColorSetterUtil.SetColorSetter_Graphics(button_MoveInve, bEnable ? ColorSetter.State.LG : ColorSetter.State.LC);
		}
	}

	//-------------------------------------------------
	private void Adjust_MoveSecond()
	{
		OnSelInvenPlayer(null);
	}

	private void OnSelInvenPlayer(PlayerBase pBase)
	{
		// The player argument is ignored. The move-to-storage button is enabled whenever at least
		// one inventory player is selected.
		bool bEnable = (1 <= setInfo_Inven.selectedList.Count);

		UIUtil.SetButtonEnabled(button_MoveSecond, bEnable);
		if (null != button_MoveSecond)
		{
			ColorSetterUtil.SetColorSetter_Graphics(button_MoveSecond, bEnable ? ColorSetter.State.LG : ColorSetter.State.LC);
		}
	}

	//-------------------------------------------------
	public void OnClickExtendSecond()
	{
		if (null != onClickSecondExtend)
			onClickSecondExtend();
	}

	//-------------------------------------------------
	public void OnClickMoveInven()
	{
		// Each click forwarder does nothing when the owning scene has not assigned its callback.
		if (null != onClickMoveInven)
			onClickMoveInven(setInfo_Second);
	}

	//-------------------------------------------------
	public void OnClickExtendInven()
	{
		if (null != onClickInvenExtend)
			onClickInvenExtend();
	}

	//-------------------------------------------------
	public void OnClickMoveSecond()
	{
		if (null != onClickMoveSecond)
			onClickMoveSecond(setInfo_Inven);
	}

	//-------------------------------------------------
	private void OnClickTab(MyClubSubScene.Type type)
	{
		if (null != onClickTab)
			onClickTab(type);
	}
}
