/*
 * Fills a fixed array of staff slot views from a list of constant staff entries, hiding slots past
 * the end of the list. When the hired-staff info is valid, the slot whose type and grade match it
 * shows the running coach through Refresh and gets the expiry callback. Other slots show the
 * recruit offer. Slot events go out through onClickRecruit and onExpire.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TeamManageStaffSlotListUI : UIBase
{
	[SerializeField] TeamManageStaffSlotUI[] uiSlots;

	public Action<MyClubStaffConstData> onExpire;
	public Action<MyClubStaffConstData> onClickRecruit;

	public void Apply( List<MyClubStaffConstData> lst, MyClub.TeamStaffInfo info )
	{
		if ( null == lst )
			return;

		for ( int i = 0; i < uiSlots.Length; i++ )
		{
			// With 3 slots and a list of 2 entries, slot index 2 is hidden.
			if ( lst.Count <= i )
			{
				uiSlots[i].SetActive( false );
				continue;
			}

			uiSlots[i].onClickRecruit = OnClickRecruit;
			if ( info.isVaild )
			{
				uiSlots[i].Apply( lst[i] );

				// Apply runs first so the slot has data to compare; only then can its type and
				// grade match the hired coach.
				if ( uiSlots[i].type == info.type && uiSlots[i].grade == info.grade )
				{
					uiSlots[i].Refresh( info );
					uiSlots[i].onExpire = OnExpire;
				}
			}
			else
			{
				uiSlots[i].Apply( lst[i] );
			}
		}
	}

	/// <summary>
	/// Unlike Apply, lst must not be null, and info.isVaild isn't checked before matching type and
	/// grade.
	/// </summary>
	public void Refresh( List<MyClubStaffConstData> lst, MyClub.TeamStaffInfo info )
	{
		for ( int i = 0; i < uiSlots.Length; i++ )
		{
			if ( lst.Count <= i )
			{
				uiSlots[i].SetActive( false );
				continue;
			}

			uiSlots[i].onClickRecruit = OnClickRecruit;
			if ( uiSlots[i].type == info.type && uiSlots[i].grade == info.grade )
			{
				uiSlots[i].Refresh( info );
				uiSlots[i].onExpire = OnExpire;
			}
			else
			{
				uiSlots[i].Apply( lst[i] );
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
}
