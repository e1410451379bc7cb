using UnityEngine;

/// <summary>
/// The event mode scene's root: the championship's parts (lobby, room, match start and result,
/// end result) under one screen, opened at the part that AppScene.Load asked for.
/// </summary>
public class EventModeScene : MonoBehaviour, IScene
{
    public EventModeSceneUI         sceneUI         { get; private set; }
    public EventModeSceneProtocol   sceneProtocol   { get; private set; }
    public EventModeSceneManager    sceneMgr        { get; private set; }

    void Start()
    {
        AppScene.Push(this);

        // The championship manager is built once; a room joined before this scene opened stays.
        if (null == Singleton<EventModeManager>.Inst.champMgr)
            Singleton<EventModeManager>.Inst.Initialize();

        sceneUI = MainUI.ActiveUI<EventModeSceneUI>(UI.EventModeScene, new UIResc("EventMode", "EventModeSceneUI"), 1, true, false);

        sceneProtocol = new EventModeSceneProtocol();
        sceneProtocol.Initialize(this);

        sceneMgr = new EventModeSceneManager();
        sceneMgr.Add(EventModeSubScene.Type.ChampCustomLobby, new EventModeChampionshipLobbyScene(this, EventModeSubScene.Type.ChampCustomLobby, true, true));
        sceneMgr.Add(EventModeSubScene.Type.ChampCustompRoom, new EventModeChampionshipRoomScene(this, EventModeSubScene.Type.ChampCustompRoom, false, true));
        sceneMgr.Add(EventModeSubScene.Type.ChampCustomMatchStart, new EventModeChampionshipMatchStartScene(this, EventModeSubScene.Type.ChampCustomMatchStart, false, false));
        sceneMgr.Add(EventModeSubScene.Type.ChampCustomMatchResult, new EventModeChampionshipMatchResultScene(this, EventModeSubScene.Type.ChampCustomMatchResult, false, false));
        sceneMgr.Add(EventModeSubScene.Type.ChampCustomResult, new EventModeChampionshipResultScene(this, EventModeSubScene.Type.ChampCustomResult, false, false));

        ChangeSubScene((EventModeSubScene.Type)Singleton<AppScene>.Inst.subSceneType, true);
    }

    void Update()
    {
        if (null != sceneMgr)
            sceneMgr.Update();
    }

    void OnDestroy()
    {
        if (null != sceneMgr)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }
        if (null != sceneUI)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
        if (null != sceneProtocol)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }
    }

    /// <summary>Leaves the current part for type (MainMenu leaves the scene for the main menu); with force the current part is entered again.</summary>
    public void ChangeSubScene(EventModeSubScene.Type type, bool force = false)
    {
        if (EventModeSubScene.Type.MainMenu == type)
        {
            AppScene.Load(SceneType.MainMenuScene);
            return;
        }
        sceneMgr.Change(type, force);
    }

    /// <summary>The room's prize pool and the winner's and runner-up's shares.</summary>
    public void OnDetailReward()
    {
        EventMode.ChampionshipManager champMgr = Singleton<EventModeManager>.Inst.champMgr;
        EventModeChampionshipRewardDetailBoxUI.SetInfo setInfo = new EventModeChampionshipRewardDetailBoxUI.SetInfo();
        setInfo.totalGold = champMgr.totalGold;
        if (null != champMgr.roomInfo.costData)
        {
            ChampionshipCustomResultRankData winner = ChampionshipCustomResultRankTBL.GetData((int)champMgr.roomInfo.champType, champMgr.roomInfo.costData.TID, ChampionshipCustomResultRankData.RankType.Winner);
            ChampionshipCustomResultRankData second = ChampionshipCustomResultRankTBL.GetData((int)champMgr.roomInfo.champType, champMgr.roomInfo.costData.TID, ChampionshipCustomResultRankData.RankType.Second);
            setInfo.winnerRate = null != winner ? winner.resultRate : 0;
            setInfo.semiRate = null != second ? second.resultRate : 0;
        }
        EventModeChampionshipRewardDetailBoxUI.Open(setInfo);
    }

    /// <summary>The player's championship team in the lineup pop-up; changes go to the server as lineup swaps.</summary>
    public void OnLineupPopup()
    {
        EventMode.ChampionshipManager champMgr = Singleton<EventModeManager>.Inst.champMgr;
        EventModeChampionshipLineupBoxUI.SetInfo setInfo = new EventModeChampionshipLineupBoxUI.SetInfo();
        setInfo.modeType = champMgr.roomInfo.modeType;
        setInfo.teamTID = champMgr.teamInfo.teamTID;
        setInfo.teamRoster = champMgr.teamInfo.teamRoster;
        setInfo.isUserTeam = true;
        setInfo.onSwapPlayer = OnSwapPlayer;
        EventModeChampionshipLineupBoxUI.Open(setInfo);
    }

    /// <summary>Only lineup-to-lineup swaps are sent; any other drag is refused.</summary>
    public void OnSwapPlayer(Roster roster, int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster)
    {
        if (srcRoster != RosterType.Lineup || dstRoster != RosterType.Lineup)
        {
            LineupChangeUI.Close(false);
            MessageBoxUI.Open(MsgType.Ok, 990126);
            return;
        }
        sceneProtocol.OnSend_R_MYCLUB_LINEUP_SWAP(srcUID, dstUID);
    }

    public bool OnBack()
    {
        EventModeSubScene current = null == sceneMgr ? null : sceneMgr.currentObject as EventModeSubScene;
        return null != current && current.Back();
    }

    public bool OnMove(int subScene, int subTab = 0)
    {
        return false;
    }
}
