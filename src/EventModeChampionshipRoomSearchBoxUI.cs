/*
 * Lets the player pick championship room filters and returns them to a caller. Apply stores the
 * callback and resets the type selector. OnClickSearch copies the selector's cost, entry, inning
 * and player-type TIDs into the championship manager's shared roomSearchInfo. It then passes the
 * selector's own searchInfo to onSearch and hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventModeChampionshipRoomSearchBoxUI : UIBase
{
    public class SetInfo
    {
        public System.Action<EventMode.Championship.RoomSearchInfo> onSearch;
    }

    [SerializeField] Text text_ButtonName;
    [SerializeField] Text text_Desc;

    [SerializeField] PopupFrameUI popupFrameUI;
    [SerializeField] EventModeChampionshipRoomTypeSelectorUI typeSelectorUI;

    /// <summary>
    /// Holds the onSearch callback from the most recent Apply.
    /// </summary>
    private SetInfo setInfo;

    /// <summary>
    /// Returns the opened popup, or null if it could not be created.
    /// </summary>
    public static EventModeChampionshipRoomSearchBoxUI Open(SetInfo setInfo)
    {
        EventModeChampionshipRoomSearchBoxUI ui = MainUI.ActiveUI<EventModeChampionshipRoomSearchBoxUI>(
            UI.EventModeChampionshipRoomSearchBoxUI,
            new UIResc("EventMode", "Championship", "EventModeChampionshipRoomSearchBoxUI"),
            920, false, false);

        if (null != ui)
        {
            ui.Apply(setInfo);
            ui.SetActive(true);
        }

        return ui;
    }

    public static void Close()
    {
        EventModeChampionshipRoomSearchBoxUI ui = MainUI.GetUI<EventModeChampionshipRoomSearchBoxUI>(UI.EventModeChampionshipRoomSearchBoxUI);

        if (null != ui)
        {
            ui.ClosePopup();
        }
    }

    public override void Init()
    {
        base.Init();


        if (null != typeSelectorUI)
        {
            typeSelectorUI.Init();
        }
        if (null != popupFrameUI)
        {
            popupFrameUI.Init();
            popupFrameUI.Apply(950585);
        }
        UIUtil.SetText(text_Desc, Manage.Utility.GetString(950586));    // 찾고자 하는 룸으로 필터링 할 수 있습니다.
        UIUtil.SetText(text_ButtonName, Manage.Utility.GetString(950587));  // 검색
    }
    

    public override bool Shuts()
    {
        ClosePopup();

        return true;
    }
    #region 외부인터페이스

    public void Apply(SetInfo setInfo)
    {
        this.setInfo = setInfo;

        // 텝 셀렉터 초기화
        if (null != typeSelectorUI)
        {
            // Resetting on every Apply means a reopened popup starts from whatever the selector's
            // Reset sets, not from the last search.
            typeSelectorUI.Reset();
        }
    }

    public void OnClickSearch()
    {
        if (setInfo.onSearch != null)
        {
            // The four TIDs reach the manager only when a callback exists, so the stored search
            // changes only for searches that are reported.
            Singleton<EventModeManager>.Inst.champMgr.roomSearchInfo.costTID = typeSelectorUI.searchInfo.costTID;
            Singleton<EventModeManager>.Inst.champMgr.roomSearchInfo.entryTID = typeSelectorUI.searchInfo.entryTID;
            Singleton<EventModeManager>.Inst.champMgr.roomSearchInfo.inningTID = typeSelectorUI.searchInfo.inningTID;
            Singleton<EventModeManager>.Inst.champMgr.roomSearchInfo.playerTypeTID = typeSelectorUI.searchInfo.playerTypeTID;

            setInfo.onSearch(typeSelectorUI.searchInfo);
        }

        // The popup closes whether or not a callback was set.
        ClosePopup();
    }

    public void ClosePopup()
    {
        // Closing only hides the object; setInfo and the selector's state remain until the next
        // Apply.
        SetActive(false);
    }
    #endregion
}
