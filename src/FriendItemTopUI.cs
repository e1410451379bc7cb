/*
 * Fills one friend row's top section: a background toggle and colour showing whether the friend is
 * online, and the friend's emblem sprite.
 */
using Manage;
using Manage.Emblem;
using UnityEngine;
using UnityEngine.UI;

public class FriendItemTopUI : UIBase
{
	[SerializeField]
	private Toggle toggle_BG;

	[SerializeField]
	private Image image_Emblem;

	[SerializeField]
	private Image image_EmblemBG;

	[SerializeField]
	private ColorSetter colorSetter;

	public void Apply(FriendBase friendBase)
	{
		if (friendBase != null)
		{
			ApplyConnect(friendBase);
			ApplyEmblem(friendBase);
		}
	}

	private void ApplyConnect(FriendBase friendBase)
	{
		// Any loginState above zero counts as online: 0 gives off and BtnNormal, and 1 or 2 give
		// on and BtnSelect.
		bool isOnline = 0 < friendBase.loginState;
		if (null != toggle_BG)
		{
			toggle_BG.isOn = isOnline;
		}
		if (null != colorSetter)
		{
			colorSetter.SetColor(isOnline ? ColorSetter.State.BtnSelect : ColorSetter.State.BtnNormal);
		}
	}

	/// <summary>
	/// The same emblem sprite is placed on both the emblem image and its background image.
	/// </summary>
	private void ApplyEmblem(FriendBase friendBase)
	{
		Sprite userEmblem = Manage.Emblem.Utility.GetUserEmblem(friendBase.emblemTID);
		if (null != image_Emblem)
		{
			UIUtil.SetImage(image_Emblem, userEmblem);
		}
		if (null != image_EmblemBG)
		{
			UIUtil.SetImage(image_EmblemBG, userEmblem);
		}
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}
}
