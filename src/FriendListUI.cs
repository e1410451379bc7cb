/*
 * Shows the player's friend list as a scrolling set of FriendListItemUI rows, with a count,
 * tooltip and send-to-all button. Apply sets the strings and requests the list from the server.
 * Refresh rebuilds the whole view from the friend manager's current list. Each row's callbacks are
 * routed through this class to its own handler properties, so the owner needs to wire only one
 * set.
 */
using Manage;
using UnityEngine;
using UnityEngine.UI;

public class FriendListUI : FriendTabUI
{
	[SerializeField]
	private Unit.UnitStringUI unit_String;

	[SerializeField]
	private Unit.UnitScrollRectUI unit_Scroll;

	[SerializeField]
	private Text text_Count;

	[SerializeField]
	private ToolTipUI ui_ToolTip;

	[SerializeField]
	private GameObject go_EmptyGroup;

	[SerializeField]
	private Button button_SendAll;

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

	public System.Action<int> onFriendVersus
	{
		get;
		set;
	}

	public System.Action<int> onInviteClub
	{
		get;
		set;
	}

	public System.Action onSendGiftAll
	{
		get;
		set;
	}

	/// <summary>
	/// Sends the list request but draws nothing. Rows appear only when Refresh runs.
	/// </summary>
	public override void Apply(FriendBox.SetInfo setInfo)
	{
		base.Apply(setInfo);
		if (setInfo != null)
		{
			InitString();
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_LIST();
		}
	}

	/// <summary>
	/// Does nothing until Apply has stored a setInfo.
	/// </summary>
	public override void Refresh()
	{
		if (setInfo != null)
		{
			SetCountText();
			ApplyScroll();
			ApplyToolTip();
			ApplyButtonState();
		}
	}

	private void InitString()
	{
		Unit.UnitStringUI.Set(unit_String, 0, 991005);
		Unit.UnitStringUI.Set(unit_String, 1, 991006);
		Unit.UnitStringUI.Set(unit_String, 2, 991007);
		Unit.UnitStringUI.Set(unit_String, 3, 991036);
	}

	/// <summary>
	/// Shows current over maximum. For example, 12 friends with a ListMax of 30 gives "12/30".
	/// </summary>
	private void SetCountText()
	{
		int count = setInfo.friendMgr.friendList.Count;
		int data = FriendDefineTBL.GetData(FriendDefineData.ListMax);
		UIUtil.SetText(text_Count, $"{count}/{data}");
	}

	/// <summary>
	/// Every row is removed and rebuilt on each refresh, and the scroll position is reset
	/// afterwards. An empty list shows the empty group and adds no rows. Callbacks are attached
	/// before each row's Apply, and the row for index i is filled with GetFriend(i).
	/// </summary>
	private void ApplyScroll()
	{
		if (null != unit_Scroll)
		{
			unit_Scroll.RemoveAll();
			int count = setInfo.friendMgr.friendList.Count;
			if (count <= 0)
			{
				ApplyEmptyState(bEmpty: true);
				return;
			}
			ApplyEmptyState(bEmpty: false);
			for (int i = 0; i < count; i++)
			{
				FriendListItemUI friendListItemUI = unit_Scroll.AddItem<FriendListItemUI>();
				if (null != friendListItemUI)
				{
					friendListItemUI.onDelete = OnDeleteFriend;
					friendListItemUI.onSendGift = OnSendGift;
					friendListItemUI.onRecvReward = OnRecvReward;
					friendListItemUI.onDetailBox = OnDetailBox;
					friendListItemUI.onInviteClub = OnInviteClub;
					friendListItemUI.Apply(setInfo.friendMgr.GetFriend(i), FriendListItemUI.Purpose.Default);
				}
			}
			unit_Scroll.ResetPosition();
		}
	}

	private void ApplyToolTip()
	{
		if (!(null == ui_ToolTip))
		{
			ui_ToolTip.SetString(991008, setInfo.maxDelCount);
		}
	}

	private void ApplyEmptyState(bool bEmpty)
	{
		UIUtil.SetActive(go_EmptyGroup, bEmpty);
	}

	/// <summary>
	/// The button starts disabled and is enabled as soon as one friend has not been sent a gift and
	/// is not at point max. If every friend has been sent one, or the list is empty, it stays
	/// disabled.
	/// </summary>
	private void ApplyButtonState()
	{
		UIUtil.SetButtonEnabled(button_SendAll, false);
		for (int i = 0; i < setInfo.friendMgr.friendList.Count; i++)
		{
			Friend friend = setInfo.friendMgr.GetFriend(i);
			if (friend != null && !friend.isSend && !friend.isSendPointMax)
			{
				UIUtil.SetButtonEnabled(button_SendAll, true);
				break;
			}
		}
	}

	private void OnDeleteFriend(int friendID)
	{
		if (onDelete != null)
		{
			onDelete(friendID);
		}
	}

	private void OnSendGift(int friendID)
	{
		if (onSendGift != null)
		{
			onSendGift(friendID);
		}
	}

	private void OnRecvReward(int friendID)
	{
		if (onRecvReward != null)
		{
			onRecvReward(friendID);
		}
	}

	private void OnDetailBox(int friendID)
	{
		if (onDetailBox != null)
		{
			onDetailBox(friendID);
		}
	}

	private void OnInviteClub(int friendID)
	{
		if (onInviteClub != null)
		{
			onInviteClub(friendID);
		}
	}

	/// <summary>
	/// The OK sound plays even when no send-all handler is set.
	/// </summary>
	public void OnClickSendAll()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onSendGiftAll != null)
		{
			onSendGiftAll();
		}
	}
}
