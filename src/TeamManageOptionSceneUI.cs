/*
 * Shows a team option screen with a head coach panel and an equipment panel, one visible at a
 * time, plus a strip of sub-scene tabs. Init wires each panel's events to private handlers that
 * play a sound where needed and forward to the public Action fields, which the owning scene
 * assigns. OnClickTap sets curType, restyles the tab buttons and shows only the chosen panel.
 * Panel data is read from MyClubManager's teamOption each time. Apply fills both panels and the
 * sub tab strip, while Refresh, registered with RefreshUI in Init and removed in Clear, redraws
 * only the visible panel.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TeamManageOptionSceneUI : UIManager
{
	public enum UIType
	{
		HeadCoach,
		Equip,

		Max,
	}

	[SerializeField] TeamManageHeadCoachUI uiHeadCoach;
	[SerializeField] TeamManageEquipUI uiEquip;

	[SerializeField] Button[] tabs;
	[SerializeField] GameObject go_TabRoot;
	[SerializeField] UIBase uiTabPrefab;
	MyClubSubTabUI uiTab;

	public Action onClickPick;
	public Action onExpireCoach;
	public Action onClickEquipInven;
	public Action onClickShop;
	public Action<int, MyClub.EquipType> onClickDelete;
	public Action<int, MyClub.EquipType> onClickEquip;
	public Action<int, MyClub.EquipType> onExpireEquip;
	public Action<int, MyClub.EquipType> onExpireListItem;
	public Action<MyClubSubScene.Type> onClickTab;

	public UIType curType { get; private set; }

	private MyClub.TeamOption teamOptionMgr{ get { return Singleton<MyClubManager>.Inst.teamOption; } }

	public override void Init()
	{
		// UIType.Max is 2 here, the count of panel types, and is passed before base.Init runs.
		NewBases((int)UIType.Max);
		base.Init();

		if ( null != uiHeadCoach )
		{
			uiHeadCoach.Init();
			uiHeadCoach.onClickPick = OnClickPick;
			uiHeadCoach.onExpireCoach = OnExpireHeadCoach;
		}

		if ( null != uiEquip )
		{
			uiEquip.Init();
			uiEquip.onClickShop = OnClickShop;
			uiEquip.onClickDelete = OnClickDelete;
			uiEquip.onClickEquip = OnClickEquip;
			uiEquip.onExpireEquipped = OnExpireEquipped;
			uiEquip.onExpireListItem = OnExpireListItem;
		}

		SetTabs();
		// Init always ends on the head coach tab, so the menu sound plays and the head coach enter
		// message is sent during Init.
		OnClickTap(UIType.HeadCoach);
		InitSubPage();

		// Key 1 is the one Clear removes, so both methods must keep using the same key.
		RefreshUI.Add( Refresh, 1, 0 );
	}

	public override void Clear()
	{
		RefreshUI.Remove( 1 );
	}

	/// <summary>
	/// The sub tab UI is built from the prefab only once; later calls just re-hook its tab
	/// callback.
	/// </summary>
	void InitSubPage()
	{
		if ( null == uiTab )
		{
			uiTab = MakeUI<MyClubSubTabUI>( go_TabRoot, new UIResc( "MyClub", "Contents/TeamManage", "MyClubTeamManageSubTabUI", uiTabPrefab ) );
		}
		if ( null != uiTab )
		{
			uiTab.onClickTab = OnClickTab;
		}
	}

	public void Apply()
	{
		SetHeadCoach();
		SetEquip();
		SetSubPage();
	}

	/// <summary>
	/// Only the panel named by curType is redrawn; the hidden panel keeps whatever it last showed.
	/// </summary>
	public void Refresh()
	{
		switch (curType)
		{
		case UIType.HeadCoach:
			SetHeadCoach();
			break;
		case UIType.Equip:
			SetEquip();
			break;
		}
	}

	void SetHeadCoach()
	{
		if ( null != uiHeadCoach )
		{
			uiHeadCoach.Apply( teamOptionMgr.headCoach );
		}
	}

	void SetEquip()
	{
		if ( null != uiEquip )
		{
			uiEquip.Apply( teamOptionMgr.equip.patch, teamOptionMgr.equip.uniform );
		}
	}

	/// <summary>
	/// Every tab starts in the Custom0 style, and AdjustTab then marks the selected one. The two
	/// labelled buttons require at least two entries in tabs, or an index exception is thrown.
	/// </summary>
	void SetTabs()
	{
		for ( int i = 0; i < tabs.Length; i++ )
		{
			ColorSetterUtil.SetColorSetter( tabs[i], ColorSetter.State.Custom0 );
		}

		UIUtil.SetButtonName( tabs[0], 930829 );
		UIUtil.SetButtonName( tabs[1], 930831 );
	}

	void SetSubPage()
	{
		if ( null != uiTab )
		{
			uiTab.Apply( MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.TeamManageOption), MyClubSubScene.Type.TeamManageOption );
		}
	}

	public void OnClickHeadCoach()
	{
		OnClickTap( UIType.HeadCoach );
	}

	public void OnClickEquip()
	{
		OnClickTap( UIType.Equip );
	}

	/// <summary>
	/// curType must be set before AdjustTab, which compares each tab index with it. Both panels are
	/// hidden first so exactly one matching panel ends up active.
	/// </summary>
	void OnClickTap( UIType type )
	{
		curType = type;
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		AdjustTab();

		UIUtil.SetActive( uiHeadCoach, false );
		UIUtil.SetActive( uiEquip, false );

		switch (curType)
		{
		case UIType.HeadCoach:
			// An expired head coach notification is cleared with an update message before the
			// panel opens.
			if ( Singleton<GameNotiManager>.Inst.IsExpire(GameNotiType.MyClubHeadCoach) )
			{
				Singleton<DataGlobalProtocol>.Inst.OnSend_N_GAMENOTI_UPDATE( GameNotiType.MyClubHeadCoach );
			}
			UIUtil.SetActive( uiHeadCoach, true );
			Singleton<DataGlobalProtocol>.Inst.OnSend_N_MISSION_CONTENTS_ENTER(global::Net.PROTOCOL_TYPE.N_MYCLUB_MANAGEMENT_HEADCOACH_ENTER);
			break;
		case UIType.Equip:
			UIUtil.SetActive( uiEquip, true );
			// Equipment is re-applied on every switch, because Refresh skips this panel while it
			// is hidden.
			SetEquip();
			break;
		}
	}

	void AdjustTab()
	{
		for ( int i = 0; i < tabs.Length; i++ )
		{
			// Tab index i stands for UIType i, so tabs[0] is HeadCoach and tabs[1] is Equip. The
			// selected tab is made non-interactable so it can't be clicked again.
			if ( i == (int)curType )
			{
				tabs[i].interactable = false;
				ColorSetterUtil.SetColorSetter(tabs[i], ColorSetter.State.Custom1);
			}
			else
			{
				tabs[i].interactable = true;
				ColorSetterUtil.SetColorSetter(tabs[i], ColorSetter.State.Custom0);
			}
		}
	}

	void OnClickTab( MyClubSubScene.Type type )
	{
		if ( null != onClickTab )
			onClickTab( type );
	}

	void OnExpireHeadCoach()
	{
		if ( null != onExpireCoach )
			onExpireCoach();
	}

	/// <summary>
	/// The OK sound plays even when no listener is attached.
	/// </summary>
	void OnClickPick()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if ( null != onClickPick )
			onClickPick();
	}

	void OnClickShop()
	{
		if ( null != onClickShop )
			onClickShop();
	}

	void OnClickDelete( int uID, MyClub.EquipType type )
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if ( null != onClickDelete )
			onClickDelete( uID, type );
	}

	/// <summary>
	/// Expiry of an equipped item is reported through onExpireEquip, while expiry of a list entry
	/// uses onExpireListItem.
	/// </summary>
	void OnExpireEquipped( int uID, MyClub.EquipType type )
	{
		if ( null != onExpireEquip )
			onExpireEquip( uID, type );
	}

	void OnExpireListItem( int uID, MyClub.EquipType type )
	{
		if ( null != onExpireListItem )
			onExpireListItem( uID, type );
	}

	void OnClickEquip( int uID, MyClub.EquipType type )
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if ( null != onClickEquip )
			onClickEquip( uID, type );
	}

	void OnExpireEquip( int uID, MyClub.EquipType type )
	{
		if ( null != onExpireEquip )
			onExpireEquip( uID, type );
	}
}
