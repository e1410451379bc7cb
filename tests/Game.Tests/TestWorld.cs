extern alias server;
using System;
using System.Reflection;
using System.Threading;
using Net;
using UnityEngine;
using Xunit;

/// <summary> The program's state at its start, for a test that runs scenes, the network or tables. </summary>
public static class TestWorld
{
    /// <summary>
    /// Closes the connection, clears the packet locks, destroys the UI root and every object and
    /// scene (engine settings back to their defaults), unloads the tables and drops every
    /// Singleton instance (the managers, the network's queues, the tables).
    /// </summary>
    public static void Reset()
    {
        Singleton<NetworkManager>.Inst.Release();
        Packet.UnlockAll(); Packet.UnlockAllAX(); Packet.UnlockAllCX(); Packet.UnlockAllChX();
        MainUI.Destroy();
        Engine.Reset();
        AppScene.Push(null);
        AppData.Destroy();
        foreach (Type t in typeof(AppData).Assembly.GetTypes())
            if (t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null)
                typeof(Singleton<>).MakeGenericType(t).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary> The tables, the common screens (message box, waiting) and the account's managers, as the login's scene and its patch step start them. </summary>
    public static void Started()
    {
        AppData.Initialize();
        MainUI.SettingUI();
        UserInfo.Initialize();
        Singleton<ItemManager>.Inst.Initialize();
        Singleton<EventModeManager>.Inst.Initialize();
        Singleton<ConditionTimer>.Inst.Initialize();
        Singleton<GameNotiManager>.Inst.Initialize();
        Singleton<QuickMatchManager>.Inst.Initialize();      // a simulated pitcher change reads its mode
        Singleton<FriendsManager>.Inst.Initialize();
        Singleton<MyClubManager>.Inst.Initialize();
        Singleton<NetworkManager>.Inst.Initialize();
    }

    /// <summary>
    /// The server stand-in in-process on the state given, and the program logged in to it from the
    /// device given, as the login leaves it: Started (then what the test starts beside), the
    /// account's login, game info, missions and items read (the server's Stop ends it).
    /// </summary>
    public static server::GameServer.Server LoggedIn(server::GameServer.State state, string device, Action started = null)
    {
        Started();
        started?.Invoke();
        var game = new server::GameServer.Server(state, 0) { log = s => { } };
        game.Start();
        bool loaded = false;
        NetworkManager net = Singleton<NetworkManager>.Inst;
        net.RegistRecvCallback((type, reader) =>
        {
            if (type == PROTOCOL_TYPE.A_ACCOUNT_LOGIN) GProtocol.OnRecv_A_ACCOUNT_LOGIN(reader, out _);
            if (type == PROTOCOL_TYPE.E_LOAD_GAMEINFO) GProtocol.OnRecv_E_LOAD_GAMEINFO(reader);
            if (type == PROTOCOL_TYPE.E_LOAD_MISSION_GROW) GProtocol.OnRecv_E_LOAD_MISSION_GROW(reader);
            if (type == PROTOCOL_TYPE.E_LOAD_ITEMINFO) { GProtocol.OnRecv_E_LOAD_ITEMINFO(reader); loaded = true; }     // the items come last
        });
        net.ConnectedToServer("127.0.0.1", game.Port, r => GProtocol.OnSend_R_ACCOUNT_LOGIN(device), SERVER_TYPE.GSERVER);
        for (DateTime until = DateTime.Now.AddSeconds(30); !loaded && DateTime.Now < until; Thread.Sleep(5))
            Engine.Frame();
        Assert.True(loaded, "logged in");
        return game;
    }

    static Match.GameManager shortened;
    static bool scored;

    /// <summary>
    /// Called each frame, makes the game in the match scene short, the AI at both sides' controls
    /// (a played game's too): at a pitch before the 9th it is set into the 9th, and at the first
    /// pitch the winning side (the home side; with myWin, my team or the other) bats to, its
    /// half-inning is given 20 runs, which that at-bat's end tells the server (the away side's at
    /// the first pitch of either half: a highlight may show none of its half before the home
    /// side's); the 9th's outs end the game. Each game begins again; true when no game is on.
    /// </summary>
    public static bool ShortGame(bool? myWin = null)
    {
        var gm = AppScene.scene is GamePlayScene ? Match.Instance.gameMgr : null;
        if (null == gm)
            return true;
        if (gm != shortened) { shortened = gm; scored = false; }
        var state = gm.GetGameState();
        var winner = null == myWin || gm.homeTeam.isMyTeam == myWin ? Match.InningType.Bottom : Match.InningType.Top;
        gm.awayTeam.controlType = gm.homeTeam.controlType = Match.ControlType.AI;
        if (state == Match.GameStateType.Ready2Hit && gm.gameInfo.inning < 9)
            gm.gameInfo.SetInning(9);
        if (!scored && state == Match.GameStateType.Ready2Hit && (gm.gameInfo.inningType == winner || winner == Match.InningType.Top))
        {
            gm.gameInfo.gameScore.SetInningScore(gm.gameInfo.inning, winner, 20);      // a lead the 9th does not overturn
            scored = true;
        }
        return false;
    }
}
