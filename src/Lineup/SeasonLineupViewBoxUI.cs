/*
 * Shows the user's own club lineup before a season starts, in a popup with a lineup list,
 * equipment slots and head coach panel. SeasonViewSetInfo reads account, emblem, head coach and
 * equipment live from the UserInfo and MyClubManager singletons on each access, and only keeps its
 * own lineup settings and callbacks. Apply turns the equipped items into TIDs, feeds the three
 * child views, then the frame. Closing runs onClose; the lineup manage button runs onMoveLineup
 * first and then closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Manage;
using UnityEngine.Events;
using Lineup;
using Unit;
using MyClub;
using Utility = Manage.Utility;


public class SeasonLineupViewBoxUI : UIManager
{
	[SerializeField] private UnitStringUI unit_Strings;
	[SerializeField] private PopupFrameUI frameUI;

	private UserLineupViewListUI	lineupListUI	= null;
	private UserLineupViewMyClubEquipUI myClubEquipUI	= null;
	private UserLineupViewMyClubSeasonUI			myClubSeasonUI			= null;
		
	private SeasonViewSetInfo	setInfo			= null;
	
	
	/// <summary>
	/// Null setInfo yields null with nothing loaded; otherwise the popup is activated and filled
	/// before being returned.
	/// </summary>
	public static SeasonLineupViewBoxUI Open( SeasonViewSetInfo setInfo )
	{
		if( setInfo == null ) return null;

		var ui = MainUI.ActiveUI<SeasonLineupViewBoxUI>( UI.SeasonLineupViewBoxUI,
			new UIResc( "MyClub", "Contents/MyClubSeason/SeasonStart", "SeasonLineupViewBoxUI" ), 920, true, false );
		if( null != ui )
		{
			ui.Apply( setInfo );
		}
		
		return ui;
	}


	/// <summary>
	/// Never returns null: a closed popup, or one applied with null, yields a new
	/// SeasonViewSetInfo, whose constructor resets it from the current season.
	/// </summary>
	public static SeasonViewSetInfo GetSetInfo()
	{
		var ui = MainUI.GetUI<SeasonLineupViewBoxUI>( UI.SeasonLineupViewBoxUI );
		if( null != ui ) {
			SeasonViewSetInfo ret = ui.setInfo;
			return ret == null ? new SeasonViewSetInfo() : ret;
		}
		return new SeasonViewSetInfo();
	}


	public static void Close()
	{
		SeasonLineupViewBoxUI ui = MainUI.GetUI<SeasonLineupViewBoxUI>( UI.SeasonLineupViewBoxUI );
		if( null != ui )
		{
			ui.ClosePopup();
		}
	}


	public override void Init()
	{
		// Three child slots are reserved for indices 0 to 2 used below.
		NewBases( 3 );

		base.Init();
		
		if( null != frameUI )
		{
			frameUI.Init();
		}
		
		if( null == lineupListUI )
		{
			lineupListUI = UserLineupViewListUI.Active( this, 0 );
		}
		
		if( null == myClubEquipUI )
		{
			myClubEquipUI = UserLineupViewMyClubEquipUI.Active( this, 1 );
		}
		
		if( null == myClubSeasonUI )
		{
			myClubSeasonUI = UserLineupViewMyClubSeasonUI.Active( this, 2 );
		}
		
		// Sets string slot 0 of unit_Strings from a fixed text ID.
		UnitStringUI.Set( unit_Strings, 0, 920174 );
	}
	
	
	public override void Clear()
	{
		base.Clear();
	}
	
	
	public override bool Shuts()
	{
		ClosePopup();
		return true;
	}
	
	
	public void Apply( SeasonViewSetInfo viewInfo )
	{
		setInfo = viewInfo;
		if( setInfo == null ) return;

		// An empty uniform or patch slot has a null itemBase and maps to TID 0 with effect TID 0;
		// each TID is read from itemBase and each effect TID from itemBase.itemUnit.
		int uniTID = ( setInfo.teamEquip.uniform.itemBase == null ) ? 0 : setInfo.teamEquip.uniform.itemBase.itemTID;
		int uniEffTID = ( setInfo.teamEquip.uniform.itemBase == null ) ? 0 : setInfo.teamEquip.uniform.itemBase.itemUnit.itemEffectTID;
		int patchTID = ( setInfo.teamEquip.patch.itemBase == null ) ? 0 : setInfo.teamEquip.patch.itemBase.itemTID;
		int pachEffTID = ( setInfo.teamEquip.patch.itemBase == null ) ? 0 : setInfo.teamEquip.patch.itemBase.itemUnit.itemEffectTID;

		if( null != lineupListUI )
		{
			lineupListUI.Apply( setInfo.manageInfo );
		}


		if( null != myClubEquipUI )
		{
			myClubEquipUI.Apply( uniTID, uniEffTID, patchTID, pachEffTID );
		}

		if( null != myClubSeasonUI )
		{
			// The head coach comes live from MyClubManager, not from a value stored when the popup
			// opened.
			myClubSeasonUI.Apply( setInfo.teamHeadCoach );
		}
		
		ApplyFrame();
	}
	
	
	private void ApplyFrame()
	{
		if( frameUI != null ) {
			frameUI.SetTitle( Utility.GetStringFormat( 930067, setInfo.account.accountName ) );
			frameUI.SetTeamLogoByTeamTID( setInfo.manageInfo.teamTID );
			frameUI.SetUserEmblem( setInfo.userEmblemTID );
		}
	}
	
	
	/// <summary>
	/// onClose runs before the popup is deactivated.
	/// </summary>
	private void ClosePopup()
	{
		if( null != setInfo.onClose ) {
			setInfo.onClose();
		}

		SetActive( false );
	}
	
	
	public void OnClickClose()
	{
		ClosePopup();
	}
	
	
	/// <summary>
	/// onMoveLineup runs first, then ClosePopup fires onClose, so a caller wiring both sees them in
	/// that order.
	/// </summary>
	public void OnClickLineupManage()
	{
		if( null != setInfo.onMoveLineup ) {
			setInfo.onMoveLineup();
		}
		ClosePopup();
	}
	
	
	public void OnSoundOK()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );
	}
}


namespace Lineup
{

/// <summary>
/// Only the lineup settings and the two callbacks are held here; every other property reads the
/// singletons on each call, so it reflects the current user and club state rather than a snapshot.
/// </summary>
public class SeasonViewSetInfo
{
	private LineupManageUI.SetInfo	mManageInfo;
	
	public User.Account					account			{ get { return UserInfo.Inst.account; } }
	public int							userEmblemTID	{ get { return UserInfo.Inst.emblemTID; } }
	public MyClub.TeamHeadCoach				teamHeadCoach	{ get { return MyClubManager.Inst.teamOption.headCoach; } }
	public MyClub.TeamEquip					teamEquip		{ get { return MyClubManager.Inst.teamOption.equip; } }
	public LineupManageUI.SetInfo	manageInfo		{ get { return mManageInfo; } }
	public Roster					teamRoster		{ get { return manageInfo.teamRoster; } }
	
	public System.Action			onMoveLineup	= null;
	public System.Action			onClose			= null;
	
	
	/// <summary>
	/// Reset needs mManageInfo, so the object has to be created first.
	/// </summary>
	public SeasonViewSetInfo()
	{
		mManageInfo		= new LineupManageUI.SetInfo();
		
		Reset();
	}
	
	
	/// <summary>
	/// Sets up the lineup view as the user's own team in MyClub mode, view only, with stamina and
	/// detail box shown and the graph, storage and inventory tabs off; the team TID is taken from
	/// the current season.
	/// </summary>
	public void Reset()
	{
		mManageInfo.Reset();
		mManageInfo.gameMode		= Match.GameMode.MyClub;
		mManageInfo.subTab			= SubTab.None;
		mManageInfo.teamTID			= MyClubManager.Inst.season.userTeamTID;
		mManageInfo.isUserTeam		= true;
		mManageInfo.isViewMode		= true;
		mManageInfo.isGraphTab		= false;
		mManageInfo.isStorageTab	= false;
		mManageInfo.isInventoryTab	= false;
		mManageInfo.isShowStamina	= true;
		mManageInfo.isDetailBoxTab	= true;
		
		onMoveLineup	= null;
		onClose			= null;
	}
}
}
