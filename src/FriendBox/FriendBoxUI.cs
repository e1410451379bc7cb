/*
 * Runs the friend popup with three main tabs (friend list, requests, search), all driven by one
 * shared FriendBox.SetInfo. Static helpers find the instance through MainUI: Open stores a set
 * info and sends a friend info request, Active reapplies the stored set info, and Refresh
 * refreshes the visible tab. Init wires each tab's callbacks to the handlers here. Each handler
 * looks the account up in FriendsManager, shows a confirm box, and sends the matching protocol
 * call only when Ok is pressed. Closing hides the popup and, if an invite box is open, sends the
 * friend info request again with a code for that invite type.
 */
using UnityEngine.UI;

using Manage;
using Unit;

using FriendBox;

/// <summary>
/// 친구 목록 UI
/// <remarks>
/// external or use --> FriendInviteBoxUI
/// </remarks>
/// </summary>
public class FriendBoxUI : UIBase
{
  [UnityEngine.SerializeField]
  PopupFrameUI frameUI;
  [UnityEngine.SerializeField]
  UnitStringUI unit_Strings;

  /// <summary>
  /// InitMainTab treats each tab as FriendListUI, FriendRequestUI or FriendSearchUI according to
  /// its mainTab, so each tab's mainTab must match its component type.
  /// </summary>
  [UnityEngine.SerializeField]
  FriendTabUI[] tabUIs;

  /// <summary>
  /// AdjustMainTab indexes these buttons by the integer value of MainTab, so their order must
  /// follow the enum.
  /// </summary>
  [UnityEngine.SerializeField]
  Button[] button_Tabs;

  SetInfo mSetInfo;

  /// <summary>
  /// True only when the UI instance exists and is active.
  /// </summary>
  public static bool isOpen
  {
    get
    {
      var friendUI = MainUI.GetUI<FriendBoxUI>(UI.FriendBoxUI);
      return null != friendUI && friendUI.isActive;
    }
  }

  /// <summary>
  /// 친구 목록 셋프로퍼티
  /// </summary>
  public static SetInfo GetSetInfo()
  {
    // Never returns null; a missing UI or a missing set info yields a new SetInfo whose Reset has
    // not been called.
    var friendUI = MainUI.GetUI<FriendBoxUI>(UI.FriendBoxUI);
    if (null != friendUI)
    {
      var setInfo = friendUI.setInfo;
      return (null == setInfo) ? new SetInfo() : setInfo;
    }
    return new SetInfo();
  }

  public static FriendBoxUI Open(SetInfo setInfo)
  {
    // Only the set info is stored here and the friend info request is sent with argument 0; tabs
    // are not applied until Apply runs through Active.
    var ui = MainUI.ActiveUI<FriendBoxUI>(
      UI.FriendBoxUI, new UIResc("Friend", "FriendBoxUI"), 920, false, false);
    if (null != ui)
    {
      ui.mSetInfo = setInfo;
      Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_INFO(0);
    }

    return ui;
  }

  public static FriendBoxUI Active()
  {
    var ui = MainUI.GetUI<FriendBoxUI>(UI.FriendBoxUI);
    if (null != ui)
    {
      ui.SetActive(true);
      // GetSetInfo falls back to a new SetInfo when none is stored, so Apply always receives a
      // non-null value here.
      ui.Apply(GetSetInfo());
    }

    return ui;
  }

  public static FriendBoxUI Refresh()
  {
    var ui = MainUI.GetUI<FriendBoxUI>(UI.FriendBoxUI);
    if (null != ui)
    {
      // Only the first active tab is refreshed.
      ui.RefreshTab();
    }

    return ui;
  }

  public static void Close()
  {
    var ui = MainUI.GetUI<FriendBoxUI>(UI.FriendBoxUI);
    if (null != ui)
    {
      ui.ClosePopup();
    }
  }

  public SetInfo setInfo { get { return mSetInfo; } }

  public override void Init()
  {
    base.Init();

    InitString();
    InitMainTab();

    if (null != frameUI)
    {
      frameUI.Init();
    }
  }

  /// <summary>
  /// Always reports success after hiding the popup.
  /// </summary>
  public override bool Shuts()
  {
    ClosePopup();
    return true;
  }

  /// <summary>
  /// A null set info is stored and nothing else is done; otherwise the frame is applied first, then
  /// tab visibility, then tab button states.
  /// </summary>
  void Apply(SetInfo setInfo)
  {
    mSetInfo = setInfo;
    if (mSetInfo == null)
      return;

    frameUI.Apply(991001, 0);

    ApplyMainTab();
    AdjustMainTab(mSetInfo.curMainTab);
  }

  void RefreshTab()
  {
    for (int i = 0; i < tabUIs.Length; i++)
    {
      if (tabUIs[i].isActive)
      {
        tabUIs[i].Refresh();
        break;
      }
    }
  }

  void ClosePopup()
  {
    SetActive(false);

    // QuickMatch is checked first, so if both invite boxes are open only code 1 is sent.
    if (FriendInviteBoxUI.IsOpen(FriendInviteBoxUI.InviteType.QuickMatch))
      Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_INFO(1);
    else if (FriendInviteBoxUI.IsOpen(FriendInviteBoxUI.InviteType.Championship))
      Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_INFO(2);
  }

  void InitString()
  {
    UnitStringUI.Set(unit_Strings, 0, 991002);    //친구 목록
    UnitStringUI.Set(unit_Strings, 1, 991003);    //요청 목록
    UnitStringUI.Set(unit_Strings, 2, 991004);    //친구 추가
  }

  void InitMainTab()
  {
    for (int i = 0; i < tabUIs.Length; i++)
    {
      tabUIs[i].Init();

      switch (tabUIs[i].mainTab)
      {
        case MainTab.Friend:
          {
            var subTab = tabUIs[i] as FriendListUI;
            subTab.onDelete = OnDeleteFriend;
            subTab.onSendGift = OnSendGift;
            subTab.onRecvReward = OnRecvReward;
            subTab.onDetailBox = OnDetailBox;
            subTab.onFriendVersus = OnFriendVersus;
            subTab.onInviteClub = OnInviteClub;
            subTab.onSendGiftAll = OnSendGiftAll;
          }	
          break;

        case MainTab.Request:
          {
            var subTab = tabUIs[i] as FriendRequestUI;
            subTab.onRejectRecv = OnRejectRequest;
            subTab.onAcceptRecv = OnAcceptRequest;
            subTab.onCancelSend = OnCancelRequest;
            subTab.onDetailBox = OnDetailBox;
            subTab.onRejectAll = onRejectRequestAll;
            subTab.onCancelAll = OnCancelRequestAll;
          }
          break;

        case MainTab.Search:
          {
            var subTab = tabUIs[i] as FriendSearchUI;
            subTab.onRequest = OnRequest;
            subTab.onDetailBox = OnDetailBox;
            subTab.onRefresh = OnRecommendRefresh;
            subTab.onSearch = OnSearchFriend;
          }
          break;
      }
    }
  }

  void ApplyMainTab()
  {
    for(int i=0; i< tabUIs.Length; i++)
    {
      // Only the tab that matches curMainTab stays active, and search mode is turned off before
      // that tab applies the set info.
      tabUIs[i].SetActive(tabUIs[i].mainTab == setInfo.curMainTab);
      if(tabUIs[i].isActive)
      {
        setInfo.friendMgr.SetSearchMode(false);
        tabUIs[i].Apply(setInfo);
      }
    }
  }

  void AdjustMainTab(MainTab mainTab)
  {
    for(int i=0; i<button_Tabs.Length; i++)
    {
      // The button whose index equals the selected tab's enum value is made non-interactable and
      // given the Select colour; every other button is set to Normal.
      bool isOn = (i == (int)mainTab);
      button_Tabs[i].interactable = !isOn;
      ColorSetterUtil.SetColorSetter(button_Tabs[i], (isOn ? ColorSetter.State.Select : ColorSetter.State.Normal));
    }
  }

  void OnSelectMainTab(MainTab mainTab)
  {
    // curMainTab must be set before ApplyMainTab, because ApplyMainTab reads it from setInfo.
    setInfo.curMainTab = mainTab;
    AdjustMainTab(mainTab);
    ApplyMainTab();
  }

  #region 버튼 리스너
  /// <summary>
  /// 탭 변경 버튼
  /// </summary>
  public void OnClickFriendTab()
  {
    OnSelectMainTab(MainTab.Friend);
  }

  /// <summary>
  /// 탭 변경 버튼
  /// </summary>
  public void OnClickRequestTab()
  {
    // The request tab always opens on the received sub-tab.
    setInfo.curReqTab = ReqSubTab.Recv;
    OnSelectMainTab(MainTab.Request);
  }

  /// <summary>
  /// 탭 변경 버튼
  /// </summary>
  public void OnClickSearchTab()
  {
    OnSelectMainTab(MainTab.Search);
  }
  #endregion

  #region 이펙트 리턴 리스너

  public void OnSelectSound()
  {
    AppSound.PlayUISound(UIEffectSound.MenuSelect);
  }

  public void OnClickClose()
  {
    ClosePopup();
  }
  #endregion

  #region 친구 관리 리스너
  #region FriendList Listener
  void OnDeleteFriend(int friendID)
  {
    var data = Singleton<FriendsManager>.Inst.FindFriend(friendID);
    if(null != data)
    {
      MessageBoxUI.Open(MsgType.OkCancel, msgID =>
      {
        if(msgID == MsgID.Ok)
        {
          Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_REMOVE(data.accountID, data.division);
        }
      }, Utility.GetStringFormat(991042, data.accountName), Utility.GetString(991041));
    }
  }

  void OnSendGift(int friendID)
  {
    var data = Singleton<FriendsManager>.Inst.FindFriend(friendID);
    if(null != data)
    {
      // When the send limit is reached, only an Ok notice is shown and no request is sent.
      if (data.isSendPointMax)
      {
        MessageBoxUI.Open(MsgType.Ok, 991065);
        return;
      }

      MessageBoxUI.Open(MsgType.OkCancel, msgID =>
      {
        if (msgID == MsgID.Ok)
        {
          Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_GIFT_SEND(data.accountID, data.division);
        }
      }, Utility.GetStringFormat(991055, data.accountName), Utility.GetString(991054));
    }
  }

  void OnSendGiftAll()
  {
    var friendMgr = setInfo.friendMgr;
    var lstFriend = friendMgr.GetFriendList(Friend.ValidSending);
    if (lstFriend == null || lstFriend.Count <= 0)
    {
      MessageBoxUI.Open(MsgType.Ok, 991057);  //전송할 대상이 없습니다.
      return;
    }

    string popupMsg = null;
    // With 3 target friends the message names the first one plus 2 others; a single friend gets
    // the one-name message.
    if (1 < lstFriend.Count)
      popupMsg = Utility.GetStringFormat(991056, lstFriend[0].accountName, lstFriend.Count - 1); //아이템을 전송하시겠습니까? OO외 0명
    else
      popupMsg = Utility.GetStringFormat(991055, lstFriend[0].accountName);

    MessageBoxUI.Open(MsgType.OkCancel, msgID =>
    {
      if (msgID == MsgID.Ok)
      {
        // Sends the list that was fetched when the box opened.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_GIFT_SEND_ALL(lstFriend);
      }
    }, popupMsg, Utility.GetString(991054));
  }

  void OnRecvReward(int friendID)
  {
    var data = Singleton<FriendsManager>.Inst.FindFriend(friendID);
    // Nothing is sent unless the friend is receivable and has not yet been rewarded.
    if (null != data && data.isRecvable)
    {
      if (data.isRecvReward) //이미 받은 친구
        return;

      Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_GIFT_RECV_REWARD(data.accountID, data.division);
    }
  }

  void OnDetailBox(int friendID)
  {
    UserInfoBoxUI.Open(friendID);
  }

  void OnFriendVersus(int friendID)
  {

  }

  void OnInviteClub(int friendID)
  {

  }
  #endregion

  #region FriendRequestUI Listener

  void OnRejectRequest(int friendID)
  {
    var data = Singleton<FriendsManager>.Inst.FindReqRecvFriend(friendID);
    if(null != data)
    {
      MessageBoxUI.Open(MsgType.OkCancel, msgID =>
      {
        if(msgID == MsgID.Ok)
        {
          Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_REQUEST_RECV_DENY(data.accountID, data.division);
        }
      }, Utility.GetStringFormat(991044, data.accountName), Utility.GetString(991043));
    }
  }

  void onRejectRequestAll()
  {
    var reqRecvs = setInfo.friendMgr.GetRequestList((int)ReqSubTab.Recv);
    if (null == reqRecvs || reqRecvs.Count <= 0)
    {
      MessageBoxUI.Open(MsgType.Ok, 991058);
      return;
    }

    // With 4 received requests, message 991047 names the first requester plus 3 others; with one
    // request, 991044 is used.
    MessageBoxUI.Open(MsgType.OkCancel, msgID =>
      {
        if(msgID == MsgID.Ok)
        {
          Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_REQUEST_RECV_DENY_ALL();
        }
      }, Utility.GetStringFormat((1 >= reqRecvs.Count) ? 991044 : 991047, reqRecvs[0].accountName, reqRecvs.Count - 1), Utility.GetString(991043));
  }

  void OnAcceptRequest(int friendID)
  {
    var data = Singleton<FriendsManager>.Inst.FindReqRecvFriend(friendID);
    if (null != data)
    {
      MessageBoxUI.Open(MsgType.OkCancel, msgID =>
      {
        if (msgID == MsgID.Ok)
        {
          Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_REQUEST_RECV_CONFIRM(data.accountID, data.division);
        }
      }, Utility.GetStringFormat(991035, data.accountName), Utility.GetString(991034));
    }
  }

  void OnCancelRequest(int friendID)
  {
    var data = Singleton<FriendsManager>.Inst.FindReqSendFriend(friendID);
    if (null != data)
    {
      MessageBoxUI.Open(MsgType.OkCancel, msgID =>
      {
        if (msgID == MsgID.Ok)
        {
          Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_REQUEST_SEND_CANCEL(data.accountID, data.division);
        }
      }, Utility.GetStringFormat(991046, data.accountName), Utility.GetString(991045));
    }
  }

  void OnCancelRequestAll()
  {
    var reqCancels = setInfo.friendMgr.GetRequestList((int)ReqSubTab.Send);
    if (null == reqCancels || reqCancels.Count <= 0)
    {
      MessageBoxUI.Open(MsgType.Ok, 991059);
      return;
    }

    MessageBoxUI.Open(MsgType.OkCancel, msgID =>
      {
        if(msgID == MsgID.Ok)
        {
          Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_REQUEST_SEND_CANCEL_ALL();
        }
      }, Utility.GetStringFormat((1 >= reqCancels.Count) ? 991046 : 991048, reqCancels[0].accountName, reqCancels.Count - 1), Utility.GetString(991045));
  }
  #endregion

  #region FriendSearchUI Listener
  void OnRequest(int friendID)
  {
    // Search results are checked first, then the recommended list.
    var data = Singleton<FriendsManager>.Inst.FindSearchFriend(friendID);
    if (null == data)
      data = Singleton<FriendsManager>.Inst.FindRecommendFriend(friendID);

    if(null != data)
    {
      MessageBoxUI.Open(MsgType.OkCancel, msgID =>
      {
        if(msgID == MsgID.Ok)
        {
          Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_REQUEST_SEND(data.accountID, data.division);
        }
      }, Utility.GetStringFormat(991053, data.accountName), Utility.GetString(991052));
    }
  }

  void OnSearchFriend(string searchName)
  {
    // Checks run in order: own name, special characters, then length with bounds 4 and 16, where
    // any nonzero result rejects the name; only a name that passes all three is sent.
    if (searchName.Equals(Singleton<UserInfo>.Inst.accountName))
    {
      MessageBoxUI.Open(MsgType.Ok, 991064);
      return;
    }

    if (Utility.IsCheckSpecialText(searchName))
    {
      MessageBoxUI.Open(MsgType.Ok, 991084);
      return;
    }

    if (Utility.IsCheckTextLength(searchName, 4, 16) != 0)
    {
      MessageBoxUI.Open(MsgType.Ok, 991083);
      return;
    }

    Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_SEARCH(searchName);
  }

  void OnRecommendRefresh()
  {
    // The timer throttles refreshes; when it has expired it is re-armed with RecomRefreshDelay,
    // and the static Refresh then refreshes the visible tab.
    if (!setInfo.timer.isExpire)
      return;

    setInfo.friendMgr.SetSearchMode(false);
    setInfo.timer.Active(FriendDefineTBL.GetData(FriendDefineData.RecomRefreshDelay));
    Refresh();
  }
  #endregion
  #endregion
}

namespace FriendBox
{
  /// <summary>
  /// Holds tab state shared by the popup and its tab UIs; the limits are read from FriendDefineTBL
  /// once, at construction.
  /// </summary>
  public class SetInfo
  {
    public MainTab curMainTab;
    public ReqSubTab curReqTab;

    public bool isSendList;

    public readonly int maxReqCount;
    public readonly int maxDelCount;
    public readonly int autoRejectDay;

    /// <summary>
    /// Gates recommendation refreshes; Reset arms it with 0.
    /// </summary>
    public ExpireTimer timer = new ExpireTimer();

    public SetInfo()
    {
      maxReqCount = FriendDefineTBL.GetData(FriendDefineData.ListMax);
      maxDelCount = FriendDefineTBL.GetData(FriendDefineData.ListDeleteMax);
      autoRejectDay = FriendDefineTBL.GetData(FriendDefineData.SendLimitDay);
    }

    /// <summary>
    /// Returns the FriendsManager singleton on each read rather than storing a copy.
    /// </summary>
    public FriendsManager friendMgr { get { return Singleton<FriendsManager>.Inst; } }

    /// <summary>
    /// Sets the friend tab and the received sub-tab and re-arms the timer with 0; the constructor
    /// does not call Reset.
    /// </summary>
    public void Reset()
    {
      curMainTab = MainTab.Friend;
      curReqTab = ReqSubTab.Recv;
      timer.Active(0);

      isSendList = false;
    }
  }
}
