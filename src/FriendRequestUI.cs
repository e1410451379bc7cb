/*
 * Runs the friend-request tab, which switches between received and sent requests and lists them in
 * a scroll of FriendReqListItemUI rows. Apply stores the shared SetInfo, empties the scroll and
 * selects the stored sub-tab, which sends the list request for that tab. Refresh redraws the tab
 * buttons, strings, count label, tooltip and rows from the FriendsManager lists. Row callbacks go
 * through OnAction, OnCancel and OnDetail, which pick the public handler from setInfo.curReqTab. A
 * tab click only changes curReqTab and sends a request; the view changes on the next Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 친구신청 UI
public class FriendRequestUI : FriendTabUI 
{
    [SerializeField]    private Button[]                        button_Tabs;    // 탭 버튼

    [SerializeField]    private Unit.UnitStringUI               unit_String;    // 유닛 스트링
    [SerializeField]    private Unit.UnitScrollRectUI           unit_Scroll;    // 스크롤
    [SerializeField]    private Text                            text_Count;     // 수락 가능 수
    [SerializeField]    private ToolTipUI                       ui_ToolTip;     // 툴팁

    [SerializeField]    private GameObject                      go_EmptyGroup;      // 빈 상태
    [SerializeField]    private Button                          button_RejectAll;   // 모두 거절
    
    public  System.Action<int>  onRejectRecv;   // 보내온 - 거절
    public  System.Action<int>  onAcceptRecv;   // 보내온 - 수락
    public  System.Action<int>  onCancelSend;   // 보낸 - 취소
    public  System.Action<int>  onDetailBox;    // 상세보기
    public  System.Action       onRejectAll;    // 모두 거절
    public  System.Action       onCancelAll;    // 모두 취소

    // 초기화
    public override void        Init()
    {
        // 상속
        base.Init();

        InitString();
    }

    // 적용
    public override void        Apply(FriendBox.SetInfo setInfo)
    {
        // 정보 설정
        base.Apply(setInfo);

        // The base class has already stored the null, so Refresh also does nothing until a
        // non-null SetInfo arrives.
        if (setInfo == null)
            return;

        // 스크롤 비우기
        if (null != unit_Scroll)
            unit_Scroll.RemoveAll();

        // Tab buttons and headings are set for the stored tab before OnSelectTab sends its
        // request, while the scroll is still empty.
        AdjustTab(setInfo.curReqTab);

        ApplyString(setInfo.curReqTab);
        OnSelectTab(setInfo.curReqTab);

        // 모두 거절 버튼
        UIUtil.SetButtonEnabled(button_RejectAll, false);
    }

    // UI 리프레시
    public override void        Refresh()
    {
        if (setInfo == null)
            return;

        AdjustTab(setInfo.curReqTab);

        ApplyString(setInfo.curReqTab);
        
        SetCountText();

        // 툴팁
        ApplyToolTip(setInfo.curReqTab);

        FriendsManager  mgr         = setInfo.friendMgr;
        // Maps the tab to the argument GetRequestList takes: 0 for Recv and 1 for any other tab,
        // so Send reads list 1.
        int             maker       = (setInfo.curReqTab == FriendBox.ReqSubTab.Recv) ? 0 : 1;

        ApplyScroll(mgr.GetRequestList(maker));
    }

    private void                AdjustTab(FriendBox.ReqSubTab tab)
    {
        for(int i = 0; i < button_Tabs.Length; ++i)
        {
            // Button i stands for the ReqSubTab whose value is i, so button_Tabs must be ordered
            // like the enum. The selected tab's button becomes non-interactable with the pushed
            // colour; every other one stays clickable with the default colour.
            bool bSelect = (tab == (FriendBox.ReqSubTab)i);
            
            button_Tabs[i].interactable = !bSelect;
            ColorSetterUtil.SetColorSetter(button_Tabs[i], !bSelect ? ColorSetter.State.AccentFont_Basic_Def : ColorSetter.State.AccentFont_Basic_Push);
        }
    }

    private void                InitString()
    {
        Unit.UnitStringUI.Set(unit_String, 4,   991089);
        Unit.UnitStringUI.Set(unit_String, 5,   991090);
    }

    private void                ApplyString(FriendBox.ReqSubTab tab)
    {
        // Slot 0 takes setInfo.maxReqCount as a format argument and slots 1 to 3 get plain IDs,
        // all differing per tab; a tab outside Recv and Send leaves the strings unchanged.
        switch(tab)
        {
            case FriendBox.ReqSubTab.Recv:
            {
                Unit.UnitStringUI.Set(unit_String, 0,   991017, setInfo.maxReqCount);
                Unit.UnitStringUI.Set(unit_String, 1,   991018);
                Unit.UnitStringUI.Set(unit_String, 2,   991019);
                Unit.UnitStringUI.Set(unit_String, 3,   991037);
            }
            break;
            
            case FriendBox.ReqSubTab.Send:
            {
                Unit.UnitStringUI.Set(unit_String, 0,   991020, setInfo.maxReqCount);
                Unit.UnitStringUI.Set(unit_String, 1,   991021);
                Unit.UnitStringUI.Set(unit_String, 2,   991022);
                Unit.UnitStringUI.Set(unit_String, 3,   991038);
            }
            break;
        }
    }

    // 스크롤 적용
    private void                ApplyScroll(List<FriendBase> list)
    {
        if (null == unit_Scroll)
            return;

        // 스크롤 비우기
        unit_Scroll.RemoveAll();

        // A null list counts as empty, so it shows the empty group and disables reject-all.
        int cnt = list != null ? list.Count : 0;

        // 빈 상태 처리
        if (cnt <= 0)
        {
            ApplyEmptyState(true);
            return;
        }

        // 비어있지 않은 상태로 설정
        ApplyEmptyState(false);

        // Read once so every row gets the same tab, which decides its button group and label
        // format.
        FriendBox.ReqSubTab curTab  = setInfo.curReqTab;

        for (int i = 0; i < cnt; ++i)
        {
            // 추가
            FriendReqListItemUI itemUI = unit_Scroll.AddItem<FriendReqListItemUI>();

            if (null != itemUI)
            {
                // Callbacks are set before Apply; each row reports only an accountID and this
                // panel decides what it means for the current tab.
                itemUI.onAction     = OnAction;
                itemUI.onCancel     = OnCancel;
                itemUI.onDetail     = OnDetail;

                itemUI.Apply(curTab, list[i]);
            }
        }

        unit_Scroll.ResetPosition();
    }

    private void                SetCountText()
    {
        int         curCount    = 0;
        int         maxCount    = 0;

        // Counts come from the manager's lists and maxima from FriendDefineTBL; for example 3
        // received requests against a ListAcceptMax of 30 shows 3/30. A tab outside Recv and Send
        // shows 0/0.
        switch(setInfo.curReqTab)
        {
            case FriendBox.ReqSubTab.Recv:
                curCount    = setInfo.friendMgr.reqRecvList.Count;
                maxCount    = FriendDefineTBL.GetData(FriendDefineData.ListAcceptMax);
            break;
            
            case FriendBox.ReqSubTab.Send:
                curCount    = setInfo.friendMgr.reqSendList.Count;
                maxCount    = FriendDefineTBL.GetData(FriendDefineData.ListSendMax);
            break;
        }

        UIUtil.SetText(text_Count, string.Format("{0}/{1}", curCount, maxCount));
    }

    private void                ApplyToolTip(FriendBox.ReqSubTab tab)
    {
        if (null == ui_ToolTip)
            return;

        switch(tab)
        {
            case FriendBox.ReqSubTab.Recv: ui_ToolTip.SetString(991023, setInfo.autoRejectDay);   break;
            case FriendBox.ReqSubTab.Send: ui_ToolTip.SetString(991024, setInfo.autoRejectDay);   break;
        }
    }

    // 빈 상태
    private void                ApplyEmptyState(bool bEmpty)
    {
        UIUtil.SetActive(go_EmptyGroup, bEmpty);
        // Reject-all is usable only while rows are listed; this is what re-enables the button that
        // Apply disabled.
        UIUtil.SetButtonEnabled(button_RejectAll, !bEmpty);
    }

    // 탭 버튼 액션
    private void                OnSelectTab(FriendBox.ReqSubTab tab)
    {
        // Stores the tab and sends the list request for it; buttons, strings and rows change on
        // the next Refresh, not here.
        setInfo.curReqTab   = tab;

        // 목록 요청
        switch (setInfo.curReqTab)
        {
            case FriendBox.ReqSubTab.Recv:
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_REQUEST_RECV_LIST();
            break;
            
            case FriendBox.ReqSubTab.Send:
                Singleton<DataGlobalProtocol>.Inst.OnSend_R_FRIEND_REQUEST_SEND_LIST();
            break;
        }
    }

    // 팝업에 들어가는 소셜액션
    private void                OnAction(int friendID)
    {
        // Only the Recv tab has an action, accepting the request; on the Send tab a row's action
        // callback does nothing.
        switch (setInfo.curReqTab)
        {
            case FriendBox.ReqSubTab.Recv:
            {
                if (onAcceptRecv != null)
                    onAcceptRecv(friendID);
            }
            break;
        }
    }

    // 팝업에 들어가는 캔슬 액션
    private void                OnCancel(int friendID)
    {
        // The same row cancel button rejects a received request or cancels a sent one, depending
        // on the current tab.
        switch (setInfo.curReqTab)
        {
            case FriendBox.ReqSubTab.Recv:
            {
                if (onRejectRecv != null)
                    onRejectRecv(friendID);
            }
            break;

            case FriendBox.ReqSubTab.Send:
            {
                if (onCancelSend != null)
                    onCancelSend(friendID);
            }
            break;
        }

    }

    // 상세정보
    private void                OnDetail(int friendID)
    {
        if (onDetailBox != null)
            onDetailBox(friendID);
    }

    // 받은 친구 리스트 탭
    public   void                 OnClickRecvTab()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        OnSelectTab(FriendBox.ReqSubTab.Recv);
    }

    // 보낸 친구 리스트 탭
    public   void                 OnClickSendTab()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        OnSelectTab(FriendBox.ReqSubTab.Send);
    }

    // 모두 거절/취소
    public  void                OnClickCancelAll()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // One button serves both tabs: it rejects all on Recv and cancels all on Send.
        switch(setInfo.curReqTab)
        {
            case FriendBox.ReqSubTab.Recv:
            {
                if (onRejectAll != null)
                    onRejectAll();
            }
            break;

            case FriendBox.ReqSubTab.Send:
            {
                if (onCancelAll != null)
                    onCancelAll();
            }
            break;
        }
    }
}
