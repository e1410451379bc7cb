/*
 * Shows one user in the friend search or recommendation list, with profile blocks, a collapsible
 * detail group and a request button. The owner sets onAction and onDetail, then Apply fills the
 * row, collapses the details and enables the request button only for users who can still be asked.
 * Both callbacks pass just the user's accountID.
 */
using UnityEngine;
using UnityEngine.UI;

// 팔로우 item ui
public class FriendSearchItemUI : UIBase
{
    [SerializeField]    private Unit.UnitStringUI               unit_String;    // 팝업에 들어가는 유닛 스트링

    [SerializeField]    private FriendItemTopUI                 ui_TopUI;       // 탑 정보 ui
    [SerializeField]    private FriendItemMidUI                 ui_MidUI;       // 상세 정보 ui

    [SerializeField]    private GameObject                      go_DetailGroup; // 상세정보 그룹
    [SerializeField]    private Button                          button_Request; // 요청 버튼

    public System.Action<int>   onAction    { get; set; }
    public System.Action<int>   onDetail    { get; set; }

    private FriendSearch        friendData  = null;

    public void         Apply(FriendSearch friend)
    {
        friendData  = friend;

        if (friendData == null)
            return;

        ApplyString();
        ApplyBase(friendData);

        // Each Apply starts the row collapsed, even if it was expanded for earlier data.
        ApplyDetailState(false);
        ApplyButtonState(friendData);
    }

    private void        ApplyBase(FriendSearch friend)
    {
        // 기본 프로필 정보
        if (null != ui_TopUI)
            ui_TopUI.Apply(friend);

        // 상세 정보
        if (null != ui_MidUI)
            ui_MidUI.Apply(friend);
    }

    private void        ApplyString()
    {
        Unit.UnitStringUI.Set(unit_String, 0,  991013);
        Unit.UnitStringUI.Set(unit_String, 1,  991025);
    }

    private void        ApplyDetailState(bool bDetail)
    {
        UIUtil.SetActive(go_DetailGroup, bDetail);
    }

    private void        ApplyButtonState(FriendSearch friend)
    {
        // Request stays disabled once a request is pending or the user is already a friend; for
        // example isRequest false and isFriend true gives a disabled button.
        UIUtil.SetButtonEnabled(button_Request, !friend.isRequest && !friend.isFriend);
    }

    public   void        OnOKSound()
    {
        // ok 사운드
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public   void        OnCancelSound()
    {
        // cancel 사운드
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public   void        OnSelectSound()
    {
        // select 사운드
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    public   void                OnClickViewDetail()
    {
        ApplyDetailState(true);
    }

    public   void               OnClickViewSimple()
    {
        ApplyDetailState(false);
    }

    /// <summary>
    /// Reports only the accountID; the list owner decides what the action does.
    /// </summary>
    public   void               OnClickAction()
    {
        if (onAction != null)
            onAction(friendData.accountID);
    }

    public   void               OnClickDetailBox()
    {
        if (onDetail != null)
            onDetail(friendData.accountID);
    }
}
