/*
 * Fills a scroll list with the friends who are online and shows a matching empty-state panel when
 * none are. Each row is wired to a versus or a championship invite, depending on the invite type
 * in the current setup. Apply clears the rows and sets the fixed labels, and Refresh then updates
 * the online count and rebuilds the rows, so Refresh needs a setup stored by an earlier Apply.
 * Invites are sent straight to the network layer, and detail requests are forwarded to the
 * onDetailBox listener.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Unit;

public class FriendInviteListUI : FriendInviteTabUI 
{
    [SerializeField] GameObject go_EmptyGroup;

    [SerializeField] Text text_Count;
    [SerializeField] UnitStringUI unit_String;
    [SerializeField] UnitScrollRectUI unit_Scroll;
    [SerializeField] Text text_Empty;
    [SerializeField] Button button_GoToFriendBox;
    [SerializeField] Image image_EmptyIcon;

    public System.Action<int> onDetailBox 
    { 
        get; set; 
    }
    public System.Action onSendGiftAll 
    { 
        get; 
        set; 
    }

    /// <summary>
    /// Chosen in ApplyScroll from the total and online friend counts; None hides the empty panel.
    /// </summary>
    enum EmptyType
    {
        None,
        NotOnlineAnyFriendInFull,
        NotOnlineAnyFriendAndPossibleAdding,
        NotHaveAnyFriend,
    }

    public FriendsManager friendMgr {
        get { return Singleton<FriendsManager>.Inst; }
    }

    /// <summary>
    /// Returns early on a null setup or a missing scroll, so the base Apply is skipped in those
    /// cases.
    /// </summary>
    public override void Apply(FriendInviteBoxUI.SetInfo setInfo)
    {
        if (setInfo == null) {
            return;
        }

        if (null == unit_Scroll) {
            return;
        }

        base.Apply(setInfo);

        // Old rows are cleared here and rebuilt only when Refresh runs.
        unit_Scroll.RemoveAll();

        InitString();
    }

    public override void Refresh()
    {
        if (setInfo == null) {
            return;
        }

        SetCountText();

        ApplyScroll();
    }


    /// <summary>
    /// Resets the shared friend box setup before opening it on the search tab with the
    /// received-requests sub tab, so no earlier tab choice carries over.
    /// </summary>
    public void OnClickGoToFriendBox()
    {
        FriendBox.SetInfo info = FriendBoxUI.GetSetInfo();
        info.Reset();
        info.curMainTab = FriendBox.MainTab.Search;
        info.curReqTab = FriendBox.ReqSubTab.Recv;

        FriendBoxUI.Open(info);
    }

    private void ApplyScroll()
    {
        if (null == unit_Scroll) {
            return;
        }

        EmptyType emptyType = EmptyType.None;

        unit_Scroll.RemoveAll();

        // The list is read twice: the full list decides the empty state, and only the online
        // subset gets rows.
        List<Friend> rawFriends = friendMgr.GetFriendList();
        List<Friend> onlineFriends = friendMgr.GetFriendList(friend => friend.isOnline);

        int rawCount = rawFriends == null ? 0 : rawFriends.Count;
        int onlineCount = onlineFriends == null ? 0 : onlineFriends.Count;

        // The first match wins: no friends at all; none online with room to add more (e.g. 5
        // friends against a limit of 30, which shows the go-to-friend-box button); none online
        // with the list full, which hides that button. When anyone is online the type stays None.
        if (rawCount <= 0)
        {
            emptyType = EmptyType.NotHaveAnyFriend;
        }
        else if (onlineCount <= 0 && rawCount < FriendDefineTBL.GetData(FriendDefineData.ListMax))
        {
            emptyType = EmptyType.NotOnlineAnyFriendAndPossibleAdding;
        }
        else if (onlineCount <= 0 && rawCount >= FriendDefineTBL.GetData(FriendDefineData.ListMax))
        {
            emptyType = EmptyType.NotOnlineAnyFriendInFull;
        }
        
        ApplyEmptyState(emptyType);

        if (onlineFriends != null) {
            for (int iter = 0; iter < onlineFriends.Count; iter++)
            {
                FriendListItemUI item = unit_Scroll.AddItem<FriendListItemUI>();
                if (null != item)
                {
                    FriendListItemUI.Purpose purpose = FriendListItemUI.Purpose.None;
                    // Each row reports detail clicks by account ID through this class's
                    // OnDetailBox.
                    item.onDetailBox = (accountID) => { OnDetailBox(accountID); };

                    // Invite types other than these two leave the purpose at None and set no
                    // interact handler.
                    switch (setInfo.inviteType)
                    {
                        case FriendInviteBoxUI.InviteType.QuickMatch:
                        {
                            purpose = FriendListItemUI.Purpose.FriendVersus;
                            item.onInteractFriend = (accountID) => { OnVersusFriend(accountID); };
                            break;
                        }
                        case FriendInviteBoxUI.InviteType.Championship:
                        {
                            purpose = FriendListItemUI.Purpose.CustomModeInvite;
                            item.onInteractFriend = (accountID) => { OnInviteFriend(accountID); };
                            break;
                        }
                    }

                    // The row gets the manager's own record, looked up by account ID, rather than
                    // the list entry.
                    item.Apply(
                        friendMgr.FindFriend(onlineFriends[iter].accountID),
                        purpose);
                }
            }
        }
    }

    private void ApplyEmptyState(EmptyType emptyType)
    {
        switch (emptyType)
        {
            case EmptyType.NotOnlineAnyFriendInFull:
            {
                UIUtil.SetActive(go_EmptyGroup, true);
                UIUtil.SetText(text_Empty, 991074);
                UIUtil.SetActive(button_GoToFriendBox, false);
                UIUtil.SetActive(image_EmptyIcon, false);
                break;
            }

            case EmptyType.NotOnlineAnyFriendAndPossibleAdding:
            {
                UIUtil.SetActive(go_EmptyGroup, true);
                UIUtil.SetText(text_Empty, 991087);
                UIUtil.SetActive(button_GoToFriendBox, true);
                UIUtil.SetActive(image_EmptyIcon, false);
                break;
            }

            case EmptyType.NotHaveAnyFriend:
            {
                UIUtil.SetActive(go_EmptyGroup, true);
                UIUtil.SetText(text_Empty, 991086);
                UIUtil.SetActive(button_GoToFriendBox, true);
                UIUtil.SetActive(image_EmptyIcon, true);
                break;
            }

            default:
            {
                UIUtil.SetActive(go_EmptyGroup, false);
                break;
            }
        }
    }

    private void InitString()
    {
        //. 991071	가능한 친구			
        //. 991072	(0명)			
        //. 991088	현재 접속한 친구가 없으므로<br>친구초대 기능을 이용할 수 없습니다.			

        UnitStringUI.Set(unit_String, 0, 991071);
        UnitStringUI.Set(unit_String, 1, 991072, 0);
        UnitStringUI.Set(unit_String, 2, 991088);
    }

    private void OnDetailBox(int friendID)
    {
        if (onDetailBox != null)
        {
            onDetailBox(friendID);
        }
    }

    private void SetCountText()
    {
        // Counts online friends with the same filter as ApplyScroll, so the label matches the
        // number of rows.
        List<Friend> onlineFriends = friendMgr.GetFriendList(friend => friend.isOnline);
        int countOnline = onlineFriends == null ? 0 : onlineFriends.Count;

        UIUtil.SetText(text_Count, Manage.Utility.GetStringFormat(991072, countOnline));
    }

    /// <summary>
    /// Checked in order: a friend whose champ index equals the current room gets one message, any
    /// other non-zero index gets another, and only a friend at zero is invited, after their invite
    /// delay is started from the table value.
    /// </summary>
    private void OnInviteFriend(int friendAccountID)
    {
        Friend findFriend = friendMgr.FindFriend(friendAccountID);
        if (findFriend == null) {
            return;
        }

        if (findFriend.champIndex == Singleton<EventModeManager>.Inst.champMgr.roomID)
        {
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(950592));
            return;
        }

        if (findFriend.champIndex != 0)
        {
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(950593));
            return;
        }

        findFriend.ActiveInviteDelay(ChampionshipDefineTBL.GetData(ChampionshipDefineData.ChampionshipInviteDelayTime));
        Net.GProtocol.OnSend_R_CHAMP_INVITE(friendAccountID);
    }

    private void OnVersusFriend(int friendAccountID)
    {
        // Sends the invite with the fixed values 8 and 0 around the friend's account ID; none of
        // the checks in OnInviteFriend are made here.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_INVITE(
            8,
            friendAccountID,
            0);       // teamid - 0 
    }
}
