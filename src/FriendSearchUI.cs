/*
 * Runs the friend search tab: a recommendation list in a scroll of FriendSearchItemUI rows, a
 * search field, and a refresh button with a cooldown. Apply stores the shared SetInfo, clears the
 * search text and calls Refresh, which rebuilds the rows from GetRecommandList capped by RecomMax
 * and updates the search button. Update watches setInfo.timer each frame to show the cooldown and
 * lock the refresh button. Refresh and search clicks only invoke onRefresh and onSearch; the list
 * changes when Refresh runs again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 팔로우 UI
public class FriendSearchUI : FriendTabUI
{
    [SerializeField]    private Unit.UnitStringUI               unit_String;    // 유닛 스트링
    [SerializeField]    private Unit.UnitScrollRectUI           unit_Scroll;    // 스크롤
    [SerializeField]    private InputField                      input_Search;   // 검색 인풋 필드

    [SerializeField]    private GameObject                      go_EmptyGroup;  // 빈 상태

    [SerializeField]    private Text                            text_Refresh;   // 갱신 문구
    [SerializeField]    private Button                          button_Refresh; // 갱신
    [SerializeField]    private Button                          button_Search;  // 검색

    [SerializeField]    private ToolTipUI                       toolTipUI;      // 툴팁 UI

    public  System.Action<int>              onRequest;  // 친구요청
    public  System.Action<int>              onDetailBox;// 상세보기
    public  System.Action                   onRefresh;  // 갱신
    public  System.Action<string>           onSearch;   // 검색

    /// <summary>
    /// True while the cooldown is running, so the ready text and the button enable are written once
    /// when it ends rather than every frame.
    /// </summary>
    private bool                            isRefresh   = false;

    // 초기화
    public override void        Init()
    {
        // 상속
        base.Init();

        // 툴팁 UI
        if(null != toolTipUI)
            toolTipUI.Init();
    }

    // 적용
    public override void        Apply(FriendBox.SetInfo setInfo)
    {
        // 정보 설정
        base.Apply(setInfo);

        if (setInfo == null )
            return;

        ApplyString();

        // 툴팁
        if (null != toolTipUI)
            toolTipUI.Apply(991092, ToolTipRC.Pivot.RightTop);

        // 인풋 필드 초기화
        UIUtil.SetText(input_Search, string.Empty);

        // The input is cleared first, so ApplySearchState inside Refresh leaves the search button
        // disabled.
        Refresh();
    }

    // UI 리프레시
    public override void        Refresh()
    {
        if (setInfo == null)
            return;

        // RecomMax caps how many recommendations are asked of the manager.
        int max = FriendDefineTBL.GetData(FriendDefineData.RecomMax);
        ApplyScroll(setInfo.friendMgr.GetRecommandList(max));

        ApplySearchState();
    }
    
    void                        Update()
    {
        // Update runs from the first frame; before Apply setInfo is null.
        if (setInfo == null)
            return;

        if (setInfo.timer.isExpire)
        {
            // If the timer was already expired when Update first ran, isRefresh is false and the
            // label and button are left as they are.
            if (isRefresh)
            {
                UIUtil.SetText(text_Refresh, Manage.Utility.GetString(991031));
                UIUtil.SetButtonEnabled(button_Refresh, true);

                isRefresh   = false;
            }
        }
        else
        {
            // The label shows seconds + 1, so 0 remaining seconds reads 1; the button stays
            // disabled and isRefresh marks that the ready state must be restored later.
            UIUtil.SetText(text_Refresh, Manage.Utility.GetStringFormat(991032, setInfo.timer.seconds + 1).ToString());
            UIUtil.SetButtonEnabled(button_Refresh, false);

            isRefresh   = true;
        }
    }

    private void                ApplyString()
    {
        Unit.UnitStringUI.Set(unit_String, 0, 991029);
        Unit.UnitStringUI.Set(unit_String, 1, 991030);
        Unit.UnitStringUI.Set(unit_String, 2, 991031);
        Unit.UnitStringUI.Set(unit_String, 3, 991039);
    }

    // 스크롤 적용
    private void                ApplyScroll(List<FriendSearch> list)
    {
        if (null == unit_Scroll)
            return;

        // 스크롤 비우기
        unit_Scroll.RemoveAll();

        // A null list counts as empty and shows the empty group.
        int cnt = list != null ? list.Count: 0;

        // 빈 상태 처리
        if (cnt <= 0)
        {
            ApplyEmptyState(true);
            return;
        }
        
        // 비어있지 않은 상태로 설정
        ApplyEmptyState(false);

        for (int i = 0; i < cnt; ++i)
        {
            // 추가
            FriendSearchItemUI itemUI = unit_Scroll.AddItem<FriendSearchItemUI>();

            if (null != itemUI)
            {
                itemUI.onAction    = OnAction;
                itemUI.onDetail    = OnDetail;

                itemUI.Apply(list[i]);
            }
        }

        unit_Scroll.ResetPosition();
    }

    // 빈 상태
    private void                ApplyEmptyState(bool bEmpty)
    {
        UIUtil.SetActive(go_EmptyGroup, bEmpty);
    }

    private void                ApplySearchState()
    {
        // The search button needs non-empty text; whitespace alone still enables it.
        bool bSearch    = !string.IsNullOrEmpty(input_Search.text);

        UIUtil.SetButtonEnabled(button_Search, bSearch);
    }

    // 팝업에 들어가는 소셜액션
    private void                OnAction(int friendID)
    {
        if (onRequest != null)
            onRequest(friendID);
    }

    // 상세정보
    private void                OnDetail(int friendID)
    {
        if (onDetailBox != null)
            onDetailBox(friendID);
    }

    /// <summary>
    /// The submitted text is not used; the field's current text decides the state.
    /// </summary>
    public   void               OnSubmitInputField(string inputText)
    {
        ApplySearchState();
    }

    // 갱신
    public   void               OnClickRefresh()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onRefresh != null)
            onRefresh();
    }

    public   void                OnClickSearch()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Passes the field text exactly as typed.
        if (onSearch != null)
            onSearch(input_Search.text);
    }
}
