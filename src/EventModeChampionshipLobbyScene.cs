
/// <summary>
/// Lobby sub scene of the championship event mode: on Enter it activates its UI, wires the UI's
/// callbacks to its handlers and requests the first page of rooms. Room creation, search and direct
/// entrance open boxes whose results come back here and go out as championship requests through
/// sceneProtocol. Entering a room looks it up in the championship manager's room list and asks for
/// a password first when the room is secret. Paging goes to the default list or to a search,
/// depending on the UI's page view type, with 1-based start indexes.
/// </summary>
public class EventModeChampionshipLobbyScene : EventModeSubScene, IScene
{
    public EventModeChampionshipLobbyScene(EventModeScene _scene, EventModeSubScene.Type _type, bool bRootScene, bool bBackScene) 
        : base(_scene, _type, bRootScene, bBackScene)
    {
    }

    // reference 
    public EventModeChampionshipLobbySceneUI subSceneUI { get; private set; }

    public override void Enter()
    {
        base.Enter();

        Initialize();
    }

    public override void Execute()
    {
        base.Execute();
    }

    /// <summary>
    /// The UI is released only if Initialize had activated it.
    /// </summary>
    public override void Exit()
    {
        if (null != subSceneUI)
        {
            sceneUI.InactiveSubSceneUI<EventModeChampionshipLobbySceneUI>(EventModeSceneUI.UIType.ChampionshipLobby);
            subSceneUI = null;
        }

        base.Exit();
    }

    /// <summary>
    /// Back always moves to the main menu sub scene and reports it was handled.
    /// </summary>
    public override bool Back()
    {
        scene.ChangeSubScene(EventModeSubScene.Type.MainMenu, true);
        return true;
    }

    public override void Adjust()
    {
        base.Adjust();
    }

    /// <summary>
    /// Return false, leaving back and move requests for other handlers.
    /// </summary>
    public bool OnBack()
    {
        return false;
    }

    public bool OnMove(int subScene, int subTab)
    {
        return false;
    }

    private void OnBackInTopBar()
    {
        Back();
    }

    private bool Initialize()
    {
        subSceneUI = sceneUI.ActiveSubSceneUI<EventModeChampionshipLobbySceneUI>(EventModeSceneUI.UIType.ChampionshipLobby);
        if (null != subSceneUI)
        {
            // Each entry starts in the default list view.
            subSceneUI.SetPageViewType(EventModeChampionshipLobbySceneUI.PageViewType.Default);
            subSceneUI.onCreateRoom = OnCreateRoom;
            subSceneUI.onSearchRoom = OnSearchRoom;
            subSceneUI.onIntpuRoomNo = OnInputRoomNo;
            subSceneUI.onEnterRoom = OnEnterRoom;
            subSceneUI.onEnterViewer = OnEnterViewer;
            subSceneUI.onReqPage = OnReqPage;

            // 방만들기 UI 캐싱               
            EventModeChampionshipCustomRoomCreationBoxUI.Caching(EventModeChampionshipCustomRoomCreationBoxUI.GetSetInfo());
        }

        MainTopUI.Active(950002, OnBackInTopBar);
        // The first page starts at index 1 and asks for as many rooms as the UI has rows.
        sceneProtocol.OnSend_R_CHAMP_DEFAULT_LIST(1, subSceneUI.pageItemCount);

        return true;
    }

    //  방 만들기
    public void OnCreateRoom()
    {
        EventMode.Championship.CustomRoomCreation.SetInfo setInfo = new EventMode.Championship.CustomRoomCreation.SetInfo();
        setInfo.onOpenChampionship = OnOpenChampionship;

        EventModeChampionshipCustomRoomCreationBoxUI.Open(setInfo);
    }

    //  방 검색
    public void OnSearchRoom()
    {
        EventModeChampionshipRoomSearchBoxUI.SetInfo setInfo = new EventModeChampionshipRoomSearchBoxUI.SetInfo();
        setInfo.onSearch = OnSearch;

        EventModeChampionshipRoomSearchBoxUI.Open(setInfo);
    }

    //  다이렉트 입장
    public void OnInputRoomNo()
    {
        EventModeChampionshipDirectEntranceBoxUI.SetInfo setInfo = new EventModeChampionshipDirectEntranceBoxUI.SetInfo();
        setInfo.onCheckSecret = OnCheckSecret;

        EventModeChampionshipDirectEntranceBoxUI.Open(setInfo);
    }

    //  방 만들기 - 오픈챔피언십
    public void OnOpenChampionship(EventMode.Championship.RoomSetInfo setInfo)
    {
        sceneProtocol.OnSend_R_CHAMP_CREATE(setInfo);
    }

    //  방 클릭 - 관전
    private void OnEnterViewer(int roomID)
    {
        // Watching a room only shows message 950105 and sends no request.
        MessageBoxUI.Open(MsgType.Ok, 950105);
    }

    //  방 클릭 - 입장요청
    private void OnEnterRoom(int roomID)
    {
        // The room must be in the current page's list; if not, message 950524 is shown.
        EventMode.Championship.RoomInfo roomInfo = champMgr.roomList.Find(roomID);
        if (null == roomInfo)
        {
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(950524));
            return;
        }

        if (roomInfo.isSecret)
        {
            // 비밀번호 입력
            EventMode.Championship.RoomPasswordInput.SetInfo setInfo = EventModeChampionshipRoomPasswordInputBoxUI.GetSetInfo();
            setInfo.roomID = roomInfo.roomID;
            // The room's password is handed to the input box along with the room ID.
            setInfo.password = roomInfo.password;
            setInfo.onEnterSecretRoom = OnEnterSecretRoom;

            EventModeChampionshipRoomPasswordInputBoxUI.Open(setInfo);
        }
        else
        {
            // Rooms without a secret go straight to the join step with password 0.
            OnEnterSecretRoom(roomID, 0);
        }
    }

    //  비번방 - 입장요청
    private void OnEnterSecretRoom(int roomID, int password)
    {
        // EnterRoom is called first because the join request reads the room ID and password back
        // from the manager.
        champMgr.EnterRoom(roomID, password);
        sceneProtocol.OnSend_R_CHAMP_JOININFO(champMgr.roomID, champMgr.joinPassword);
    }

    //  방 리스트 페이징
    private void OnReqPage(int startIdx, int reqCount)
    {
        switch (subSceneUI.pageViewType)
        {
            case EventModeChampionshipLobbySceneUI.PageViewType.Default:
                sceneProtocol.OnSend_R_CHAMP_DEFAULT_LIST(startIdx, reqCount);
                break;

            case EventModeChampionshipLobbySceneUI.PageViewType.Search:
                // Search paging keeps the last search info in the manager and only changes its
                // start index and count.
                champMgr.roomSearchInfo.startRoomIndex = startIdx;
                champMgr.roomSearchInfo.roomCount = reqCount;
                sceneProtocol.OnSend_R_CHAMP_SEARCH(champMgr.roomSearchInfo);
                break;
        }
    }

    //  검색 요청
    private void OnSearch(EventMode.Championship.RoomSearchInfo roomSearchInfo)
    {
        if (null == subSceneUI)
            return;

        subSceneUI.SetPageViewType(EventModeChampionshipLobbySceneUI.PageViewType.Search);

        // A new search switches the UI to search view and restarts at index 1 with one page of
        // rows.
        roomSearchInfo.startRoomIndex = 1;
        roomSearchInfo.roomCount = subSceneUI.pageItemCount;
        sceneProtocol.OnSend_R_CHAMP_SEARCH(roomSearchInfo);
    }

    //  방번 확인
    private void OnCheckSecret(int roomID)
    {
        sceneProtocol.OnSend_R_CHAMP_SECRET_CHECK(roomID);
    }
}
