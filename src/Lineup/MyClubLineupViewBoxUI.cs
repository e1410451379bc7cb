/*
 * Shows a read-only popup of another club's lineup for a versus view. Open loads the popup and
 * hands it a VersusViewSetInfo. Apply stores that object and pushes its parts into three child
 * views (lineup list, equipment, versus records) and the frame header. The stored object stays
 * shared until close: GetSetInfo returns it, and ClosePopup runs its onClose callback before
 * hiding the popup.
 */
using Lineup;
using UnityEngine;
using Manage;
using UnityEngine.Events;


public class MyClubLineupViewBoxUI : UIManager
{
	[SerializeField] private PopupFrameUI frameUI;

	private UserLineupViewListUI	lineupListUI	= null;
	private UserLineupViewMyClubEquipUI myClubEquipUI	= null;
	private UserLineupViewMyClubVersusUI	myClubVersusUI	= null;
		
	private VersusViewSetInfo setInfo = null;
	
	
	/// <summary>
	/// Returns null without loading anything when setInfo is null; otherwise the popup is activated
	/// through MainUI and filled at once, so callers get a populated popup or null.
	/// </summary>
	public static MyClubLineupViewBoxUI Open( VersusViewSetInfo setInfo )
	{
		if( setInfo == null ) return null;

		var ui = MainUI.ActiveUI<MyClubLineupViewBoxUI>( UI.MyClubLineupViewBoxUI,
		                                                 new UIResc( "MyClub", "Contents/TeamManage", "MyClubLineupViewBoxUI" ), 920, true, false );
		if( null != ui )
		{
			ui.Apply( setInfo );
		}
		
		return ui;
	}


	/// <summary>
	/// Never returns null: when the popup is not open, or was applied with null, callers get a
	/// fresh empty VersusViewSetInfo instead.
	/// </summary>
	public static VersusViewSetInfo GetSetInfo()
	{
		var ui = MainUI.GetUI<MyClubLineupViewBoxUI>( UI.MyClubLineupViewBoxUI );
		if( null != ui ) {
			VersusViewSetInfo ret = ui.setInfo;
			return ret == null ? new VersusViewSetInfo() : ret;
		}
		return new VersusViewSetInfo();
	}


	public static void Close()
	{
		MyClubLineupViewBoxUI ui = MainUI.GetUI<MyClubLineupViewBoxUI>( UI.MyClubLineupViewBoxUI );
		if( null != ui )
		{
			ui.ClosePopup();
		}
	}


	public override void Init()
	{
		// Reserves three child slots before base initialisation; the Active calls below fill
		// indices 0, 1 and 2, so adding a child view means raising this count.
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
		
		if( null == myClubVersusUI )
		{
			myClubVersusUI = UserLineupViewMyClubVersusUI.Active( this, 2 );
		}
	}
	
	
	public override void Clear()
	{
		base.Clear();
	}
	
	
	/// <summary>
	/// Closing through this path always reports success, after running the same close sequence as
	/// the close button.
	/// </summary>
	public override bool Shuts()
	{
		ClosePopup();
		return true;
	}
	
	
	/// <summary>
	/// The reference is kept, not copied, so later changes to viewInfo show up through GetSetInfo.
	/// On null the field is cleared but the child views keep what they last showed.
	/// </summary>
	public void Apply( VersusViewSetInfo viewInfo )
	{
		setInfo = viewInfo;
		if( setInfo == null ) return;

		if( null != lineupListUI )
		{
			lineupListUI.Apply( setInfo.manageInfo );
		}
		

		if( null != myClubEquipUI )
		{
			myClubEquipUI.Apply( setInfo.uniformTID, setInfo.uniformEffTID, setInfo.patchTID, setInfo.patchEffTID );
		}
		
		if( null != myClubVersusUI )
		{
			// The record arrays go by ref, so the versus view may replace the arrays held in
			// setInfo.
			myClubVersusUI.Apply( setInfo.headCoachTID, ref setInfo.actionRec, ref setInfo.highlightRec );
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
	/// onClose fires before the popup is hidden, so the callback still sees it active.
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
}


namespace Lineup
{

public class VersusViewSetInfo
{
	/// <summary>
	/// Its seven values match the seven slots of actionRec and highlightRec.
	/// </summary>
	public enum RecType { WinPoint, WinCount, LoseCount, DrawCount, WinRate, StreakCount, PrevRank }

	public User.Account					account;
	public int							userEmblemTID;
	public int							headCoachTID;
	public int							uniformTID;
	public int							patchTID;
	public int							uniformEffTID;
	public int							patchEffTID;
	
	public LineupManageUI.SetInfo	manageInfo		= new LineupManageUI.SetInfo();
	public float[]						actionRec		= new float[7];
	public float[]						highlightRec	= new float[7];
	public System.Action				onClose;
	
	public Roster	teamRoster
	{
		get { return manageInfo.teamRoster; }
	}
	
	/// <summary>
	/// True only for a positive TID; zero, the value Reset leaves, counts as no head coach.
	/// </summary>
	public bool isVaildHeadCoach
	{
		get { return 0 < headCoachTID; }
	}
	
	
	/// <summary>
	/// The record arrays are zeroed in place, so their length and identity survive a reset.
	/// </summary>
	public void Reset()
	{
		manageInfo.Reset();
		account			= null;
		headCoachTID	= 0;
		userEmblemTID	= 0;
		uniformTID		= 0;
		patchTID		= 0;
		onClose			= null;
		
		for( int i = 0 ; i < actionRec.Length ; ++i )
		{
			actionRec[ i ] = 0;
		}
		
		for( int i = 0 ; i < highlightRec.Length ; ++i )
		{
			highlightRec[ i ] = 0;
		}
	}
}

} // namespace Lineup
