/*
 * Shows one row of a pending friend request, either one received or one sent, with profile blocks,
 * a remaining-time label and the buttons for that tab. The owner wires onAction, onCancel and
 * onDetail, then calls Apply with the tab and the request data. Apply fills the profile parts,
 * collapses the detail group and sets the buttons. Each frame Update polls the request's expire
 * timer and redraws the remaining time; on expiry it disables the buttons and stops polling. Every
 * button callback forwards only the request's accountID.
 */
using UnityEngine;
using UnityEngine.UI;

// 보내온/보낸 item ui
public class FriendReqListItemUI : UIBase
{
    [SerializeField]    private Unit.UnitStringUI                unit_String; // 팝업에 들어가는 유닛 스트링

    [SerializeField]    private FriendItemTopUI                  ui_TopUI;    // 탑정보 ui
    [SerializeField]    private FriendItemMidUI                  ui_MidUI;    // 상세정보 ui
    [SerializeField]    private Text                             text_RemainTime; // 남은시간

    [SerializeField]    private GameObject                       go_DetailGroup; // 상세정보 그룹

    [SerializeField]    private GameObject                       go_RecvGroup;          // 보내온 버튼 그룹
    [SerializeField]    private Button                           button_Accept;         // 수락 응답 버튼
    [SerializeField]    private Button                           button_Reject;         // 거절 응답 버튼

    [SerializeField]    private GameObject                       go_SendGroup;    // 보낸 버튼 그룹
    [SerializeField]    private Button                           button_Cancel;   // 취소 버튼

    public System.Action<int>   onAction    { get; set; }
    public System.Action<int>   onCancel    { get; set; }
    public System.Action<int>   onDetail    { get; set; }

    private FriendBase                  friendData      = null; // 친구 정보 별도
    /// <summary>
    /// Set by Apply and read by ApplyButtonState and RefreshRemainTime to choose the visible button
    /// group and the label format ID.
    /// </summary>
    private FriendBox.ReqSubTab         curSubTab;
    /// <summary>
    /// Latches true once the timer has expired so Update stops early; Apply re-reads it, so a row
    /// reused for fresh data resumes counting.
    /// </summary>
    private bool                        isExpire        = false;

    // Update
    private void                Update()
    {
        if (isExpire || friendData == null)
            return;

        // Update can run before Apply has set friendData, or after Apply(…, null); the row then
        // waits without polling until friendData is set.
        isExpire = friendData.expireTimer.isExpire;

        // Expiry is handled here only once: the buttons are disabled and the RefreshRemainTime
        // below writes the expired label, after which the early return leaves that label in place.
        if (isExpire)
            ApplyButtonState();

        RefreshRemainTime();
    }

    public void                 Apply(FriendBox.ReqSubTab subTab, FriendBase friend)
    {
        friendData      = friend;
        curSubTab       = subTab;

        if (friendData == null)
            return;

        // Read before ApplyButtonState and RefreshRemainTime so a request that is already expired
        // shows disabled buttons and the expired label at once.
        isExpire        = friendData.expireTimer.isExpire;

        ApplyString();
        ApplyBase(friendData);

        // Every Apply starts the row collapsed, even if it was expanded for earlier data.
        ApplyDetailState(false);
        ApplyButtonState();

        RefreshRemainTime();
    }

    private void                ApplyBase(FriendBase friend)
    {
        // 기본 프로필 정보
        if (null != ui_TopUI)
            ui_TopUI.Apply(friend);

        // 상세 정보
        if (null != ui_MidUI)
            ui_MidUI.Apply(friend);
    }

    private void                ApplyString()
    {
        Unit.UnitStringUI.Set(unit_String, 0,     991013);
        Unit.UnitStringUI.Set(unit_String, 1,     991026);
        Unit.UnitStringUI.Set(unit_String, 2,     991027);
        Unit.UnitStringUI.Set(unit_String, 3,     991028);
    }

    private void                ApplyDetailState(bool bDetail)
    {
        UIUtil.SetActive(go_DetailGroup, bDetail);
    }

    private void                ApplyButtonState()
    {
        // 탭별 분기
        UIUtil.SetActive(go_RecvGroup, curSubTab == FriendBox.ReqSubTab.Recv);
        // Only the group matching the tab is shown; the three buttons are toggled from isExpire
        // whichever group is visible.
        UIUtil.SetActive(go_SendGroup, curSubTab == FriendBox.ReqSubTab.Send);

        // 버튼 활성화 상태
        UIUtil.SetButtonEnabled(button_Accept,      !isExpire);
        UIUtil.SetButtonEnabled(button_Reject,      !isExpire);
        UIUtil.SetButtonEnabled(button_Cancel,      !isExpire);
    }

    private void                RefreshRemainTime()
    {
        if (isExpire)
        {
            UIUtil.SetText(text_RemainTime,     curSubTab == FriendBox.ReqSubTab.Recv ? 991104 : 991103);
        }
        else
        {
            // Recv and Send use different format IDs; the running case passes the timer formatted
            // by ToExpireTimerString as the argument, while the expired case above takes no
            // argument.
            UIUtil.SetText(text_RemainTime,     curSubTab == FriendBox.ReqSubTab.Recv ? 991102 : 991100,   
                                                    Manage.Utility.ToExpireTimerString(friendData.expireTimer));
        }
    }

    public   void                OnOKSound()
    {
        // ok 사운드
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public   void                OnCancelSound()
    {
        // cancel 사운드
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }

    public   void                OnSelectSound()
    {
        // select 사운드
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    public   void                OnClickViewDetail()
    {
        ApplyDetailState(true);
    }

    public   void                OnClickViewSimple()
    {
        ApplyDetailState(false);
    }

    public   void                OnClickAction()
    {
        if (onAction != null)
            onAction(friendData.accountID);
    }

    public   void                OnClickCancel()
    {
        if (onCancel != null)
            onCancel(friendData.accountID);
    }

    public   void                OnClickDetailBox()
    {
        if (onDetail != null)
            onDetail(friendData.accountID);
    }
}
