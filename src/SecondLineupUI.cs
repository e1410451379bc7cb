/*
 * Screen that picks storage players for a second lineup. A top bar sets the position filter and
 * stat sort, and the list shows the matching cards. SetInfo holds the filter, the sort and
 * selectedList, which this class changes on tap and long press before asking the list to refresh
 * its marks and running the caller's callbacks. Changing the filter or the sort rebuilds the list
 * through Apply.
 */
using System.Collections.Generic;
using System;
using Lineup;
using UnityEngine;

public class SecondLineupUI : UIBase
{
	[SerializeField] private InvenLineupTopUI	topUI;
	[SerializeField] private SecondLineupListUI	lstUI;
	
	public SetInfo	setInfo;




	public override void Init()
	{
		base.Init();
	
		if( null != topUI )
		{
			topUI.Init();
			topUI.onFilter			= OnPosSortList;
			topUI.onStatSort		= OnStatSortList;
		}
		
		if( null != lstUI )
		{
			lstUI.Init();
			lstUI.onPlayerSelect 		= OnPlayerSelect;
			lstUI.onLongPress			= OnLongPress;
			lstUI.onEmptySelect			= OnOpenRegistBox;
		}
	}
	
	
	public override void Clear()
	{
		base.Clear();
	}
	
	
	/// <summary>
	/// The list is rebuilt before the top bar shows the current filter and sort.
	/// </summary>
	public void Apply( SetInfo setInfo )
	{
		this.setInfo = setInfo;
		if( setInfo == null ) return;
		
		if( null != lstUI )
		{
			lstUI.Apply( setInfo );
		}
		
		if( null != topUI )
		{
			topUI.Apply( setInfo.currentPosSort, setInfo.currentStatSort );
		}
	}


	/// <summary>
	/// A tap toggles membership by cardUID. Single select: tapping the selected player clears the
	/// selection, any other player replaces it. Multi select: the player is added or removed.
	/// </summary>
	private void OnPlayerSelect( PlayerBase playerBase )
	{
		List< PlayerBase > selectedList = setInfo.selectedList;
		bool bMulti = setInfo.isMultiSelect;
		bool bExist = false;
		for( int i = 0 ; i < selectedList.Count ; ++i )
		{
			if( selectedList[ i ].cardUID == playerBase.cardUID )
			{
				selectedList.RemoveAt( i );
				bExist = true;
				break;
			}
		}

		if( !bMulti ) {
			if( !bExist ) {
				setInfo.selectedList.Clear();
				setInfo.selectedList.Add( playerBase );
			}
		} else {
			if( !bExist ) {
				setInfo.selectedList.Add( playerBase );
			}
		}
		
		if( null != lstUI )
		{
			// Called after selectedList changes so the card marks follow the same toggle.
			lstUI.RefreshList( playerBase );
		}

		if( setInfo.onSelectPlayer != null ) {
			setInfo.onSelectPlayer( playerBase );
		}
	}
	
	
	/// <summary>
	/// Unlike a tap, a long press never deselects: it adds a player that is not selected yet. The
	/// callback then gets null for a player that was already selected, otherwise the player.
	/// </summary>
	private void OnLongPress( PlayerBase playerBase )
	{
		bool bExist = false;
		bool bMulti = setInfo.isMultiSelect;
		List< PlayerBase > selectedList = setInfo.selectedList;
		
		for( int i = 0 ; i < selectedList.Count ; ++i ) {
			if( selectedList[ i ].cardUID == playerBase.cardUID ) {
				bExist = true;
				break;
			}
		}
		
		if( !bExist ) {
			if( !bMulti ) {
				setInfo.selectedList.Clear();
				setInfo.selectedList.Add( playerBase );
			} else {
				setInfo.selectedList.Add( playerBase );
			}
			
			if( null != lstUI ) {
				lstUI.RefreshList( playerBase );
			}
		}
		
		if( setInfo.onLongPressPlayer != null ) {
			setInfo.onLongPressPlayer( bExist ? null : playerBase );
		}
	}


	private void OnOpenRegistBox()
	{
		if( setInfo.onOpenRegistBox != null ) {
			setInfo.onOpenRegistBox();
		}
	}


	/// <summary>
	/// The selection is cleared and the stat sort reset to 0 because the filtered list changes;
	/// this happens before Apply so the rebuilt cards show no stale marks.
	/// </summary>
	private void OnPosSortList( InvenFilter posSort )
	{
		setInfo.currentPosSort = posSort;
		setInfo.currentStatSort = 0;
		setInfo.selectedList.Clear();
		Apply( setInfo );

		if( setInfo.onSelPosSort != null ) {
			setInfo.onSelPosSort();
		}
	}
	
	
	/// <summary>
	/// Only the order changes, so the selection is kept and remarked during the rebuild.
	/// </summary>
	private void OnStatSortList( int statSort )
	{
		setInfo.currentStatSort = statSort;
		Apply( setInfo );
	}




	public class SetInfo
	{
		public bool					isMultiSelect		= true;

		public int						teamTID;								// Select Team TID
		public Roster					teamRoster;								// Select Tean Roster

		public Lineup.InvenFilter	currentPosSort;			// Current Select PosSort Type
		public int						currentStatSort;		// Current Select StatSort Type

		public List< PlayerBase >		selectedList	= new List<PlayerBase>();

		public bool						isUserTeam;				// Select Me?
		public bool						isViewMode;				// View Mode? Regist or View
		
		public System.Action			onOpenRegistBox;
		public System.Action< PlayerBase >	onSelectPlayer;
		public System.Action< PlayerBase >	onLongPressPlayer;
		public System.Action			onSelPosSort;

		
		
		/// <summary>
		/// isMultiSelect and the callbacks are left as they are.
		/// </summary>
		public void Reset()
		{
			selectedList.Clear();
			currentPosSort		= InvenFilter.None;
			currentStatSort		= 0;
			
			teamTID				= 0;
			teamRoster			= null;

			isUserTeam			= false;
			isViewMode			= false;
		}
	}
}
