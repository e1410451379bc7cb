extern alias server;
using System.Collections.Generic;
using System.Linq;
using LeagueSeason;
using Xunit;

public class SeasonTests
{
    [Fact]
    public void ScheduleGivesEachRoundItsGamesAndTheUsersGame()
    {
        var schedule = new MatchSchedule();
        schedule.Set(4);
        schedule.Add(new MatchInfo(1, 1, 101, 102, true, 0, 0, 0));
        schedule.Add(new MatchInfo(1, 2, 103, 104, false, 0, 0, 0));
        schedule.Add(new MatchInfo(2, 1, 104, 101, true, 0, 0, 0));
        schedule.Add(new MatchInfo(2, 2, 102, 103, false, 0, 0, 0));

        var round2 = new List<MatchInfo>();
        Assert.True(schedule.GatherRoundMatches(2, ref round2));
        Assert.Equal(2, round2.Count);
        Assert.True(schedule.GetRoundUserMatch(2, out MatchInfo user));
        Assert.Equal(104, user.awayTeamID);
        Assert.Equal(2, schedule.maxRoundNumber);
        Assert.False(schedule.GetRoundUserMatch(3, out _));

        MatchInfo game = schedule.FindRoundMatch(2, 102, 103);
        game.Result(2, 5);
        Assert.True(game.isMatchEnd);
        Assert.Equal(103, game.winTeamID);
        schedule.FindRoundMatch(1, 103, 104).Result(3, 3);
        Assert.Equal(0, schedule.FindRoundMatch(1, 103, 104).winTeamID);
    }

    [Fact]
    public void StandingsRankTiesAlikeAndCountGamesBehindTheLeader()
    {
        var ranking = new TeamRanking();
        var leader = new TeamRankInfo(1, 1, 1, 0);
        var second = new TeamRankInfo(2, 1, 1, 0);
        var third = new TeamRankInfo(3, 1, 1, 0);
        var idle = new TeamRankInfo(4, 1, 1, 0);
        leader.ApplyTeamRecord(10, 4, 0, 0);
        second.ApplyTeamRecord(7, 6, 1, 0);
        third.ApplyTeamRecord(7, 6, 0, 0);
        foreach (var team in new[] { leader, second, third, idle })
            ranking.Add(team);

        Assert.True(ranking.ApplyRanking());

        Assert.Equal(1, leader.ranking);
        Assert.Equal(2, second.ranking);
        Assert.Equal(2, third.ranking);
        Assert.Equal(-1, idle.ranking);
        Assert.Equal(2.5f, second.gameBehind);

        // A round's games counted in the standings: the leader is no games behind itself while a
        // team has not played yet (no rank), which stays half a game behind.
        var teams = new TeamManager();
        teams.Initialize();
        var standings = new TeamRankingEx();
        foreach (int id in new[] { 101, 102, 103 })
        {
            teams.AddTeam(new Team(id, id, new Roster(), 1, 0, id == 101));
            standings.Add(teams.FindTeam(id).rankInfo);
        }
        var round = new MatchPlaying(teams);
        var game = new MatchInfo(1, 1, 102, 101, true, 0, 0, 0);
        game.Result(1, 4);
        round.Add(new MatchPlay(game, 1));
        round.ApplyRoundRanking(standings);
        Assert.Equal(new[] { 0f, 0.5f, 1f }, new[] { 101, 103, 102 }.Select(id => teams.FindTeam(id).rankInfo.gameBehind));
    }

    [Fact]
    public void GameResultsKeepStreakAndLeaveDrawsOutOfTheWinRate()
    {
        var team = new TeamRankInfo(1, 1, 1, 0);
        team.ApplyGameResult(-2);
        team.ApplyGameResult(-1);
        Assert.Equal(-2, team.winContinue);
        team.ApplyGameResult(3);
        Assert.Equal(1, team.winContinue);
        team.ApplyGameResult(0);

        Assert.Equal(0, team.winContinue);
        Assert.Equal(4, team.gameCount);
        Assert.Equal(1f / 3f, team.winRate);
    }

    [Fact]
    public void ScheduleStateMovesFromPennantRaceToTheSeasonResult()
    {
        var info = new ScheduleInfo();
        info.Start(101, 2);
        info.Reset(SeriesType.PennantRace, 5, MatchState.Waiting);
        Assert.True(info.isPennantRace);
        Assert.False(info.isSeasonResult);

        info.Result(0, 3, true);
        info.Result(2, 0, true);
        Assert.Equal(2, info.seriesRank);
        Assert.Equal(3, info.pennatRaceRank);

        info.Reset(SeriesType.PostSeason_C, 1, MatchState.Waiting);
        Assert.False(info.isPennantRace);
        info.Next(SeriesType.SeriesResult, 1);
        Assert.True(info.isSeasonResult);
        Assert.Equal(SeriesType.PostSeason_C, info.seriesType);
    }

    [Fact]
    public void TheBattingRaceTakesBattersPastTheMarkOfPlateAppearancesPerTeamGame()
    {
        var teams = new TeamManager();
        teams.Initialize();
        var team = new Team(101, 0, new Roster(), 0, 0, true);
        teams.AddTeam(team);
        team.rankInfo.ApplyTeamRecord(6, 4, 0, 0);      // 10 games: the mark is 31 plate appearances
        void Batter(int id, int bats, int hits)
        {
            BatterRecord r = team.recordInfo.MakeBatterRecord(id, id, 101);
            r.SetRecord(BatterRecord.Type.Game, 10);
            r.SetRecord(BatterRecord.Type.Bat, bats);
            r.SetRecord(BatterRecord.Type.Hit1, hits);
        }
        Batter(1, 40, 12);      // .300
        Batter(2, 32, 16);      // .500
        Batter(3, 31, 20);      // at the mark, not past it

        var ranking = new PlayerRecRanking(0);
        ranking.Init(teams, 3);
        ranking.RefreshPlayerRecRanking(101);

        Assert.Equal(new[] { 2, 1 }, ranking.GetBatterRecordRanking(UnitEnum.PlayerRecord.B_AVG, true, false).Select(r => r.uniqueID));
        Assert.Equal(3, ranking.GetBatterRecordRanking(UnitEnum.PlayerRecord.B_HIT, false, false)[0].uniqueID);
    }

    [Fact]
    public void EachLeaguesRecordRankingTakesOnlyItsOwnTeamsPlayers()
    {
        var teams = new TeamManager();
        teams.Initialize();
        foreach (var (id, league, hits) in new[] { (101, 1, 5), (201, 2, 9) })
        {
            var team = new Team(id, id, new Roster(), league, 0, id == 101);
            teams.AddTeam(team);
            team.recordInfo.MakeBatterRecord(id, id, id).SetRecord(BatterRecord.Type.Hit1, hits);
        }

        var rankings = new PlayerRecRankingEx(2);
        rankings.Init(teams, 3);
        rankings.RefreshPlayerRecRanking(101);

        Assert.Equal(new[] { 101 }, rankings.GetRecRanking(1).GetBatterRecordRanking(UnitEnum.PlayerRecord.B_HIT, false, true).Select(r => r.uniqueID));
        Assert.Equal(new[] { 201 }, rankings.GetRecRanking(2).GetBatterRecordRanking(UnitEnum.PlayerRecord.B_HIT, false, true).Select(r => r.uniqueID));
    }
}

public class SeasonSceneTests
{
    public SeasonSceneTests() { TestWorld.Reset(); }

    // The season's load shows each of its steps a second at least, a game (its balls in play fielded) takes its frames: rounds of frames.
    static void FramesUntil(System.Func<bool> done, string what)
    {
        for (int i = 0; i < 30 && !done(); i++)
            try { MyClubTests.FramesUntil(done, what); } catch (Xunit.Sdk.XunitException) { }
        Assert.True(done(), what);
    }

    // The round's game started from its page, played (the match select box's first choice): the match scene loads.
    static void StartPlayed(dynamic scene)
    {
        UnityEngine.Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
        scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
        var box = MainUI.GetUI<MyClubSeasonMatchSelectBoxUI>(UI.MyClubSeasonMatchSelectBoxUI);
        box.OnClick_Action();
        box.OnClickOK();
        FramesUntil(() => AppScene.scene is GamePlayScene, "the match scene");
    }

    // A new login of the account on the same server (the program started again), on the club's season page.
    static dynamic SeasonPageAfterANewLogin(ref server::GameServer.Server game, string what)
    {
        var state = game.state;
        game.Stop();
        TestWorld.Reset();
        game = TestWorld.LoggedIn(state, GameGlobal.GetDeviceID());
        Singleton<MyClubManager>.Inst.SetCreate(MyClub.CreateState.WasCreated);
        dynamic scene = MyClubTests.ClubScene("MainMenu");
        scene.ChangeSubScene(MyClubSubScene.Type.PlaySeason_Pennant);
        FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonMatchMain", what);
        return scene;
    }

    // The club's main menu after a login, the season's first rounds reported earlier (as
    // EarlierRounds), gone to the season's round page.
    static dynamic RoundPage(server::GameServer.Server game, int rounds)
    {
        EarlierRounds(game, rounds);
        dynamic scene = MyClubTests.ClubScene("MainMenu");
        scene.ChangeSubScene(MyClubSubScene.Type.PlaySeason_Pennant);
        FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonMatchMain", "the round's page");
        return scene;
    }

    // The rookie season started with the club's team (101) and its first rounds' games played: each
    // started, the club at home scoring 3 in the 1st, its end reported (the turn end's other fields zero).
    static void EarlierRounds(server::GameServer.Server game, int rounds)
    {
        MyClubTests.Send(game, server::Net.PROTOCOL_TYPE.R_SEASON_START, w => { w.Write((byte)0); w.Write((byte)1); w.Write(101); });
        for (int i = 0; i < rounds; i++)
        {
            MyClubTests.Send(game, server::Net.PROTOCOL_TYPE.R_SEASON_MATCH_START, w => { w.Write((byte)0); w.Write(0); });
            MyClubTests.Send(game, server::Net.PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND, w => { w.Write((byte)1); w.Write((byte)1); w.Write((short)3); w.Write(new byte[54]); });
            MyClubTests.Send(game, server::Net.PROTOCOL_TYPE.R_SEASON_MATCH_END, w => { w.Write(0); w.Write((byte)0); });
        }
    }

    // The server stand-in's seasons in play, by account.
    static System.Collections.IDictionary Seasons(object game) => (System.Collections.IDictionary)game.GetType().Assembly
        .GetType("GameServer.SeasonReplies").GetField("seasons", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);

    // J12: a new login loads the season where the server has it: the round after the one reported,
    // and the games reported, their results in the schedule and counted in the standings.
    [SkippableFact]
    public void J12_ANewLoginLoadsTheSeasonsRoundAndTheResultsReported()
    {
        var game = MyClubTests.LoggedIn(true);
        var seasons = Seasons(game);
        try
        {
            // An earlier login's first round (its game the round's only one).
            dynamic scene = RoundPage(game, 1);
            var season = Singleton<MyClubManager>.Inst.season;
            Assert.Equal(2, season.scheduleMgr.roundNumber);
            Assert.True(season.scheduleMgr.pennantRace.matchSchedule.GetRoundUserMatch(1, out MatchInfo first));
            Assert.True(first.isMatchEnd);
            Assert.Equal((0, 3), (first.awayTeamScore, first.homeTeamScore));
            Assert.Equal(1, season.teamMgr.FindTeam(101).rankInfo.winCount);
            // Round 2, a break day, passes at its start; round 3's page names each side's starter, its
            // rotation a slot on for each game played (the club's 투수1-1, 103's second too), and its game
            // starts with them.
            scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
            StartPlayed(scene);
            var match = season.scheduleMgr.matchDataMgr.teamMgr;
            int[] named = new[] { 103, 101 }.Select(t => season.teamMgr.FindTeam(t)).Select(t => t.teamRoster.FindCardByLineupIndex(t.starter, true).cardTID).ToArray();
            Assert.Equal(new[] { 10311, 10111 }, named);
            Assert.Equal(named, new[] { match.homeTeam, match.awayTeam }.Select(t => t.startPitcher.cardTID));
        }
        finally
        {
            seasons.Remove(game.state.accounts[0].id);
            game.Stop();
        }
    }

    // J12: the season record's pitcher list, on its second page, puts the best WHIP and the best
    // opponents' average first when their titles are clicked: the lowest, as with ERA.
    [SkippableFact]
    public void J12_ThePitcherListSortsWhipAndOpponentsAverageLowestFirst()
    {
        var game = MyClubTests.LoggedIn(true);
        var seasons = Seasons(game);
        try
        {
            dynamic scene = RoundPage(game, 1);
            var season = Singleton<MyClubManager>.Inst.season;
            // Two of the club's pitchers with a game's outs each, 8 hits of 30 batters and 2 of 30.
            Team team = season.teamMgr.FindTeam(101);
            foreach (var (slot, hits) in new[] { (0, 8), (1, 2) })
            {
                PlayerBase card = team.teamRoster.FindCardByLineupIndex(slot, true);
                PitcherRecord r = team.recordInfo.FindPitcherRecord(card.cardUID, card.cardTID) ?? team.recordInfo.MakePitcherRecord(card.cardUID, card.cardTID, 101);
                r.SetRecord(PitcherRecord.Type.Game, 1);
                r.SetRecord(PitcherRecord.Type.Outs, 27);
                r.SetRecord(PitcherRecord.Type.PHit, hits);
                r.SetRecord(PitcherRecord.Type.OpponentBat, 30);
            }
            scene.ChangeSubScene(MyClubSubScene.Type.SeasonRecord);
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonRecord", "the season record");
            MyClubSeasonRecordSceneUI recordUI = scene.sceneMgr.currentObject.subSceneUI;
            recordUI.OnClickTab02();
            var pitchers = recordUI.GetComponentInChildren<LeagueSeasonPlayerRecordUI>();
            pitchers.OnClickChangePage();
            foreach (var (column, rec) in new[] { (7, UnitEnum.PlayerRecord.P_WHIP), (6, UnitEnum.PlayerRecord.P_OBA) })
            {
                pitchers.OnClickSort(column);
                var rows = ((List<LeagueSeasonPlayerRecItemUI.Data>)typeof(LeagueSeasonPlayerRecordUI)
                    .GetField("filterList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(pitchers))
                    .Select(d => Manage.Record.Utility.GetRecordValue(rec, d.record)).ToArray();
                Assert.True(rows.Length >= 2);
                Assert.Equal(rows.OrderBy(v => v), rows);
            }
        }
        finally
        {
            seasons.Remove(game.state.accounts[0].id);
            game.Stop();
        }
    }

    // J12: from the club's main menu a season starts at the level chosen on its start page, and the
    // season's load (info, teams, records, round) opens the first round's page; its first game is
    // played in the match scene with its in-game missions, a break day passes, and the others are
    // auto-played in highlight; their results are shown and counted in the standings, the club's
    // sent to the server; the season's end opens the next level.
    [SkippableFact]
    public void J12_ASeasonStartedFromTheClubMenuPlaysItsRoundsAndCountsTheirResults()
    {
        var game = MyClubTests.LoggedIn(true);
        try
        {
            dynamic scene = MyClubTests.ClubScene("MainMenu");
            var season = Singleton<MyClubManager>.Inst.season;
            scene.ChangeSubScene(MyClubSubScene.Type.PlaySeason_Series);
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonStart", "season start");
            dynamic start = scene.sceneMgr.currentObject;
            // The page picks the first level once the season's play info is in.
            var level = typeof(MyClubSeasonStartSceneUI).GetProperty("selectLevel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            FramesUntil(() => (int)level.GetValue(start.subSceneUI) == 1, "level chosen");
            start.subSceneUI.OnClickSelectLevel();
            MainUI.GetUI<MyClubSeasonStartOkBoxUI>(UI.MyClubSeasonStartOkBoxUI).OnClickSeasonStart();
            FramesUntil(() => season.isLoadComplete, "season loaded");
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonMatchMain", "the round's page");
            // The level's schedule (its three teams, six games) with the club's team in it.
            Assert.Equal(1, season.scheduleMgr.roundNumber);
            Assert.Equal(Singleton<MyClubManager>.Inst.teamTID, season.userTeamTID);
            Assert.Equal(3, season.teamMgr.teamCount);
            Assert.Equal(6, season.scheduleMgr.pennantRace.matchSchedule.matchCount);
            // The first round's game is played (the match select box's first choice) in the match
            // scene, made short (TestWorld.ShortGame: the club at home scores in the bottom of the
            // 9th); its end goes back to the club, which reports the round and shows the result, the
            // club's win counted.
            StartPlayed(scene);
            // A game played has its in-game missions, made at its start from the season's rows of
            // the mission table (nine innings: five to bat, five to field) and kept in the local
            // database for its resume.
            var missions = season.scheduleMgr.matchDataMgr.gameMission;
            Assert.Equal(new[] { 5, 5 }, new[] { missions.GetInGameMissions(false).Count, missions.GetInGameMissions(true).Count });
            var stored = ((InGameMissionDB)ClientDBManager.Inst.GetDB(EClientDB.InGameMissionDB)).GetDicList((int)InGameMissionDB.Flag.Season);
            Assert.Equal(missions.missions.Select(m => m.uID), stored.Select(m => m.tID.value));
            UnityEngine.Random.InitState(2);       // one fixed draw of the game's plays (with a strikeout: 1's, the fielders at their spots, had none)
            FramesUntil(() => TestWorld.ShortGame() && AppScene.scene is MyClubScene, "back in the club");
            scene = AppScene.scene;
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonMatchResult", "the result page");
            Assert.Equal(1, season.teamMgr.FindTeam(season.userTeamTID).rankInfo.winCount);
            // The plays counted the missions (the club's walks, its pitchers' strikeouts), their
            // counts kept at each turn's end; the result page shows them with the game's result
            // (the win cleared), and its close opens the players' exp.
            var home = season.scheduleMgr.matchDataMgr.gameResult.homeTeamRecord;
            Match.InGameMission Mission(Match.InGameMission.TermType type) => missions.missions.Cast<Match.InGameMission>().Single(m => m.data.type == type);
            var counted = new[] { Match.InGameMission.TermType.GAMEPLAY_ATTACK_BASEONBALLS, Match.InGameMission.TermType.GAMEPLAY_DEFENSE_STRIKEOUT }.Select(Mission).ToArray();
            int walks = home.GetTeamBatterRecord().GetRecord(BatterRecord.Type.Balls), strikeouts = home.GetTeamPitcherRecord().GetRecord(PitcherRecord.Type.PStrikeOut);
            Assert.True(strikeouts > 0);
            Assert.Equal(new[] { walks, strikeouts }, counted.Select(m => m.terms.count));
            Assert.Equal(new[] { walks, strikeouts }, counted.Select(m => stored.Single(d => d.tID.value == m.uID).count.value));
            Assert.True(MainUI.GetUI<MatchMissonGamePlayBoxUI>(UI.MatchMissonGamePlayBoxUI).gameObject.activeSelf);
            Assert.True(Mission(Match.InGameMission.TermType.GAMEPLAY_DEFENSE_WIN).isClear);
            MatchMissonGamePlayBoxUI.Close();
            Assert.True(MainUI.GetUI<MatchExpBoxUI>(UI.MatchExpBoxUI).gameObject.activeSelf);
            scene.sceneMgr.currentObject.subSceneUI.OnClickOk();
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonMatchMain", "the next round's page");
            // The club (team 101) plays in rounds 1, 3, 4 and 6; round 2 is a break day: its start
            // plays the other teams' game at once and opens the next round's page (no result page:
            // the club has no game to show).
            Assert.Null(season.scheduleMgr.GetUserMatchPlay());
            scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
            Assert.Equal(3, season.scheduleMgr.roundNumber);
            Assert.Equal("SeasonMatchMain", scene.sceneMgr.currentScene.ToString());
            Assert.Equal(new[] { 2, 1 }, new[] { 102, 103 }.Select(t => season.teamMgr.FindTeam(t).rankInfo.gameCount));
            // The rest is auto-played in highlight, the count chosen on the box's slider (up to the
            // season's highlight streak), the break day of round 5 on the way, to the last game's
            // result, where the pennant race is over.
            scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
            var box = MainUI.GetUI<MyClubSeasonMatchSelectBoxUI>(UI.MyClubSeasonMatchSelectBoxUI);       // the club scene's, made again
            box.OnClick_Highlight();
            box.OnClickOK();
            var slider = box.GetComponentInChildren<UnityEngine.UI.Slider>(true);
            Assert.Equal(SeasonDefineTBL.GetData(SeasonDefineData.SeasonHighlightStreakPlayMax), (int)slider.maxValue);
            slider.value = 3;
            box.OnChangeValue_Slider();
            box.OnClickOK();
            Assert.True(Singleton<MyClub.AutoPlayer>.Inst.isPlaying);
            FramesUntil(() => TestWorld.ShortGame() && AppScene.scene is MyClubScene club && null != club.sceneMgr && club.sceneMgr.currentScene.ToString() == "SeasonMatchResult"
                && season.scheduleMgr.seriesType == SeriesType.PennantResult && !Singleton<MyClub.AutoPlayer>.Inst.isPlaying, "the last result");
            scene = AppScene.scene;
            scene.sceneMgr.currentObject.subSceneUI.OnClickOk();
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonMatchMain", "the pennant race's result");
            // Each team has played four games; the club's results went to the server, which counts them alike.
            Assert.Equal(SeriesType.PennantResult, season.scheduleMgr.seriesType);
            Assert.All(season.teamMgr.teams, t => Assert.Equal(4, t.rankInfo.gameCount));
            // The club's games are played by the club's own players: each pitcher's season record is a
            // card of its roster, which the records page looks its players up in.
            Team clubTeam = season.teamMgr.FindTeam(season.userTeamTID);
            Assert.True(clubTeam.recordInfo.GatherPitcherLineupRecord(out List<IRecord> pitched));
            Assert.All(pitched, r => Assert.NotNull(clubTeam.teamRoster.FindCard(r.uniqueID)));
            var club = season.teamMgr.FindTeam(season.userTeamTID).rankInfo;
            var seasons = Seasons(game);
            object served = seasons[game.state.accounts[0].id];
            var standings = (Dictionary<int, int[]>)served.GetType().GetField("teams").GetValue(served);
            Assert.Equal(new[] { club.winCount, club.drawCount, club.loseCount }, standings[season.userTeamTID]);
            Assert.True(club.ranking > 0);
            // A new login (the program's state gone, the server's kept) loads the season's records as its
            // games' turns reported them: the club's totals and each of its players' records.
            static string Records(TeamRecordInfo t) => string.Join(" ", t.pitcherRecords.Select(r => r.uniqueID + ":" + string.Join(",", Enumerable.Range(0, 18).Select(i => r[i])))
                .Concat(t.batterRecords.Select(r => r.uniqueID + ":" + string.Join(",", Enumerable.Range(0, 15).Select(i => r[i])))).OrderBy(r => r));
            string kept = Records(clubTeam.recordInfo);
            var (avg, era) = (clubTeam.recordInfo.totalRecord.batterRecords.AVG, clubTeam.recordInfo.totalRecord.pitcherRecords.ERA);
            scene = SeasonPageAfterANewLogin(ref game, "the pennant race's result, loaded");
            season = Singleton<MyClubManager>.Inst.season;
            clubTeam = season.teamMgr.FindTeam(season.userTeamTID);
            Assert.Equal(kept, Records(clubTeam.recordInfo));
            Assert.Equal((avg, era), (clubTeam.recordInfo.totalRecord.batterRecords.AVG, clubTeam.recordInfo.totalRecord.pitcherRecords.ERA));
            // The pennant race's result page asks for its reward, and the series result page opens; its
            // next step finishes the season.
            ((System.Action)scene.sceneMgr.currentObject.subSceneUI.onResultNext)();
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonSeriesResult", "the series result page");
            scene.sceneMgr.currentObject.subSceneUI.OnClickNextSeries();
            // With no post season the season's result opens; ending it there goes back to the club's main menu.
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonResult", "the season's result");
            MainUI.GetUI<MyClubSeasonEndResultBoxUI>(UI.MyClubSeasonEndResultBoxUI).OnClickNoStart();
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "MainMenu", "the club's main menu");
            Assert.False(seasons.Contains(game.state.accounts[0].id));
            // The season played opens the next level (opened by a season played) on the start page.
            Assert.False(season.levelMgr.IsOpen(2));
            scene.ChangeSubScene(MyClubSubScene.Type.PlaySeason_Series);
            FramesUntil(() => season.levelMgr.IsOpen(2), "level 2 open");
        }
        finally
        {
            game.Stop();
        }
    }

    // J12: a season game left in play goes on after a new login (the program started again on the same server)
    // as it was left, as the league's does: a highlight game quit after an at-bat (the runs of its half-inning
    // so far one more, as TestWorld.ShortGame gives runs) continues at that half-inning and outs, with the
    // board's runs, every play before the quit on the record page and each batter's at-bats, and the batter after.
    [SkippableFact]
    public void J12_AGameLeftInPlayGoesOnAfterANewLoginAsItWasLeft()
    {
        var game = MyClubTests.LoggedIn(true);
        var seasons = Seasons(game);
        try
        {
            MyClubTests.Send(game, server::Net.PROTOCOL_TYPE.R_SEASON_START, w => { w.Write((byte)0); w.Write((byte)1); w.Write(101); });
            dynamic scene = MyClubTests.ClubScene("MainMenu");
            scene.ChangeSubScene(MyClubSubScene.Type.PlaySeason_Pennant);
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonMatchMain", "the round's page");
            UnityEngine.Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
            scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
            var box = MainUI.GetUI<MyClubSeasonMatchSelectBoxUI>(UI.MyClubSeasonMatchSelectBoxUI);
            box.OnClick_Highlight();
            box.OnClickOK();
            box.GetComponentInChildren<UnityEngine.UI.Slider>(true).value = 1;      // one game
            box.OnChangeValue_Slider();
            box.OnClickOK();
            Match.GameManager gm = null;
            FramesUntil(() => AppScene.scene is GamePlayScene && (gm = Match.Instance.gameMgr).gameInfo.inning is >= 3 and < 9
                && gm.GetGameState() == Match.GameStateType.TurnEnd && gm.gameInfo.IsNextBatter() && gm.gameInfo.outCount is 1 or 2, "an at-bat's end");
            var board = gm.gameInfo.gameScore;
            board.SetInningScore(board.inning, board.inningType, board.inningScore + 1);
            var left = (board.inning, board.inningType, gm.gameInfo.outCount, (gm.attackTeam.curBattingOrder + 1) % 9, board.awayScore, board.homeScore);
            string[] plays = Plays(gm);
            FramesUntil(() => gm.GetGameState() != Match.GameStateType.TurnEnd, "the turn's end");
            for (int i = 0; i < 10; i++) { UnityEngine.Engine.Frame(); System.Threading.Thread.Sleep(10); }     // the turn's report goes out

            scene = SeasonPageAfterANewLogin(ref game, "the round's page, loaded");
            UnityEngine.Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
            scene.sceneMgr.currentObject.subSceneUI.onMatchStart();                  // R_SEASON_MATCH_CONTINUE
            FramesUntil(() => AppScene.scene is GamePlayScene && (gm = Match.Instance.gameMgr).GetGameState() == Match.GameStateType.Ready2Hit, "the game continued");
            board = gm.gameInfo.gameScore;
            Assert.Equal(left, (board.inning, board.inningType, gm.gameInfo.outCount, gm.attackTeam.curBattingOrder, board.awayScore, board.homeScore));
            Assert.Equal(plays, Plays(gm));
        }
        finally
        {
            seasons.Remove(game.state.accounts[0].id);
            game.Stop();
        }
    }

    // J12: the season's end pays its rewards: the last game's end gives the club's place in the standings (the
    // pennant race's rank, by which the end box finds its reward), and the reward's request pays the account
    // what the end box shows (the place's reward and the club's award players').
    [SkippableFact]
    public void J12_ASeasonsEndPaysTheRewardItsEndBoxShows()
    {
        var game = MyClubTests.LoggedIn(true);
        var seasons = Seasons(game);
        var account = game.state.accounts[0];
        try
        {
            // An earlier login's rounds 1, 3 and 4 (the club's games, the home side scoring 3 in the 1st).
            dynamic scene = RoundPage(game, 3);
            // Round 5, a break day, passes at its start; round 6's game, in highlight, goes to the pennant race's result.
            var season = Singleton<MyClubManager>.Inst.season;
            scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
            UnityEngine.Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
            scene.sceneMgr.currentObject.subSceneUI.onMatchStart();
            var select = MainUI.GetUI<MyClubSeasonMatchSelectBoxUI>(UI.MyClubSeasonMatchSelectBoxUI);
            select.OnClick_Highlight();
            select.OnClickOK();
            select.OnClickOK();
            FramesUntil(() => TestWorld.ShortGame() && AppScene.scene is MyClubScene club && null != club.sceneMgr && club.sceneMgr.currentScene.ToString() == "SeasonMatchResult", "the last result");
            scene = AppScene.scene;
            scene.sceneMgr.currentObject.subSceneUI.OnClickOk();
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonMatchMain", "the pennant race's result");
            Assert.Equal(SeriesType.PennantResult, season.scheduleMgr.seriesType);
            Assert.True(season.scheduleMgr.scheduleInfo.pennatRaceRank > 0);
            long gold = account.gold;
            ((System.Action)scene.sceneMgr.currentObject.subSceneUI.onResultNext)();
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonSeriesResult", "the series result page");
            scene.sceneMgr.currentObject.subSceneUI.OnClickNextSeries();
            FramesUntil(() => scene.sceneMgr.currentScene.ToString() == "SeasonResult", "the season's result");
            var box = MainUI.GetUI<MyClubSeasonEndResultBoxUI>(UI.MyClubSeasonEndResultBoxUI);
            var total = (UnityEngine.UI.Text)typeof(MyClubSeasonEndResultBoxUI).GetField("text_TotalReward", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
            Assert.True(account.gold > gold);
            Assert.Equal(Items.Utility.GetItemNameWithCount(ItemTBL.goldTID, account.gold - gold), total.text);
        }
        finally
        {
            seasons.Remove(account.id);
            game.Stop();
        }
    }

    // The plays on a game's record page (inning, half, player, what he did), and both sides' batters' at-bats.
    static string[] Plays(Match.GameManager gm) => Enumerable.Range(0, gm.gameSituation.count).Select(i => gm.gameSituation[i])
        .Select(p => $"{p.inning} {p.inningType} {p.cardTID} {p.situation}").Concat(new[] { gm.awayTeam, gm.homeTeam }
        .SelectMany(t => t.batters.Take(9)).Select(b => $"{b.cardTID} AB {b.batterRec.AB}")).ToArray();
}
