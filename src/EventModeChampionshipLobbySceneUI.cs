/*
 * Lobby screen of the championship event mode: it shows one page of rooms in a fixed set of row
 * widgets, keeps the current and last page numbers, and raises callbacks that the lobby scene sets
 * for paging, refresh, create, search and direct entrance. Rooms are read from the championship
 * manager's room list each time Apply runs. Refresh is locked for five seconds, with a countdown
 * that Update draws every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventModeChampionshipLobbySceneUI : UIBase
{
    public enum PageViewType
    {
        Default,
        Search,
    }

    [SerializeField]
    private GameObject go_EmptyGroup;
    [SerializeField]
    private Unit.UnitStringUI unit_Strings;
    [SerializeField]
    private ChampionshipRoomListItemUI[] ui_Rooms;
    [SerializeField]
    private Text text_Page;
    [SerializeField]
    private Button button_Prev;
    [SerializeField]
    private Button button_Next;
    [SerializeField]
    private Button button_Refresh;
    [SerializeField]
    private Text text_Refresh;

    //  Runtime Data
    private int curPage;
    private int maxPage;
    private EventMode.Championship.RoomList roomList;

    private bool isRefresh;
    private ExpireTimer refreshTimer = new ExpireTimer();

    /// <summary>
    /// The page size is the number of row widgets, so requests and page math use it as the count
    /// per page.
    /// </summary>
    public int pageItemCount
    {
        get { return ui_Rooms == null ? 0 : ui_Rooms.Length; }
    }

    public int curStartIdx { get; set; }
    public PageViewType pageViewType { get; private set; }
    public System.Action<int, int> onReqPage { get; set; }
    public System.Action onCreateRoom { get; set; }
    public System.Action onSearchRoom { get; set; }
    public System.Action onIntpuRoomNo { get; set; }
    public System.Action<int> onEnterRoom { get; set; }
    public System.Action<int> onEnterViewer { get; set; }

    private EventMode.ChampionshipManager champMgr { get { return Singleton<EventModeManager>.Inst.champMgr; } }

    public override void Init()
    {
        base.Init();

        // string
        InitString();

        // room
        foreach (var item in ui_Rooms)
        {
            // reference
            item.Init();
            // clear 
            item.Apply(null);
        }

        // The timer starts at 0 and isRefresh is false, so the refresh button starts idle.
        isRefresh = false;
        refreshTimer.Active(0);
        UIUtil.SetText(text_Refresh, 950099);

        // 페이징 버튼 enable false, visible false
        UIUtil.SetActive(text_Page, false);
        UIUtil.SetActive(button_Prev, false);
        UIUtil.SetActive(button_Next, false);
        UIUtil.SetButtonEnabled(button_Prev, false);
        UIUtil.SetButtonEnabled(button_Next, false);
    }

    public void Apply(int startIdx, int maxListCount)
    {
        curStartIdx = startIdx;
        // With the 1-based start indexes this UI requests, a page size of 10 maps start 1 to page
        // 1 and start 11 to page 2; zero or less gives 0.
        curPage = (startIdx <= 0) ? 0 : 1 + (startIdx / pageItemCount);

        // A total of 0 or 1 gives one page; otherwise the total is divided by the page size and
        // rounded up, so 25 rooms at 10 per page gives 3.
        maxPage = (maxListCount - 1) <= 0 ? 1 : Mathf.CeilToInt(maxListCount / (float)pageItemCount);

        RefreshPage();

        ApplyItems(champMgr.roomList);
    }

    public void Update()
    {
        if (false == isRefresh)
            return;

        // The shown countdown adds 1 to the timer's seconds.
        UIUtil.SetText(text_Refresh, 950100, (refreshTimer.seconds + 1));

        // When the lock expires the label is reset and the button is enabled again.
        if (refreshTimer.isExpire)
        {
            isRefresh = false;
            UIUtil.SetText(text_Refresh, 950099);
            UIUtil.SetButtonEnabled(button_Refresh, true);
        }
    }

    private void InitString()
    {
        Unit.UnitStringUI.Set(unit_Strings, 0, 950019);
        Unit.UnitStringUI.Set(unit_Strings, 1, 950020);

        Unit.UnitStringUI.Set(unit_Strings, 2, 950116);
        Unit.UnitStringUI.Set(unit_Strings, 3, 950117);
        Unit.UnitStringUI.Set(unit_Strings, 4, 950118);
        Unit.UnitStringUI.Set(unit_Strings, 5, 950119);
        Unit.UnitStringUI.Set(unit_Strings, 6, 950120);
        Unit.UnitStringUI.Set(unit_Strings, 7, 950121);
        Unit.UnitStringUI.Set(unit_Strings, 8, 950122);
        Unit.UnitStringUI.Set(unit_Strings, 9, 950123);

        Unit.UnitStringUI.Set(unit_Strings, 10, 950124);
    }

    private void ResetItems()
    {
        foreach (var item in ui_Rooms)
            item.Apply(null);
    }

    private void ApplyItems(EventMode.Championship.RoomList roomList)
    {
        // reset
        ResetItems();

        // Rows are cleared first so a shorter list leaves no stale rooms; an empty or null list
        // only shows the empty group.
        if (null == roomList || roomList.Count <= 0)
        {
            UIUtil.SetActive(go_EmptyGroup, true);
            return;
        }

        UIUtil.SetActive(go_EmptyGroup, false);

        // Only as many rooms as there are rows are shown, and each filled row is wired to forward
        // room clicks.
        int rd_end = Mathf.Min(roomList.Count, pageItemCount);
        for (int rd = 0; rd < rd_end; rd++)
        {
            ui_Rooms[rd].Apply(roomList[rd]);
            ui_Rooms[rd].onEnterRoom = OnEnterRoom;
        }
    }

    private void RefreshPage()
    {
        UIUtil.SetActive(text_Page, true);
        UIUtil.SetActive(button_Prev, true);
        UIUtil.SetActive(button_Next, true);

        UIUtil.SetText(text_Page, "{0}/{1}", curPage, maxPage);
        // Prev is enabled past page 1 and Next before the last page.
        UIUtil.SetButtonEnabled(button_Prev, 1 < curPage);
        UIUtil.SetButtonEnabled(button_Next, curPage < maxPage);
    }

    private int GetPageNo(int incPage)
    {
        // The target page is clamped to 1 through maxPage.
        return Mathf.Clamp(curPage + incPage, 1, maxPage);
    }

    private void OnEnterRoom(int roomID)
    {
        if (null != onEnterRoom)
            onEnterRoom(roomID);
    }

    private void OnEnterViewer(int roomID)
    {
        if (null != onEnterViewer)
            onEnterViewer(roomID);
    }

    public void SetPageViewType(PageViewType pageViewType)
    {
        this.pageViewType = pageViewType;
    }

    #region MSG
    public void OnClickNextPage()
    {
        if (null != onReqPage)
        {
            int pageNo = GetPageNo(+1);
            // The page number becomes a 1-based start index: page 2 with 10 rows requests from 11.
            onReqPage(((pageNo - 1) * pageItemCount) + 1, pageItemCount);
        }
    }

    public void OnClickPrevPage()
    {
        if (null != onReqPage)
        {
            int pageNo = GetPageNo(-1);
            onReqPage(((pageNo - 1) * pageItemCount) + 1, pageItemCount);
        }
    }

    //  방 만들기
    public void OnClickCreate()
    {
        if (null != onCreateRoom)
            onCreateRoom();
    }

    //  방 검색
    public void OnClickSearch()
    {
        if (null != onSearchRoom)
            onSearchRoom();
    }

    //  새로고침
    public void OnClickRefresh()
    {
        if (null != onReqPage)
        {
            // Refresh always asks for the first page, then disables the button for five seconds.
            onReqPage(1, pageItemCount);

            isRefresh = true;
            refreshTimer.Active(5); // 5초 동안
            UIUtil.SetButtonEnabled(button_Refresh, false);
        }
    }

    //  다이렉트 입장
    public void OnClickInputRoomNo()
    {
        if (null != onIntpuRoomNo)
            onIntpuRoomNo();
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    #endregion // MSG
}
