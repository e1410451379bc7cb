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
	static void RunUntil(Func<bool> done, int frames = 600)
	{
		for (int i = 0; i < frames && !done(); i++)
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

	/// <summary>
	/// The account holds quick tickets (as the shop leaves them); from the lobby the scheduler
	/// opens the round's match page, where a run of several quick games (if any) goes to the auto player.
	/// </summary>
	static LeagueScene AutoRun(Server.Server game, int tickets, int games, int frames)
	{
		game.state.accountsByToken.Values.Single().items[21] = tickets;
		Singleton<ItemManager>.Inst.AddItem(21, 21, tickets, 0, 0, 21);
		LeagueScene scene = LoadToLobby();
		((LeagueLobbyScene)scene.sceneMgr.currentObject).subSceneUI.OnClickScheduler();
		if (0 < games)
			AutoRun(scene, games, frames);
		return scene;
	}

	/// <summary> On the round's match page, a run of several quick games goes to the auto player, which runs until it stops. </summary>
	static void AutoRun(LeagueScene scene, int games, int frames)
	{
		var choice = new MatchSelectInfo { playType = Match.PlayType.Quick, playCount = games, playStyle = Match.PlayStyle.All, quickTicketUID = 21 };
		choice.SetAutoPlayType(Match.PlayType.Quick, true);
		typeof(LeagueMatchMainScene).GetMethod("OnMatchStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scene.sceneMgr.currentObject, new object[] { choice });
		RunUntil(() => !Singleton<League.AutoPlayer>.Inst.isPlaying, frames);
	}

	/// <summary> On the pennant race's result the reward is taken; the post season's final is set up from the server's seeds. </summary>
	static PostSeasonSchedule ToTheFinal(LeagueScene scene)
	{
		scene.sceneUI.GetComponentInChildren<LeagueMatchStartPennantResultUI>(true).OnNext();
		PostSeason postSeason = leagueMgr.scheduleMgr.postSeason;
		PostSeasonSchedule final = null;
		RunUntil(() => postSeason.isValid && (final = postSeason.FindScheduleByMatchNo(SeriesType.PostSeason_S, 1)) != null && final.isEnable);
		return final;
	}

	// J17: the league scene as start/ joins it, against the server stand-in. Its load page asks
	// for the league and goes on to the lobby; the scheduler opens the round's match page; a
	// quick game is chosen, the server starts it and the quick page opens with both teams built;
	// the game is simulated, the round's end goes to the server, and the result page shows the
	// standings, the players' season records and the award race counting it; Ok opens the next round.
	[Fact]
	public void TheLeagueLoadsAndTheRoundsMatchStartsAsAQuickGame()
	{
		Server.Server game = LogIn();
		try
		{
			LeagueScene scene = LoadToLobby();
			var sMgr = leagueMgr.scheduleMgr;
			Assert.Equal(3, leagueMgr.teamMgr.teamCount);
			Assert.False(sMgr.playerAwardMgr.isValid);

			((LeagueLobbyScene)scene.sceneMgr.currentObject).subSceneUI.OnClickScheduler();
			Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);
			MatchPlay userMatch = sMgr.GetUserMatchPlay();
			Assert.Equal(102, userMatch.matchInfo.awayTeamID);
			Assert.Equal(101, userMatch.matchInfo.homeTeamID);

			// The match select popup's choice (its frame needs art that the engine stand-in lacks): one quick game.
			var choice = new MatchSelectInfo { playType = Match.PlayType.Quick, playCount = 1, playStyle = Match.PlayStyle.All };
			typeof(LeagueMatchMainScene).GetMethod("OnMatchStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scene.sceneMgr.currentObject, new object[] { choice });
			RunUntil(() => scene.sceneMgr.currentScene == LeagueSubScene.Type.MatchQuick);
			Assert.Equal(Match.PlayType.Quick, sMgr.playType);
			Assert.Equal(2, sMgr.matchDataMgr.teamMgr.teamCount);

			// The quick page simulates the game two seconds on (MatchSimulator, part "match").
			RunUntil(() => scene.sceneMgr.currentScene == LeagueSubScene.Type.MatchResult);
			var teams = leagueMgr.teamMgr;
			Assert.Equal(new[] { 1, 1, 0 }, new[] { 101, 102, 103 }.Select(t => teams.FindTeam(t).rankInfo.gameCount));
			Assert.Equal(1, teams.FindTeam(101).rankInfo.winCount + teams.FindTeam(102).rankInfo.winCount + teams.FindTeam(101).rankInfo.drawCount);
			teams.FindTeam(101).recordInfo.GatherBatterLineupRecord(out var batting);
			Assert.Equal(9, batting.Count);
			Assert.True(batting.Sum(r => ((BatterRecord)r).AB) > 0);
			Assert.True(sMgr.playerAwardMgr.isValid);
			Assert.Contains(sMgr.playerAwardMgr.GetPlayerAwardInfo(PlayerAwardType.Season_MVP, 1).teamTID, new[] { 101, 102 });
			// The server counted the game too (the quick game's end carries its score).
			object league = ((System.Collections.IDictionary)replies.GetField("leagues", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values.Cast<object>().Single();
			var standings = (System.Collections.Generic.Dictionary<int, int[]>)league.GetType().GetField("standings").GetValue(league);
			Assert.Equal(new[] { 1, 1, 0 }, new[] { 101, 102, 103 }.Select(t => standings[t][0]));
			Assert.Equal(teams.FindTeam(101).rankInfo.winCount, standings[101][1]);

			((LeagueMatchResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickOk();
			Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);
			Assert.Equal(2, sMgr.roundNumber);
		}
		finally
		{
			game.Stop();
		}
	}

	// J17, the season's run and end: ten quick tickets held, a run of six quick games hands the
	// pennant race to the auto player, which plays the user's rounds and lets the others finish
	// until the pennant race is over; its result opens and the reward leads to the post season,
	// a final of the top two (its seeds from the server): its first round opens for a finalist,
	// or the final is played out and the finish and the season's result follow.
	[Fact]
	public void AfterThePennantRaceTheRewardLeadsToThePostSeason()
	{
		Server.Server game = LogIn();
		try
		{
			var account = game.state.accountsByToken.Values.Single();
			LeagueScene scene = AutoRun(game, 10, 6, 4000);
			// The six rounds played: each team's four games, the user's with a ticket each; the
			// auto player stops on the last result as the series changes.
			var sMgr = leagueMgr.scheduleMgr;
			Assert.Equal(SeriesType.PennantResult, sMgr.seriesType);
			Assert.All(leagueMgr.teamMgr.teams, t => Assert.Equal(4, t.rankInfo.gameCount));
			Assert.Equal(6, account.items[21]);
			Assert.Equal(6, Singleton<ItemManager>.Inst.GetItemByUID(21).itemCount);
			((LeagueMatchResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickOk();
			Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);

			PostSeasonSchedule final = ToTheFinal(scene);
			Assert.Equal(new[] { 1, 2 }, new[] { final.firstTeam.team.seedNo, final.secondTeam.team.seedNo });
			bool finalist = false;
			RunUntil(() => scene.sceneMgr.currentScene == LeagueSubScene.Type.Result
				|| (finalist = scene.sceneMgr.currentScene == LeagueSubScene.Type.MatchMain && sMgr.seriesType == SeriesType.PostSeason_S));
			Assert.Equal(finalist, final.isUserMatch);
			Assert.Equal(finalist, !final.isSeriesEnding);
		}
		finally
		{
			game.Stop();
		}
	}

	/// <summary> The server's league past its pennant race, which the user's team (101) has won, 102 second. </summary>
	static Server.Session PennantWon(Server.Server game)
	{
		var session = new Server.Session(game.state, new System.IO.MemoryStream(), 0) { account = game.state.accountsByToken.Values.Single() };
		object league = replies.GetMethod("Of", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { session });
		league.GetType().GetField("series").SetValue(league, (int)SeriesType.PennantResult);
		league.GetType().GetField("round").SetValue(league, 0);
		var standings = (System.Collections.Generic.Dictionary<int, int[]>)league.GetType().GetField("standings").GetValue(league);
		standings[101] = new[] { 4, 3, 0, 1 };
		standings[102] = new[] { 4, 2, 0, 2 };
		standings[103] = new[] { 4, 1, 0, 3 };
		return session;
	}

	// J17, the post season: a league whose pennant race the user's team has won (the server's
	// league past its last round) opens on its result; the reward leads to the final against the
	// runner-up, which the auto player plays; Ok on its last result goes to the finish, whose
	// post-season reward leads to the season's result.
	[Fact]
	public void TheLeadersFinalIsPlayedAndTheFinishLeadsToTheSeasonsResult()
	{
		Server.Server game = LogIn();
		try
		{
			var session = PennantWon(game);
			long gold = session.account.gold;

			LeagueScene scene = AutoRun(game, 6, 0, 0);
			PostSeasonSchedule final = ToTheFinal(scene);
			Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);
			Assert.Equal(new[] { 101, 102 }, new[] { final.firstTeamID, final.secondTeam.teamID });

			// A drawn game adds games to the final, so the run asks for more than three; it stops as the final is decided.
			AutoRun(scene, 6, 3000);
			Assert.True(final.isSeriesEnding);
			((LeagueMatchResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickOk();
			RunUntil(() => scene.sceneMgr.currentScene == LeagueSubScene.Type.Result);
			Assert.True(session.account.gold > gold);
		}
		finally
		{
			game.Stop();
		}
	}

	// The final's rule: a drawn game counts for neither team, and when the games laid out are
	// played without a winner the final gets more games.
	[Fact]
	public void ADrawnGameAddsGamesToTheFinal()
	{
		Server.Server game = LogIn();
		try
		{
			PennantWon(game);
			PostSeasonSchedule final = ToTheFinal(AutoRun(game, 0, 0, 0));
			var matches = final.matchSchedule.matches;
			Assert.Equal(3, matches.Count);
			matches[0].Result(1, 0);
			matches[1].Result(0, 1);
			matches[2].Result(2, 2);
			final.RefreshSeries(leagueMgr.scheduleMgr);
			Assert.False(final.isSeriesEnding);
			Assert.Equal(4, matches.First(m => !m.isMatchEnd).roundNumber);
		}
		finally
		{
			game.Stop();
		}
	}

	// The auto player's rule: each game of a run needs a quick ticket; when they run out it
	// stops before the next game starts, on that round's match page.
	[Fact]
	public void TheAutoPlayerStopsWhenTheQuickTicketsRunOut()
	{
		Server.Server game = LogIn();
		try
		{
			LeagueScene scene = AutoRun(game, 1, 3, 2000);
			// Round 1 played with the ticket, round 2 (without the user's game) finished, round 3 waits.
			Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);
			Assert.Equal(3, leagueMgr.scheduleMgr.roundNumber);
			Assert.Equal(new[] { 1, 2, 1 }, new[] { 101, 102, 103 }.Select(t => leagueMgr.teamMgr.FindTeam(t).rankInfo.gameCount));
			Assert.Null(Singleton<ItemManager>.Inst.GetItemByUID(21));
		}
		finally
		{
			game.Stop();
		}
	}
}
