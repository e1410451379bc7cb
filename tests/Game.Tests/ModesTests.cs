extern alias server;
using System;
using System.Linq;
using System.Threading;
using Net;
using UnityEngine;
using Xunit;
using Server = server::GameServer;

// The three modes' scenes (QuickMatchScene, EventModeScene, ChallengeScene) as start/ registers
// them, after an account is logged in on the server stand-in in-process.
public class ModesTests
{
    static Server.Server game;

    public ModesTests() { TestWorld.Reset(); }

    /// <summary> Runs frames until done says so (or a frame limit). </summary>
    static void FramesUntil(Func<bool> done, int limit = 300)
    {
        for (int i = 0; i < limit && !done(); i++) { Engine.Frame(); Thread.Sleep(2); }
    }

    // The screens' prefabs have a slot for each of the quick match's bookmarks, each of the
    // scoreboard's 12 innings and each compared stat, where the engine stand-in's placeholder
    // arrays have fewer: the tests give them 12 (TestWorld.Reset gives the stand-in its own back).

    static void Done() { game.Stop(); }

    /// <summary> Logged in as the login leaves it (TestWorld.LoggedIn); from here the engine's faults throw (Done stops the server). </summary>
    static void LogIn()
    {
        Skip.If(null == Resources.Load<GameObject>("PopupFrame").GetComponent<PopupFrameRC>(), "the engine stand-in's placeholder prefabs have no components of the game yet");
        Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
        game = TestWorld.LoggedIn(Server.State.Seed(null), GameGlobal.GetDeviceID());
        Engine.ThrowExceptions = true;
    }

    /// <summary> Plays the loaded game short (TestWorld.ShortGame) until its exit has left the match scene; whether the game came to its end. </summary>
    static bool PlayToTheEnd(bool myWin = true)
    {
        bool ended = false;
        FramesUntil(() => AppScene.scene is GamePlayScene);
        for (int i = 0; i < 20000 && !TestWorld.ShortGame(myWin); i++)
        {
            ended |= Match.Instance.gameMgr.GetGameState() == Match.GameStateType.GameEnd;
            Engine.Frame();
        }
        return ended;
    }

    /// <summary> Opens a mode's scene as the main menu does, at the part it asks for. </summary>
    static void Open(SceneType scene, Type root, int subScene)
    {
        Engine.RegisterScene(scene.ToString(), root);
        AppScene.Load(scene, subScene, false);
        Engine.Frames(3);
    }

    /// <summary> Opens the challenge scene, as the main menu does, and waits for its lobby. </summary>
    static (ChallengeScene, ChallengeLobbyScene) ChallengeLobby()
    {
        Open(SceneType.ChallengeScene, typeof(ChallengeScene), 0);
        var scene = (ChallengeScene)AppScene.scene;
        var lobby = (ChallengeLobbyScene)scene.sceneMgr.currentObject;
        FramesUntil(() => lobby.subSceneUI.isActive);
        return (scene, lobby);
    }

    static bool MatchLoaded => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GamePlayScene";

    // J16: the mode select opens the prepare screen of a match against the computer; the schedule
    // gives the opponent of my team, the settings and the uniform are applied, and play loads the
    // match; the game's end goes back to the quick match's result screen, which reports it, and
    // the records and statistics show it; a new match from the result is set against the schedule's
    // opponent again, and plays the opponent chosen for it.
    [SkippableFact]
    public void J16_AQuickMatchIsSetUpAndItsResultShowsInTheRecordsAndStatistics()
    {
        LogIn();
        try
        {
            Open(SceneType.QuickMatchScene, typeof(QuickMatchScene), 1);
            QuickMatchScene scene = (QuickMatchScene)AppScene.scene;
            QuickMatchManager mgr = Singleton<QuickMatchManager>.Inst;
            FramesUntil(() => mgr.rosterUpdateTime.Year == 2026);
            Assert.True(scene.sceneUI.quickMatchModeSelectUI.isActive);

            scene.sceneUI.quickMatchModeSelectUI.onClickModeSelect(QuickMatchSubScene.Type.Match_vsAI);
            Assert.True(scene.sceneUI.quickMatchPrepareUI.isActive);
            Assert.Equal(QuickMatchMode.VS_AI, mgr.PlayMode);

            // My team from the team choose screen (the last start team); the schedule gives the opponent.
            scene.sceneUI.OnOpenTeamChoose_H();
            scene.sceneUI.quickMatchTeamSelectUI.OnClickSelectTeam();
            Assert.True(scene.sceneUI.quickMatchPrepareUI.isActive);
            Assert.Equal(103, mgr.MyTeamTID);
            Assert.Equal(102, mgr.OpponentTeamTID);
            // The settings popup's second weather and third time reach the match's settings, and the
            // uniform popup's second uniform for my team.
            scene.sceneUI.quickMatchPrepareUI.OnClickOption();
            // The second play type (4 innings) starts the game in the 6th; the first (9) in the 1st.
            scene.sceneUI.quickMatchSettingUI.OnSelectPlayType(1);
            scene.sceneUI.quickMatchSettingUI.OnClickApply();
            Assert.Equal((6, 9), (mgr.matchDataMgr.setInfo.startInning, mgr.matchDataMgr.setInfo.endInning));
            scene.sceneUI.quickMatchSettingUI.OnSelectPlayType(0);
            scene.sceneUI.quickMatchSettingUI.OnSelectWeather(1);
            scene.sceneUI.quickMatchSettingUI.OnSelectTime(2);
            scene.sceneUI.quickMatchSettingUI.OnClickApply();
            Assert.Equal((int)WeatherType.Clouding, mgr.matchDataMgr.setInfo.weatherTID);
            Assert.Equal((int)TimeType.Night, mgr.matchDataMgr.setInfo.timeTID);
            Assert.Equal(1, mgr.matchDataMgr.setInfo.startInning);
            scene.sceneUI.quickMatchPrepareUI.OnClickUniform();
            QuickMatchUniformItemUI uniform = scene.sceneUI.quickMatchUniformUI.GetComponentsInChildren<QuickMatchUniformItemUI>()[1];
            uniform.OnToggle(true);
            scene.sceneUI.quickMatchUniformUI.OnClickApply();
            Assert.Equal(ItemTBL.GetData(uniform.itemTID).itemEffectValue, mgr.myTeam.uniformTID);

            // Watched, as MatchTests' game: the AI plays both sides (a loader handed in first is kept).
            mgr.matchDataMgr.ApplyGameLoader(new Match.GameLoader { playTypeBegin = Match.PlayType.View, playType = Match.PlayType.View });
            scene.sceneUI.quickMatchPrepareUI.OnClickPlay();
            FramesUntil(() => MatchLoaded);
            Assert.True(MatchLoaded);
            // The match is played on the two prepared teams, mine as the player's.
            Assert.Equal(mgr.MyTeamTID, mgr.matchDataMgr.teamMgr.GetUserTeam().teamTID);
            Assert.Equal(mgr.myTeam.uniformTID, mgr.matchDataMgr.teamMgr.GetUserTeam().teamUniformTID);
            Assert.Equal(mgr.OpponentTeamTID, mgr.matchDataMgr.teamMgr.GetTeam(mgr.OpponentTeamField).teamTID);
            string aiName = mgr.matchDataMgr.teamMgr.GetTeam(mgr.OpponentTeamField).teamName;
            Assert.False(int.TryParse(aiName, out _), aiName);		// the computer's name, not a string id

            // The game, set into the 9th, ends and goes back to the quick match's result.
            Assert.True(PlayToTheEnd());
            FramesUntil(() => AppScene.scene is QuickMatchScene);
            scene = Assert.IsType<QuickMatchScene>(AppScene.scene);
            Assert.True(scene.sceneUI.matchResultUI.isActive);

            // The result reached the server: the records and the statistics show the win.
            FramesUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_QUICKMATCH_AI_MATCH_END));
            scene.sceneUI.quickMatchPrepareUI.onClickRecord();
            FramesUntil(() => scene.sceneUI.recordUI.isActive && mgr.matchRecord[0].lstHistory.Count > 0);
            Assert.Equal(1, mgr.matchRecord[0].lstHistory.Count);
            Assert.True(mgr.matchRecord[0].lstHistory[0].homeScore >= 20);		// my side's (home) runs set in the 1st
            Assert.Equal((int)QuickMatchRecordItemUI.GameResult.Win, mgr.matchRecord[0].lstHistory[0].state);
            Assert.Equal((1, 0, 0), (mgr.matchRecord[0].win, mgr.matchRecord[0].draw, mgr.matchRecord[0].lose));
            int outs = mgr.data.userPitcherRecord[0][(int)PitcherRecord.Type.Outs];
            Assert.True(outs > 0);		// my pitchers' outs of the game (the 9th's at least)
            scene.sceneUI.quickMatchModeSelectUI.onClickStatistics();
            FramesUntil(() => mgr.data.statistic_My != null);
            Assert.Equal(1, mgr.data.statistic_My[0].win);
            Assert.Equal(outs, mgr.data.statistic_My[0].pitcherRec.GetRecord(PitcherRecord.Type.Outs));
            // The statistics box lists each statistic of the table once, the first the win rate.
            var rows = UnityEngine.Object.FindObjectOfType<QuickMatchStatisticsBoxUI>().GetComponentsInChildren<QuickMatchStatisticsItemUI>();
            Assert.Equal(2 * QuickMatchStatisticsTBL.GetMaxIndex(), rows.Length);		// the total and my tabs' rows
            Assert.Equal(StringTBL.GetString(934101), Array.Find(rows[0].GetComponentsInChildren<UnityEngine.UI.Text>(true), t => t.name == "text_Title").text);

            // A second match from the result's rematch, in the same session, plays to its end and is recorded too.
            scene.sceneUI.matchResultUI.OnClickRematch();
            scene.sceneUI.quickMatchPrepareUI.OnClickPlay();
            Assert.True(PlayToTheEnd());
            FramesUntil(() => AppScene.scene is QuickMatchScene);
            FramesUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_QUICKMATCH_AI_MATCH_END));
            scene = (QuickMatchScene)AppScene.scene;
            scene.sceneUI.quickMatchPrepareUI.onClickRecord();
            FramesUntil(() => mgr.matchRecord[0].lstHistory.Count > 1);
            Assert.Equal(2, mgr.matchRecord[0].lstHistory.Count);
            // The record box's G is the team's games, not its players' summed.
            Assert.Equal((2, 2), (mgr.data.userPitcherRecord[0][(int)PitcherRecord.Type.Game], mgr.data.userBatterRecord[0][(int)BatterRecord.Type.Game]));

            // A new match from the result is set against the schedule's opponent (102) again; against
            // the team choose's previous team (101) instead, it plays that team's cards, not the last
            // opponent's (10201).
            scene.sceneUI.matchResultUI.OnClickNewMatch();
            Assert.Equal(102, mgr.OpponentTeamTID);
            scene.sceneUI.OnOpenTeamChoose_A();
            scene.sceneUI.quickMatchTeamSelectUI.GetComponentInChildren<TeamSelectUI>().OnClickPrev();
            scene.sceneUI.quickMatchTeamSelectUI.OnClickSelectTeam();
            Assert.Equal(101, mgr.OpponentTeamTID);
            scene.sceneUI.quickMatchPrepareUI.OnClickPlay();
            FramesUntil(() => MatchLoaded);
            Assert.Equal(10101, mgr.matchDataMgr.teamMgr.GetTeam(mgr.OpponentTeamField).startPitcher.cardTID);
        }
        finally { Done(); }
    }

    // J18: the lobby lists the room that the stand-in's second account opened, secret: a wrong PIN
    // is refused, the right one enters it; joined (its fee paid), the full room's tournament starts,
    // and the two entrants' match (continued from the room) goes through the match server to the match result page, its
    // rewards, the tournament's end and its reward. A room created with a title and password (an
    // empty title is refused) is found by the search and entered on the championship server; its
    // forced start below the entry's minimum is refused.
    [SkippableFact]
    public void J18_AChampionshipRoomIsEnteredFromTheListAndItsMatchPlayedThroughTheMatchServer()
    {
        LogIn();
        try
        {
            Open(SceneType.EventModeScene, typeof(EventModeScene), 1);
            EventModeScene scene = (EventModeScene)AppScene.scene;
            var lobby = (EventModeChampionshipLobbyScene)scene.sceneMgr.currentObject;
            EventMode.ChampionshipManager champMgr = Singleton<EventModeManager>.Inst.champMgr;
            FramesUntil(() => champMgr.roomList.Find(1) != null);
            Assert.True(champMgr.roomList.Find(1).isSecret);
            long gold = Singleton<UserInfo>.Inst.GetMoney(MoneyType.Gold);
            foreach (string pin in new[] { "1111", "4321" })
            {
                lobby.subSceneUI.GetComponentsInChildren<ChampionshipRoomListItemUI>(true)[0].OnClicked();
                var pinBox = UnityEngine.Object.FindObjectOfType<EventModeChampionshipRoomPasswordInputBoxUI>();
                pinBox.GetComponentInChildren<UnityEngine.UI.InputField>(true).text = pin;
                pinBox.OnClickEntry();
                FramesUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_CHAMP_JOININFO));
                if (pin == "1111")
                {
                    Assert.True(MessageBoxUI.main.isActive);
                    Assert.Equal(EventModeSubScene.Type.ChampCustomLobby, scene.sceneMgr.currentScene);
                    MessageBoxUI.main.OnOk();
                }
            }
            Assert.Equal(EventModeSubScene.Type.ChampCustompRoom, scene.sceneMgr.currentScene);
            var roomScene = (EventModeChampionshipRoomScene)scene.sceneMgr.currentObject;
            Server.Card locked = game.state.accounts[0].cards[0];
            locked.isLock = true;
            roomScene.subSceneUI.OnClickJoinRoom();
            FramesUntil(() => champMgr.isPlaying && !Packet.IsLock(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO));
            Assert.Equal(2, champMgr.memberList.Count);
            // The club's lineup, before the club's page was opened: nine batters and five on the bench,
            // of real players, the cards as the club keeps them (a lock, the skills).
            Assert.Equal(14, Singleton<MyClubManager>.Inst.roster.GetMainRosterBatters().Count);
            PlayerBase shown = Singleton<MyClubManager>.Inst.roster.FindCard(locked.itemTID);
            Assert.True(shown.isLock);
            Assert.Equal(locked.skills, Enumerable.Range(0, 3).Select(i => shown.myClubInfo.attribute[i].tID));
            gold -= ChampionshipCostOptionTBL.GetData(champMgr.roomInfo.roomSetInfo.costOptionTID).guestCost;
            Assert.Equal(gold, Singleton<UserInfo>.Inst.GetMoney(MoneyType.Gold));
            MessageBoxUI.main.OnOk();

            // Ready: the other entrant is too, and the match server sends both teams; the game,
            // played on the match server, ends and goes back to its match result page.
            roomScene.subSceneUI.OnClickMatchStart();
            FramesUntil(() => scene.sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomMatchStart);
            Assert.True(Singleton<NetworkManager>.Inst.IsConnected(SERVER_TYPE.ASERVER));
            Assert.Equal(2, new[] { champMgr.matchMgr.teamMgr.awayTeam, champMgr.matchMgr.teamMgr.homeTeam }.Count(t => t.GetLineupTotalOverall(true) > 0));
            // Back in the room, the match in play is continued on the match server.
            scene.ChangeSubScene(EventModeSubScene.Type.ChampCustompRoom, true);
            FramesUntil(() => champMgr.roomInfo.isLoadComplete && !Packet.IsLock(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO));
            ((EventModeChampionshipRoomScene)scene.sceneMgr.currentObject).subSceneUI.OnClickMatchStart();
            MessageBoxUI.main.OnOk();
            FramesUntil(() => scene.sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomMatchStart);
            Assert.Equal(EventModeSubScene.Type.ChampCustomMatchStart, scene.sceneMgr.currentScene);
            ((EventModeChampionshipMatchStartScene)scene.sceneMgr.currentObject).subSceneUI.GetComponentInChildren<MatchStartUI>(true).OnMatchStart();
            FramesUntil(() => AppScene.scene is GamePlayScene);
            FramesUntil(() => AppScene.scene is EventModeScene, 5000);
            scene = (EventModeScene)AppScene.scene;
            FramesUntil(() => scene.sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomMatchResult);
            FramesUntil(() => !Singleton<NetworkManager>.Inst.IsConnected(SERVER_TYPE.ASERVER) && champMgr.roomInfo.champState == EventMode.Championship.ChampState.Reward);
            Match.GameResult result = champMgr.matchMgr.gameResult;
            EventMode.Championship.RoundMatch final = champMgr.schedule.FindMatch(1, 1);
            Assert.Equal(new[] { result.awayScore, result.homeScore }, new[] { final.topScore, final.botScore });
            Assert.NotEqual(0, final.winSeedNo);
            Assert.True(RewardEffectBoxUI.setInfo.expSetInfo.endExp > 0);
            bool won = final.winSeedNo == champMgr.userInfo.seedNo;

            ((EventModeChampionshipMatchResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickOk();
            FramesUntil(() => scene.sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomResult);
            // The tournament's end paid my reward (70 % or 30 % of the two fees): the account and the top bar have it, the end box shows it as mine.
            long prize = won ? 1400 : 600;
            Assert.Equal((gold + prize, gold + prize), (game.state.accounts[0].gold, Singleton<UserInfo>.Inst.GetMoney(MoneyType.Gold)));
            ((EventModeChampionshipResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickReward();
            FramesUntil(() => UnityEngine.Object.FindObjectOfType<EventModeChampionshipEndResultBoxUI>() != null);
            var endBox = UnityEngine.Object.FindObjectOfType<EventModeChampionshipEndResultBoxUI>();
            Assert.True(endBox.isActive);
            Assert.Equal(prize.ToString("n0"), Array.Find(endBox.GetComponentsInChildren<UnityEngine.UI.Text>(true), t => t.name == "text_MyGoldount").text);
            Assert.Equal(gold + prize, game.state.accounts[0].gold);

            // A room of my own: no title is refused; with a title and password it is made, found
            // by the search and entered on the championship server.
            scene.ChangeSubScene(EventModeSubScene.Type.ChampCustomLobby, true);
            FramesUntil(() => scene.sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomLobby);
            lobby = (EventModeChampionshipLobbyScene)scene.sceneMgr.currentObject;
            lobby.OnCreateRoom();
            var box = UnityEngine.Object.FindObjectOfType<EventModeChampionshipCustomRoomCreationBoxUI>();
            Assert.True(box.isActive);
            box.OnClickOpenChampionship();
            Assert.True(MessageBoxUI.main.isActive);
            MessageBoxUI.main.OnOk();
            Assert.False(Packet.IsLock(PROTOCOL_TYPE.R_CHAMP_CREATE));
            foreach (UnityEngine.UI.InputField input in box.GetComponentsInChildren<UnityEngine.UI.InputField>(true))
                input.text = input.name == "inputField_Title" ? "SluggerCup" : "1234";
            box.OnClickOpenChampionship();
            MessageBoxUI.main.OnOk();
            FramesUntil(() => champMgr.roomID > 1);
            int roomID = champMgr.roomID;
            lobby.OnSearchRoom();
            UnityEngine.Object.FindObjectOfType<EventModeChampionshipRoomSearchBoxUI>().OnClickSearch();
            FramesUntil(() => champMgr.roomList.Find(roomID) != null);
            Assert.Equal("SluggerCup", champMgr.roomList.Find(roomID).roomName);
            Assert.True(champMgr.roomList.Find(roomID).isSecret);
            FramesUntil(() => scene.sceneMgr.currentScene == EventModeSubScene.Type.ChampCustompRoom && champMgr.roomInfo.isLoadComplete && champMgr.roomInfo.roomID == roomID);
            FramesUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO));
            roomScene = (EventModeChampionshipRoomScene)scene.sceneMgr.currentObject;
            Assert.True(roomScene.subSceneUI.isActive);
            Assert.Equal(1, champMgr.memberList.Count);
            roomScene.subSceneUI.OnClickForceStart();
            Assert.True(MessageBoxUI.main.isActive);
            Assert.False(champMgr.isPlaying);
        }
        finally { Done(); }
    }

    /// <summary> Enters a room by its number and PIN, as the lobby's entry does; the room scene after its info. </summary>
    static EventModeChampionshipRoomScene EnterRoom(EventModeScene scene, int roomID, int pin)
    {
        Singleton<EventModeManager>.Inst.champMgr.EnterRoom(roomID, pin);
        scene.sceneProtocol.OnSend_R_CHAMP_JOININFO(roomID, pin);
        FramesUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_CHAMP_JOININFO));
        FramesUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO) && !Packet.IsLock(PROTOCOL_TYPE_CHX.R_CHAMP_INFO));
        return (EventModeChampionshipRoomScene)scene.sceneMgr.currentObject;
    }

    /// <summary> The event mode opened and RivalCup joined, as its room's join does (its tournament, the final, started); the scene. </summary>
    static EventModeScene JoinRivalCup()
    {
        Open(SceneType.EventModeScene, typeof(EventModeScene), 1);
        EventModeScene scene = (EventModeScene)AppScene.scene;
        EnterRoom(scene, 1, 4321).subSceneUI.OnClickJoinRoom();
        FramesUntil(() => Singleton<EventModeManager>.Inst.champMgr.isPlaying && !Packet.IsLock(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO));
        MessageBoxUI.main.OnOk();
        return scene;
    }

    // J18: RivalCup entered before joining: its lineup box has the club's team; with a room of my
    // own open on the championship server, RivalCup entered then is the room shown.
    [SkippableFact]
    public void J18_ARoomEnteredBeforeJoiningShowsMyLineupAndIsTheRoomShownBesideMyOwn()
    {
        LogIn();
        try
        {
            Open(SceneType.EventModeScene, typeof(EventModeScene), 1);
            EventModeScene scene = (EventModeScene)AppScene.scene;
            EventMode.ChampionshipManager champMgr = Singleton<EventModeManager>.Inst.champMgr;
            EnterRoom(scene, 1, 4321).subSceneUI.OnClickLineup();
            Assert.Equal(14, EventModeChampionshipLineupBoxUI.setInfo.teamRoster.GetMainRosterBatters().Count);
            EventModeChampionshipLineupBoxUI.Close();

            scene.sceneProtocol.OnSend_R_CHAMP_CREATE(new EventMode.Championship.RoomSetInfo { roomName = "OwlCup", password = 1234, playerTypeTID = 1, inningOptionTID = 1, entryOptionTID = 1, costOptionTID = 1 });
            FramesUntil(() => champMgr.roomInfo.isLoadComplete && champMgr.roomInfo.roomName == "OwlCup");
            Assert.True(Singleton<NetworkManager>.Inst.IsConnected(SERVER_TYPE.CHAMPSERVER));
            EnterRoom(scene, 1, 4321);
            Assert.True(champMgr.roomInfo.isLoadComplete);
            Assert.Equal(("RivalCup", 1), (champMgr.roomInfo.roomName, champMgr.memberList.Count));
        }
        finally { Done(); }
    }

    // J18: a player joining my room is told me at once (E_CHAMP_JOIN): my page lists both, 2/2, and
    // my forced start goes on.
    [SkippableFact]
    public void J18_MyRoomsOwnerIsToldOfAJoiner()
    {
        LogIn();
        try
        {
            Open(SceneType.EventModeScene, typeof(EventModeScene), 1);
            EventModeScene scene = (EventModeScene)AppScene.scene;
            EventMode.ChampionshipManager champMgr = Singleton<EventModeManager>.Inst.champMgr;
            scene.sceneProtocol.OnSend_R_CHAMP_CREATE(new EventMode.Championship.RoomSetInfo { roomName = "OwlCup", password = 1234, playerTypeTID = 1, inningOptionTID = 1, entryOptionTID = 1, costOptionTID = 1 });
            FramesUntil(() => champMgr.roomInfo.isLoadComplete && champMgr.roomInfo.roomName == "OwlCup" && !Packet.IsLock(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO));
            // Another device's account joins it (its join on the game server).
            var join = new System.IO.MemoryStream();
            new System.IO.BinaryWriter(join).Write(champMgr.roomID);
            lock (game.state)
                Server.Server.replies[server::Net.PROTOCOL_TYPE.R_CHAMP_JOIN](new Server.Session(game.state, new System.IO.MemoryStream(), 0)
                    { account = game.state.NewAccount("other-device", "Owl7") }, new Server.Req(join.ToArray()));
            FramesUntil(() => champMgr.memberList.Count == 2);
            Assert.Equal(2, champMgr.memberList.Count);
            Assert.Equal(new[] { "Owl7", "Slugger" }, Enumerable.Range(0, 2).Select(i => champMgr.memberList[i].accountName).OrderBy(n => n));
            var roomScene = (EventModeChampionshipRoomScene)scene.sceneMgr.currentObject;
            Assert.Equal("OwlCup ( 2/2 )", Array.Find(roomScene.subSceneUI.GetComponentsInChildren<UnityEngine.UI.Text>(true), t => t.name == "text_RoomName").text);
            roomScene.subSceneUI.OnClickForceStart();
            FramesUntil(() => champMgr.isPlaying);
            Assert.True(champMgr.isPlaying);
        }
        finally { Done(); }
    }

    // J18: the final between two clients, Rival's (a raw connection) joining the match
    // after mine: each gets the one board and its result, and the tournament's prizes are paid once.
    [SkippableFact]
    public void J18_AMatchBetweenTwoClientsServesBothSides()
    {
        LogIn();
        try
        {
            EventModeScene scene = JoinRivalCup();
            EventMode.ChampionshipManager champMgr = Singleton<EventModeManager>.Inst.champMgr;
            ((EventModeChampionshipRoomScene)scene.sceneMgr.currentObject).subSceneUI.OnClickMatchStart();
            FramesUntil(() => scene.sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomMatchStart);
            Server.Account me = game.state.accounts[0], rival = game.state.accounts.First(a => a.name == "Rival");
            rival.session = new Server.Session(game.state, new System.IO.MemoryStream(), 0) { account = rival };     // its game-server connection
            long gold = me.gold + rival.gold, exp = rival.exp;
            Singleton<NetworkManager>.Inst.FindAddress(SERVER_TYPE.ASERVER, out ConnectAddress at);
            using var other = new System.Net.Sockets.TcpClient("127.0.0.1", at.Port) { ReceiveTimeout = 10000 };
            var framing = new Server.Framing();
            byte[] buf = new byte[1 << 16];
            int len = 0;
            void Exchange(PROTOCOL_TYPE_AX type, Server.Body body, PROTOCOL_TYPE_AX until)
            {
                other.GetStream().Write(framing.Frame((ushort)type, body.ToArray()));
                for (ushort got = 0; got != (ushort)until;)
                    if (framing.Unframe(buf, len, out got, out int used) == null) len += other.GetStream().Read(buf, len, buf.Length - len);
                    else Array.Copy(buf, used, buf, 0, len -= used);
            }
            Exchange(PROTOCOL_TYPE_AX.R_USER_JOIN, new Server.Body().StrA(rival.deviceID).I32((int)champMgr.matchID), PROTOCOL_TYPE_AX.E_NETOWRKMATCH_MATCH_ENTER);

            ((EventModeChampionshipMatchStartScene)scene.sceneMgr.currentObject).subSceneUI.GetComponentInChildren<MatchStartUI>(true).OnMatchStart();
            FramesUntil(() => AppScene.scene is GamePlayScene);
            FramesUntil(() => AppScene.scene is EventModeScene, 5000);
            Assert.True(AppScene.scene is EventModeScene, "my game played to its result");
            scene = (EventModeScene)AppScene.scene;
            FramesUntil(() => !Singleton<NetworkManager>.Inst.IsConnected(SERVER_TYPE.ASERVER) && champMgr.roomInfo.champState == EventMode.Championship.ChampState.Reward);
            EventMode.Championship.RoundMatch final = champMgr.schedule.FindMatch(1, 1);
            Assert.Equal((final.topScore, final.botScore), (champMgr.matchMgr.gameResult.awayScore, champMgr.matchMgr.gameResult.homeScore));
            // Rival's game: started, its board; left, its result and rewards.
            Exchange(PROTOCOL_TYPE_AX.N_MATCH_STATUS, new Server.Body().U8((int)Match.MatchStatus.Start), PROTOCOL_TYPE_AX.E_MATCH_STATUS);
            Exchange(PROTOCOL_TYPE_AX.N_MATCH_STATUS, new Server.Body().U8((int)Match.MatchStatus.Exit), PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT);
            Assert.True(rival.exp > exp);
            Assert.Equal(gold + 2000, me.gold + rival.gold);      // the two fees, paid out once
        }
        finally { Done(); }
    }

    // J18: RivalCup's final entered again from its info while it is on: its round's time
    // left is what is left of its inning option's 15 minutes (not 0), its match start is on, and it goes on;
    // the match's exp that takes the account to a level mails that level's gift (its UserLevel row, as the
    // level-up box shows it), received from the mail box.
    [SkippableFact]
    public void J18_ARoomEnteredFromItsInfoDuringATournamentStartsItsMatch()
    {
        LogIn();
        try
        {
            Server.Account me = game.state.accounts[0];
            me.exp = UserLevelTBL.GetDataByLevel(5).accExp - 1;       // one short of level 6
            EventModeScene scene = JoinRivalCup();
            EventMode.ChampionshipManager champMgr = Singleton<EventModeManager>.Inst.champMgr;
            var roomScene = EnterRoom(scene, 1, 4321);
            Engine.Frames(3);
            Assert.InRange(champMgr.roomInfo.roundRemainSec, 15 * 60 - 30, 15 * 60);
            Assert.True(Array.Find(roomScene.subSceneUI.GetComponentsInChildren<UnityEngine.UI.Button>(true), b => b.name == "button_MatchStart").interactable);
            roomScene.subSceneUI.OnClickMatchStart();
            FramesUntil(() => scene.sceneMgr.currentScene == EventModeSubScene.Type.ChampCustomMatchStart);
            ((EventModeChampionshipMatchStartScene)scene.sceneMgr.currentObject).subSceneUI.GetComponentInChildren<MatchStartUI>(true).OnMatchStart();
            FramesUntil(() => AppScene.scene is GamePlayScene);
            FramesUntil(() => AppScene.scene is EventModeScene, 5000);
            FramesUntil(() => !Singleton<NetworkManager>.Inst.IsConnected(SERVER_TYPE.ASERVER));
            UserLevelData level = UserLevelTBL.GetDataByLevel(6);
            ItemUnitEx shown = RewardEffectBoxUI.setInfo.levelUpSetInfo.lst.Single();
            Assert.Equal((level.giftItemID, (long)level.giftItemValue), (shown.itemTID, shown.itemCount));

            MailInvenBoxUI.Open();
            FramesUntil(() => MailInvenBoxUI.GetSetInfo().lstMail.Count == 4);
            MailBox.MailData mail = MailInvenBoxUI.GetSetInfo().lstMail.Last();
            Assert.Equal((shown.itemTID, shown.itemCount), (mail.item.itemTID, mail.item.itemCount));
            long gold = me.gold;
            MainUI.GetUI<MailInvenBoxUI>(UI.MailInvenBoxUI).GetComponentInChildren<MailBoxUI>(true).OnClickRecv(3);
            FramesUntil(() => MailInvenBoxUI.GetSetInfo().lstMail.Count == 3);
            Assert.Equal(gold + level.giftItemValue, me.gold);
        }
        finally { Done(); }
    }

    // J19: the challenge lobby shows the daily contents; a daily tie-break's start waits for both
    // teams, its match starts with a recommended team against a difficulty's opponent, and the
    // game's lost end goes back to its result page with no points and no clear; the weekly
    // tie-break's match takes a play, and its won end opens the next difficulty with the points
    // and the content's match reward. The homerun race's page goes when it is left.
    [SkippableFact]
    public void J19_ADailyTieBreakRunsFromTheLobbyToItsResultAndReward()
    {
        LogIn();
        try
        {
            var (scene, lobby) = ChallengeLobby();
            Assert.True(lobby.subSceneUI.isActive);

            scene.ChangeSubScene(ChallengeSubScene.Type.HomerunRace, false);
            var homerunRace = UnityEngine.Object.FindObjectOfType<ChallengeHomerunRaceSceneUI>();
            scene.ChangeSubScene(ChallengeSubScene.Type.Lobby, false);
            Assert.False(homerunRace.isActive);
            lobby = (ChallengeLobbyScene)scene.sceneMgr.currentObject;
            FramesUntil(() => lobby.subSceneUI.isActive);

            lobby.subSceneUI.onClickDaily(1);
            Assert.Equal(ChallengeSubScene.Type.TieBreakDaily, scene.sceneMgr.currentScene);
            var daily = (ChallengeTieBreakDailyScene)scene.sceneMgr.currentObject;
            FramesUntil(() => daily.subSceneUI.isActive);
            UnityEngine.UI.Button[] buttons = daily.subSceneUI.GetComponentsInChildren<UnityEngine.UI.Button>(true);
            UnityEngine.UI.Button start = Array.Find(buttons, b => b.name == "button_Start");
            Assert.False(start.interactable);		// no team chosen yet
            // A button for each difficulty the table holds, its number on it.
            Assert.Equal(new[] { "1", "2", "3" }, Array.ConvertAll(Array.FindAll(buttons, b => b.name.StartsWith("button_Difficults") && b.gameObject.activeSelf),
                b => b.GetComponentInChildren<UnityEngine.UI.Text>(true).text));
            // A recommended team against the difficulty's opponent (their buttons) starts the match;
            // its end opens the result page, which sends the match's records.
            foreach (UnityEngine.UI.Button button in buttons)
                if (button.name == "button_Recommends0" || button.name == "button_Difficults1") button.onClick.Invoke();
            Assert.True(start.interactable);
            daily.subSceneUI.onClickStart();
            FramesUntil(() => MatchLoaded);
            Assert.True(MatchLoaded);
            Challenge.TieBreak tieBreak = Singleton<ChallengeManager>.Inst.exInningMgr;
            Assert.True(PlayToTheEnd(myWin: false));
            FramesUntil(() => AppScene.scene is ChallengeScene);
            scene = Assert.IsType<ChallengeScene>(AppScene.scene);
            Assert.Equal(ChallengeSubScene.Type.TieBreakDailyMatchResult, scene.sceneMgr.currentScene);
            FramesUntil(() => null != tieBreak.daily.matchReward);
            Assert.False(tieBreak.daily.matchReward.isRecvReward);		// a lost match clears nothing
            Assert.Equal(0, tieBreak.daily.matchReward.totalPoint);		// nor do its records (the Lose one) earn points
            Assert.False(tieBreak.daily.matchReward.reward.isValid);

            // The weekly tie-break: the lobby holds the week's content and opens at the reached
            // difficulty; a won end at it opens the next, with the content's match reward.
            scene.ChangeSubScene(ChallengeSubScene.Type.Lobby, false);
            lobby = (ChallengeLobbyScene)scene.sceneMgr.currentObject;
            FramesUntil(() => lobby.subSceneUI.isActive);
            Assert.Equal(4, Singleton<ChallengeManager>.Inst.weeklyList.activeContentTID);
            lobby.subSceneUI.onClickWeekly();
            var weekly = (ChallengeTieBreakWeeklyScene)scene.sceneMgr.currentObject;
            FramesUntil(() => weekly.subSceneUI.isActive);
            Assert.Equal(1, weekly.weeklyMgr.curDifficult);
            // A recommended team against the difficulty's opponent: the start takes a play and
            // starts the match; its end opens the result page, which sends the match's records.
            weekly.subSceneUI.onClickRecommend(Challenge.Mode.Weekly, Challenge.TieBreak.TeamType.Recommend, 2);
            weekly.subSceneUI.onClickDifficult(Challenge.Mode.Weekly, 1);
            weekly.subSceneUI.onClickStart();
            FramesUntil(() => MatchLoaded);
            Assert.True(MatchLoaded);
            Assert.Equal(1, Singleton<ChallengeManager>.Inst.weeklyList.activeContent.playCount.current);
            Assert.True(PlayToTheEnd());
            FramesUntil(() => AppScene.scene is ChallengeScene);
            FramesUntil(() => null != tieBreak.weekly.matchReward);
            Assert.Equal(2, tieBreak.weekly.maxDifficult);
            Assert.True(tieBreak.weekly.matchReward.totalPoint > 0);		// the win's record earns points
            Assert.Equal(10, tieBreak.weekly.matchReward.reward.itemCount);
            Assert.True(((ChallengeTieBreakWeeklyMatchResultScene)((ChallengeScene)AppScene.scene).sceneMgr.currentObject).subSceneUI.isActive);
        }
        finally { Done(); }
    }

    // J19: the weekly page's add-count, confirmed, buys a play at the content's price (100 cash).
    [SkippableFact]
    public void J19_TheWeeklyAddCountBuysAPlayWithTheAccountsCash()
    {
        LogIn();
        try
        {
            var (scene, lobby) = ChallengeLobby();
            lobby.subSceneUI.onClickWeekly();
            var weekly = (ChallengeTieBreakWeeklyScene)scene.sceneMgr.currentObject;
            FramesUntil(() => weekly.subSceneUI.isActive);
            int left = Singleton<ChallengeManager>.Inst.weeklyList.activeContent.playCount.remainPlayCount;
            weekly.subSceneUI.OnClickAddCount();
            MessageBoxUI.main.OnOk();
            FramesUntil(() => Singleton<UserInfo>.Inst.GetMoney(MoneyType.Cash) < 1200);
            Assert.Equal(1100, Singleton<UserInfo>.Inst.GetMoney(MoneyType.Cash));		// the seed's 1200 cash less 100
            Assert.Equal(left + 1, Singleton<ChallengeManager>.Inst.weeklyList.activeContent.playCount.remainPlayCount);
        }
        finally { Done(); }
    }

    // J19: each half of a tie-break (the 10th's top as the game starts, its bottom after the
    // sides change) starts with runners on second and first, its third batter at the plate
    // (both halves started with the bases empty).
    [SkippableFact]
    public void J19_EachHalfOfATieBreakStartsWithRunnersOnFirstAndSecond()
    {
        LogIn();
        try
        {
            var (scene, lobby) = ChallengeLobby();
            lobby.subSceneUI.onClickDaily(1);
            var daily = (ChallengeTieBreakDailyScene)scene.sceneMgr.currentObject;
            FramesUntil(() => daily.subSceneUI.isActive);
            foreach (UnityEngine.UI.Button button in daily.subSceneUI.GetComponentsInChildren<UnityEngine.UI.Button>(true))
                if (button.name == "button_Recommends0" || button.name == "button_Difficults1") button.onClick.Invoke();
            daily.subSceneUI.onClickStart();
            FramesUntil(() => MatchLoaded);
            foreach (Match.InningType half in new[] { Match.InningType.Top, Match.InningType.Bottom })
            {
                FramesUntil(() => Match.Instance.gameMgr?.GetGameState() == Match.GameStateType.Ready2Hit && Match.Instance.gameMgr.gameInfo.inningType == half, 20000);
                Match.GameManager gm = Match.Instance.gameMgr;
                gm.awayTeam.controlType = gm.homeTeam.controlType = Match.ControlType.AI;     // the AI plays on to the next half
                Assert.Equal((Match.GameStateType.Ready2Hit, 10, half, 2), (gm.GetGameState(), gm.gameInfo.inning, gm.gameInfo.inningType, gm.attackTeam.curBattingOrder));
                Assert.Equal(new[] { gm.attackTeam.batters[1], gm.attackTeam.batters[0] }, new[] { E_PLAYER_POSITION.ePP_RUNNER_1B, E_PLAYER_POSITION.ePP_RUNNER_2B }.Select(p => null == Gong.Mechanism.Instance.GetRunner(p) ? null : gm.playerMgr.GetPlayer(p)));
            }
        }
        finally { Done(); }
    }

    class RoomPartUI : UIBase { }

    // J16: the quick match scene is loaded with a state as its sub-scene; the protocol takes the
    // friend match's lineup change for a friend match by that number, and a random match's loading
    // not; the mode select's parts open the prepare screen of the mode with the same number.
    [Fact]
    public void QuickMatchFriendLineupChangeIsTheFriendSubSceneAndModesKeepTheirNumbers()
    {
        Assert.Equal((int)AppScene.SubScene.QuickMatch_Friend, (int)QuickMatch.QuickMatchState.Friend_ChangeLineup);
        Assert.NotEqual((int)AppScene.SubScene.QuickMatch_Friend, (int)QuickMatch.QuickMatchState.Random_Loading);
        Assert.Equal(QuickMatchMode.VS_Random, (QuickMatchMode)(int)QuickMatchSubScene.Type.Match_vsUser);
        Assert.Equal(QuickMatchMode.VS_Friend, (QuickMatchMode)(int)QuickMatchSubScene.Type.Match_vsFriend);
    }

    // J18: the championship room's screen is made hidden until the room's info arrives, then shown
    // in the same slot, and hidden again when the room is left.
    [Fact]
    public void EventModePartScreenIsMadeHiddenThenShownInItsSlotAndHiddenOnLeaving()
    {
        EventModeSceneUI sceneUI = new GameObject("EventModeSceneUI").AddComponent<EventModeSceneUI>();
        sceneUI.Init();

        RoomPartUI room = sceneUI.ActiveSubSceneUI<RoomPartUI>(EventModeSceneUI.UIType.ChampionshipRoom, false);
        Assert.False(room.isActive);
        Assert.Same(room, sceneUI.ActiveSubSceneUI<RoomPartUI>(EventModeSceneUI.UIType.ChampionshipRoom));
        Assert.True(room.isActive);
        Assert.Null(sceneUI.At((int)EventModeSceneUI.UIType.ChampionshipLobby));

        sceneUI.InactiveSubSceneUI<RoomPartUI>(EventModeSceneUI.UIType.ChampionshipRoom);
        Assert.False(room.isActive);
    }
}
