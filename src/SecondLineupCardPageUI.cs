/*
 * Fills a fixed page of card slots from a player list, starting at a given index, and hides slots
 * that run past the end of the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class SecondLineupCardPageUI : UIBase
{
	[SerializeField] private SecondLineupCardUI[]	cardUIs;


	public Action<PlayerBase>	onPlayerSelect	= null;		// PlayerBase




	/// <summary>
	/// Returns the index just past this page. With 5 cards, 7 players and curIndex 5, cards show
	/// players 5 and 6, three are hidden, and 10 is returned.
	/// </summary>
	public int Apply( List< PlayerBase > list, int curIndex, bool bViewMode )
	{
		for( var i = 0 ; i < cardUIs.Length ; ++i )
		{
			if( list.Count <= curIndex ) {
				UIUtil.SetActive( cardUIs[ i ], false );
			} else {
				UIUtil.SetActive( cardUIs[ i ], true );
				cardUIs[ i ].Apply( list[ curIndex ], bViewMode );
			}
			
			++curIndex;
		}
		
		return curIndex;
	}
}
