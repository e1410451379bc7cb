extern alias server;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MyClub;
using UnityEngine;
using Xunit;

public class MyClubTests
{
	[Fact]
	public void PlacementMatchesCountPerVersusTypeAndTallyTheirResults()
	{
		var rec = new PlacementMatch();
		rec.Set(VersusType.Action, 0, new PlacementMatch.Data { matchNo = 1, result = (byte)Match.MatchResult.Win });
		rec.Set(VersusType.Action, 1, new PlacementMatch.Data { matchNo = 2, result = (byte)Match.MatchResult.Draw });
		rec.Set(VersusType.Action, 2, new PlacementMatch.Data { matchNo = 3, result = (byte)Match.MatchResult.Win });
		// The server sends a match again: its slot is replaced, not added.
		rec.Set(VersusType.Action, 2, new PlacementMatch.Data { matchNo = 3, result = (byte)Match.MatchResult.Lose });

		rec.GetResult(VersusType.Action, out int win, out int loss, out int draw);
		Assert.Equal((1, 1, 1), (win, loss, draw));
		Assert.Equal(3, rec.GetCurrRound(VersusType.Action));
		Assert.Equal(0, rec.GetCurrRound(VersusType.Highlight));
	}

	// The placement's player change is answered with its result code alone: the reply is read so
	// and its request's lock released (read as the placement's result event it ran past its end).
	[Fact]
	public void APlacementPlayerChangeReplyIsReadAsItsOwnAndReleasesItsRequest()
	{
		Packet.Lock(Net.PROTOCOL_TYPE.R_VERSUS_PLACEMENT_PLAYER_CHANGE);
		Net.Result result = new MyClubSceneProtocol().OnRecv_A_VERSUS_PLACEMENT_PLAYER_CHANGE(new PacketRead(BitConverter.GetBytes(0)));
		Assert.True(result.isOK);
		Assert.False(Packet.IsLock(Net.PROTOCOL_TYPE.R_VERSUS_PLACEMENT_PLAYER_CHANGE));
	}

	// Classes looked up by name run once they are in the build (the UI kit they use comes apart).
	static Type GameType(string name)
	{
		Type type = typeof(UIBase).Assembly.GetType(name);
		Skip.If(type == null, name + " is not in the build yet");
		return type;
	}

	static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	[SkippableFact]
	public void KeypadBuildsThePriceDigitByDigitWithinTheHighestPrice()
	{
		dynamic keypad = new GameObject("keypad").AddComponent(GameType("AuctionKeypadUI"));
		keypad.Init();
		var seen = new List<long>();
		keypad.Apply(new Action<long>(seen.Add), 12L, 10L, 5000L, true);

		keypad.OnClickNumber(3);
		keypad.OnClickNumber(4);
		keypad.OnClickNumber(5);		// 12345 passes the highest price
		keypad.OnClickDelete();
		keypad.OnClickClear();

		Assert.Equal(new long[] { 12, 123, 1234, 5000, 500, 0 }, seen);
	}

	[SkippableFact]
	public void PositionGroupsCheckTheirPositionsAndFollowThem()
	{
		Type itemType = GameType("AuctionSearchPositionItemUI");
		Type keyType = itemType.GetNestedType("SearchKeyType");
		Func<string, PlayerPosition, dynamic> item = (key, position) =>
		{
			Component c = new GameObject(key).AddComponent(itemType);
			SetField(c, "keyType", Enum.Parse(keyType, key));
			SetField(c, "position", position);
			return c;
		};
		dynamic all = item("All", PlayerPosition.DH), pitchers = item("Pitcher", PlayerPosition.DH);
		dynamic sp = item("Position", PlayerPosition.SP), rp = item("Position", PlayerPosition.RP), c = item("Position", PlayerPosition.C);
		Array items = Array.CreateInstance(itemType, 5);
		new object[] { all, pitchers, sp, rp, c }.CopyTo(items, 0);
		dynamic selector = new GameObject("selector").AddComponent(GameType("AuctionSearchPositionSelectorUI"));
		SetField(selector, "items", items);
		int refreshed = 0;
		selector.onRefreshSearchButton = new Action(() => refreshed++);
		selector.Apply(false);

		pitchers.OnClickCheck();
		Assert.Equal(new List<int> { (int)PlayerPosition.SP, (int)PlayerPosition.RP }, selector.GetSelectedPosition);
		Assert.False(all.IsChecked);

		c.OnClickCheck();			// every position checked: "all" follows
		Assert.True(all.IsChecked);
		rp.OnClickCheck();			// one pitcher off: both groups drop
		Assert.False(pitchers.IsChecked);
		Assert.False(all.IsChecked);
		Assert.Equal(3, refreshed);
	}

	public MyClubTests() { TestWorld.Reset(); }

	static NetworkManager net { get { return Singleton<NetworkManager>.Inst; } }
	static MyClubManager myClubMgr { get { return Singleton<MyClubManager>.Inst; } }

	/// <summary> Runs frames until done says so (the network's replies come in on the frames). </summary>
	internal static void FramesUntil(Func<bool> done, string what, bool strict = true)
	{
		for (DateTime until = DateTime.Now.AddSeconds(10); DateTime.Now < until && !done(); )
		{
			Engine.ThrowExceptions = strict;
			try { Engine.Frame(); }
			finally { Engine.ThrowExceptions = false; }
			System.Threading.Thread.Sleep(2);
		}
		Assert.True(done(), what);
	}

	/// <summary> The server stand-in's seeded account (its club made or not) logged in to, as the login leaves it (TestWorld.LoggedIn). </summary>
	internal static server::GameServer.Server LoggedIn(bool clubCreated)
	{
		// The device's own id, as the login sends it (the match server's join sends it too).
		var state = server::GameServer.State.Seed(GameGlobal.GetDeviceID());
		state.accounts[0].myClubCreated = clubCreated;
		var game = TestWorld.LoggedIn(state, GameGlobal.GetDeviceID());
		// What the account's game info tells the club (the login part reads the rest of it).
		myClubMgr.SetCreate(clubCreated ? MyClub.CreateState.WasCreated : MyClub.CreateState.NotCreate);
		return game;
	}

	/// <summary> A request of an earlier login of the seeded account, as the game's code sends it, answered by the server stand-in. </summary>
	internal static void Send(server::GameServer.Server game, server::Net.PROTOCOL_TYPE type, Action<System.IO.BinaryWriter> body)
	{
		var request = new System.IO.MemoryStream();
		body(new System.IO.BinaryWriter(request));
		var earlier = new server::GameServer.Session(game.state, new System.IO.MemoryStream(), 0) { account = game.state.accounts[0] };
		server::GameServer.Server.replies[type](earlier, new server::GameServer.Req(request.ToArray()));
	}

	/// <summary> Logged in, the club scene opened at its page, the body run; then logged out. </summary>
	static void InClub(bool clubCreated, string page, Action<server::GameServer.Server, dynamic> body)
	{
		var game = LoggedIn(clubCreated);
		try { body(game, ClubScene(page)); }
		finally { game.Stop(); }
	}

	/// <summary> Loads the club scene after the login; the scene's load page runs to the page it opens. </summary>
	internal static dynamic ClubScene(string page)
	{
		Engine.RegisterScene("MyClubScene", GameType("MyClubScene"));
		Engine.LoadScene("MyClubScene");
		dynamic scene = null;
		FramesUntil(() => (scene = AppScene.scene) != null && scene.sceneMgr.currentScene.ToString() == page, "page " + page);
		return scene;
	}

	// J11: from the login's state with no club, the club scene opens the create page; the team
	// chosen there is sent, the server makes the club, and the load page reads it into the main menu.
	[SkippableFact]
	public void J11_AClubSceneWithNoClubOpensTheCreatePage()
	{
		InClub(false, "Create", (game, scene) =>
		{
			Assert.True(UIManager.uiMainMgr.At((int)UI.MyClubScene).isActive);
			dynamic create = scene.sceneMgr.currentObject;
			create.subSceneUI.OnClickNextPage();
			((Component)create.subSceneUI).GetComponentInChildren<MyClubCreateTeamInfoUI>(true).OnClickConfirm();
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "MainMenu", "main menu");
			Assert.True(game.state.accounts[0].myClubCreated);
			Assert.Equal(MyClub.CreateState.WasCreated, myClubMgr.createState);
			// The team chosen on the page (the start team, group 3) is the club's, with its lineup and bench.
			Assert.Equal(3, myClubMgr.teamGroupTID);
			Assert.Equal(25, myClubMgr.roster.GetMainRosterPlayers().Count);
		});
	}

	/// <summary> Runs frames for a while, so the replies asked for come in. </summary>
	static void Settle()
	{
		DateTime until = DateTime.Now.AddSeconds(0.3);
		FramesUntil(() => DateTime.Now > until, "settled");
	}

	// J13: the versus lobby (highlight) asks for its info (the club's rank and the placement matches
	// played); "ready" before the placement matches are done opens the placement box, and the
	// placement match is played in the match scene (both sides the computer's), set into the 9th with
	// the home side ahead; its end goes back to the club's result page, which records it and gives the
	// club its point, grade and rank; placed, "ready" joins the match queue, which makes a match with
	// another club, played and recorded for both, shown in the record box's history; the action lobby
	// likewise, its match played on the match server.
	[SkippableFact]
	public void J13_APlacementMatchThenAMatchMadeWithAnotherClubPlayFromTheLobbyToTheirRecords()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			scene.ChangeSubScene(MyClubSubScene.Type.VersusHighlight);
			Settle();
			dynamic lobby = scene.sceneMgr.currentObject;
			Assert.Equal(1, (int)myClubMgr.versus.highlight.curRank.rank);		// the only club: first by point
			Assert.Equal(0, myClubMgr.placementMatchRec.GetCurrRound(VersusType.Highlight));
			lobby.subSceneUI.onClickReady((int)VersusType.Highlight, 9, false);
			MyClubVersusPlacementMatchBoxUI box = MainUI.GetUI<MyClubVersusPlacementMatchBoxUI>(UI.MyClubVersusPlacementMatchBoxUI);
			Assert.True(box.isActive);
			box.OnClickClose();
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "VersusMatchStart", "match start");
			Match.DataManager match = myClubMgr.versus.matchDataMgr;
			Assert.NotNull(match.teamMgr.homeTeam.startPitcher);
			Assert.NotNull(match.teamMgr.awayTeam.startPitcher);

			// Start: the server starts the placement match and the match scene is loaded; the home
			// side given 20 and the game set into the 9th, it ends after its top half and goes back
			// to the club's result page, the home side's runs in the match's result.
			Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
			scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
			PlayedShort();
			scene = AppScene.scene;
			Assert.True(match.gameResult.homeScore >= 20);
			FramesUntil(() => myClubMgr.placementMatchRec.GetCurrRound(VersusType.Highlight) == 1, "result recorded");
			// The last placement match gives the club its point, shown in the placement result box.
			FramesUntil(() => MainUI.IsActiveUI(UI.MyClubVersusPlacementMatchResultUI), "placement result");
			myClubMgr.placementMatchRec.GetResult(VersusType.Highlight, out int win, out int loss, out int draw);
			Assert.Equal(1, win + loss);
			// The box names the grade the point falls in.
			var grade = MyClubVersusGradePointTBL.GetDataByPoint((int)VersusType.Highlight, 3 * win + draw);
			var gradeText = (UnityEngine.UI.Text)typeof(MyClubVersusPlacementMatchResultUI).GetField("txt_Grade", BindingFlags.NonPublic | BindingFlags.Instance)
				.GetValue(MainUI.GetUI<MyClubVersusPlacementMatchResultUI>(UI.MyClubVersusPlacementMatchResultUI));
			Assert.Equal(Manage.Utility.GetString(grade.stringID), gradeText.text);
			Assert.NotEqual(grade.stringID.ToString(), gradeText.text);

			// OK goes back to the lobby, which shows the point and the record; its rank box ranks the club.
			scene.sceneMgr.currentObject.subSceneUI.onClickOk();
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "VersusHighlight", "lobby again");
			Settle();		// the lobby asks for its info again
			Assert.Equal(3 * win + draw, myClubMgr.versus.highlight.curRank.winPoint);
			var record = myClubMgr.versus.highlight.record;
			Assert.Equal((win, draw, loss), (record.winCount, record.drawCount, record.loseCount));
			scene.sceneMgr.currentObject.subSceneUI.OnClickRank();
			FramesUntil(() => MainUI.IsActiveUI(UI.MyClubVersusUserRankBoxUI), "rank box");
			var ranked = MainUI.GetUI<MyClubVersusUserRankBoxUI>(UI.MyClubVersusUserRankBoxUI).GetComponentsInChildren<MyClubVersusUserRankListItemUI>(true);
			Assert.Single(ranked);

			// Placed: "ready" joins the highlight queue, and the match making screen shows the grade's
			// search sections; the stand-in's other club, within them, is matched at one of the
			// lobby's asks, and the match start page opens with both clubs.
			MyClubVersusUserRankBoxUI.Close();
			scene.sceneMgr.currentObject.subSceneUI.OnClickReady();
			Assert.True(MainUI.IsActiveUI(UI.MyClubVersusMatchMakingUI));
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "VersusMatchStart", "matched");
			Settle();
			Assert.False(MessageBoxUI.main.isActive);		// leaving the lobby with the match made cancels no queue
			// A cancel once the match is made is refused: the box tells the failure's code.
			scene.sceneProtocol.OnSend_R_VERSUS_Q_CANCEL(VersusType.Highlight);
			Settle();
			Assert.Contains(MessageBoxUI.main.GetComponentsInChildren<UnityEngine.UI.Text>(true), t => t.text.Contains(Net.Result.FAIL_BEGIN.ToString()));
			MessageBoxUI.main.OnOk();
			MyClub.VersusMatchInfo made = myClubMgr.versus.highlight.matchInfo;
			Assert.Equal("Rival", made.IsHome() ? made.awayTeam.name : made.homeTeam.name);
			// Played in highlight in the match scene (made short as above, the club winning: its pitcher
			// fields a whole half), it goes back to the result page, which reports it: both clubs have it
			// recorded, and the club's point moves.
			int point = myClubMgr.versus.highlight.curRank.winPoint;
			scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
			PlayedShort(true);
			scene = AppScene.scene;
			FramesUntil(() => !WaitingUI.main.isActive, "the match recorded");
			var score = myClubMgr.versus.matchDataMgr.gameResult;
			int mine = made.IsHome() ? score.homeScore : score.awayScore, theirs = made.IsHome() ? score.awayScore : score.homeScore;
			Assert.Equal(point + (mine > theirs ? 3 : mine == theirs ? 1 : 0), myClubMgr.versus.highlight.curRank.winPoint);
			// Its reward box's 누적 승점 (920125) is that point, the point before added to the match's points.
			var rewards = MainUI.GetUI<MatchRewardUI>(UI.RewardBoxUI).GetComponentsInChildren<MatchRewardItemUI>(true);
			Assert.Equal(myClubMgr.versus.highlight.curRank.winPoint.ToString(), Array.Find(rewards, r => r.txtDesc.text == Manage.Utility.GetString(920125)).txtCount.text);
			Assert.True(RewardEffectBoxUI.setInfo.expSetInfo.endExp > 0);		// its exp box counts the account exp it gave
			scene.sceneMgr.currentObject.subSceneUI.onClickOk();
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "VersusHighlight", "lobby after the match");
			Settle();
			Assert.Equal(2, record.winCount + record.drawCount + record.loseCount);
			// The record button opens the record box on the team's match history: the match, with the other club.
			scene.sceneMgr.currentObject.subSceneUI.OnClickRecord();
			FramesUntil(() => MainUI.IsActiveUI(UI.MyClubVersusRecordBoxUI), "record box");
			Assert.Equal("Rival", Assert.Single(record.teamSeasonRecords).teamInfo.team.name);
			// Its Top5 tab ranks the versus type's pitchers by the clubs' records (R_VERSUS_PLAYER_PITCHER_TOP_RANK).
			var recordBox = MainUI.GetUI<MyClubVersusRecordBoxUI>(UI.MyClubVersusRecordBoxUI);
			recordBox.OnClickTop5(true);
			FramesUntil(() => recordBox.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == Manage.Utility.GetStringFormat(930295, 1)), "Top5 ranked");

			// The action lobby offers the inning kinds of its type.
			MyClubVersusRecordBoxUI.Close();
			scene.ChangeSubScene(MyClubSubScene.Type.VersusAction);
			Settle();
			object inning = ((Array)typeof(MyClubVersusInfoUI).GetField("ui_Innings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene.sceneMgr.currentObject.subSceneUI)).GetValue(0);
			Assert.Equal(Manage.Utility.GetString(MyClubVersusKindInningTBL.GetDatasByType((int)VersusType.Action)[0].stringID), ((MyClubVersusInfoUI.InningItem)inning).text_Name.text);

			// J13's action match (h-action): the action placement match is played (watched) in the
			// match scene; placed, "ready" joins the action queue, which makes the match with the other
			// club on the match server and sends the club there (E_MATCH_MATCHING): its match start
			// page shows both clubs with their points; started, the match server plays the game from
			// the two lineups, and the club's result page gets its result, recorded for both clubs.
			scene.sceneMgr.currentObject.subSceneUI.OnClickReady();
			MainUI.GetUI<MyClubVersusPlacementMatchBoxUI>(UI.MyClubVersusPlacementMatchBoxUI).OnClickClose();
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "VersusMatchStart", "action placement start");
			scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
			// Played, it has its in-game missions (the versus' four-inning rows: three to bat, three to field).
			FramesUntil(() => AppScene.scene is GamePlayScene, "match scene");
			var missions = myClubMgr.versus.matchDataMgr.gameMission;
			Assert.Equal(new[] { 3, 3 }, new[] { missions.GetInGameMissions(false).Count, missions.GetInGameMissions(true).Count });
			PlayedShort();
			scene = AppScene.scene;
			FramesUntil(() => myClubMgr.placementMatchRec.GetCurrRound(VersusType.Action) == 1, "action placement recorded");
			Assert.False(missions.isUseMission);		// they end with its game, kept from the versus games that follow
			scene.sceneMgr.currentObject.subSceneUI.onClickOk();
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "VersusAction", "action lobby again");
			Settle();
			point = myClubMgr.versus.action.curRank.winPoint;
			scene.sceneMgr.currentObject.subSceneUI.OnClickReady();
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "VersusMatchStart", "action matched");
			Settle();
			Assert.False(MessageBoxUI.main.isActive);		// as above, no queue cancelled
			Assert.True(net.IsConnected(SERVER_TYPE.ASERVER));
			made = myClubMgr.versus.action.matchInfo;
			MyClub.VersusMatchTeam ours = made.IsHome() ? made.homeTeam : made.awayTeam, rival = made.IsHome() ? made.awayTeam : made.homeTeam;
			Assert.Equal(("Rival", point), (rival.name, ours.rank.winPoint));
			int rivalPoint = rival.rank.winPoint;
			Assert.Equal(0, rivalPoint);		// its highlight match's point is not its action point
			scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
			FramesUntil(() => AppScene.scene is GamePlayScene, "match scene");
			FramesUntil(() => AppScene.scene is MyClubScene club && club.sceneMgr != null && club.sceneMgr.currentScene.ToString() == "VersusMatchResult", "result page");
			scene = AppScene.scene;
			FramesUntil(() => !net.IsConnected(SERVER_TYPE.ASERVER), "the match server's result");
			score = myClubMgr.versus.matchDataMgr.gameResult;
			mine = made.IsHome() ? score.homeScore : score.awayScore; theirs = made.IsHome() ? score.awayScore : score.homeScore;
			Assert.Equal(point + (mine > theirs ? 3 : mine == theirs ? 1 : 0), myClubMgr.versus.action.curRank.winPoint);
			scene.sceneMgr.currentObject.subSceneUI.onClickOk();
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "VersusAction", "action lobby after the match");
			Settle();
			record = myClubMgr.versus.action.record;
			Assert.Equal(2, record.winCount + record.drawCount + record.loseCount);
			// The other club has it too: its point moved by its own result.
			scene.sceneMgr.currentObject.subSceneUI.OnClickRank();
			FramesUntil(() => MainUI.IsActiveUI(UI.MyClubVersusUserRankBoxUI), "rank box");
			var teams = Array.ConvertAll(MainUI.GetUI<MyClubVersusUserRankBoxUI>(UI.MyClubVersusUserRankBoxUI).GetComponentsInChildren<MyClubVersusUserRankListItemUI>(true),
				item => (MyClub.VersusMatchTeam)typeof(MyClubVersusUserRankListItemUI).GetField("teamInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item));
			Assert.Equal(rivalPoint + (theirs > mine ? 3 : mine == theirs ? 1 : 0), Array.Find(teams, t => t.name == "Rival").rank.winPoint);
		});
	}

	// J13: the record box's team summary counts a game once, however often the lobby's
	// info is asked (the result page asks it twice): each reply makes the players' season records anew.
	[SkippableFact]
	public void J13_TwoLobbyRepliesCountAGameOnce()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			// A highlight match made and ended at the server: a batter of the club's 2 hits in 4 at bats.
			Send(game, server::Net.PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_Q_JOIN, w => w.Write((byte)4));
			Send(game, server::Net.PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_MATCH_END, w =>
			{
				w.Write(new byte[5]); w.Write((short)1); w.Write((short)0); w.Write((byte)0); w.Write(new byte[12]);   // away, 1 to 0, a win
				w.Write((byte)1); w.Write(myClubMgr.roster.GetBatters()[0].cardUID);
				for (int i = 0; i < (int)BatterRecord.Type.RecordMax; i++) w.Write((short)(i == 1 ? 4 : i == 3 ? 2 : 0));
				w.Write((byte)0);
			});
			for (int i = 0; i < 2; i++)
			{
				scene.sceneProtocol.OnSend_R_VERSUS_LOBBY_INFO((byte)VersusType.Highlight);
				Settle();
			}
			Assert.Equal(2, myClubMgr.versus.highlight.record.playerSeasonRecord.GetTeamBatterRecord().HIT);
		});
	}

	// J13: the record box's pitcher and batter tabs each show their panel, its players'
	// season table alone, which the tab's change hid with the other tabs' panels.
	[SkippableFact]
	public void J13_TheRecordBoxsPlayerTabsShowTheirSeasonTables()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			scene.sceneProtocol.OnSend_R_VERSUS_RECORD_MATCH_HISTORY((byte)VersusType.Highlight, 1);
			FramesUntil(() => MainUI.IsActiveUI(UI.MyClubVersusRecordBoxUI), "record box");
			var box = MainUI.GetUI<MyClubVersusRecordBoxUI>(UI.MyClubVersusRecordBoxUI);
			box.OnClickPitcher();
			Assert.Single(box.GetComponentsInChildren<MyClubVersusRecordPitcherUI>());
			box.OnClickBatter();
			Assert.Empty(box.GetComponentsInChildren<MyClubVersusRecordPitcherUI>());
			Assert.Single(box.GetComponentsInChildren<MyClubVersusRecordBatterUI>());
		});
	}

	// J13: the batter table's error title sorts the rows by errors, most first, and again fewest first.
	[SkippableFact]
	public void J13_TheBatterTablesErrorTitleSortsItsRowsByErrors()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			scene.sceneProtocol.OnSend_R_VERSUS_RECORD_MATCH_HISTORY((byte)VersusType.Highlight, 1);
			FramesUntil(() => MainUI.IsActiveUI(UI.MyClubVersusRecordBoxUI), "record box");
			var box = MainUI.GetUI<MyClubVersusRecordBoxUI>(UI.MyClubVersusRecordBoxUI);
			box.OnClickBatter();
			var batters = box.GetComponentInChildren<MyClubVersusRecordBatterUI>();
			var team = new TeamRecord(1, 101, true);
			foreach (int errors in new[] { 1, 3, 2 })
				team.MakeBatterRecord(errors, 10101, 101).SetRecord(BatterRecord.Type.BError, errors);
			batters.Apply(team);
			batters.OnClickSortTag(UnitEnum.PlayerRecord.B_Error, null);
			Assert.Equal(new[] { 3, 2, 1 }, batters.records.Select(r => r.GetRecord(BatterRecord.Type.BError)));
			batters.OnClickSortTag(UnitEnum.PlayerRecord.B_Error, null);
			Assert.Equal(new[] { 1, 2, 3 }, batters.records.Select(r => r.GetRecord(BatterRecord.Type.BError)));
		});
	}

	// J13: a highlight match made and left in play is asked after by the lobby (930318), whose OK
	// continues it; quit after an at-bat of the 3rd or later, a new login's lobby continues it with
	// that half-inning, its outs, the board's runs and the next batter, as its turn ends left them.
	[SkippableFact]
	public void J13_AHighlightMatchLeftInPlayIsContinuedFromTheLobby()
	{
		var game = LoggedIn(true);
		server::GameServer.Server again = null;
		Match.GameManager gm = null;
		object Continued()
		{
			dynamic scene = ClubScene("MainMenu");
			Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
			scene.ChangeSubScene(MyClubSubScene.Type.VersusHighlight);
			FramesUntil(() => MessageBoxUI.main.isActive, "the lobby asks");
			MessageBoxUI.main.OnOk();
			FramesUntil(() => AppScene.scene is GamePlayScene && (gm = Match.Instance.gameMgr).GetGameState() == Match.GameStateType.Ready2Hit, "continued");
			return (gm.gameInfo.inning, gm.gameInfo.inningType, gm.gameInfo.outCount, gm.attackTeam.curBattingOrder, gm.gameInfo.gameScore.awayScore, gm.gameInfo.gameScore.homeScore);
		}
		try
		{
			Send(game, server::Net.PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_Q_JOIN, w => w.Write((byte)4));
			Continued();
			bool AtBatEnded() => gm.gameInfo.inning >= 3 && gm.GetGameState() == Match.GameStateType.TurnEnd && gm.gameInfo.IsNextBatter() && gm.gameInfo.outCount is 1 or 2;
			for (DateTime until = DateTime.Now.AddSeconds(60); DateTime.Now < until && !AtBatEnded(); System.Threading.Thread.Sleep(1))
				Engine.Frame();		// frames as fast as they run: the highlight's pace is the frames'
			Assert.True(AtBatEnded());
			var left = (gm.gameInfo.inning, gm.gameInfo.inningType, gm.gameInfo.outCount, (gm.attackTeam.curBattingOrder + 1) % 9, gm.gameInfo.gameScore.awayScore, gm.gameInfo.gameScore.homeScore);
			FramesUntil(() => gm.GetGameState() != Match.GameStateType.TurnEnd, "the turn's end", false);
			for (int i = 0; i < 10; i++) { Engine.Frame(); System.Threading.Thread.Sleep(10); }     // the turn's report goes out, not the next
			TestWorld.Reset();
			again = TestWorld.LoggedIn(game.state, GameGlobal.GetDeviceID());
			myClubMgr.SetCreate(MyClub.CreateState.WasCreated);
			Assert.Equal(left, Continued());
		}
		finally
		{
			game.Stop();
			again?.Stop();
		}
	}

	// J13: an action match played to its end on the match server counts for the daily
	// mission 경기 3번 하기 (its count asked after, as the mission box does), as every other mode's game does.
	[SkippableFact]
	public void J13_AnActionMatchPlayedToItsEndCountsForTheDailyGameMission()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			Send(game, server::Net.PROTOCOL_TYPE.R_MISSION_DAILY_RECV_RESET, w => { });		// 경기 3번 하기 0/3
			Send(game, server::Net.PROTOCOL_TYPE.R_VERSUS_ACTION_Q_JOIN, w => { w.Write((byte)2); w.Write((byte)4); });	// made with Rival
			Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
			scene.ChangeSubScene(MyClubSubScene.Type.VersusAction);
			FramesUntil(() => MessageBoxUI.main.isActive, "the lobby asks");
			MessageBoxUI.main.OnOk();
			FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "VersusMatchStart", "match start");
			scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
			FramesUntil(() => AppScene.scene is GamePlayScene, "match scene");
			FramesUntil(() => AppScene.scene is MyClubScene && !net.IsConnected(SERVER_TYPE.ASERVER), "the match server's result");
			DataGlobalProtocol.Inst.OnSend_R_MISSION_DAILY_INFO();
			FramesUntil(() => Singleton<MissionManager>.Inst.dailyMission.FindMissionBaseFromTID(1)?.taskCount == 1, "경기 3번 하기 1/3");
		});
	}

	// J3, J13, J18: a rank row's or a room member's lineup is asked by its account; the server's reply,
	// read by the client, opens the lineup box with that club's name and lineup; an account the
	// server does not hold is refused.
	[SkippableFact]
	public void J13_AnotherClubsLineupIsShownAndAnUnknownAccountRefused()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			server::GameServer.Account other = game.state.NewAccount("other", "Other");
			other.myClubCreated = true;
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_VERSUS_USER_LINEUP(other.id);
			Settle();
			Assert.True(MainUI.IsActiveUI(UI.MyClubLineupViewBoxUI));
			Lineup.VersusViewSetInfo shown = MyClubLineupViewBoxUI.GetSetInfo();
			Assert.Equal("Other", shown.account.accountName);
			Assert.Equal(other.cards.Select(c => c.playerTID).OrderBy(t => t), shown.teamRoster.GetMainRosterPlayers().Select(p => p.cardTID).OrderBy(t => t));
			MyClubLineupViewBoxUI.Close();
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_VERSUS_USER_LINEUP(other.id + 100);
			Settle();
			Assert.True(MessageBoxUI.main.isActive);
			Assert.False(MainUI.IsActiveUI(UI.MyClubLineupViewBoxUI));
		});
	}

	/// <summary> A versus game in the match scene (an action game too) played short (TestWorld.ShortGame, its myWin) to its end and back to the club's result page. </summary>
	static void PlayedShort(bool? myWin = null)
	{
		FramesUntil(() => AppScene.scene is GamePlayScene, "match scene");
		for (int i = 0; i < 15 && !(AppScene.scene is MyClubScene); i++)
			try { FramesUntil(() => TestWorld.ShortGame(myWin) && AppScene.scene is MyClubScene, "back in the club"); }
			catch (Xunit.Sdk.XunitException) { }
		FramesUntil(() => AppScene.scene is MyClubScene club && club.sceneMgr != null && club.sceneMgr.currentScene.ToString() == "VersusMatchResult", "result page");
	}

	// J14: a scouted player joins the club outside its lineup; the register page's slot opens the card
	// box with it, and the register box puts it up at its start price; the search box finds another
	// club's card by its name, and the club outbids its start price (and, outbid, bids again and wins it).
	[SkippableFact]
	public void J14_ACardIsPutUpAtAuctionFoundBySearchAndBidOn()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			server::GameServer.Account me = game.state.accounts[0];
			scene.ChangeSubScene(MyClubSubScene.Type.RecruitFAPlayer);
			Settle();
			var fa = (Component)scene.sceneMgr.currentObject.subSceneUI;
			fa.GetComponentInChildren<MyClubRecruitFAPlayerSlotUI>(true).OnClickRecruit();
			MessageBoxUI.main.OnOk();
			Settle();
			PlayerBase scouted = Assert.Single(myClubMgr.roster.GetInvenPlayers());
			int[] skills = me.cards.Single(c => c.itemTID == scouted.cardUID).skills;

			scene.ChangeSubScene(MyClubSubScene.Type.AuctionRegist);
			Settle();
			var page = (Component)scene.sceneMgr.currentObject.subSceneUI;
			object slot = typeof(MyClubAuctionGoodsUI).GetField("uiRegist", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page.GetComponentInChildren<MyClubAuctionGoodsUI>(true));
			((MyClubAuctionGoodsUI.RegistUI)slot).button_Action.onClick.Invoke();
			SmallCardListBoxUI cards = MainUI.GetUI<SmallCardListBoxUI>(UI.SmallCardListBoxUI);
			typeof(SmallCardListBoxUI).GetMethod("OnCardSelect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cards, new object[] { scouted });
			cards.OnClickOK();
			Settle();
			MainUI.GetUI<AuctionRegistBoxUI>(UI.AuctionRegistBoxUI).OnClickRegist();
			MessageBoxUI.main.OnOk();
			Settle();
			Assert.DoesNotContain(me.cards, c => c.itemTID == scouted.cardUID);
			Assert.Equal(scouted.cardTID, Assert.Single(myClubMgr.auctionMgr.regist.lst).pBase.cardTID);
			// h-market: the goods wait, then take bids for the duration chosen (the box's first, a minute).
			MyClub.AuctionGoods mine = myClubMgr.auctionMgr.regist.lst[0];
			Assert.Equal(skills, Enumerable.Range(0, 3).Select(i => mine.pBase.myClubInfo.attribute[i].tID));	// the goods' card as it is
			Assert.Equal(SellState.Wating, mine.sellState);
			Assert.InRange(mine.remainTimer.totalSeconds, 60, 120);

			scene.ChangeSubScene(MyClubSubScene.Type.AuctionRecruit);
			Settle();
			scene.sceneMgr.currentObject.subSceneUI.OnClickDetail();
			AuctionSearchBoxUI search = MainUI.GetUI<AuctionSearchBoxUI>(UI.AuctionSearchBoxUI);
			search.GetComponentInChildren<UnityEngine.UI.InputField>(true).text = PlayerTBL.GetData(10205).name;
			search.OnClickSearch();
			Settle();
			Assert.Equal(new List<int> { 10205, 30205 }, scene.sceneMgr.currentObject.searchInfo.lstRes);	// the player's cards, its legend card too
			MyClub.AuctionGoods goods = Assert.Single(myClubMgr.auctionMgr.recruit.lst);
			Assert.Equal(10205, goods.pBase.cardTID);
			long gold = me.gold;
			scene.sceneProtocol.OnSend_R_AUCTION_BID(goods.tradeNo, 600L);
			Settle();
			Assert.Equal(gold - 600, me.gold);
			Assert.Equal(me.gold, Singleton<UserInfo>.Inst.gameMoney);
			// Outbid by a third club, the club may bid again (its list names only the goods whose top bid is its own).
			var outbid = new System.IO.MemoryStream();
			new System.IO.BinaryWriter(outbid).Write(goods.tradeNo);
			new System.IO.BinaryWriter(outbid).Write(700L);
			server::GameServer.Server.replies[server::Net.PROTOCOL_TYPE.R_AUCTION_BID](new server::GameServer.Session(game.state, new System.IO.MemoryStream(), 0)
				{ account = game.state.NewAccount("other-device", "Other") }, new server::GameServer.Req(outbid.ToArray()));
			scene.sceneProtocol.OnSend_R_AUCTION_DEFAULT_LIST(1);
			Settle();
			Assert.False(myClubMgr.auctionMgr.recruit.lst.Find(g => g.tradeNo == goods.tradeNo).isRegistBid);
			scene.sceneProtocol.OnSend_R_AUCTION_BID(goods.tradeNo, 800L);
			Settle();
			Assert.Equal(gold - 800, me.gold);

			// h-market: the other club's buyout goods are bought at their price and the buyout's fee: the card is the club's at once.
			scene.sceneProtocol.OnSend_R_AUCTION_DEFAULT_LIST(1);
			Settle();
			MyClub.AuctionGoods buyout = myClubMgr.auctionMgr.recruit.lst.Find(g => g.sellType == SellType.BuyOut);
			gold = me.gold;
			long cash = me.cash;
			scene.sceneProtocol.OnSend_R_AUCTION_BUYOUT(buyout.tradeNo, buyout.startPrice);
			Settle();
			MessageBoxUI.main.OnOk();
			Assert.Contains(me.cards, c => c.playerTID == buyout.pBase.cardTID);
			Assert.Contains(myClubMgr.roster.GetInvenPlayers(), p => p.cardTID == buyout.pBase.cardTID);	// the club's info after it
			Assert.Equal((gold - buyout.startPrice, cash - MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuctionImmediatelyRecruitValue)), (me.gold, me.cash));

			// h-market: the interest card is kept in the account (the login gives it back).
			scene.sceneProtocol.OnSend_R_AUCTION_FAVORITE_PLAYER_ADD(10205);
			Settle();
			Assert.Contains(10205, me.auctionInterest);

			// h-market: the other club bids on the club's goods once open; both goods end and are
			// collected: the bidder takes the card, the seller the price less the sales commission.
			server::GameServer.Account rival = game.state.accounts.Find(a => a.deviceID == "rival");
			ShiftAuctions(game, "open");
			var bid = new System.IO.MemoryStream();
			new System.IO.BinaryWriter(bid).Write(mine.tradeNo);
			new System.IO.BinaryWriter(bid).Write(200L);
			server::GameServer.Server.replies[server::Net.PROTOCOL_TYPE.R_AUCTION_BID](
				new server::GameServer.Session(game.state, new System.IO.MemoryStream(), 0) { account = rival }, new server::GameServer.Req(bid.ToArray()));
			ShiftAuctions(game, "end");
			gold = me.gold;
			scene.sceneProtocol.OnSend_R_AUCTION_RECV_BIDDER(goods.tradeNo);
			Settle();
			Assert.Contains(me.cards, c => c.playerTID == 10205);
			MessageBoxUI.main.OnOk();
			scene.sceneProtocol.OnSend_R_AUCTION_RECV_SELLER(mine.tradeNo);
			Settle();
			Assert.Equal(gold + 200 - 200 * MyClubCommonDefineTBL.GetData(MyClubCommonDefineData.AuictionSalesCommissionRate) / 100, me.gold);
			Assert.DoesNotContain(me.cards, c => c.itemTID == scouted.cardUID);
			MessageBoxUI.main.OnOk();
			scene.sceneProtocol.OnSend_R_AUCTION_HISTORY_REGIST();
			Settle();
			MyClubAuctionHistoryBoxUI history = MainUI.GetUI<MyClubAuctionHistoryBoxUI>(UI.MyClubAuctionHistoryBoxUI);
			Assert.True(history.isActive);
			Assert.Single(history.GetComponentsInChildren<MyClubAuctionHistorySlotUI>());
			history.OnClickClose();

			// h-market: the hot issues open at last week's page: its period and its three slots.
			scene.ChangeSubScene(MyClubSubScene.Type.AuctionHotIssue);
			Settle();
			Assert.False(WaitingUI.main.isActive);
			var hot = UIManager.uiMainMgr.At((int)UI.MyClubScene).GetComponentInChildren<MyClubAuctionHotIssueSceneUI>();
			Assert.NotEmpty(((UnityEngine.UI.Text)typeof(MyClubAuctionHotIssueSceneUI).GetField("text_Period", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hot)).text);
		});
	}

	// J14: the search box's "pitchers" check picks the pitchers' positions (starter, reliever,
	// closer) and no fielder's, and the search asks for those.
	[SkippableFact]
	public void J14_TheSearchBoxsPitchersCheckPicksOnlyPitchersPositions()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			scene.ChangeSubScene(MyClubSubScene.Type.AuctionRecruit);
			Settle();
			scene.sceneMgr.currentObject.subSceneUI.OnClickDetail();
			AuctionSearchBoxUI search = MainUI.GetUI<AuctionSearchBoxUI>(UI.AuctionSearchBoxUI);
			AuctionSearchPositionItemUI[] checks = search.GetComponentsInChildren<AuctionSearchPositionItemUI>(true);
			Array.Find(checks, c => c.KeyType == AuctionSearchPositionItemUI.SearchKeyType.All).OnClickCheck();		// all off
			Array.Find(checks, c => c.KeyType == AuctionSearchPositionItemUI.SearchKeyType.Pitcher).OnClickCheck();
			search.OnClickSearch();
			Settle();
			Assert.Equal(new List<int> { (int)PlayerPosition.SP, (int)PlayerPosition.RP, (int)PlayerPosition.CP },
				scene.sceneMgr.currentObject.searchInfo.lstPosition);
		});
	}

	/// <summary> The server's auction goods brought to their open or end, ten seconds ago (as their wait or duration would). </summary>
	static void ShiftAuctions(server::GameServer.Server game, string time)
	{
		Type replies = typeof(server::GameServer.Server).Assembly.GetType("GameServer.MyClubReplies");
		var auctions = (System.Collections.IDictionary)replies.GetField("auctions", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		foreach (object g in (System.Collections.IEnumerable)auctions[game.state])
			g.GetType().GetField(time).SetValue(g, DateTime.Now.AddSeconds(-10));
	}

	// J15: on the team management's staff page, recruiting a staff member of a type and grade is
	// paid for and sets the club's staff (the farm staff's buff); a card is trained on the promote page.
	[SkippableFact]
	public void J15_AStaffMemberIsRecruitedAndSet()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			scene.ChangeSubScene(MyClubSubScene.Type.TeamManageStaff);
			Settle();
			Assert.False(myClubMgr.isFarmBuff);
			long gold = game.state.accounts[0].gold;
			MyClubStaffConstData farm = MyClubStaffConstTBL.GetData(1);
			scene.sceneMgr.currentObject.subSceneUI.onClickRecruit(farm);
			Settle();
			Assert.True(myClubMgr.isFarmBuff);
			Assert.Equal(gold - farm.moneyValue, game.state.accounts[0].gold);

			// The promote page's training: a lineup card chosen (its bar is full at its first count),
			// trained in combination, paid for; the page and the message show its training counted up.
			scene.ChangeSubScene(MyClubSubScene.Type.PromoteTraining);
			Settle();
			var page = (Component)scene.sceneMgr.currentObject.subSceneUI;
			PlayerBase card = myClubMgr.roster.GetMainRosterPlayers()[0];
			Assert.True(card.myClubInfo.training.isAbleTraining);
			page.GetComponentInChildren<MyClubPromoteCardListUI>(true).onSelectPlayer(card);
			PlayerDetailTrainingRateUI rate = page.GetComponentInChildren<PlayerDetailTrainingRateUI>(true);
			var trainButton = (UnityEngine.UI.Button)rate.GetType().GetField("button_Training", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rate);
			Assert.True(trainButton.gameObject.activeSelf);
			rate.OnClickTraining();
			PlayerDetailTrainingBoxUI box = MainUI.GetUI<PlayerDetailTrainingBoxUI>(UI.PlayerDetailTrainingBoxUI);
			box.OnClickCombine();
			box.OnClickOk();
			long cash = game.state.accounts[0].cash;
			MessageBoxUI.main.OnOk();
			FramesUntil(() => card.myClubInfo.training.count == 1, "trained");
			Assert.Equal(cash - MyClubTrainingTBL.GetData((int)MyClubTrainingData.Type.Random).moneyValue_1, game.state.accounts[0].cash);
			Assert.Equal(1, game.state.accounts[0].cards.Find(c => c.itemTID == card.cardUID).trainLevel);
			Assert.True(MessageBoxUI.main.isActive);
			Assert.False(trainButton.gameObject.activeSelf);		// the page shows its bar to fill again
			MessageBoxUI.main.OnOk();

			// h-market: each staff type has its grades: a scouter is hired beside the farm staff, paid
			// in its money; a head coach is picked on the option page; the club's info keeps them.
			server::GameServer.Account me = game.state.accounts[0];
			scene.ChangeSubScene(MyClubSubScene.Type.TeamManageStaff);
			Settle();
			MyClubStaffConstData scouter = MyClubStaffConstTBL.GetListByType(MyClubStaffConstData.Type.Scouter)[1];
			gold = me.gold;
			scene.sceneMgr.currentObject.subSceneUI.onClickRecruit(scouter);
			Settle();
			Assert.True(myClubMgr.isTrainingBuff);
			Assert.Equal(gold - scouter.moneyValue, me.gold);
			scene.ChangeSubScene(MyClubSubScene.Type.TeamManageOption);
			Settle();
			gold = me.gold;
			scene.sceneMgr.currentObject.subSceneUI.onClickPick();
			MessageBoxUI.main.OnOk();
			Settle();
			Assert.True(myClubMgr.teamOption.headCoach.isVaild);
			Assert.Equal(gold - MyClubHeadCoachCostTBL.GetData(1).costValue, me.gold);
			// The seeded patch is worn.
			scene.sceneProtocol.OnSend_R_MYCLUB_PATCH_EQUIP(1001);
			Settle();
			Assert.True(myClubMgr.teamOption.equip.patch.isVaild);
			Assert.Equal(1001, me.patchTID);
			// A new session's club (no staff, coach or patch) reads them from the club's info.
			myClubMgr.teamStaff.Reset();
			myClubMgr.ClearTeamHeadCoach();
			myClubMgr.TeamUnEquip(MyClub.EquipType.Patch);
			Net.GProtocol.OnSend_R_MYCLUB_INFO();
			FramesUntil(() => myClubMgr.isFarmBuff && myClubMgr.isTrainingBuff && myClubMgr.teamOption.headCoach.isVaild
				&& myClubMgr.teamOption.equip.patch.isVaild, "staff, coach and patch kept");

			// h-market: the scout offers other clubs' players, which storage takes; an open slot with
			// no player shows its recruit button off.
			scene.ChangeSubScene(MyClubSubScene.Type.RecruitFAPlayer);
			Settle();
			var faSlots = ((Component)scene.sceneMgr.currentObject.subSceneUI).GetComponentsInChildren<MyClubRecruitFAPlayerSlotUI>(true);
			faSlots[0].OnClickRecruit();
			MessageBoxUI.main.OnOk();
			Settle();
			MessageBoxUI.main.OnOk();
			PlayerBase scouted = Assert.Single(myClubMgr.roster.GetInvenPlayers());
			Assert.False(myClubMgr.roster.IsDuplicate(scouted.playerTID));
			scene.sceneProtocol.OnSend_R_MYCLUB_FARM_REGIST(new List<PlayerBase> { scouted });
			Settle();
			Assert.Equal(1, myClubMgr.roster.storageCount);
			var empty = new RecruitFASlot(MyClubFarmPlayerSlotTBL.GetData(2));
			empty.OnOpen(0, false);
			faSlots[1].Apply(empty);
			object recruit = typeof(MyClubRecruitFAPlayerSlotUI).GetField("uiRecruit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(faSlots[1]);
			Assert.False(((MyClubRecruitFAPlayerSlotUI.ButtonUI)recruit).button_Obj.interactable);

			// h-market: the trade page trades three cards outside the lineup for a card, picked again
			// once and taken into the club.
			foreach (int tid in new[] { 10201, 10302, 10303 }) game.state.AddCard(me, tid);
			Net.GProtocol.OnSend_R_MYCLUB_INFO();
			FramesUntil(() => myClubMgr.roster.GetInvenPlayers().Count == 3, "cards to trade");
			scene.ChangeSubScene(MyClubSubScene.Type.RecruitTrade);
			Settle();
			List<PlayerBase> sources = myClubMgr.roster.GetInvenPlayers();
			foreach (PlayerBase p in sources) myClubMgr.tradeData.AddCard(p);
			gold = me.gold;
			scene.sceneMgr.currentObject.subSceneUI.onExecTrade();
			Settle();
			TradeResultBoxUI result = MainUI.GetUI<TradeResultBoxUI>(UI.TradeResultBoxUI);
			Assert.True(result.isActive);
			Assert.Contains(result.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == PlayerTBL.GetData(myClubMgr.tradeData.tradingCardTID).name);
			Assert.Equal(gold - myClubMgr.tradeData.GetPrice(), me.gold);
			result.OnClickRetry();
			Settle();
			int traded = myClubMgr.tradeData.tradingCardTID;
			result.OnClickRecruit();
			Settle();
			Assert.False(result.isActive);
			PlayerBase got = Assert.Single(myClubMgr.roster.GetInvenPlayers());
			Assert.Equal(traded, got.cardTID);
			Assert.Equal(me.cards.Last().skills, Enumerable.Range(0, 3).Select(i => got.myClubInfo.attribute[i].tID));	// the skills the server gave it
			Assert.Contains(me.cards, c => c.playerTID == traded);
			Assert.DoesNotContain(me.cards, c => sources.Exists(p => p.cardUID == c.itemTID));
		});
	}

	// J15: the farm staff hired on the staff page is the storage's: the lineup's cards get none of
	// its exp bonus.
	[SkippableFact]
	public void J15_TheFarmStaffsBuffIsTheStoragesNotTheLineups()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			scene.ChangeSubScene(MyClubSubScene.Type.TeamManageStaff);
			Settle();
			scene.sceneMgr.currentObject.subSceneUI.onClickRecruit(MyClubStaffConstTBL.GetData(1));
			Settle();
			Assert.True(myClubMgr.isFarmBuff);
			Assert.All(myClubMgr.roster.GetMainRosterPlayers(), p => Assert.Equal(0d, p.myClubInfo.staffExpUp));
		});
	}

	// J15: a head coach set in place of another (the club's info or the option page's pick) leaves
	// only its own buff on the lineup's cards: the old coach's is taken off the cards it does not reach.
	[SkippableFact]
	public void J15_ANewHeadCoachTakesTheOldOnesBuffOff()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			myClubMgr.ApplyTeamHeadCoach(2, 0);
			myClubMgr.ApplyTeamHeadCoach(1, 0);
			TeamHeadCoach coach = myClubMgr.teamOption.headCoach;
			Assert.All(myClubMgr.roster.GetMainRosterPlayers(), p => Assert.Equal(
				coach.IsPreferPlayer(p, coach.IsPreferTeam(p) ? coach.preferEff : coach.dispreferEff), p.myClubInfo.isEffHeadCoach));
		});
	}
	// h-card
	// J15: on the promote pages a card's chosen training (a stat, no detail) raises one of that
	// stat's detail stats; trained to its last count, its exp bar bought full between trainings,
	// it is upgraded and its training starts over; cards out of the lineup are changed into
	// training points (their kind's range) and skill points.
	[SkippableFact]
	public void J15_APromotedCardIsTrainedToItsUpgradeAndCardsAreChangedIntoPoints()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			var me = game.state.accounts[0];
			scene.ChangeSubScene(MyClubSubScene.Type.PromoteTraining);
			Settle();
			var page = (Component)scene.sceneMgr.currentObject.subSceneUI;
			PlayerBase card = myClubMgr.roster.GetMainRosterPlayers()[0];
			page.GetComponentInChildren<MyClubPromoteCardListUI>(true).onSelectPlayer(card);
			PlayerDetailTrainingUI training = page.GetComponentInChildren<PlayerDetailTrainingUI>(true);
			PlayerDetailTrainingRateUI rate = page.GetComponentInChildren<PlayerDetailTrainingRateUI>(true);
			long gold = me.gold;
			rate.OnClickTraining();
			PlayerDetailTrainingBoxUI box = MainUI.GetUI<PlayerDetailTrainingBoxUI>(UI.PlayerDetailTrainingBoxUI);
			box.OnClickChoice();
			Private<PlayerDetailTrainingStatUI[]>(box, "uiSummaryStats")[0].OnClickSummaryStat(true);
			box.OnClickOk();
			MessageBoxUI.main.OnOk();
			FramesUntil(() => card.myClubInfo.training.count == 1, "trained");
			MessageBoxUI.main.OnOk();
			PlayerStat chosen = card.isPitcher ? PlayerStat.P_Control : PlayerStat.B_Contact;
			Assert.Equal(1, card.myClubTrainingStatus.Get(Manage.Utility.GetDetailStatByStat(chosen, 0)) + card.myClubTrainingStatus.Get(Manage.Utility.GetDetailStatByStat(chosen, 1)));
			Assert.Equal(gold - MyClubTrainingTBL.GetData((int)MyClubTrainingData.Type.Choice).moneyValue_1, me.gold);

			while (!card.myClubInfo.training.isTrainingMax)
			{
				Private<PlayerDetailTrainingSelectUI[]>(training, "uiSelects")[2].OnClickSelect(true);
				training.OnClickExpUp();
				MessageBoxUI.main.OnOk();
				FramesUntil(() => card.myClubInfo.training.isAbleTraining, "exp bar full");
				rate.OnClickTraining();
				box.OnClickCombine();
				box.OnClickOk();
				MessageBoxUI.main.OnOk();
				Settle();
				MessageBoxUI.main.OnOk();
			}
			Assert.Equal(MyClub.Training.State.Upgarade, card.myClubInfo.training.state);
			gold = me.gold;
			rate.OnClickUpgrade();
			PlayerDetailUpgradeBoxUI upgrade = MainUI.GetUI<PlayerDetailUpgradeBoxUI>(UI.PlayerDetailUpgradeBoxUI);
			upgrade.OnClickNormal(true);
			upgrade.OnClickOk();
			FramesUntil(() => card.myClubInfo.training.count == 0, "upgraded");
			Assert.Equal(gold - MyClubPromoteTBL.GetDataByType(1).moneyValue, me.gold);
			Assert.Equal(0, me.cards.Find(c => c.itemTID == card.cardUID).trainLevel);
			Assert.Equal(MyClub.Training.State.Training, card.myClubInfo.training.state);
			Assert.Equal(MyClubPromoteTBL.GetDataByType(1).growCardKindTID, card.cardKindTID);

			// Two cards out of the lineup, read with the club's info; a third, kept in storage, is
			// refused as the trade refuses it.
			int toTP = game.state.AddCard(me, 10104).itemTID, toSP = game.state.AddCard(me, 10105).itemTID, stored = game.state.AddCard(me, 10201).itemTID;
			scene.sceneProtocol.OnSend_R_MYCLUB_INFO();
			Settle();
			scene.sceneProtocol.OnSend_R_MYCLUB_FARM_REGIST(new List<PlayerBase> { myClubMgr.roster.FindCard(stored) });
			Settle();
			long tp = me.myClubTP, sp = me.myClubSP;
			scene.ChangeSubScene(MyClubSubScene.Type.PromoteTPChange);
			Settle();
			scene.sceneMgr.currentObject.subSceneUI.onChangePoint(0L, 0L, new List<PlayerBase> { myClubMgr.roster.FindCard(stored) }, null);
			MessageBoxUI.main.OnOk();
			Settle();
			Assert.Equal(tp, me.myClubTP);
			Assert.Contains(me.cards, c => c.itemTID == stored);
			if (MessageBoxUI.main.isActive) MessageBoxUI.main.OnOk();
			scene.sceneMgr.currentObject.subSceneUI.onChangePoint(0L, 0L, new List<PlayerBase> { myClubMgr.roster.FindCard(toTP) }, null);
			MessageBoxUI.main.OnOk();
			Settle();
			MyClubTrainerData range = MyClubTrainerTBL.GetData(1);
			Assert.InRange(me.myClubTP - tp, range.valueMin, range.valueMax);
			Assert.Equal(me.myClubTP, Singleton<UserInfo>.Inst.GetMoney(MoneyType.MyClubTP));
			Assert.Null(myClubMgr.roster.FindCard(toTP));
			scene.ChangeSubScene(MyClubSubScene.Type.PromoteSPChange);
			Settle();
			PlayerBase skilled = myClubMgr.roster.FindCard(toSP);
			MyClubMentoringData points = MyClubMentoringTBL.GetData(1, skilled.myClubInfo.attribute.useCount);
			scene.sceneMgr.currentObject.subSceneUI.onChangePoint(0L, new List<PlayerBase> { skilled });
			MessageBoxUI.main.OnOk();
			Settle();
			Assert.Equal(sp + points.kindValue + points.countValue, me.myClubSP);
			Assert.DoesNotContain(me.cards, c => c.itemTID == toSP);
		});
	}

	// J4: on the storage page, the cards picked (many at a time) stay picked when the list is sorted
	// by another stat, and a position filter drops the pick with the cards it shows.
	[SkippableFact]
	public void J4_StorageCardsPickedStayPickedWhenTheStatSortChanges()
	{
		InClub(true, "MainMenu", (game, scene) =>
		{
			var me = game.state.accounts[0];
			int a = game.state.AddCard(me, 10201).itemTID, b = game.state.AddCard(me, 10203).itemTID;
			scene.sceneProtocol.OnSend_R_MYCLUB_INFO();
			Settle();
			scene.sceneProtocol.OnSend_R_MYCLUB_FARM_REGIST(new List<PlayerBase> { myClubMgr.roster.FindCard(a), myClubMgr.roster.FindCard(b) });
			Settle();
			scene.ChangeSubScene(MyClubSubScene.Type.TeamManageStorageManage);
			Settle();
			var second = ((Component)scene.sceneMgr.currentObject.subSceneUI).GetComponentInChildren<SecondLineupUI>(true);
			Func<SecondLineupCardUI[]> cards = () => second.GetComponentsInChildren<SecondLineupCardUI>(true).Where(c => c.playerBase != null).ToArray();
			Assert.Equal(2, cards().Length);
			foreach (SecondLineupCardUI card in cards())
				card.onSelectPlayer(card.playerBase);
			Assert.Equal(2, second.setInfo.selectedList.Count);

			second.GetComponentInChildren<InvenLineupTopUI>(true).OnDropdownStatSorting(1);
			Assert.Equal(2, second.setInfo.selectedList.Count);
			Assert.All(cards(), c => Assert.True(c.isSelected, c.playerBase.cardUID.ToString()));

			second.GetComponentInChildren<InvenLineupTopUI>(true).OnDropdownPosSorting(0);
			Assert.Empty(second.setInfo.selectedList);
			Assert.All(cards(), c => Assert.False(c.isSelected, c.playerBase.cardUID.ToString()));
		});
	}

	static T Private<T>(object owner, string field) => (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
}
