/*
 * Read-only lineup panel that loads as a child of a popup and wraps the lineup manage top bar and
 * list. Apply keeps the settings and draws both; a tab change only redraws the list, after storing
 * the new mainTab in those settings.
 */
using UnityEngine;
using Lineup;


public class UserLineupViewListUI : UIBase
{
	[SerializeField] private LineupManageTopUI	lineupTopUI;
	[SerializeField] private LineupManageListUI	lineupListUI;
	
	
	/// <summary>
	/// Loads the panel prefab into the manager's slot at index; returns null when no manager is
	/// given.
	/// </summary>
	public static UserLineupViewListUI Active( UIManager uiMgr, int index )
	{
		if( null != uiMgr ) 
		{
			return uiMgr.Active<UserLineupViewListUI>( index, new UIResc( "Lineup", "UserLineup", "UserLineupViewListUI" ) );
		}
		
		return null;
	}

	public LineupManageUI.SetInfo setInfo { get; private set; }


	public override void Init()
	{
        base.Init();

		if( null != lineupTopUI )
		{
			lineupTopUI.Init();
			lineupTopUI.onTabChange = OnTabChange;
		}

		if( null != lineupListUI )
		{
			lineupListUI.Init();
		}
	}
	
	
	
	public void Apply( LineupManageUI.SetInfo setInfo )
	{
        this.setInfo = setInfo;
        if( setInfo == null )
			return;
		
		ApplyTop();
        ApplyLineup();
    }


	private void ApplyTop()
	{
		if( null != lineupTopUI )
		{
			lineupTopUI.Apply( setInfo );
		}
	}
	
	
	/// <summary>
	/// The list is drawn with true and the graph is hidden in this panel.
	/// </summary>
	private void ApplyLineup()
	{
		if( null == lineupListUI ) return;
				
		lineupListUI.Apply( setInfo, true );
		lineupListUI.SetActiveGraph( false );
	}
	
	
    private void OnTabChange( MainTab mainTab )
    {
        if( setInfo == null )
            return;

        // Picking the tab already shown does nothing, so the list is not rebuilt for nothing.
        if( setInfo.mainTab == mainTab )
            return;

        setInfo.mainTab = mainTab;
        ApplyLineup();
    }
}
