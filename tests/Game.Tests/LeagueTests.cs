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
		// The frames, and 30 seconds at least: the server's replies take real time, whatever a frame takes.
		DateTime until = DateTime.Now.AddSeconds(30);
		for (int i = 0; (i < frames || DateTime.Now < until) && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(2);
		}
		Assert.True(done());
	}

	/// <summary> What the login leaves behind (TestWorld.LoggedIn), on a server stand-in of its own that keeps no leagues from other tests. </summary>
	static Server.Server LogIn()
	{
		((System.Collections.IDictionary)replies.GetField("leagues", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		return TestWorld.LoggedIn(Server.State.Seed(null), "LeagueTests");
	}

	/// <summary> Enters the league scene (its first entry: the league made before). </summary>
	static void EnterLeague()
	{
		leagueMgr.Initialize();
		leagueMgr.OnCreateState(League.CreateState.WasCreated);
		Engine.RegisterScene("LeagueScene", typeof(LeagueScene));
		Engine.LoadScene("LeagueScene");
	}

	/// <summary> Loads the league scene and runs it to its lobby. </summary>
	static LeagueScene LoadToLobby()
	{
		EnterLeague();
		LeagueScene scene = null;
		RunUntil(() => (scene = AppScene.scene as LeagueScene) != null && scene.sceneMgr.currentScene == LeagueSubScene.Type.Lobby);
		return scene;
	}

	/// <summary> The account holds quick tickets (as a shop would leave them), on the server and in the client. </summary>
	static void Tickets(Server.Server game, int tickets)
	{
		game.state.accountsByToken.Values.Single().items[21] = tickets;
		Singleton<ItemManager>.Inst.AddItem(21, 21, tickets, 0, 0, 21);
	}

	/// <summary> From the lobby the scheduler opens the round's match page. </summary>
	static LeagueScene ToMatchPage()
	{
		LeagueScene scene = LoadToLobby();
		((LeagueLobbyScene)scene.sceneMgr.currentObject).subSceneUI.OnClickScheduler();
		Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);
		return scene;
	}

	/// <summary> The round's game started from its match page in highlight. </summary>
	static void StartHighlight()
	{
		LeagueScene scene = ToMatchPage();
		Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
		scene.sceneUI.GetComponentInChildren<LeagueMatchStartPennantRaceUI>().OnClickMatchStart();
		var box = MainUI.GetUI<SingleMatchSelectBoxUI>(UI.SingleMatchSelectBoxUI);
		box.OnClick_Highlight();
		box.OnClickOK();
	}

	/// <summary>
	/// The match select popup that the page's start button opened: OK starts what it shows chosen
	/// (quick while tickets are held), after the step that sets how many games when several are held;
	/// a run of quick games goes to the auto player, which runs until it stops.
	/// </summary>
	static SingleMatchSelectBoxUI OkInPopup(int frames)
	{
		var box = MainUI.GetUI<SingleMatchSelectBoxUI>(UI.SingleMatchSelectBoxUI);
		Assert.True(box.isActive);
		Assert.Equal(Match.PlayType.Quick, box.setInfo.playType);
		box.OnClickOK();
		if (box.isActive)
			box.OnClickOK();
		Engine.Frame();
		RunUntil(() => !Singleton<League.AutoPlayer>.Inst.isPlaying, frames);
		return box;
	}

	/// <summary> The result box that a reward's reply opens, showing the pennant race's part or the post season's: its Next goes on. </summary>
	static void ResultBoxNext(bool pennantRace)
	{
		LeagueResultBoxUI box = null;
		RunUntil(() => (box = MainUI.GetUI<LeagueResultBoxUI>(UI.LeagueResultBoxUI)) != null && box.isActive);
		var pennantUI = box.GetComponentInChildren<LeagueResultBoxPennantUI>(true);
		var postSeasonUI = box.GetComponentInChildren<LeagueResultBoxPostUI>(true);
		Assert.Equal(new[] { pennantRace, !pennantRace }, new[] { pennantUI.isActive, postSeasonUI.isActive });
		if (pennantRace) pennantUI.OnClickNext(); else postSeasonUI.OnClickNext();
	}

	/// <summary> On the pennant race's result the reward is taken; its result box's Next sets the post season's final up from the server's seeds. </summary>
	static PostSeasonSchedule ToTheFinal(LeagueScene scene)
	{
		scene.sceneUI.GetComponentInChildren<LeagueMatchStartPennantResultUI>(true).OnNext();
		ResultBoxNext(true);
		PostSeason postSeason = leagueMgr.scheduleMgr.postSeason;
		PostSeasonSchedule final = null;
		RunUntil(() => postSeason.isValid && (final = postSeason.FindScheduleByMatchNo(SeriesType.PostSeason_S, 1)) != null && final.isEnable);
		return final;
	}

	// J17: the league scene as start/ joins it, against the server stand-in. Its load page asks
	// for the league and goes on to the lobby; the scheduler opens the round's match page, whose
	// start button opens the match select popup; with ten quick tickets held its OK (and the count
	// step's) hands the pennant race to the auto player: the user's games are quick-played (the
	// quick page simulates them), the other rounds finished, each result shown, until the all-star
	// day stops it; the all-star panel's start plays that game (the two sides picked from the
	// season's records, the user's players on one), and the auto player then plays to the pennant
	// race's end. The standings, the players' season records and the award race count the games,
	// the server's standings the same. The reward's result box leads to the post season, a final
	// of the top two; a finalist starts it from the popup and the auto player plays it out, else it
	// is simulated; the finish's reward and its result box lead to the season's result, whose new
	// league ends this one and, on the prompt's OK, opens the start page: the level chosen, the
	// new league loads from its first round.
	[Fact]
	public void TheLeaguesSeasonIsQuickPlayedByTheAutoPlayerToItsResult()
	{
		Server.Server game = LogIn();
		try
		{
			var account = game.state.accountsByToken.Values.Single();
			long gold = account.gold;
			Tickets(game, 10);
			LeagueScene scene = ToMatchPage();
			var sMgr = leagueMgr.scheduleMgr;
			var teams = leagueMgr.teamMgr;
			Assert.Equal(3, teams.teamCount);
			Assert.False(sMgr.playerAwardMgr.isValid);
			MatchPlay userMatch = sMgr.GetUserMatchPlay();
			Assert.Equal(new[] { 102, 101 }, new[] { userMatch.matchInfo.awayTeamID, userMatch.matchInfo.homeTeamID });

			scene.sceneUI.GetComponentInChildren<LeagueMatchStartPennantRaceUI>().OnClickMatchStart();
			OkInPopup(4000);
			Assert.Equal(LeagueSubScene.Type.MatchResult, scene.sceneMgr.currentScene);
			Assert.Equal(4, sMgr.roundNumber);
			Assert.True(sMgr.isPlayAllStar);
			((LeagueMatchResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickOk();
			MatchPlay allStar = sMgr.GetUserMatchPlay();
			Assert.Equal(new[] { 201, 202 }, new[] { allStar.awayTeamTID, allStar.homeTeamTID });
			scene.sceneUI.GetComponentInChildren<LeagueMatchStartAllstarUI>().OnClickMatchStart();
			OkInPopup(1000);
			RunUntil(() => scene.sceneMgr.currentScene == LeagueSubScene.Type.MatchResult);
			Assert.True(allStar.isPlayed);
			((LeagueMatchResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickOk();
			Assert.Equal(5, sMgr.roundNumber);
			scene.sceneUI.GetComponentInChildren<LeagueMatchStartPennantRaceUI>().OnClickMatchStart();
			OkInPopup(4000);
			// Seven rounds: each team's four games, the user's with a ticket each, and the all-star
			// game; the auto player stops on the last result as the series changes.
			Assert.Equal(SeriesType.PennantResult, sMgr.seriesType);
			Assert.Equal(LeagueSubScene.Type.MatchResult, scene.sceneMgr.currentScene);
			Assert.All(teams.teams, t => Assert.Equal(4, t.rankInfo.gameCount));
			Assert.Equal(6, account.items[21]);
			Assert.Equal(6, Singleton<ItemManager>.Inst.GetItemByUID(21).itemCount);
			teams.FindTeam(101).recordInfo.GatherBatterLineupRecord(out var batting);
			Assert.Equal(9, batting.Count);
			Assert.True(batting.Sum(r => ((BatterRecord)r).AB) > 0);
			Assert.True(sMgr.playerAwardMgr.isValid);
			Assert.Contains(sMgr.playerAwardMgr.GetPlayerAwardInfo(PlayerAwardType.Season_MVP, 1).teamTID, new[] { 101, 102, 103 });
			object league = ((System.Collections.IDictionary)replies.GetField("leagues", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values.Cast<object>().Single();
			var standings = (System.Collections.Generic.Dictionary<int, int[]>)league.GetType().GetField("standings").GetValue(league);
			// The server counted the user's games from their ends and the others from their pitchers' decisions.
			Assert.All(teams.teams, t => Assert.Equal(new[] { t.rankInfo.gameCount, t.rankInfo.winCount, t.rankInfo.drawCount, t.rankInfo.loseCount }, standings[t.teamTID]));

			((LeagueMatchResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickOk();
			Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);
			PostSeasonSchedule final = ToTheFinal(scene);
			Assert.Equal(new[] { 1, 2 }, new[] { final.firstTeam.team.seedNo, final.secondTeam.team.seedNo });
			if (final.isUserMatch)
			{
				RunUntil(() => scene.sceneMgr.currentScene == LeagueSubScene.Type.MatchMain && sMgr.seriesType == SeriesType.PostSeason_S);
				scene.sceneUI.GetComponentInChildren<LeagueMatchStartPostSeasonUI>().OnClickMatchStart();
				// A drawn game adds games to the final; the run stops as the final is decided.
				OkInPopup(3000);
				Assert.True(final.isSeriesEnding);
				((LeagueMatchResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickOk();
			}
			ResultBoxNext(false);
			Assert.Equal(LeagueSubScene.Type.Result, scene.sceneMgr.currentScene);
			Assert.True(account.gold > gold);

			MainUI.SettingUI();     // the message box (the finish's messages above were not shown)
			((LeagueResultScene)scene.sceneMgr.currentObject).subSceneUI.OnClickStartNewLeague();
			RunUntil(() => MessageBoxUI.main != null && MessageBoxUI.main.isActive);
			MessageBoxUI.main.OnOk();
			LeagueStartSelectLevelUI start = ((LeagueStartScene)scene.sceneMgr.currentObject).subSceneUI;
			start.GetComponentsInChildren<LeagueStartSelectLevelItemUI>()[1].OnClickItem();
			start.OnClickNext();
			RunUntil(() => scene.sceneMgr.currentScene == LeagueSubScene.Type.Lobby);
			Assert.Equal(new[] { 2, 1 }, new[] { sMgr.level, sMgr.roundNumber });
			Assert.All(teams.teams, t => Assert.Equal(0, t.rankInfo.gameCount));
			league = ((System.Collections.IDictionary)replies.GetField("leagues", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Values.Cast<object>().Single();
			Assert.Equal(2, league.GetType().GetField("level").GetValue(league));
		}
		finally
		{
			game.Stop();
		}
	}

	/// <summary> The server's league of the seeded account (as its first ask makes it). </summary>
	static object ServerLeague(Server.Server game)
	{
		var session = new Server.Session(game.state, new System.IO.MemoryStream(), 0) { account = game.state.accountsByToken.Values.Single() };
		return replies.GetMethod("Of", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { session });
	}

	/// <summary> The server's league past its pennant race, which the user's team (101) has won, 102 second. </summary>
	static object PennantWon(Server.Server game)
	{
		object league = ServerLeague(game);
		league.GetType().GetField("series").SetValue(league, (int)SeriesType.PennantResult);
		league.GetType().GetField("round").SetValue(league, 0);
		var standings = (System.Collections.Generic.Dictionary<int, int[]>)league.GetType().GetField("standings").GetValue(league);
		standings[101] = new[] { 4, 3, 0, 1 };
		standings[102] = new[] { 4, 2, 0, 2 };
		standings[103] = new[] { 4, 1, 0, 3 };
		return league;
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
			PostSeasonSchedule final = ToTheFinal(ToMatchPage());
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
	// stops before the next game starts, on that round's match page. (With one ticket the popup
	// has no count step: its OK asks for as many games as the count allows.) The next game, played
	// (the popup's play), loads the match scene in the play module and starts with the starters
	// the page names.
	[Fact]
	public void TheAutoPlayerStopsWhenTheQuickTicketsRunOut()
	{
		Server.Server game = LogIn();
		try
		{
			Tickets(game, 1);
			LeagueScene scene = ToMatchPage();
			scene.sceneUI.GetComponentInChildren<LeagueMatchStartPennantRaceUI>().OnClickMatchStart();
			OkInPopup(2000);
			// Round 1 played with the ticket, round 2 (without the user's game) finished, round 3 waits.
			Assert.Equal(LeagueSubScene.Type.MatchMain, scene.sceneMgr.currentScene);
			Assert.Equal(3, leagueMgr.scheduleMgr.roundNumber);
			Assert.Equal(new[] { 1, 2, 1 }, new[] { 101, 102, 103 }.Select(t => leagueMgr.teamMgr.FindTeam(t).rankInfo.gameCount));
			Assert.Null(Singleton<ItemManager>.Inst.GetItemByUID(21));

			// Round 3's game starts with the starters its page names: each side's turn of its
			// rotation by the games it has played (slot 1 here).
			MatchPlay match = leagueMgr.scheduleMgr.GetUserMatchPlay();
			int[] named = new[] { match.matchInfo.awayTeamID, match.matchInfo.homeTeamID }.Select(t => leagueMgr.teamMgr.FindTeam(t))
				.Select(t => t.teamRoster.FindCardByLineupIndex(t.starter, true).cardUID).ToArray();
			Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
			scene.sceneUI.GetComponentInChildren<LeagueMatchStartPennantRaceUI>().OnClickMatchStart();
			var box = MainUI.GetUI<SingleMatchSelectBoxUI>(UI.SingleMatchSelectBoxUI);
			box.OnClick_Action();
			box.OnClickOK();
			RunUntil(() => AppScene.scene is GamePlayScene && Match.Instance.gameMgr.curModuleType == Match.PlayModuleType.SinglePlay);
			Match.TeamManager teams = leagueMgr.scheduleMgr.matchDataMgr.teamMgr;
			Assert.Equal(named, new[] { teams.awayTeam.startPitcherUID, teams.homeTeam.startPitcherUID });
		}
		finally
		{
			game.Stop();
		}
	}

	// J17: the user's game watched in highlight counts in the server's standings as it ended:
	// its runs as its turn ends and inning skips reported them, counted at the match's end (the
	// short game's home side, 101, scores its 20 runs in the 9th, after the last skip). The next
	// round, a break without the user's game, is finished by its page's start (no ticket held).
	[Fact]
	public void AHighlightGameCountsInTheServersStandingsAsItEnded()
	{
		Server.Server game = LogIn();
		try
		{
			StartHighlight();
			RunUntil(() => TestWorld.ShortGame() && AppScene.scene is LeagueScene played && played.sceneMgr?.currentScene == LeagueSubScene.Type.MatchResult, 100000);
			object league = ServerLeague(game);
			var standings = (System.Collections.Generic.Dictionary<int, int[]>)league.GetType().GetField("standings").GetValue(league);
			Assert.Equal(new[] { 1, 0, 0, 1 }, standings[102]);
			Assert.All(leagueMgr.teamMgr.teams, t => Assert.Equal(new[] { t.rankInfo.gameCount, t.rankInfo.winCount, t.rankInfo.drawCount, t.rankInfo.loseCount }, standings[t.teamTID]));
			((LeagueScene)AppScene.scene).sceneUI.GetComponentInChildren<LeagueMatchResultSceneUI>().OnClickOk();
			RunUntil(() => 2 == leagueMgr.scheduleMgr.roundNumber && !WaitingUI.main.isActive);
			((LeagueScene)AppScene.scene).sceneUI.GetComponentInChildren<LeagueMatchStartPennantRaceUI>().OnClickMatchStart();
			RunUntil(() => 3 == leagueMgr.scheduleMgr.roundNumber && !WaitingUI.main.isActive);
			Assert.Equal((3, 2), (leagueMgr.scheduleMgr.roundNumber, leagueMgr.teamMgr.FindTeam(102).rankInfo.gameCount));
		}
		finally
		{
			game.Stop();
		}
	}

	// J17: a quick ticket goes to a quick game alone: the user's game started in highlight with
	// tickets held (the popup sends the held ticket with any start) leaves them as they were, on
	// the server and in the client.
	[Fact]
	public void AGameNotQuickLeavesTheQuickTickets()
	{
		Server.Server game = LogIn();
		try
		{
			Tickets(game, 2);
			StartHighlight();
			RunUntil(() => AppScene.scene is GamePlayScene);
			Assert.Equal(2, game.state.accountsByToken.Values.Single().items[21]);
			Assert.Equal(2, Singleton<ItemManager>.Inst.GetItemByUID(21).itemCount);
		}
		finally
		{
			game.Stop();
		}
	}

	/// <summary> A highlight game started, at an at-bat's end of the 5th or later with 1 or 2 out. </summary>
	static Match.GameManager LeftAtAnAtBatsEnd()
	{
		StartHighlight();
		Match.GameManager gm = null;
		RunUntil(() => AppScene.scene is GamePlayScene && (gm = Match.Instance.gameMgr).gameInfo.inning is >= 5 and < 9
			&& gm.GetGameState() == Match.GameStateType.TurnEnd && gm.gameInfo.IsNextBatter() && gm.gameInfo.outCount is 1 or 2, 100000);
		return gm;
	}

	/// <summary> The game left as its turn's report goes out, continued after a new login on the same server, at its pitch. </summary>
	static Match.GameManager Continued(Server.Server game, Match.GameManager gm, out Server.Server again)
	{
		RunUntil(() => gm.GetGameState() != Match.GameStateType.TurnEnd);
		for (int i = 0; i < 10; i++) { Engine.Frame(); Thread.Sleep(10); }     // the turn's report goes out

		TestWorld.Reset();
		again = TestWorld.LoggedIn(game.state, "LeagueTests");
		LeagueScene scene = ToMatchPage();
		Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
		scene.sceneUI.GetComponentInChildren<LeagueMatchStartPennantRaceUI>().OnClickMatchStart();      // R_LEAGUE_MATCH_CONTINUE
		RunUntil(() => AppScene.scene is GamePlayScene && (gm = Match.Instance.gameMgr).GetGameState() == Match.GameStateType.Ready2Hit);
		return gm;
	}

	/// <summary> The plays on a game's record page (inning, half, player, what he did), and both sides' batters' at-bats. </summary>
	static string[] Plays(Match.GameManager gm) => Enumerable.Range(0, gm.gameSituation.count).Select(i => gm.gameSituation[i])
		.Select(p => $"{p.inning} {p.inningType} {p.cardTID} {p.situation}").Concat(new[] { gm.awayTeam, gm.homeTeam }
		.SelectMany(t => t.batters.Take(9)).Select(b => $"{b.cardTID} AB {b.batterRec.AB}")).ToArray();

	// J17: a game left in play goes on after a new login (the program started again on the same
	// server) as it was left: a highlight game quit after an at-bat of the 5th or later (the
	// at-bat's run given it, as TestWorld.ShortGame gives runs) continues with that half-inning
	// and outs, the board's runs, every play before the quit on the record page (those of the
	// half-innings played out unseen too, which their skip reports) and each batter's at-bats, and
	// the batter after the one whose at-bat ended.
	[Fact]
	public void AContinuedGameGoesOnAsItWasLeft()
	{
		Server.Server game = LogIn(), again = null;
		try
		{
			Match.GameManager gm = LeftAtAnAtBatsEnd();
			var board = gm.gameInfo.gameScore;
			board.SetInningScore(board.inning, board.inningType, board.inningScore + 1);
			var left = (board.inning, board.inningType, gm.gameInfo.outCount, (gm.attackTeam.curBattingOrder + 1) % 9, board.awayScore, board.homeScore);
			string[] plays = Plays(gm);
			gm = Continued(game, gm, out again);
			board = gm.gameInfo.gameScore;
			Assert.Equal(left, (board.inning, board.inningType, gm.gameInfo.outCount, gm.attackTeam.curBattingOrder, board.awayScore, board.homeScore));
			Assert.Equal(plays, Plays(gm));
		}
		finally
		{
			game.Stop();
			again?.Stop();
		}
	}

	// J17: the batter at the plate at a continue has his at-bat against the pitcher on the mound:
	// as it ends (whatever it ends in), the pitcher has faced one batter more; and an at-bat that
	// ends the half-inning (its third out set, as ShortGame sets runs) ends it: no one bats after
	// it in that half.
	[Fact]
	public void AContinuedAtBatIsThePitchersOnTheMound()
	{
		Server.Server game = LogIn(), again = null;
		try
		{
			Match.GameManager gm = Continued(game, LeftAtAnAtBatsEnd(), out again);
			var half = (gm.gameInfo.inning, gm.gameInfo.inningType);
			Match.PlayerRecorder pitcher = gm.defenseTeam.pitcher.recorder;
			int faced = pitcher.GetRecord(PitcherRecord.Type.OpponentBat);
			RunUntil(() => gm.GetGameState() == Match.GameStateType.TurnEnd && gm.gameInfo.IsNextBatter(), 100000);
			Assert.Equal(faced + 1, pitcher.GetRecord(PitcherRecord.Type.OpponentBat));
			gm.gameInfo.SetOutCount(3);
			RunUntil(() => gm.GetGameState() is Match.GameStateType.Ready2Hit or Match.GameStateType.GameEnd, 100000);
			Assert.NotEqual(half, (gm.gameInfo.inning, gm.gameInfo.inningType));
		}
		finally
		{
			game.Stop();
			again?.Stop();
		}
	}

	// J17: a league whose season is over ends at its load (R_LEAGUE_END), and its result's
	// prompt offers a new one; its Cancel leads to the main menu, and the next entry loads the
	// server's fresh league (the ended one left nothing behind) to the lobby.
	[Fact]
	public void AnEndedLeaguesNextEntryLoadsAFreshLeague()
	{
		Server.Server game = LogIn();
		try
		{
			MainUI.SettingUI();
			object ended = PennantWon(game);
			ended.GetType().GetField("series").SetValue(ended, (int)SeriesType.SeasonResult);
			Engine.RegisterScene("MainMenuScene", typeof(MainMenuScene));
			EnterLeague();
			RunUntil(() => MessageBoxUI.main.isActive);
			Assert.Equal(LeagueSubScene.Type.Result, ((LeagueScene)AppScene.scene).sceneMgr.currentScene);
			MessageBoxUI.main.OnCancel();
			RunUntil(() => AppScene.scene is MainMenuScene);

			Engine.LoadScene("LeagueScene");
			LeagueScene scene = null;
			RunUntil(() => (scene = AppScene.scene as LeagueScene) != null && scene.sceneMgr.currentScene == LeagueSubScene.Type.Lobby);
			Assert.NotSame(ended, ServerLeague(game));
			Assert.Equal(SeriesType.PennantRace, leagueMgr.scheduleMgr.seriesType);
			Assert.All(leagueMgr.teamMgr.teams, t => Assert.Equal(0, t.rankInfo.gameCount));
		}
		finally
		{
			game.Stop();
		}
	}
}
