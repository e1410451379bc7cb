extern alias server;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using LeagueSeason;
using Net;
using UnityEngine;
using Xunit;
using Server = server::GameServer;

public class LeagueTests
{
	public LeagueTests() { TestWorld.Reset(); }

	static NetworkManager net { get { return Singleton<NetworkManager>.Inst; } }
	static LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }
	/// <summary> The server stand-in's league replies, whose leagues are kept by account. </summary>
	static readonly Type replies = typeof(Server.Server).Assembly.GetType("GameServer.LeagueReplies");

	/// <summary> Runs frames (the network's too) until done says so. </summary>
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 600 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(2);
		}
		Assert.True(done());
	}

	/// <summary>
	/// What the login leaves behind: the tables loaded, a connection to a server stand-in of its
	/// own, the seeded account logged in (the server binds it to the connection) and known.
	/// </summary>
	static Server.Server LogIn()
	{
		AppData.Initialize();
		Assert.True(AppData.isValid);
		var game = new Server.Server(Server.State.Seed(null), 0);
		game.log = s => { };
		game.Start();
		((System.Collections.IDictionary)replies.GetField("leagues", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		net.Initialize();
		bool connected = false;
		net.ConnectedToServer("127.0.0.1", game.Port, r => connected = r.bResult, SERVER_TYPE.GSERVER);
		RunUntil(() => connected);
		LoginResult login = null;
		net.RegistRecvCallback((type, reader) => { if (type == PROTOCOL_TYPE.A_ACCOUNT_LOGIN) GProtocol.OnRecv_A_ACCOUNT_LOGIN(reader, out login); });
		GProtocol.OnSend_R_ACCOUNT_LOGIN("LeagueTests");
		RunUntil(() => login != null);
		UserInfo.Initialize();
		Singleton<ItemManager>.Inst.Initialize();
		Singleton<GameNotiManager>.Inst.Initialize();
		Singleton<UserInfo>.Inst.account.accountID = game.state.accountsByToken.Values.Single().id;
		return game;
	}

	/// <summary> Loads the league scene and runs it to its lobby. </summary>
	static LeagueScene LoadToLobby()
	{
		leagueMgr.Initialize();
		leagueMgr.OnCreateState(League.CreateState.WasCreated);
		Engine.RegisterScene("LeagueScene", typeof(LeagueScene));
		Engine.LoadScene("LeagueScene");
		LeagueScene scene = null;
		RunUntil(() => (scene = AppScene.scene as LeagueScene) != null && scene.sceneMgr.currentScene == LeagueSubScene.Type.Lobby);
		return scene;
	}

	// J17: the league scene as start/ joins it, against the server stand-in. Its load page asks
	// for the league and goes on to the lobby; the scheduler opens the round's match page; a
	// quick game is chosen, the server starts it and the quick page opens with both teams built.
	[Fact]
	public void TheLeagueLoadsAndTheRoundsMatchStartsAsAQuickGame()
	{
		Server.Server game = LogIn();
		try
		{
			LeagueScene scene = LoadToLobby();
			Assert.Equal(3, leagueMgr.teamMgr.teamCount);

			((LeagueLobbyScene)scene.sceneMgr.currentObject).subSceneUI.OnClickScheduler();
			Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);
			MatchPlay userMatch = leagueMgr.scheduleMgr.GetUserMatchPlay();
			Assert.Equal(102, userMatch.matchInfo.awayTeamID);
			Assert.Equal(101, userMatch.matchInfo.homeTeamID);

			// The match select popup's choice (its frame needs art that the engine stand-in lacks): one quick game.
			var choice = new MatchSelectInfo { playType = Match.PlayType.Quick, playCount = 1, playStyle = Match.PlayStyle.All };
			typeof(LeagueMatchMainScene).GetMethod("OnMatchStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scene.sceneMgr.currentObject, new object[] { choice });
			RunUntil(() => scene.sceneMgr.currentScene == LeagueSubScene.Type.MatchQuick);
			Assert.Equal(Match.PlayType.Quick, leagueMgr.scheduleMgr.playType);
			Assert.Equal(2, leagueMgr.scheduleMgr.matchDataMgr.teamMgr.teamCount);
			// The quick page simulates the game two seconds on (MatchSimulator, part "match").
		}
		finally
		{
			game.Stop();
		}
	}

	// J17, the season's end: a league whose pennant race is over (the server's league past its
	// last round) opens on its result; the reward closes the pennant race, and a league with no
	// post season goes to the finish and the season's result.
	[Fact]
	public void AfterThePennantRaceTheRewardLeadsToTheSeasonsEnd()
	{
		Server.Server game = LogIn();
		try
		{
			var session = new Server.Session(game.state, new System.IO.MemoryStream(), 0) { account = game.state.accountsByToken.Values.Single() };
			object league = replies.GetMethod("Of", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { session });
			league.GetType().GetField("series").SetValue(league, (int)SeriesType.PennantResult);
			league.GetType().GetField("round").SetValue(league, 0);
			long gold = session.account.gold;

			LeagueScene scene = LoadToLobby();
			((LeagueLobbyScene)scene.sceneMgr.currentObject).subSceneUI.OnClickScheduler();
			Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);

			scene.sceneUI.GetComponentInChildren<LeagueMatchStartPennantResultUI>(true).OnNext();
			RunUntil(() => scene.sceneMgr.currentScene == LeagueSubScene.Type.Result);
			Assert.Equal(SeriesType.SeasonResult, leagueMgr.scheduleMgr.seriesType);
			Assert.True(session.account.gold > gold);
		}
		finally
		{
			game.Stop();
		}
	}
}
