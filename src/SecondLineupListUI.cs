/*
 * Lists the team's storage players as cards in a scroll view. ApplyList rebuilds every card: it
 * filters the roster by the chosen position, sorts by the chosen stat, then fills storageMaxCount
 * slots, with empty cards after the last player. The selection marks come from
 * setInfo.selectedList, which the parent changes; RefreshList then toggles the marks to match.
 * Card events are passed on through the public callbacks.
 */
using System;
using Lineup;
using Manage;
using Unit;
using UnityEngine;


public class SecondLineupListUI : UIBase
{
	[SerializeField] private UnitScrollRectUI	unitScroll;


	private SecondLineupUI.SetInfo	setInfo			= null;
	public Action<PlayerBase>		onPlayerSelect	= null;		// Sel
	public Action<PlayerBase>		onPlayerChange	= null;
	public Action<PlayerBase>		onLongPress		= null;		// Playerbase
	public Action					onEmptySelect	= null;		// void




	public override void Init()
	{
		if( null != unitScroll )
		{
			unitScroll.Init();
		}
	}
	
	
	public void Apply( SecondLineupUI.SetInfo setInfo )
	{
		this.setInfo = setInfo;
		if( setInfo == null ) return;
		
		ApplyList();
	}


	private void ApplyList()
	{
		ClearItems();
		
		// Both filtering and sorting read setInfo.currentPosSort and currentStatSort, so these
		// must be set before Apply.
		var pbList = setInfo.teamRoster.GetPlayers( RosterType.Storage );
		if( null != pbList ) {
			pbList = Utility.Filter( pbList, Filtering );
			if( null != pbList ) {
				pbList.Sort( Sorting );
			}
		}
		
		int max = setInfo.teamRoster.storageMaxCount;
		bool bViewMode = setInfo.isViewMode;
		// One card per storage slot whatever the player count: with a max of 30 and 12 filtered
		// players, slots 12 to 29 get null and show as empty.
		for( int i = 0 ; i < max ; ++i )
		{
			var autoCard = unitScroll.AddItem< SecondLineupCardUI >();
			if( null != autoCard ) {
				var pb = ( pbList == null || pbList.Count <= i ) ? null : pbList[ i ];
				autoCard.Apply( pb, bViewMode );
				// Selection is matched by cardUID, so a different PlayerBase object for the same
				// card is still marked.
				if( null != pb && setInfo.selectedList.Exists( s => s.cardUID == pb.cardUID ) ) {
					autoCard.SetSelect( true, Lineup.CardSelect.Normal );
				}
				autoCard.onSelectPlayer		= OnSelectPlayer;
				autoCard.onLongPress		= OnLongPress;
				autoCard.onSelectEmpty		= OnSelectEmpty;
			}
		}
		
		unitScroll.Reposition();
	}


	/// <summary>
	/// Toggles the card that matches playerBase. Without multi select every other card is cleared,
	/// which mirrors how the parent updates selectedList.
	/// </summary>
	public void RefreshList( PlayerBase playerBase )
	{
		for( int i = 0 ; i < unitScroll.count ; ++i )
		{
			var cardUI = unitScroll.FindItem< SecondLineupCardUI >( i );
			if( null != cardUI )
			{
				if( cardUI.playerBase != null && cardUI.playerBase.cardUID == playerBase.cardUID ) {
					cardUI.SetSelect( !cardUI.isSelected, Lineup.CardSelect.Normal );
				} else {
					if( !setInfo.isMultiSelect ) {
						cardUI.SetSelect( false, Lineup.CardSelect.Normal );
					}
				}
			}
		}
	}


	private void ClearItems()
	{
		unitScroll.RemoveAll();
	}


	private void OnSelectPlayer( PlayerBase playerBase )
	{
		if( null != onPlayerSelect ) {
			onPlayerSelect( playerBase );
		}
	}
	
	
	private void OnLongPress( PlayerBase playerBase )
	{
		if( null != onLongPress ) {
			onLongPress( playerBase );
		}
	}


	private void OnSelectEmpty()
	{
		if( null != onEmptySelect ) {
			onEmptySelect();
		}
	}


	private int GetStat( PlayerBase playerBase )
	{
		if( null == playerBase ) return 0;

		// The position filter decides which stat family a sort key uses.
		int checkType = 0;		// 0:All, 1:Batter, 2:Pitcher
		switch(setInfo.currentPosSort)
		{
		case InvenFilter.SP:
		case InvenFilter.RP:
		case InvenFilter.CP:
			checkType = 2;
			break;
		case InvenFilter.C:
		case InvenFilter.FB:
		case InvenFilter.SB:
		case InvenFilter.TB:
		case InvenFilter.SS:
		case InvenFilter.LF:
		case InvenFilter.CF:
		case InvenFilter.RF:
		case InvenFilter.DH:
			checkType = 1;
			break;
		}

		// Example: with filter SP the check type is 2, so sort 1 reads P_Control. With no position
		// filter, sorts 1 to 4 read batter stats and 5 to 8 read pitcher stats. Batter positions
		// give 0 for sorts 5 to 8, so those leave the order to the tie breaks.
		switch( setInfo.currentStatSort )	// 0:overall, 1:Contact, 2:Power, 3:Vision, 4:Sense, 5:Control, 6:Speed, 7:Stamina, 8:Mental
		{
		case 0: return playerBase.overall;
		case 1:	// Contact
			switch(checkType)
			{
			case 0: return playerBase.GetStat( PlayerStat.B_Contact );
			case 1: return playerBase.GetStat( PlayerStat.B_Contact );
			case 2: return playerBase.GetStat( PlayerStat.P_Control );
			}
			break;
		case 2:	// Power
			switch(checkType)
			{
			case 0: return playerBase.GetStat( PlayerStat.B_Power );
			case 1: return playerBase.GetStat( PlayerStat.B_Power );
			case 2: return playerBase.GetStat( PlayerStat.P_BallPower );
			}
			break;
		case 3:	// Vision
			switch(checkType)
			{
			case 0: return playerBase.GetStat( PlayerStat.B_BattingEye );
			case 1: return playerBase.GetStat( PlayerStat.B_BattingEye );
			case 2: return playerBase.GetStat( PlayerStat.P_Stamina );
			}
			break;
		case 4: // Sense
			switch(checkType)
			{
			case 0: return playerBase.GetStat( PlayerStat.R_Sense );
			case 1: return playerBase.GetStat( PlayerStat.R_Sense );
			case 2: return playerBase.GetStat( PlayerStat.P_Mental );
			}
			break;
		case 5:	// Control
			switch(checkType)
			{
			case 0: return playerBase.GetStat( PlayerStat.P_Control );
			case 1: return 0;
			case 2: return 0;
			}
			break;
		case 6:	// Speed
			switch(checkType)
			{
			case 0: return playerBase.GetStat( PlayerStat.P_BallPower );
			case 1: return 0;
			case 2: return 0;
			}
			break;
		case 7:	// Stamina
			switch(checkType)
			{
			case 0: return playerBase.GetStat( PlayerStat.P_Stamina );
			case 1: return 0;
			case 2: return 0;
			}
			break;
		case 8:	// Mental
			switch(checkType)
			{
			case 0: return playerBase.GetStat( PlayerStat.P_Mental );
			case 1: return 0;
			case 2: return 0;
			}
			break;
		}

		return 0;
	}


	private PlayerPosition ConvertPosition()
	{
		switch( setInfo.currentPosSort )
		{
		case InvenFilter.SP: return PlayerPosition.SP;
		case InvenFilter.RP: return PlayerPosition.RP;
		case InvenFilter.CP: return PlayerPosition.CP;
		case InvenFilter.C: return PlayerPosition.C;
		case InvenFilter.FB: return PlayerPosition.FB;
		case InvenFilter.SB: return PlayerPosition.SB;
		case InvenFilter.TB: return PlayerPosition.TB;
		case InvenFilter.SS: return PlayerPosition.SS;
		case InvenFilter.LF: return PlayerPosition.LF;
		case InvenFilter.CF: return PlayerPosition.CF;
		case InvenFilter.RF: return PlayerPosition.RF;
		case InvenFilter.DH: return PlayerPosition.DH;
		}

		// Max is the value for no position filter; Filtering lets every player through when it
		// sees it.
		return PlayerPosition.Max;
	}
	
	
	private bool Filtering( PlayerBase pb )
	{
		if( pb == null ) return false;

		PlayerPosition pp = ConvertPosition();
		// A player passes only when its main position equals the chosen filter.
		return pp == PlayerPosition.Max || pp == pb.mainPosition;
	}
	
	
	/// <summary>
	/// Orders by the chosen stat from high to low, then cardTID and then cardUID, both from high to
	/// low, so only the same card compares equal.
	/// </summary>
	private int Sorting( PlayerBase lpb, PlayerBase rpb )
	{
		int lstat = GetStat( lpb );
		int rstat = GetStat( rpb );
		
		if( lstat > rstat ) return -1;
		if( lstat < rstat ) return 1;

		if( lpb.cardTID > rpb.cardTID ) return -1;
		if( lpb.cardTID < rpb.cardTID ) return 1;

		if( lpb.cardUID > rpb.cardUID ) return -1;
		if( lpb.cardUID < rpb.cardUID ) return 1;

		return 0;
	}
}
