/*
 * Renders one friend entry and its gift, reward, versus and invite controls, and passes clicks
 * upward as account-id callbacks. Apply stores the friend and a Purpose and draws everything once.
 * Update then polls the friend's timers every frame. When the expire timer runs out, Update clears
 * both gift states, recalculates the friend's state and redraws the gift and button parts. Purpose
 * decides which detail options are visible and what the timer text shows.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class FriendListItemUI : UIBase
{
	public enum Purpose
	{
		None,
		Default,
		FriendVersus,
		CustomModeInvite,
		Max
	}

	[SerializeField]
	private FriendItemTopUI ui_TopUI;

	[SerializeField]
	private FriendItemMidUI ui_MidUI;

	[SerializeField]
	private Unit.UnitStringUI unit_String;

	[SerializeField]
	private GameObject go_DetailGroup;

	[SerializeField]
	private Toggle toggle_SendGift;

	[SerializeField]
	private Slider slider_SendGift;

	[SerializeField]
	private Toggle toggle_RecvGift;

	[SerializeField]
	private Slider slider_RecvGift;

	[SerializeField]
	private Button button_SendGift;

	[SerializeField]
	private Button button_RecvReward;

	[SerializeField]
	private Button button_FriendVersus;

	[SerializeField]
	private Button button_DetailFriendVersus;

	[SerializeField]
	private Button button_InviteClub;

	[SerializeField]
	private Button button_Delete;

	[SerializeField]
	private Text text_Reward;

	[SerializeField]
	private Text text_RemainTimer;

	[SerializeField]
	private Image image_NormalReward;

	[SerializeField]
	private Image image_ValidReward;

	[SerializeField]
	private Image image_RecvReward;

	[SerializeField]
	private GameObject group_Gift;

	[SerializeField]
	private GameObject group_RecvEffect;

	private Purpose purpose;

	private Friend friendData;

	private int maxGift;

	/// <summary>
	/// Latches once the expire timer is seen as expired, so the gift reset in Update runs only once
	/// per Apply.
	/// </summary>
	private bool isExpire;

	public System.Action<int> onDelete
	{
		get;
		set;
	}

	public System.Action<int> onSendGift
	{
		get;
		set;
	}

	public System.Action<int> onRecvReward
	{
		get;
		set;
	}

	public System.Action<int> onDetailBox
	{
		get;
		set;
	}

	public System.Action<int> onInteractFriend
	{
		get;
		set;
	}

	public System.Action<int> onInviteClub
	{
		get;
		set;
	}

	/// <summary>
	/// Does nothing until Apply has supplied a friend. After the one-time expiry reset, the timer
	/// text is still refreshed every frame.
	/// </summary>
	private void Update()
	{
		if (friendData == null)
			return;
		if (!isExpire)
		{
			isExpire = friendData.expireTimer.isExpire;
			if (isExpire)
			{
				// The gift states are zeroed before CalcState, so the recalculated state and the
				// redraw that follows reflect the cleared gifts.
				friendData.SetSendGiftState(0);
				friendData.SetRecvGiftState(0);
				friendData.CalcState();
				ApplyGiftState(friendData);
				ApplyButtonState(friendData);
			}
		}
		RefreshTimer();
	}

	/// <summary>
	/// isExpire is seeded from the timer here, so a friend that has already expired is drawn as is
	/// and is not reset again by Update. The reward effect plays at most once, because its flag is
	/// cleared right after being shown. None and Max leave the detail options and string slot 7
	/// untouched.
	/// </summary>
	public void Apply(Friend friend, Purpose purpose)
	{
		friendData = friend;
		this.purpose = purpose;
		if (friendData != null)
		{
			isExpire = friendData.expireTimer.isExpire;
			maxGift = FriendDefineTBL.GetData(FriendDefineData.FriendshipMax);
			ApplyString();
			ApplyBase(friendData);
			ApplyDetailState(bDetail: false);
			ApplyGiftState(friendData);
			ApplyButtonState(friendData);
			UIUtil.SetActive(group_RecvEffect, friendData.isPlayRewardEff);
			friendData.SetPlayRewardEffect(false);
			switch (purpose)
			{
			case Purpose.Default:
				EnableFriendDetailOptions(enable: true);
				break;
			case Purpose.FriendVersus:
				EnableFriendDetailOptions(enable: false);
				Unit.UnitStringUI.Set(unit_String, 7, 991014);
				break;
			case Purpose.CustomModeInvite:
				EnableFriendDetailOptions(enable: false);
				Unit.UnitStringUI.Set(unit_String, 7, 950584);
				break;
			}
		}
	}

	private void ApplyBase(Friend friend)
	{
		if (null != ui_TopUI)
		{
			ui_TopUI.Apply(friend);
		}
		if (null != ui_MidUI)
		{
			ui_MidUI.Apply(friend);
		}
	}

	private void ApplyString()
	{
		Unit.UnitStringUI.Set(unit_String, 0, 991009);
		Unit.UnitStringUI.Set(unit_String, 1, 991010);
		Unit.UnitStringUI.Set(unit_String, 2, 991011);
		Unit.UnitStringUI.Set(unit_String, 3, 991013);
		Unit.UnitStringUI.Set(unit_String, 4, 991014);
		Unit.UnitStringUI.Set(unit_String, 5, 991015);
		Unit.UnitStringUI.Set(unit_String, 6, 991016);
	}

	private void ApplyDetailState(bool bDetail)
	{
		UIUtil.SetActive(go_DetailGroup, bDetail);
	}

	/// <summary>
	/// Both sliders run from 0 to the FriendshipMax table value. For example, with a max of 10 and
	/// sendGift 4, the send slider sits at 40%. Exactly one reward image is shown: valid for
	/// Reward, received for Receive, normal otherwise.
	/// </summary>
	private void ApplyGiftState(Friend friend)
	{
		if (null != toggle_SendGift)
		{
			toggle_SendGift.isOn = friend.isSend;
			ColorSetterUtil.SetColorSetter(toggle_SendGift, friend.isSend ? ColorSetter.State.BtnSelect : ColorSetter.State.BtnNormal);
		}
		if (null != slider_SendGift)
		{
			slider_SendGift.minValue = 0f;
			slider_SendGift.maxValue = maxGift;
			slider_SendGift.value = friend.sendGift;
		}
		if (null != toggle_RecvGift)
		{
			toggle_RecvGift.isOn = friend.isRecv;
			ColorSetterUtil.SetColorSetter(toggle_RecvGift, friend.isRecv ? ColorSetter.State.BtnSelect : ColorSetter.State.BtnNormal);
		}
		if (null != slider_RecvGift)
		{
			slider_RecvGift.minValue = 0f;
			slider_RecvGift.maxValue = maxGift;
			slider_RecvGift.value = friend.recvGift;
		}
		switch (friend.state)
		{
		case FriendState.Reward:
			UIUtil.SetActive(image_NormalReward, is_active: false);
			UIUtil.SetActive(image_ValidReward, is_active: true);
			UIUtil.SetActive(image_RecvReward, is_active: false);
			break;
		case FriendState.Receive:
			UIUtil.SetActive(image_NormalReward, is_active: false);
			UIUtil.SetActive(image_ValidReward, is_active: false);
			UIUtil.SetActive(image_RecvReward, is_active: true);
			break;
		default:
			UIUtil.SetActive(image_NormalReward, is_active: true);
			UIUtil.SetActive(image_ValidReward, is_active: false);
			UIUtil.SetActive(image_RecvReward, is_active: false);
			break;
		}
	}

	/// <summary>
	/// The send button and the receive-reward button depend on isSendPointMax in opposite ways, so
	/// only one of them is shown at a time. The versus button appears only for FriendVersus and
	/// CustomModeInvite. States not listed in the switch keep the previous reward text.
	/// </summary>
	private void ApplyButtonState(Friend friend)
	{
		UIUtil.SetActive(button_SendGift, !friend.isSendPointMax);
		UIUtil.SetButtonEnabled(button_SendGift, !friend.isSend && !friend.isSendPointMax);
		UIUtil.SetActive(button_RecvReward, friend.isSendPointMax);
		UIUtil.SetButtonEnabled(button_RecvReward, !friend.isRecvReward && friend.isRecvable);
		UIUtil.SetActive(button_FriendVersus, purpose == Purpose.FriendVersus || purpose == Purpose.CustomModeInvite);
		switch (friend.state)
		{
		case FriendState.Reward:
			UIUtil.SetText(text_Reward, 991012);
			break;
		case FriendState.Receive:
			UIUtil.SetText(text_Reward, 991066);
			break;
		case FriendState.MyPointMax:
			UIUtil.SetText(text_Reward, 991101);
			break;
		case FriendState.PointMax:
			UIUtil.SetText(text_Reward, 991075, Utility.ToExpireTimerString(friendData.expireTimer));
			break;
		}
		UIUtil.SetButtonEnabled(button_DetailFriendVersus, friend.isVersus);
		UIUtil.SetButtonEnabled(button_InviteClub, friend.isInviteClub);
	}

	private void EnableFriendDetailOptions(bool enable)
	{
		UIUtil.SetActive(group_Gift, enable);
		UIUtil.SetActive(button_DetailFriendVersus, enable);
		UIUtil.SetActive(button_InviteClub, enable);
		UIUtil.SetActive(button_Delete, enable);
	}

	/// <summary>
	/// Under Default, the reward text is rewritten only while the state is PointMax, which keeps
	/// the expire countdown current.
	/// </summary>
	private void RefreshTimer()
	{
		switch (purpose)
		{
		case Purpose.Default:
			if (friendData == null || friendData.state != FriendState.PointMax)
			{
				return;
			}
			RefreshReward();
			break;
		case Purpose.FriendVersus:
			UIUtil.SetActive(text_RemainTimer, is_active: false);
			break;
		case Purpose.CustomModeInvite:
			RefreshInvite();
			break;
		}
	}

	private void RefreshReward()
	{
		UIUtil.SetText(text_Reward, 991075, Utility.ToExpireTimerString(friendData.expireTimer));
	}

	/// <summary>
	/// While the invite timer runs, the button shows a seconds label, is disabled and has the
	/// countdown text visible. Once the timer expires, the button gets its purpose's label back and
	/// is enabled again. The countdown adds one to the truncated total: 2.4 seconds left gives
	/// (int)2.4 + 1 = 3.
	/// </summary>
	private void RefreshInvite()
	{
		string buttonName = string.Empty;
		if (!friendData.inviteExpireTimer.isExpire)
		{
			buttonName = Utility.GetStringFormat(950589, friendData.inviteExpireTimer.remainTime.Seconds);
		}
		else
		{
			switch (purpose)
			{
			case Purpose.FriendVersus:
				buttonName = Utility.GetStringFormat(991014);
				break;
			case Purpose.CustomModeInvite:
				buttonName = Utility.GetStringFormat(950584);
				break;
			}
		}
		UIUtil.SetText(text_RemainTimer, Utility.GetStringFormat(950591, (int)friendData.inviteExpireTimer.totalSeconds + 1));
		UIUtil.SetActive(text_RemainTimer, !friendData.inviteExpireTimer.isExpire);
		UIUtil.SetButtonName(button_FriendVersus, buttonName);
		UIUtil.SetButtonEnabled(button_FriendVersus, friendData.inviteExpireTimer.isExpire);
	}

	public void OnOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}

	public void OnSelectSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void OnClickViewDetail()
	{
		ApplyDetailState(bDetail: true);
	}

	public void OnClickViewSimple()
	{
		ApplyDetailState(bDetail: false);
	}

	public void OnClickDelFriend()
	{
		if (onDelete != null)
		{
			onDelete(friendData.accountID);
		}
	}

	public void OnClickSendGift()
	{
		if (onSendGift != null)
		{
			onSendGift(friendData.accountID);
		}
	}

	public void OnClickRecvReward()
	{
		if (onRecvReward != null)
		{
			onRecvReward(friendData.accountID);
		}
	}

	public void OnClickDetailBox()
	{
		if (onDetailBox != null)
		{
			onDetailBox(friendData.accountID);
		}
	}

	public void OnClickInviteClub()
	{
		if (onInviteClub != null)
		{
			onInviteClub(friendData.accountID);
		}
	}

	/// <summary>
	/// When no onInteractFriend handler is set, an invite request is sent directly with this
	/// friend's account id.
	/// </summary>
	public void OnClickFriendVersus()
	{
		Friend friend = friendData;
		if (friend != null)
		{
			if (onInteractFriend != null)
			{
				onInteractFriend(friend.accountID);
			}
			else
			{
				Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_INVITE(8, friendData.accountID, 0);
			}
		}
	}
}
