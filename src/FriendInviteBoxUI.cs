/*
 * Drives the friend-invite popup used for quick-match and championship invites. The static helpers
 * map an InviteType to one of two UI slots, and Open fetches or creates the popup and then calls
 * Apply. Apply sets the strings and frame title, shows the tab matching curMainTab, highlights its
 * button and requests friend info for that invite type. The caller's SetInfo is kept by reference
 * and handed to the active tab, and tab selection writes curMainTab back into it. Active reshows
 * an existing popup and refreshes only its visible tab.
 */
using Manage.Emblem;
using UnityEngine;
using UnityEngine.UI;

public class FriendInviteBoxUI : UIBase
{
	public enum InviteType
	{
		None,
		QuickMatch,
		Championship,
		Max
	}

	public enum MainTab
	{
		Friend,
		Union
	}

	public class SetInfo
	{
		public MainTab curMainTab;

		public InviteType inviteType;

		public void Reset()
		{
			inviteType = InviteType.None;
			curMainTab = MainTab.Friend;
		}
	}

	[SerializeField]
	private PopupFrameUI frameUI;

	[SerializeField]
	private Unit.UnitStringUI unit_Strings;

	[SerializeField]
	private FriendInviteTabUI[] tabUIs;

	[SerializeField]
	private Button[] button_Tabs;

	public SetInfo setInfo;

	public FriendsManager friendMgr => Singleton<FriendsManager>.Inst;

	/// <summary>
	/// Gives 0 for None and Max, so the frame gets no specific title unless the invite type is
	/// QuickMatch or Championship.
	/// </summary>
	public int titleStringID
	{
		get
		{
			switch (setInfo.inviteType)
			{
			case InviteType.QuickMatch:
				return 991085;
			case InviteType.Championship:
				return 950584;
			default:
				return 0;
			}
		}
	}

	/// <summary>
	/// Any type other than QuickMatch or Championship leaves the lookup null, so the result is
	/// false.
	/// </summary>
	public static bool IsOpen(InviteType inviteType)
	{
		FriendInviteBoxUI friendInviteBoxUI = null;
		switch (inviteType)
		{
		case InviteType.QuickMatch:
			friendInviteBoxUI = MainUI.GetUI<FriendInviteBoxUI>(UI.QuickMatchFriendInviteBoxUI);
			break;
		case InviteType.Championship:
			friendInviteBoxUI = MainUI.GetUI<FriendInviteBoxUI>(UI.ChampionshipFriendInviteBoxUI);
			break;
		}
		return null != friendInviteBoxUI && friendInviteBoxUI.isActive;
	}

	/// <summary>
	/// QuickMatch and Championship each get their own UI slot, so both popups can exist at once.
	/// Other types fall back to default(UI). Apply runs only when ActiveUI returned an instance.
	/// </summary>
	public static FriendInviteBoxUI Open(SetInfo setInfo)
	{
		UI uiType = default(UI);
		switch (setInfo.inviteType)
		{
		case InviteType.QuickMatch:
			uiType = UI.QuickMatchFriendInviteBoxUI;
			break;
		case InviteType.Championship:
			uiType = UI.ChampionshipFriendInviteBoxUI;
			break;
		}
		FriendInviteBoxUI friendInviteBoxUI = MainUI.ActiveUI<FriendInviteBoxUI>(uiType, new UIResc("Friend", "FriendInviteBoxUI"), 920);
		if (null != friendInviteBoxUI)
		{
			friendInviteBoxUI.Apply(setInfo);
		}
		return friendInviteBoxUI;
	}

	/// <summary>
	/// Reshows a popup that already exists, without calling Apply again, so the stored setInfo and
	/// the current tab are kept.
	/// </summary>
	public static FriendInviteBoxUI Active(InviteType inviteType)
	{
		FriendInviteBoxUI uI = MainUI.GetUI<FriendInviteBoxUI>(GetUIType(inviteType));
		if (null != uI)
		{
			uI.SetActive(is_active: true);
			uI.Refresh();
		}
		return uI;
	}

	public static bool IsActive(InviteType inviteType)
	{
		FriendInviteBoxUI uI = MainUI.GetUI<FriendInviteBoxUI>(GetUIType(inviteType));
		return null != uI && uI.isActive;
	}

	public static void Close(InviteType inviteType)
	{
		FriendInviteBoxUI uI = MainUI.GetUI<FriendInviteBoxUI>(GetUIType(inviteType));
		if (null != uI)
		{
			uI.ClosePopup();
		}
	}

	/// <summary>
	/// Unmapped types return UI.Max, so the static helpers look up that slot instead of one of the
	/// two invite popups.
	/// </summary>
	private static UI GetUIType(InviteType inviteType)
	{
		UI result = UI.Max;
		switch (inviteType)
		{
		case InviteType.QuickMatch:
			result = UI.QuickMatchFriendInviteBoxUI;
			break;
		case InviteType.Championship:
			result = UI.ChampionshipFriendInviteBoxUI;
			break;
		}
		return result;
	}

	/// <summary>
	/// InitMainTab runs here, once, so the Friend tab's detail callback is in place before any
	/// Apply.
	/// </summary>
	public override void Init()
	{
		base.Init();
		InitString();
		InitMainTab();
		if (null != frameUI)
		{
			frameUI.Init();
		}
	}

	public override bool Shuts()
	{
		ClosePopup();
		return true;
	}

	/// <summary>
	/// A null setInfo is still stored, but no tabs, strings or requests are touched. String slot 2
	/// takes one of two ids depending on whether the invite is for a championship. The friend-info
	/// request is sent last and carries the invite type as its int value.
	/// </summary>
	private void Apply(SetInfo setInfo)
	{
		this.setInfo = setInfo;
		if (this.setInfo != null)
		{
			Unit.UnitStringUI.Set(unit_Strings, 2, 991068, Manage.Utility.GetString((setInfo.inviteType == InviteType.Championship) ? 950050 : 991076));
			frameUI.Apply(titleStringID);
			ApplyMainTab();
			AdjustMainTab(this.setInfo.curMainTab);
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_INFO((int)setInfo.inviteType);
		}
	}

	/// <summary>
	/// Refreshes only the first active tab and then stops.
	/// </summary>
	private void Refresh()
	{
		for (int i = 0; i < tabUIs.Length; i++)
		{
			if (tabUIs[i].isActive)
			{
				tabUIs[i].Refresh();
				break;
			}
		}
	}

	private void ClosePopup()
	{
		SetActive(is_active: false);
	}

	private void InitString()
	{
		Unit.UnitStringUI.Set(unit_Strings, 0, 991002);
		Unit.UnitStringUI.Set(unit_Strings, 1, 991070);
	}

	/// <summary>
	/// Every tab marked Friend must be a FriendInviteListUI. Otherwise the as-cast yields null and
	/// the assignment throws.
	/// </summary>
	private void InitMainTab()
	{
		for (int i = 0; i < tabUIs.Length; i++)
		{
			switch (tabUIs[i].mainTab)
			{
			case MainTab.Friend:
				(tabUIs[i] as FriendInviteListUI).onDetailBox = OnDetailBox;
				break;
			case MainTab.Union:
				break;
			}
		}
	}

	/// <summary>
	/// Each tab is shown only when its mainTab equals curMainTab. For each shown tab, search mode
	/// is switched off before that tab receives the shared setInfo.
	/// </summary>
	private void ApplyMainTab()
	{
		for (int i = 0; i < tabUIs.Length; i++)
		{
			tabUIs[i].SetActive(tabUIs[i].mainTab == setInfo.curMainTab);
			if (tabUIs[i].isActive)
			{
				friendMgr.SetSearchMode(false);
				tabUIs[i].Apply(setInfo);
			}
		}
	}

	/// <summary>
	/// Button index is compared with the MainTab value, so button_Tabs must follow enum order:
	/// index 0 is Friend and index 1 is Union. The selected button is made non-interactable and
	/// coloured as selected.
	/// </summary>
	private void AdjustMainTab(MainTab mainTab)
	{
		for (int i = 0; i < button_Tabs.Length; i++)
		{
			bool isSelected = i == (int)mainTab;
			button_Tabs[i].interactable = !isSelected;
			ColorSetterUtil.SetColorSetter(button_Tabs[i], (!isSelected) ? ColorSetter.State.BtnNormal : ColorSetter.State.BtnSelect);
		}
	}

	/// <summary>
	/// Writes the choice into the shared setInfo first, so a later Refresh or reapply uses the new
	/// tab.
	/// </summary>
	private void OnSelectMainTab(MainTab mainTab)
	{
		setInfo.curMainTab = mainTab;
		AdjustMainTab(mainTab);
		ApplyMainTab();
	}

	public void OnClickFriendTab()
	{
		OnSelectMainTab(MainTab.Friend);
	}

	/// <summary>
	/// Shows an OK message box instead of switching to the Union tab.
	/// </summary>
	public void OnClickUnionTab()
	{
		MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(992003), 0f);
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void OnClickClose()
	{
		ClosePopup();
	}

	private void OnDetailBox(int friendID)
	{
		UserInfoBoxUI.Open(friendID);
	}
}
