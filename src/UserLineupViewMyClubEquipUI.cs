/*
 * Shows a uniform slot and a patch slot from item TIDs and effect TIDs. Each slot gets 0 as its
 * first argument, a new ExpireTimer and its equipment type.
 */
using UnityEngine;
using Unit;


public class UserLineupViewMyClubEquipUI : UIBase
{
	[SerializeField] private TeamManageEquipSlotUI	uniformUI;
	[SerializeField] private TeamManageEquipSlotUI	patchUI;




	/// <summary>
	/// Loads the panel prefab into the manager's slot at index, or returns null when no manager is
	/// given.
	/// </summary>
	public static UserLineupViewMyClubEquipUI Active( UIManager uiMgr, int index )
	{
		if( null != uiMgr ) 
		{
			return uiMgr.Active<UserLineupViewMyClubEquipUI>( index,
				new UIResc( "Lineup", "UserLineup", "UserLineupViewMyClubEquipUI" ) );
		}
		
		return null;
	}


	public override void Init()
	{
        base.Init();

		if( null != uniformUI )
		{
			uniformUI.Init();
		}
		
		if( null != patchUI )
		{
			patchUI.Init();
		}
	}
	
	
	/// <summary>
	/// Both slots are always refreshed; a missing slot view is skipped. Owners pass 0 for an empty
	/// slot.
	/// </summary>
	public void Apply( int uniformTID, int uniformEffectTID, int patchTID, int patchEffectTID )
	{
		ApplyUniform( uniformTID, uniformEffectTID );
		ApplyPatch( patchTID, patchEffectTID );
	}
	
	
	private void ApplyUniform( int uniformTID, int uniformEffectTID )
	{
		if( uniformUI == null ) return;
		uniformUI.Apply( 0, uniformTID, uniformEffectTID, new ExpireTimer(), MyClub.EquipType.Uniform );
	}
	
	
	private void ApplyPatch( int patchTID, int patchEffectTID )
	{
		if( patchUI == null ) return;
		patchUI.Apply( 0, patchTID, patchEffectTID, new ExpireTimer(), MyClub.EquipType.Patch );
	}
}
