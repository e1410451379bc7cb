/*
 * Fills one friend row's middle section, showing level, name and a connection-state text coloured
 * according to the friend's login state.
 */
using Manage;
using Manage.Emblem;
using UnityEngine;
using UnityEngine.UI;

public class FriendItemMidUI : UIBase
{
	[SerializeField]
	private Text text_UserLevel;

	[SerializeField]
	private Text text_UserName;

	[SerializeField]
	private Text text_ConnectState;

	[SerializeField]
	private ColorSetter colorSetter;

	/// <summary>
	/// A null friend leaves every field unchanged.
	/// </summary>
	public void Apply(FriendBase friendBase)
	{
		if (friendBase != null)
		{
			ApplyConnect(friendBase);
			ApplyUserInfo(friendBase);
		}
	}

	private void ApplyConnect(FriendBase friendBase)
	{
		if (null != text_ConnectState)
		{
			UIUtil.SetText(text_ConnectState, Manage.Utility.GetUserConnectState(friendBase.loginState, friendBase.logoutSec));
		}
		// The colour is BtnNormal offset by loginState, so 0 gives BtnNormal and 1 gives the next
		// member. The ColorSetter.State order must line up with login-state values.
		if (null != colorSetter)
		{
			colorSetter.SetColor(ColorSetter.State.BtnNormal + friendBase.loginState);
		}
	}

	private void ApplyUserInfo(FriendBase friendBase)
	{
		UIUtil.SetText(text_UserLevel, 991033, friendBase.accountLevel);
		UIUtil.SetText(text_UserName, friendBase.accountName);
	}
}
