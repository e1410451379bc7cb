/*
 * Base for the invite box's tabs: it tags a tab with an inspector-set MainTab and stores the
 * received SetInfo.
 */
using Manage.Emblem;
using UnityEngine;

public class FriendInviteTabUI : UIBase
{
	[SerializeField]
	protected FriendInviteBoxUI.MainTab mainTabType;

	protected FriendInviteBoxUI.SetInfo setInfo
	{
		get;
		set;
	}

	public FriendInviteBoxUI.MainTab mainTab => mainTabType;

	public virtual void Apply(FriendInviteBoxUI.SetInfo setInfo)
	{
		this.setInfo = setInfo;
	}

	public virtual void Refresh()
	{
	}
}
