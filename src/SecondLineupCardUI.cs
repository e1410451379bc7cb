/*
 * Storage lineup card that always shows the normal card face, forwards taps as player selection
 * and opens the player detail box on long press.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


public class SecondLineupCardUI : BaseLineupCardUI
{
	public Action				onSelectEmpty	= null;
	public Action<PlayerBase>	onLongPress		= null;		// PlayerBase




	/// <summary>
	/// Handlers are bound with Set after base.Apply, so reapplying a card rebinds them.
	/// </summary>
	public override void Apply( PlayerBase pb, bool bViewMode )
	{
		base.Apply( pb, bViewMode );

		SetNormalCard();
		
		if( null != normalCardUI )
		{
			normalCardUI.onClickCard.Set( OnClickEvent );
			normalCardUI.onLongPress.Set( OnLongPressEvent );
		}
		
		RefreshCard();
	}


	private void OnLongPressEvent( PlayerBase playerBase )
	{
		if( playerBase == null ) return;
		
		// The detail box settings are a shared static object that is filled in before Open;
		// onClose redraws this card once the box closes.
		var setInfo						= PlayerDetailBoxUI.setInfo;
		setInfo.isMyPlayer				= true;
		setInfo.pBase					= playerBase;
		setInfo.teamTID					= MyClubManager.Inst.teamTID;
		setInfo.currType				= PlayerDetailBoxUI.UIType.Stat;
		setInfo.onClose					= RefreshCard;
		
		PlayerDetailBoxUI.Open( setInfo );
		
		if( null != onLongPress ) {
			onLongPress( playerBase );
		}
	}


	private void OnClickEvent( PlayerBase playerBase )
	{
		if( playerBase == null ) return;

		// A tap that ends a long press is dropped, so the long press does not also select the
		// player.
		if( null != lpTrigger && lpTrigger.isLongPress ) {
			return;
		}
		
		if( null != onSelectPlayer ) onSelectPlayer( playerBase );
	}
	
	
	public void OnClickEmpty()
	{
		if( null != onSelectEmpty ) onSelectEmpty();
	}
}
