/*
 * Batter and pitcher tab toggles that report the tab that was switched on through onTabChange.
 */
using System;
using Lineup;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Unit;


public class SecondLineupTopUI : UIBase
{
	[SerializeField] private Toggle togBatter;
	[SerializeField] private Toggle togPitcher;

	public Action<MainTab>	onTabChange	= null;		


	public override void Init()
	{
		base.Init();

		if( null != togBatter )
		{
			// Listeners are removed first, so calling Init again does not register twice.
			togBatter.onValueChanged.RemoveAllListeners();
			togBatter.onValueChanged.AddListener( OnClickBatterTab );
		}
		
		if( null != togPitcher )
		{
			togPitcher.onValueChanged.RemoveAllListeners();
			togPitcher.onValueChanged.AddListener( OnClickPitcherTab );
		}
	}


	public void Apply( SecondLineupUI.SetInfo setInfo)
	{
	}
	
	
	public void OnClickBatterTab( bool bValue ) { OnTabChanged( MainTab.Batter, bValue ); }
	public void OnClickPitcherTab( bool bValue ) { OnTabChanged( MainTab.Pitcher, bValue ); }
    private void OnTabChanged( MainTab currTab, bool bValue )
	{
        // A toggle group fires once for the tab turning off and once for the tab turning on; only
        // the turn-on event gets through.
        if( !bValue )
			return;

        if( null != onTabChange ) {
			onTabChange( currTab );
		}
	}
}
