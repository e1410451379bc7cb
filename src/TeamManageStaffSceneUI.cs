/*
 * Shows staff recruitment as three slot-list panels (farm, scouter, trainer), one visible at a
 * time, with a tooltip and a sub-scene tab strip. Apply picks the starting tab from info.saveTab
 * and fills every assigned panel from the MyClubStaffConstTBL list for its type, paired with that
 * type's TeamStaffInfo. It then shows the chosen tab. Refresh redraws only the visible panel.
 * Recruit and expiry events from the slots are forwarded through onClickRecruit and onExpire. The
 * sub tab strip and the four navigation handlers raise onClickTab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class TeamManageStaffSceneUI : UIManager
{
	public enum UIType
	{
		Farm,
		Scouter,
		Trainer,

		Max,
	}

	[SerializeField] TeamManageStaffSlotListUI uiFarm;
	[SerializeField] TeamManageStaffSlotListUI uiScouter;
	[SerializeField] TeamManageStaffSlotListUI uiTrainer;

	[SerializeField] Button[] tabs;
	[SerializeField] ToolTipUI uiToolTip;

	[SerializeField] GameObject go_TabRoot;
	[SerializeField] UIBase uiTabPrefab;
	MyClubSubTabUI uiTab;

	public Action<MyClubStaffConstData> onExpire;
	public Action<MyClubStaffConstData> onClickRecruit;
	public Action<MyClubSubScene.Type> onClickTab;

	public UIType curType { get; private set; }

	public override void Init()
	{
		NewBases((int)UIType.Max);
		base.Init();

		for ( int i = 0; i < tabs.Length; i++ )
		{
			ColorSetterUtil.SetColorSetter( tabs[i], ColorSetter.State.Custom0 );
			// Tab i gets label id 930826+i, and AdjustTab treats index i as UIType i, so the
			// button order must be Farm, Scouter, Trainer; for example, tabs[2] gets 930828 and is
			// the Trainer tab.
			UIUtil.SetButtonName( tabs[i], 930826+i );
		}

		InitSubPage();
	}
		
	public override void Clear()
	{
	}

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

	public void Apply(MyClub.TeamStaff info)
	{
		// A negative saveTab such as -1 gives Farm, and 2 gives Trainer. A value of 3 or more
		// matches no case in OnClickTap, which leaves every panel hidden.
		curType = 0 <= info.saveTab ? (UIType)info.saveTab : UIType.Farm;

		List<MyClubStaffConstData> lst;

		// A panel is skipped, with its callbacks left unhooked, when it is unassigned or the table
		// has no list for its type.
		if (null != uiFarm)
		{
			lst = MyClubStaffConstTBL.GetListByType( MyClubStaffConstData.Type.Farm );
			if ( null != lst )
			{
				uiFarm.onClickRecruit = OnClickRecruit;
				uiFarm.onExpire = OnExpire;
				uiFarm.Apply( lst, info.farm );
			}
		}

		if (null != uiScouter)
		{
			lst = MyClubStaffConstTBL.GetListByType( MyClubStaffConstData.Type.Scouter );
			if ( null != lst )
			{
				uiScouter.onClickRecruit = OnClickRecruit;
				uiScouter.onExpire = OnExpire;
				uiScouter.Apply( lst, info.scouter );
			}
		}

		if (null != uiTrainer)
		{
			lst = MyClubStaffConstTBL.GetListByType( MyClubStaffConstData.Type.Trainer );
			if ( null != lst )
			{
				uiTrainer.onClickRecruit = OnClickRecruit;
				uiTrainer.onExpire = OnExpire;
				uiTrainer.Apply( lst, info.trainer );
			}
		}

		// Selecting the tab comes after all panels are filled, so the panel that becomes visible
		// already shows current data.
		OnClickTap();
		SetSubPage();
	}

	/// <summary>
	/// Unlike Apply, this doesn't check panels for null, so the panel for curType must be assigned.
	/// It reuses the panel's Apply with a freshly fetched list.
	/// </summary>
	public void Refresh(MyClub.TeamStaff info)
	{
		List<MyClubStaffConstData> lst;

		switch (curType)
		{
		case UIType.Farm:
			lst = MyClubStaffConstTBL.GetListByType( MyClubStaffConstData.Type.Farm );
			uiFarm.Apply( lst, info.farm );
			break;
		case UIType.Scouter:
			lst = MyClubStaffConstTBL.GetListByType( MyClubStaffConstData.Type.Scouter );
			uiScouter.Apply( lst, info.scouter );
			break;
		case UIType.Trainer:
			lst = MyClubStaffConstTBL.GetListByType( MyClubStaffConstData.Type.Trainer );
			uiTrainer.Apply( lst, info.trainer );
			break;
		}
	}

	void SetSubPage()
	{
		if ( null != uiTab )
		{
			uiTab.Apply( MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.TeamManageStaff), MyClubSubScene.Type.TeamManageStaff );
		}
	}

	public void OnClickFarm()
	{
		curType = UIType.Farm;
		OnClickTap();
	}

	/// <summary>
	/// This handler selects UIType.Scouter.
	/// </summary>
	public void OnClickTraining()
	{
		curType = UIType.Scouter;
		OnClickTap();
	}

	public void OnClickTrainer()
	{
		curType = UIType.Trainer;
		OnClickTap();
	}

	/// <summary>
	/// curType must already be set; callers assign it first. For the chosen tab, an expired
	/// notification is updated (Farm uses MyClubFarmCoach, Scouter MyClubTrainingCoach, Trainer
	/// MyClubTrainer), and then the panel is shown with its own tooltip text when a tooltip is
	/// assigned.
	/// </summary>
	void OnClickTap()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		AdjustTab();

		UIUtil.SetActive( uiFarm, false );
		UIUtil.SetActive( uiScouter, false );
		UIUtil.SetActive( uiTrainer, false );

		switch (curType)
		{
		case UIType.Farm:
			if ( Singleton<GameNotiManager>.Inst.IsExpire(GameNotiType.MyClubFarmCoach) )
			{
				Singleton<DataGlobalProtocol>.Inst.OnSend_N_GAMENOTI_UPDATE( GameNotiType.MyClubFarmCoach );
			}

			UIUtil.SetActive( uiFarm, true );
			if ( uiToolTip != null )
			{
				uiToolTip.SetString(930082);
			}
			break;
		case UIType.Scouter:
			if ( Singleton<GameNotiManager>.Inst.IsExpire(GameNotiType.MyClubTrainingCoach) )
			{
				Singleton<DataGlobalProtocol>.Inst.OnSend_N_GAMENOTI_UPDATE( GameNotiType.MyClubTrainingCoach );
			}
			UIUtil.SetActive( uiScouter, true );
			if ( uiToolTip != null )
			{
				uiToolTip.SetString(930083);
			}
			break;
		case UIType.Trainer:
			if ( Singleton<GameNotiManager>.Inst.IsExpire(GameNotiType.MyClubTrainer) )
			{
				Singleton<DataGlobalProtocol>.Inst.OnSend_N_GAMENOTI_UPDATE( GameNotiType.MyClubTrainer );
			}
			UIUtil.SetActive( uiTrainer, true );
			if ( uiToolTip != null )
			{
				uiToolTip.SetString(930084);
			}
			break;
		}
	}

	void AdjustTab()
	{
		for ( int i = 0; i < tabs.Length; i++ )
		{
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

	void OnClickRecruit( MyClubStaffConstData data )
	{
		if ( null != onClickRecruit )
			onClickRecruit( data );
	}

	void OnExpire( MyClubStaffConstData data )
	{
		if ( null != onExpire )
			onExpire( data );
	}
		
	/// <summary>
	/// Each of these four handlers raises onClickTab with a fixed sub-scene type; OnStaffManage
	/// names this same staff sub-scene.
	/// </summary>
	public void OnLineupManage()
	{
		OnClickTab( MyClubSubScene.Type.TeamManageLineup );
	}

	public void OnSecondLineup()
	{
		OnClickTab( MyClubSubScene.Type.TeamManageStorageManage );
	}

	public void OnTeamOption()
	{
		OnClickTab( MyClubSubScene.Type.TeamManageOption );
	}

	public void OnStaffManage()
	{
		OnClickTab( MyClubSubScene.Type.TeamManageStaff );
	}

	void OnClickTab( MyClubSubScene.Type type )
	{
		if ( null != onClickTab )
			onClickTab( type );
	}
}
