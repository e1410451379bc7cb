using System.Linq;
using Match;
using LeagueSeason;
using UnityEngine;
using Xunit;

public class MatchTests
{
    public MatchTests() { TestWorld.Reset(); }

    // J21: the simulator plays a whole league game between two table lineups, as the season's
    // simulate pages call it, and leaves the runs by inning and the players' records.
    [Fact]
    public void SimulatorPlaysAWholeGameFromTwoLineups()
    {
        TestWorld.Started();      // the tables and managers as the program has them after login
        Assert.True(AppData.isValid);
        GameResult result = SimulateLeagueGame();
        GameScoreboard score = result.gameScore;
        Assert.True(score.inning >= 9);
        int away = 0, home = 0;
        for (int inning = 1; inning <= score.inning; inning++)
        {
            away += score.GetInningScore(inning, true);
            home += score.GetInningScore(inning, false);
        }
        Assert.Equal(score.awayScore, away);
        Assert.Equal(score.homeScore, home);

        // every batter of the away lineup came to the plate
        Assert.Equal(9, result.awayTeamRecord.batterRecords.Count);
        Assert.All(result.awayTeamRecord.batterRecords, r => Assert.True(r.GetRecord(BatterRecord.Type.Bat) + r.GetRecord(BatterRecord.Type.Balls) > 0));
    }

    // J17, J21: each out of a simulated game is credited once to its pitcher: the home side's pitchers
    // the away side's three outs an inning, the away side's no more than the home side batted (a
    // batter left on a base after a steal or an out had his own out counted as a runner's too); and
    // its runs on the board are its batters' runs, a steal of home's among them (the 14th game here has one).
    [Fact]
    public void SimulatedOutsAreCreditedToThePitchersAndRunsToTheBoard()
    {
        TestWorld.Started();
        UnityEngine.Random.InitState(3);
        for (int game = 0; game < 20; game++)
        {
            GameResult result = SimulateLeagueGame();
            int innings = result.gameScore.inning;
            Assert.Equal(3 * innings, result.homeTeamRecord.pitcherRecords.Sum(r => r.GetRecord(PitcherRecord.Type.Outs)));
            Assert.InRange(result.awayTeamRecord.pitcherRecords.Sum(r => r.GetRecord(PitcherRecord.Type.Outs)), 3 * innings - 3, 3 * innings);
            Assert.Equal(result.gameScore.awayScore, result.awayTeamRecord.batterRecords.Sum(r => r.GetRecord(BatterRecord.Type.Runs)));
            Assert.Equal(result.gameScore.homeScore, result.homeTeamRecord.batterRecords.Sum(r => r.GetRecord(BatterRecord.Type.Runs)));
        }
    }

    // A league match of 102 at 101, loaded for a simulator.
    static void LoadLeagueMatch()
    {
        var dataMgr = new DataManager(GameMode.League);
        dataMgr.Initialize();
        Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Away, 102));
        Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Home, 101));
        Assert.True(Match.Instance.Initialize(dataMgr, null, true));
        Match.Instance.Loading();
    }

    // J17, J21: a simulated single with runners on first and second moves the runner on first to
    // second as the batter takes first, also when the runner on second stops at third (he stayed
    // on first, and the batter took his place: a runner lost); singles alone, turn after turn,
    // each leaves every runner who was on base on a base of his own or home.
    [Fact]
    public void ASimulatedSingleMovesTheRunnerOnFirstOnAsTheBatterTakesFirst()
    {
        TestWorld.Started();
        UnityEngine.Random.InitState(3);
        LoadLeagueMatch();
        var sim = new SinglesSimulator();
        sim.Initialize(Match.Instance.gameMgr, SimulatorType.Quick);
        sim.GameStart();
        GameInfo info = Match.Instance.gameMgr.gameInfo;
        int OnBase() => new[] { E_PLAYER_POSITION.ePP_RUNNER_1B, E_PLAYER_POSITION.ePP_RUNNER_2B, E_PLAYER_POSITION.ePP_RUNNER_3B }.Count(p => Match.Instance.GetPlayer(p) != null);
        int loaded = 0;
        for (int turn = 0; turn < 20 && info.outCount < 3; turn++)
        {
            int before = OnBase(), runs = info.awayScore, outs = info.outCount;
            if (Match.Instance.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null && Match.Instance.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null) loaded++;
            sim.GameUpdate(out SimulationTurnResult _);
            if (info.outCount == outs)
                Assert.Equal(before + 1, OnBase() + info.awayScore - runs);
        }
        Assert.True(loaded > 0, "a single with runners on first and second");
    }

    // Every plate appearance a single; no steals.
    class SinglesSimulator : MatchSimulator
    {
        public override void Execute() => OnSingleHitRunnerAdvance(0f, 0f);
        protected override bool OnStealBase() => false;
    }

    // J21: a fielding slot with no player in it is passed over as the simulator sets up the
    // fielders' actors, the others placed (center field's in center field); the empty slot's
    // player had his hand read before the check for him, and the start threw.
    [Fact]
    public void AnEmptyFieldingSlotIsPassedOverAsTheSimulatorStarts()
    {
        TestWorld.Started();
        LoadLeagueMatch();
        var defender = Match.Instance.gameMgr.homeTeam.defender;
        defender[PlayerPosition.LF] = null;
        Match.Instance.matchSimulator.GameStart();
        Assert.Equal(E_PLAYER_POSITION.ePP_CF, defender[PlayerPosition.CF].actorPosition);
    }

    // J21: with every player rated alike, stat for stat, both sides of a roll weigh the same, so
    // the simulator's outs go on the ground and its hits for two bases at the middle of their
    // tables' chances: 22.5 of 100 outs (the table's 25 to 20), 21 of 100 hits (30 to 12). The
    // batter's weights on the grounder roll added to 1.7 and the pitcher's on the double to 1.8
    // (each side's to 1 elsewhere): the batter always seemed the stronger there (20 of 100) and
    // the pitcher here (12).
    [Fact]
    public void EvenlyRatedSidesGroundOutAndDoubleAtTheirTablesMidpoints()
    {
        TestWorld.Started();
        UnityEngine.Random.InitState(3);
        var count = new int[(int)GameSituationType.Max];
        for (int game = 0; game < 200; game++)
        {
            LoadLeagueMatch();
            GameManager gm = Match.Instance.gameMgr;
            foreach (Player p in new[] { gm.awayTeam, gm.homeTeam }.SelectMany(t => t.batters.Concat(t.pitchers)).Where(p => p != null))
                p.playerBase.baseStatus.Set(60);
            var sim = new SituationCounter(count);
            sim.Initialize(gm, SimulatorType.Quick);
            sim.Play();
        }
        int Count(params GameSituationType[] types) => types.Sum(t => count[(int)t]);
        float outs = Count(GameSituationType.SO, GameSituationType.GO, GameSituationType.GDP, GameSituationType.AO, GameSituationType.SF);
        float hits = Count(GameSituationType.HIT, GameSituationType.HIT_2B, GameSituationType.HIT_3B, GameSituationType.HR);
        Assert.InRange(Count(GameSituationType.GO, GameSituationType.GDP) / outs, 0.2125f, 0.2375f);
        Assert.InRange(Count(GameSituationType.HIT_2B) / hits, 0.17f, 0.25f);
    }

    // Counts the situations that the games it plays report.
    class SituationCounter : MatchSimulator
    {
        readonly int[] count;
        public SituationCounter(int[] count) { this.count = count; }
        protected override void OnSituation(GameSituationType type, Player player, int extraValue = 0)
        {
            count[(int)type]++;
            base.OnSituation(type, player, extraValue);
        }
    }

    // A league game that the simulator plays between two table lineups (102 away at 101), as the season's simulate pages call it.
    static GameResult SimulateLeagueGame()
    {
        var dataMgr = new DataManager(GameMode.League);
        dataMgr.Initialize();
        Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Away, 102));
        Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Home, 101));
        Assert.True(LeagueSeason.Utility.ApplySimulationEx(dataMgr, false));
        return dataMgr.gameResult;
    }

    // J17: the all-star game set up in the season's match data is played by the all-star rule, each
    // pitcher changed once he has three outs; the next game set up in the same data is a regular
    // one, its starter going deep.
    [Fact]
    public void AnAllStarGameChangesItsPitcherAfterThreeOutsAndTheNextGameIsRegular()
    {
        TestWorld.Started();
        UnityEngine.Random.InitState(3);
        var dataMgr = new DataManager(GameMode.League);
        int MostOuts(bool allStar)
        {
            dataMgr.Initialize();
            if (allStar) dataMgr.isAllStar = true;
            Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Away, 102));
            Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Home, 101));
            Assert.True(LeagueSeason.Utility.ApplySimulationEx(dataMgr, false));
            return dataMgr.gameResult.homeTeamRecord.pitcherRecords.Max(r => r.GetRecord(PitcherRecord.Type.Outs));
        }
        Assert.InRange(MostOuts(true), 3, 5);
        Assert.True(MostOuts(false) > 5);
    }

    // J17: a user's card on an all-star side plays as his roster holds it, its training with it
    // (the side's players were built afresh from their card TIDs, the training lost), and the
    // side's Normal form leaves the roster card's own form as it was.
    [Fact]
    public void AnAllStarSidesUserCardKeepsItsTraining()
    {
        TestWorld.Started();
        var roster = new Roster();
        PlayerBase card = roster.BuildToLineup(7, 10101, 0, PlayerPosition.SP);
        card.MyClubInfoInit();
        card.myClubTrainingStatus.Set(PlayerDetailStat.P_PitchControl, 5);
        card.SetCondition(ConditionState.Best);
        var team = new AllStarTeam(201);
        team.players.Add(new AllStarTeam.Player { cardUID = 7, cardTID = 10101, position = PlayerPosition.SP, lineup = 0 });
        var dataMgr = new DataManager(GameMode.League);
        dataMgr.Initialize();
        Assert.True(TeamFactory.BuildLeagueAllStarTeam(dataMgr, FieldType.Away, roster, team, 1));
        PlayerBase built = dataMgr.teamMgr.GetTeam(FieldType.Away).players[0];
        Assert.Equal(card.GetStat(PlayerDetailStat.P_PitchControl), built.GetStat(PlayerDetailStat.P_PitchControl));
        Assert.Equal(ConditionState.Normal, built.conditionState);
        Assert.Equal(ConditionState.Best, card.conditionState);
    }

    // A resync in a network game paused by this player ends his pause (the server is told and the
    // flag cleared), as his own change would.
    [Fact]
    public void AResyncWhileMyPauseEndsIt()
    {
        TestWorld.Started();
        var dataMgr = new DataManager(GameMode.League);
        dataMgr.Initialize();
        Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Away, 102));
        Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Home, 101));
        Assert.True(Instance.Initialize(dataMgr, null, true));
        GameManager gm = Instance.gameMgr;
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        object state = typeof(GameManager).GetProperty("gameState", flags).GetValue(gm);
        state.GetType().GetProperty("state").SetValue(state, GameStateType.Pause);     // the simulator has no modules to enter it
        gm.gameInfo.isMyPause = true;
        gm.OnSynchMatchState();
        Assert.False(gm.gameInfo.isMyPause);
    }

    // A fielder who catches a relay on the run (a rounding catch) takes the motion row that the
    // code names for it: the throw's start reads the catch's motion (a null one threw in CI).
    [Fact]
    public void ARoundingCatchTakesItsOwnMotion()
    {
        AppData.Initialize();
        var info = new Gong.Mechanism.DThrowCatchInfo { Player = new GameObject("fielder").AddComponent<Gong.Mechanism.DPlayer>(), isRounding = true };
        Assert.NotNull(Gong.Mechanism.DThrowCatchFunc.SelectMotion(info));
    }

    // The batter's run out of the box: he passes the turn point at the batter's compare spot and
    // heads on to first (the legs were swapped: he stopped short of it), and the same mover runs
    // his next at-bat the same way (the second leg was never set up again: he ran back to the box).
    [Fact]
    public void ABattersRunTurnsTowardFirstOnEachAtBat()
    {
        var clock = new CustomTimer();
        Vector3 at = Vector3.zero;
        var mover = new Gong.Mechanism.RunnerAIMove_Accel(new GameObject("batter"), clock, (p, force) => at = p);
        Vector3 first = Gong.Mechanism.Utility.GetBasePos(Gong.Mechanism.MBaseType.Base1);
        Vector3 turn = Gong.Mechanism.AIFunc.GetBatterComparePos();
        Vector3 Run()
        {
            mover.SetPath(Vector3.zero, first, new Gong.Mechanism.AccelRunData(3f, 7f, 6f), false, true);
            for (clock.Time = 0.02f; clock.Time <= mover.GetReachTime(); clock.Time += 0.02f)
                mover.Update();
            return at;
        }
        Vector3 end = Run();
        Assert.True(Vector3.Distance(end, first) < Vector3.Distance(turn, first), $"ended at {end}");
        Assert.True(Vector3.Distance(Run(), end) < 0.01f, $"ended at {at} the next time");
    }

    // A runner sent on a curve with no run path for his bases runs there in a straight line, also
    // after an earlier run (that run's finished move was kept: he stayed where it ended).
    [Fact]
    public void ARunnerSentOnACurveWithNoPathRunsStraightThere()
    {
        AppData.Initialize();
        Gong.Mechanism.Actor actor = RunnerActor(E_PLAYER_POSITION.ePP_RUNNER_1B);
        GameObject model = actor.model.gameObject;
        actor.actorAttrib.SetPositionStat(Gong.Mechanism.ActorAttributeType.R_Default_Speed, 7f);
        Gong.Mechanism.RunnerAI runner = actor.aiRunner;
        runner.runPath.pathHash.Clear();        // no path rows
        float Run(Gong.Mechanism.MBaseType from, Gong.Mechanism.MBaseType to)
        {
            Vector3 end = Gong.Mechanism.Utility.GetBasePos(to);
            runner.SetMove(Gong.Mechanism.Utility.GetBasePos(from), end, Gong.Mechanism.runnerMoveType.curve);
            for (float t = 0.05f; t < 10f; t += 0.05f) { runner.SetTime(t); runner.runnerMove.Update(); }
            return Vector3.Distance(model.transform.position, end);
        }
        Assert.True(Run(Gong.Mechanism.MBaseType.Base1, Gong.Mechanism.MBaseType.Base2) < 1f);
        Assert.True(Run(Gong.Mechanism.MBaseType.Base2, Gong.Mechanism.MBaseType.Base3) < 1f, "the second run");
    }

    // A runner taken off at a turn's end (out or home: the runner's role to none) leaves the field:
    // his model is hidden (his slot was emptied first, and the model was left standing).
    [Fact]
    public void ARunnerTakenOffAtTheTurnsEndIsHidden()
    {
        AppData.Initialize();
        Gong.Mechanism.Instance.Initialize();
        Gong.Mechanism.Actor actor = RunnerActor(E_PLAYER_POSITION.ePP_RUNNER_3B);
        Gong.Mechanism.Instance.OFFENSE_MANAGER.SetRunner(actor.aiRunner);
        Gong.Mechanism.Instance.OFFENSE_MANAGER.RefreshRunnerRole(E_PLAYER_POSITION.ePP_RUNNER_3B, E_PLAYER_POSITION.ePP_NONE, true);
        Assert.Null(Gong.Mechanism.Instance.OFFENSE_MANAGER.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B));
        Assert.False(actor.model.gameObject.activeSelf);
    }

    // A runner's actor with a model (its pelvis bone, by which a model is placed) and its AI, out
    // of any game (an earlier test's simulated game left would hang its effects on the model).
    static Gong.Mechanism.Actor RunnerActor(E_PLAYER_POSITION role)
    {
        Match.Instance.Destroy();
        var actor = new Gong.Mechanism.Actor();
        actor.SetPlayerPosition(role);
        var model = new GameObject("runner");
        var root = new GameObject("Root_Dummy");
        root.transform.SetParent(model.transform);
        new GameObject("Bip001 Pelvis").transform.SetParent(root.transform);
        actor.SetPlayerDefault(model, default, false, false, 0, 0, 0);
        actor.SetRunnerAI();
        return actor;
    }

    // The count stops at four balls and three strikes; the full-count rule starts every batter at
    // three balls and two strikes.
    [Fact]
    public void BallCountStopsAtTheWalkAndTheFullCountRuleStartsAtThreeAndTwo()
    {
        Gong.Mechanism.Instance.Initialize();
        var info = new GameInfo();
        var set = new SetInfo();
        set.Reset();
        info.Reset(set);
        for (int i = 0; i < 6; i++) { info.IncBallCount(); info.IncStrikeCount(); info.IncOutCount(); }
        Assert.Equal(4, info.ballCount);
        Assert.Equal(3, info.strikeCount);
        Assert.Equal(3, info.outCount);

        set.gameRule = BallCountRule.FullCount;
        info.Reset(set);
        Assert.Equal(3, info.ballCount);
        Assert.Equal(2, info.strikeCount);
        info.SetBallCount(0);
        Assert.Equal(3, info.ballCount);
    }

    // A batted ball goes up and comes down to the ground; hit harder at the same angles it lands
    // farther away.
    [Fact]
    public void AHarderHitBallLandsFartherAway()
    {
        Assert.True(BallPhysicsConstantsTBL.Inst.Initialize());
        float Landing(float force)
        {
            var ball = new GameObject("ball").AddComponent<BallPhysics>();
            ball.Initialize();
            ball.SetMass(0.145f);
            ball.SetStartPos(new Vector3(0, 1, 0));
            ball.SetLHDegree(30f);
            ball.SetLRDegree(0f);
            Assert.True(ball.AddForce(force, false, false));
            Assert.True(ball.GetPosition(0.2f).y > 1f);
            Vector3 land = ball.GetImpactPosition(0);
            Assert.True(land.y < 0.5f);
            return new Vector2(land.x, land.z).magnitude;
        }
        Assert.True(Landing(80f) > Landing(40f));
    }

    // The judge's strike zone comes from the common table: a pitch through its middle is a strike,
    // one wide of the plate or on its top edge is a ball.
    [Fact]
    public void APitchInsideTheZoneIsAStrikeAndOneOnItsEdgeIsABall()
    {
        Gong.Mechanism.Instance.Initialize();
        Assert.True(DefaultCommonTBL.Inst.Initialize());
        MatchUtility.CalcStrikeZone();
        Vector3 middle = MatchUtility.strikeZoneCenter;
        Assert.True(GameUtil.IsStrike(middle));
        Assert.False(GameUtil.IsStrike(middle + new Vector3(MatchUtility.strikeZoneSize.width, 0, 0)));
        Assert.True(MatchUtility.CheckStrikeZone(middle));
        Assert.False(MatchUtility.CheckStrikeZone(new Vector2(0, MatchUtility.strikeZoneSize.yMax)));
    }

    [Fact]
    public void ScoreboardKeepsRunsByInningAndEndsOnAWalkOff()
    {
        var board = new GameScoreboard();
        board.Reset(1, 12);
        board.AddScore(2, Match.InningType.Top);
        board.ChangeInning();
        board.AddScore(1, Match.InningType.Bottom);
        Assert.Equal(2, board.GetInningScore(1, true));
        Assert.Equal(1, board.homeScore);

        board.SetInning(9);
        board.SetInningType(Match.InningType.Bottom);
        Assert.False(board.IsGameEnd(1));          // home still behind
        board.AddScore(2, Match.InningType.Bottom);
        Assert.True(board.IsGameEnd(1));           // walk-off: home ahead in the bottom of the 9th
        Assert.Equal(3, board.homeScore);
    }

    [Fact]
    public void TiedGameGoesToExtraInningsUntilTheLimit()
    {
        var board = new GameScoreboard();
        board.Reset(1, 12);
        board.SetInning(9);
        board.SetInningType(Match.InningType.Bottom);
        Assert.False(board.IsGameEnd(3));
        board.SetInning(12);
        Assert.True(board.IsGameEnd(3));
    }

    [Fact]
    public void StreakGrowsWithEachRenewAndBreakKeepsTheBest()
    {
        var rec = new StreakRecord(1, 100, 10);
        var hit = rec.GetRecord(StreakRecord.Type.Bat_Hit);
        Assert.False(hit.Break());                  // nothing to break yet
        hit.Renew(); hit.Renew(); hit.Renew();
        Assert.True(hit.Break());
        hit.Renew();
        rec.SetRecord(StreakRecord.Type.Bat_Hit, hit);

        Assert.Equal(1, rec[(int)StreakRecord.Type.Bat_Hit].ongoing);
        Assert.Equal(3, rec[(int)StreakRecord.Type.Bat_Hit].maximum);
        Assert.Equal(0, rec.Clone(true)[(int)StreakRecord.Type.Bat_Hit].maximum);
    }

    [Fact]
    public void CameraSplineRunsFromTheFirstToTheLastControlPoint()
    {
        var root = new GameObject("spline");
        var spline = root.AddComponent<BSpline>();
        Vector3[] points = { new Vector3(0, 2, -10), new Vector3(5, 4, 0), new Vector3(0, 6, 10) };
        foreach (var p in points)
        {
            var cp = new GameObject("cp");
            cp.transform.SetParent(root.transform, false);
            cp.transform.position = p;
            cp.AddComponent<BSplineControlPoint>();
        }

        Assert.True(Vector3.Distance(points[0], spline.FindPosition(0f)) < 1e-4f);
        Assert.True(Vector3.Distance(points[2], spline.FindPosition(1f)) < 1e-4f);
        Vector3 mid = spline.FindPosition(0.5f);
        Assert.True(mid.x > 0f && mid.x < 5f);      // pulled toward the middle point, not through it
        Assert.Equal(4f, mid.y, 3);
    }

    // J20: a single-player league game on GamePlayScene, as LeagueScene starts it (the match data,
    // a game loader, league mode, then the scene), watched (the AI plays both sides), through the
    // first half-inning: each pitch is thrown by the pitcher's animator graph, flies, is swung at
    // or not and judged; a ball in play is fielded (catch, throw to a base) while the batter runs,
    // until the third out, and the sides change. Each pitch starts clean (no swing, contact or
    // result of the last one) and is counted to the pitcher. (The draw of plays depends on what
    // the other tests left drawn before, so only a fielded out is asserted, not which kind.)
    [Fact]
    public void WatchedGamePlaysTheFirstHalfInningToTheThirdOut()
    {
        LoadWatchedLeagueGame();
        UnityEngine.Random.InitState(7);       // a draw whose first half has a fielded out (5's has none now its batters who run home score)
        try
        {
            var plays = new System.Collections.Generic.List<HitResult>();
            int outs = 0, outsBefore = 0, inPlayOuts = 0, pitches = 0;
            bool inPlay = false;
            GameStateType last = GameStateType.None;
            for (int i = 0; i < 5000 && last != GameStateType.ChangeInning; i++)
            {
                Engine.Frame();
                GameManager gm = Match.Instance.gameMgr;
                if (gm == null || gm.GetGameState() == last) continue;
                last = gm.GetGameState();
                if (last == GameStateType.Ready2Hit)
                    Assert.False(gm.gameInfo.isSwing || gm.gameInfo.isHit || gm.gameInfo.isFoul || gm.gameInfo.hitResult != HitResult.None, "the last pitch's result leaks into this one");
                if (last == GameStateType.Throw) pitches++;
                if (last == GameStateType.Control) { inPlay = true; outsBefore = gm.gameInfo.outCount; }
                if (last == GameStateType.TurnEnd)
                {
                    plays.Add(gm.gameInfo.hitResult);
                    outs = gm.gameInfo.outCount;
                    if (inPlay && outs > outsBefore) inPlayOuts++;
                    inPlay = false;
                }
            }
            Assert.Equal(GameStateType.ChangeInning, last);
            Assert.Equal(3, outs);
            Assert.All(plays, r => Assert.True(r != HitResult.None));
            Assert.True(inPlayOuts > 0);                             // fielded: a grounder thrown out or a fly caught
            // each at-bat that ended is in the game's situations (the result screen's hits and strikeouts)
            Assert.Equal(plays.Count(r => r != HitResult.Strike && r != HitResult.Ball && r != HitResult.Foul), Match.Instance.gameMgr.gameSituation.count);
            Assert.Equal(pitches, Match.Instance.gameMgr.homeTeam.pitcher.pitchCount);
            Assert.Equal(3, Match.Instance.gameMgr.gameRecorder.homeTeam.playerRecorders.Sum(p => p.pitcherRecord.GetRecord(PitcherRecord.Type.Outs)));   // the side's outs are the half's three
            GameInfo info = Match.Instance.gameMgr.gameInfo;
            Assert.Equal(InningType.Bottom, info.inningType);        // the home side bats now
            Assert.Equal(0, info.outCount + info.ballCount + info.strikeCount);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J20 watched (J16's watch toggle, the AI at both sides) until a run, an extra-base hit and 30
    // pitches: the catcher leads each pitch's kind and spot (the watch module threw the same pitch
    // to the middle each time), few pitches are careless ones to the middle (each one was), a pitch
    // strays from its aim by the pitcher's control (the scatter had no caller: no pitch left the
    // zone), some are judged balls; a ball in play ends once its runners stand on their bases (it
    // ended with the batter on his way, recorded by the base he had left, and a runner on his way
    // home was taken off without his run), each leg run from its start (no runner covers 2 m in a
    // frame: a leg's timer ran on from the last); the batter's hit is recorded by the base it gave
    // him, and each run is the runner's and charged to the pitcher who let him on (none was).
    [Fact]
    public void AWatchedGamesHitsAreRecordedByTheBaseReachedAndItsRunsChargedToThePitchers()
    {
        LoadWatchedLeagueGame();
        UnityEngine.Random.InitState(3);       // a draw with an extra-base hit and a run in its first 20,000 frames
        try
        {
            var kinds = new[] { BatterRecord.Type.Hit1, BatterRecord.Type.Hit2, BatterRecord.Type.Hit3, BatterRecord.Type.Homerun };
            var at = new System.Collections.Generic.Dictionary<Gong.Mechanism.RunnerAI, Vector3>();
            var pitches = new System.Collections.Generic.List<PitchInfo>();
            var results = new System.Collections.Generic.List<HitResult>();
            int[] before = null;
            int extraBase = 0;
            GameStateType last = GameStateType.None;
            GameManager gm = null;
            for (int i = 0; i < 20000 && (extraBase == 0 || gm.gameInfo.awayScore + gm.gameInfo.homeScore == 0 || pitches.Count < 30); i++)
            {
                Engine.Frame();
                gm = Match.Instance.gameMgr;
                if (gm == null) continue;
                GameStateType state = gm.GetGameState();
                if (state == GameStateType.Ready2Hit && gm.curModuleType == PlayModuleType.SinglePlay)
                    gm.gameInterface.OnViewMode();
                if (state == GameStateType.ChangeInningEnd)
                    GameKeeper.UnPauseInningChange();          // the league's server lets the sides change
                for (var p = E_PLAYER_POSITION.ePP_BATTER; p <= E_PLAYER_POSITION.ePP_RUNNER_3B; p++)
                {
                    var runner = Gong.Mechanism.Instance.GetRunner(p);
                    if (runner == null || state != GameStateType.Control) continue;
                    Vector3 now = runner.model.gameObject.transform.position;
                    if (at.TryGetValue(runner, out Vector3 was))
                        Assert.True((now - was).magnitude < 2f, $"{p} jumped from {was} to {now}");
                    at[runner] = now;
                }
                if (state == last) continue;
                last = state;
                at.Clear();
                Player batter = gm.attackTeam.curBatter;
                if (state == GameStateType.Throw)
                    pitches.Add(new PitchInfo { pitchTID = gm.gameInfo.pitchTID, pitchPos = gm.gameInfo.pitchPos, carelessPitch = gm.gameInfo.carelessPitch });
                if (state == GameStateType.ThrowEnd)
                    results.Add(gm.gameInfo.hitResult);
                if (state == GameStateType.Control)
                    before = kinds.Select(k => batter.batterRec.GetRecord(k)).ToArray();
                if (state == GameStateType.TurnEnd && before != null)
                {
                    var runner = Gong.Mechanism.Instance.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
                    HitResult play = gm.gameInfo.hitResult;
                    if ((play == HitResult.GroundBall || play == HitResult.FlyOut) && !runner.isOut && gm.gameInfo.outCount < 3 && Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.dead) == 0)
                    {
                        Assert.NotEqual(Gong.Mechanism.MBaseType.None, runner.currentBase);   // on his base, not on his way
                        Assert.Equal(runner.currentBase, runner.targetBase);
                        int reached = (int)runner.currentBase - 1;
                        Assert.Equal(before.Select((n, k) => n + (k == reached ? 1 : 0)), kinds.Select(k => batter.batterRec.GetRecord(k)));
                        if (reached > 0) extraBase++;
                    }
                    before = null;
                }
            }
            Assert.True(extraBase > 0 && gm.gameInfo.awayScore + gm.gameInfo.homeScore > 0, "a run and an extra-base hit");
            int ER(TeamRecorder t) => t.playerRecorders.Sum(r => r.pitcherRecord.GetRecord(PitcherRecord.Type.ER));
            int R(TeamRecorder t) => t.playerRecorders.Sum(r => r.batterRecord.GetRecord(BatterRecord.Type.Runs));
            Assert.Equal(gm.gameInfo.awayScore, ER(gm.gameRecorder.homeTeam));
            Assert.Equal(gm.gameInfo.homeScore, ER(gm.gameRecorder.awayTeam));
            Assert.Equal(gm.gameInfo.awayScore + gm.gameInfo.homeScore, R(gm.gameRecorder.awayTeam) + R(gm.gameRecorder.homeTeam));
            Assert.True(pitches.Select(p => p.pitchTID).Distinct().Count() > 1);
            Assert.Contains(pitches, p => p.carelessPitch == CarelessPitchType.Max);
            Assert.Contains(pitches, p => !MatchUtility.strikeZoneSize.Contains(p.pitchPos));
            Assert.Contains(results, r => r == HitResult.Ball || r == HitResult.Balls);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J20 watched at its home team's ground (as LeagueSeason.Utility.BuildMatchTeams sets it): each
    // pitch finds the outfielders at their formation's spots (they came out of the dugout only as
    // far as the formation's walk took them before the pitch, so outfield hits rolled on for triples).
    [Fact]
    public void TheOutfieldersStandAtTheirFormationSpotsForEachPitch()
    {
        LoadWatchedLeagueGame();
        int stadium = Singleton<LeagueManager>.Inst.scheduleMgr.matchDataMgr.setInfo.stadiumTID;
        try
        {
            FormationData formation = DefenseFormationTBL.GetFormationData_ByGroupTID(stadium, (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID));
            int pitches = 0;
            EachState(5000, last => last == GameStateType.ChangeInning, (gm, last) =>
            {
                if (last != GameStateType.Throw) return;
                pitches++;
                for (var p = E_PLAYER_POSITION.ePP_LF; p <= E_PLAYER_POSITION.ePP_RF; p++)
                    Assert.True((Gong.Mechanism.Instance.DEFENSE_MANAGER.GetDPlayer(p).FootStepPos - formation.position[(int)p - 1]).magnitude < 1f, $"{p} at {Gong.Mechanism.Instance.DEFENSE_MANAGER.GetDPlayer(p).FootStepPos}");
            });
            Assert.True(pitches > 3);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J20's homer: a ball hit over the fence, and one with runners on (its dead ball reported as the
    // ball's flight reports it), score the batter and every runner: the board, their R, the
    // batter's RBI and the pitcher's runs allowed (no ball cleared a fence, there was none; the
    // play ended before its ball was dead; nothing sent the homer's event).
    [Fact]
    public void AHomerScoresItsBatterAndItsRunners()
    {
        LoadWatchedLeagueGame();
        UnityEngine.Random.InitState(1);       // a draw with a homer with runners on
        try
        {
            GameManager gm = null;
            int Sum(System.Func<PlayerRecorder, int> f) => new[] { gm.gameRecorder.awayTeam, gm.gameRecorder.homeTeam }.Sum(t => t.playerRecorders.Sum(f));
            int[] Now() => new[] { gm.gameInfo.awayScore + gm.gameInfo.homeScore, Sum(r => r.batterRecord.GetRecord(BatterRecord.Type.Runs)),
                Sum(r => r.batterRecord.GetRecord(BatterRecord.Type.RBI)), Sum(r => r.pitcherRecord.GetRecord(PitcherRecord.Type.ER)) };
            int[] before = null, mine = null;
            int on = -1;
            bool overFence = false;
            EachState(10000, last => on >= 0 && last == GameStateType.TurnEnd, (game, last) =>
            {
                gm = game;
                BatterRecord batter = gm.attackTeam.curBatter.batterRec;
                if (last == GameStateType.Control)
                {
                    before = Now();
                    mine = new[] { batter.GetRecord(BatterRecord.Type.Homerun), batter.GetRecord(BatterRecord.Type.Runs) };
                    if (overFence && Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.alive) > 0)
                    {
                        on = Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.alive);
                        gm.gameInfo.SetHitResult(HitResult.Homerun);
                        ActState.OnBallReport(ObjectReportType.BallDead);
                    }
                }
                if (last == GameStateType.TurnEnd && mine != null && on < 0 && gm.gameInfo.hitResult == HitResult.Homerun && batter.GetRecord(BatterRecord.Type.Homerun) > mine[0])
                {
                    Assert.Equal(mine[1] + 1, batter.GetRecord(BatterRecord.Type.Runs));     // the batter of the ball over the fence
                    Assert.Equal(Enumerable.Repeat(Now()[0] - before[0], 4), Now().Select((n, k) => n - before[k]));
                    overFence = true;
                }
            });
            Assert.True(on > 0, "a homer with runners on");
            Assert.Equal(before.Select(n => n + on + 1), Now());
            Assert.Equal(on + 1, gm.gameSituation.GetListByType(GameSituationType.HR, gm.gameInfo.inningType).Last().extraValue);   // the record's `(N회 N점)`
        }
        finally
        {
            UnloadGame();
        }
    }

    // A league game in highlight (J12's and J13's highlight games): a walk the simulator drew is
    // replayed as four balls taken (the AI batter made up his mind after the highlight had forced
    // the take, and swung at the balls for strikes: a replayed half lost its walks); a replayed ball
    // in play is run and fielded by the AIs (nothing told them who played each side in a highlight:
    // its batters stopped at first, its fielders threw no one out).
    [Fact]
    public void AHighlightGameReplaysItsWalksAsWalks()
    {
        LoadWatchedLeagueGame(PlayModuleType.SingleHighlight);
        UnityEngine.Random.InitState(1);       // a draw whose replayed walks come as walks (5's, the fielders at their spots, judges a replayed walk's pitch a strike)
        try
        {
            int walks = 0;
            EachState(30000, last => walks >= 2, (gm, last) =>
            {
                if (last == GameStateType.Control)
                {
                    Assert.Equal(Gong.Mechanism.MControlType.AI, Gong.Mechanism.Instance.INFO_CONTAINER.OffenseControlType);
                    Assert.Equal(Gong.Mechanism.MControlType.AI, Gong.Mechanism.Instance.INFO_CONTAINER.DefenseControlType);
                }
                var replayed = Match.Instance.matchSimulator.GetSimulationData();
                if (last == GameStateType.TurnEnd && replayed != null && replayed.situation == GameSituationType.BB)
                {
                    Assert.True(gm.gameInfo.hitResult == HitResult.Ball || gm.gameInfo.hitResult == HitResult.Balls, $"a replayed walk's pitch was {gm.gameInfo.hitResult}");
                    if (gm.gameInfo.hitResult == HitResult.Balls) walks++;
                }
            });
            Assert.Equal(2, walks);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J12, J13, J17: a homer replayed in a highlight game scores its batter and its runners: the
    // board, the batter's RBI and R (the highlight's fixed fielding time ended the play before its
    // ball was dead: its HomeRun state never came, and the homer scored nobody).
    [Fact]
    public void AHighlightGamesHomerScoresItsRuns()
    {
        LoadWatchedLeagueGame(PlayModuleType.SingleHighlight);
        UnityEngine.Random.InitState(2);       // a draw whose first replayed homer comes with two on
        try
        {
            int[] before = null, after = null;
            int on = 0;
            EachState(60000, last => after != null, (gm, last) =>
            {
                BatterRecord batter = gm.attackTeam.curBatter.batterRec;
                int[] Now() => new[] { gm.gameInfo.awayScore + gm.gameInfo.homeScore, batter.GetRecord(BatterRecord.Type.RBI), batter.GetRecord(BatterRecord.Type.Runs), batter.GetRecord(BatterRecord.Type.Homerun) };
                if (last == GameStateType.Control)
                {
                    before = Now();
                    on = Enumerable.Range(0, 3).Count(b => gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + b) != null);
                }
                if (last == GameStateType.TurnEnd && before != null && Now()[3] > before[3])
                    after = Now();
            });
            Assert.Equal(new[] { before[0] + on + 1, before[1] + on + 1, before[2] + 1, before[3] + 1 }, after);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J12, J13, J17: a homer that a highlight game replays is hit out: the at-bat forced to its
    // homer ends in one (the force's hit was dropped and the forced swing missed, the homer shown
    // as a strikeout).
    [Fact]
    public void AHighlightsReplayedHomerIsHitOut()
    {
        LoadWatchedLeagueGame(PlayModuleType.SingleHighlight);
        try
        {
            HitResult result = HitResult.None;
            EachState(60000, last => result != HitResult.None, (gm, last) =>
            {
                if (last == GameStateType.TurnEnd && gm.gameInfo.IsNextBatter() && Match.Instance.matchSimulator.GetSimulationData()?.situation == GameSituationType.HR)
                    result = gm.gameInfo.hitResult;
            });
            Assert.Equal(HitResult.Homerun, result);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J12, J13, J17: a highlight game's runs follow its plays: a walk puts its batter on, one with
    // the bases loaded forces its run at the walk, a homer scores every runner on and its batter
    // and leaves the bases empty, a pitch not put in play leaves the runners on; the board, the
    // batter's RBI and the side's R agree (a batter who had walked was never set on his base: the
    // next pitch took him off, a walk behind him dropped one, a homer left him on to score again).
    [Fact]
    public void AHighlightGamesWalksAndHomersScoreWhatThePlaysGive()
    {
        LoadWatchedLeagueGame(PlayModuleType.SingleHighlight);
        UnityEngine.Random.InitState(7);       // a draw with walks with the bases loaded and a homer with runners on
        try
        {
            int[] before = null;
            int on = 0, after = -1, loadedWalks = 0, homersOn = 0;
            EachState(60000, last => last == GameStateType.GameEnd, (gm, last) =>
            {
                int[] Now() => new[] { gm.gameInfo.awayScore + gm.gameInfo.homeScore, gm.attackTeam.curBatter.batterRec.GetRecord(BatterRecord.Type.RBI),
                    gm.attackTeam.batters.Where(p => p != null).Sum(p => p.batterRec.GetRecord(BatterRecord.Type.Runs)) };
                if (last == GameStateType.Ready2Hit)
                {
                    on = Enumerable.Range(0, 3).Count(b => gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + b) != null);
                    if (after >= 0) Assert.Equal(after, on);
                    after = -1;
                    before = Now();
                }
                if (last == GameStateType.TurnEnd && before != null)
                {
                    HitResult result = gm.gameInfo.hitResult;
                    bool homer = result == HitResult.Homerun, walk = result == HitResult.Balls;
                    if (homer || walk)
                        Assert.Equal(Enumerable.Repeat(homer ? on + 1 : on == 3 ? 1 : 0, 3), Now().Select((n, k) => n - before[k]));
                    after = homer ? 0 : walk ? System.Math.Min(on + 1, 3) : result == HitResult.Ball || result == HitResult.Strike || result == HitResult.Foul ? on : -1;
                    loadedWalks += walk && on == 3 ? 1 : 0;
                    homersOn += homer && on > 0 ? 1 : 0;
                }
            });
            Assert.True(loadedWalks > 0 && homersOn > 0, $"{loadedWalks} walks with the bases loaded, {homersOn} homers with runners on");
        }
        finally
        {
            UnloadGame();
        }
    }

    // Fielding: a fielder who runs the ball to a base not his own takes it over, so there he is
    // expected to tag (the base owner's play) instead of running to it again, zero seconds each time.
    [Fact]
    public void AFielderWhoRunsTheBallToABaseTagsThereInsteadOfRunningAgain()
    {
        LoadWatchedLeagueGame();
        try
        {
            for (int i = 0; i < 2000 && Match.Instance.gameMgr?.GetGameState() != GameStateType.Ready2Hit; i++)
                Engine.Frame();
            var defense = Gong.Mechanism.Instance.DEFENSE_MANAGER;
            Gong.Mechanism.DPlayer second = defense.GetDPlayer(E_PLAYER_POSITION.ePP_2B);
            second.State = Gong.Mechanism.DEFENSE_STATE_TYPE.HaveBall;
            var home = defense.TIME_EXPECT_MANAGER.TimeExpectPerBase[(int)Gong.Mechanism.MBaseType.BaseH];
            defense.TIME_EXPECT_MANAGER.ExpectTime_Simple(second);
            Assert.NotEqual(Gong.Mechanism.DEFENSE_STATE_TYPE.Tag, home.Type);   // home is the catcher's

            defense.RUN_TO_BASE_MANAGER.Setup(new Gong.Mechanism.DBaseDefenseTimeInfo { Player = second, Base = Gong.Mechanism.MBaseType.BaseH }, defense.CurTime);
            defense.FIELD_FORMATION_MANAGER.OnEvent(Gong.Mechanism.FIELD_FORMATION_EVENT.Defender_Run_To_Base);
            defense.TIME_EXPECT_MANAGER.ExpectTime_Simple(second);
            Assert.Equal(Gong.Mechanism.DEFENSE_STATE_TYPE.Tag, home.Type);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J20, the end: a watched league game set into the top of the 9th with the home side ahead
    // (through its scoreboard, as an inning change would leave it); the third out ends the game:
    // GameEnd, the result screen shows the engine's score, the records are closed and gathered.
    [Fact]
    public void LastOutOfTheNinthEndsTheGameWithItsResult()
    {
        Engine.RegisterScene("LeagueScene", typeof(LeagueScene));
        LoadWatchedLeagueGame();
        try
        {
            GameStateType last = GameStateType.None;
            bool set = false;
            string[] shown = null;
            int outs = 0;
            var seen = new System.Collections.Generic.List<GameStateType>();
            for (int i = 0; i < 5000 && last != GameStateType.GameExit; i++)
            {
                Engine.Frame();
                GameManager gm = Match.Instance.gameMgr;
                if (gm == null || gm.GetGameState() == last) continue;
                last = gm.GetGameState();
                seen.Add(last);
                if (last == GameStateType.GameEnd)
                {
                    var screen = MainUI.GetUI<GamePlaySceneUI>(UI.GamePlayScene).uiGamePlay.resultUI;
                    Assert.True(screen.gameObject.activeSelf);
                    shown = screen.GetComponentsInChildren<UnityEngine.UI.Text>(true).Select(t => t.text).ToArray();
                    outs = gm.gameInfo.outCount;
                    Assert.Equal(gm.homeTeam.teamInfo.teamName, shown[2]);       // the winner
                }
                if (!set && last == GameStateType.Ready2Hit)
                {
                    gm.gameInfo.SetInning(9);
                    gm.gameInfo.gameScore.SetInningScore(1, InningType.Bottom, 20);	// a lead the top of the 9th does not overturn
                    set = true;
                }
            }
            Assert.Contains(GameStateType.GameEnd, seen);
            Assert.DoesNotContain(GameStateType.ChangeInning, seen);
            Assert.Equal(3, outs);
            var result = Singleton<LeagueManager>.Inst.scheduleMgr.matchDataMgr.gameResult;
            Assert.Equal(20, result.gameScore.homeScore);
            Assert.Equal(new[] { result.gameScore.awayScore.ToString(), "20" }, shown.Take(2));    // away, home
            Assert.NotEqual(0, result.winPitcherTID);                   // the home starter, who led throughout

            // the exit goes back to the league, at its finish page (the round's end is reported there)
            for (int i = 0; i < 10 && !(AppScene.scene is LeagueScene); i++) Engine.Frame();
            var league = Assert.IsType<LeagueScene>(AppScene.scene);
            Assert.Equal(LeagueSubScene.Type.MatchFinish, league.sceneMgr.currentScene);
            Assert.Equal(LeagueSeason.MatchState.Finish, Singleton<LeagueManager>.Inst.matchState);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J16/J20: the loss goes to the pitcher charged with the deciding run, not to his side's last
    // pitcher: a watched game's first run, its pitcher then relieved, the game set into the 9th.
    [Fact]
    public void TheLossGoesToThePitcherChargedWithTheDecidingRun()
    {
        Engine.RegisterScene("LeagueScene", typeof(LeagueScene));
        LoadWatchedLeagueGame();
        try
        {
            Player charged = null;
            EachState(30000, last => last == GameStateType.GameExit, (gm, last) =>
            {
                if (charged == null && last == GameStateType.Ready2Hit && gm.gameInfo.awayScore + gm.gameInfo.homeScore > 0)
                {
                    charged = gm.defenseTeam.pitcher;
                    var change = new ChangeData(gm.defenseTeam.pitchers.First(p => p.isLineupSubPlayer).cardTID, charged.cardTID);
                    gm.gameAct.change.ChangePlayer(gm.defenseTeam, new System.Collections.Generic.List<ChangeData> { change }, null);
                    gm.SetGameState(GameStateType.ChangePlayer, true);      // as the change screen's completion
                    gm.gameInfo.SetInning(9);
                    gm.gameInfo.gameScore.SetInningScore(2, gm.gameInfo.awayScore > 0 ? InningType.Top : InningType.Bottom, 20);   // a lead the 9th keeps
                }
            });
            Assert.NotNull(charged);
            Assert.Equal(charged.cardTID, Singleton<LeagueManager>.Inst.scheduleMgr.matchDataMgr.gameResult.losePitcherTID);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J16: in a short game of the A/B play (one inning), a side that takes the lead with a reliever
    // just brought in gives the win to the pitcher before him, the starter, as a change made while
    // ahead does (the starter needed a long game's 15 outs there: the win went to the reliever).
    [Fact]
    public void AShortGamesStarterReplacedBeforeHisSideLeadsGetsTheWin()
    {
        TestWorld.Started();
        Singleton<QuickMatchManager>.Inst.data.playMode = QuickMatchMode.PlayAB;
        Singleton<QuickMatchManager>.Inst.data.playRuleType = PlayRuleType.Inning1;
        LoadLeagueMatch();
        Match.Instance.matchSimulator.GameStart();
        GameManager gm = Match.Instance.gameMgr;
        Player starter = gm.homeTeam.pitcher, reliever = gm.homeTeam.pitchers.First(p => p.isLineupSubPlayer);
        starter.recorder.AddRecord(PitcherRecord.Type.Outs, 3);     // the top of the inning
        GameRecorder.OnChangePlayer(reliever, starter, false);
        gm.gameInfo.gameScore.SetInningScore(1, InningType.Bottom, 1);
        gm.gameRecorder.ChangeScore();
        GameRecorder.OnGameEnd();
        Assert.Equal(starter.cardTID, gm.gameRecorder.winPitcherUID);
    }

    // J20: a pitcher brought in with a batter up (the change screen's completion; the AI's change
    // as the batter walks up takes the same state) has that batter's at-bat (it went to the pitcher
    // replaced, taken as the batter walked up, with its runs and so the decision).
    [Fact]
    public void TheBatterUpAtAChangeIsChargedToTheNewPitcher()
    {
        LoadWatchedLeagueGame();
        try
        {
            Player starter = null, reliever = null;
            EachState(5000, last => last == GameStateType.ChangeInning, (gm, last) =>
            {
                if (starter == null && last == GameStateType.Ready2Hit)
                {
                    starter = gm.defenseTeam.pitcher;
                    reliever = gm.defenseTeam.pitchers.First(p => p.isLineupSubPlayer);
                    var change = new ChangeData(reliever.cardTID, starter.cardTID);
                    gm.gameAct.change.ChangePlayer(gm.defenseTeam, new System.Collections.Generic.List<ChangeData> { change }, null);
                    gm.SetGameState(GameStateType.ChangePlayer, true);      // as the change screen's completion
                }
            });
            Assert.Equal(0, starter.pitcherRec.GetRecord(PitcherRecord.Type.OpponentBat));
            Assert.True(reliever.pitcherRec.GetRecord(PitcherRecord.Type.OpponentBat) >= 3);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J16/J20: a player who has left the game is not offered again: the change screen's plan takes
    // out the pitcher and is applied; at the next opening of the change he is not on the bench list.
    [Fact]
    public void APlayerReplacedIsNotOnTheBenchAtTheNextChange()
    {
        LoadWatchedLeagueGame();
        try
        {
            Player starter = null;
            ChangeManager mgr = null;
            EachState(5000, last => starter != null && last == GameStateType.Ready2Hit, (gm, last) =>
            {
                if (starter != null || last != GameStateType.Ready2Hit) return;
                mgr = gm.gameAct.change.manager;
                starter = gm.defenseTeam.pitcher;
                mgr.Start(false);
                mgr.Change(mgr.subPitchers[0].cardTID, starter.cardTID);     // as OnClickChange: the bench pick, then the player out
                mgr.ChangeComplete(out var list);
                gm.gameAct.change.ChangePlayer(gm.defenseTeam, list, null);
                gm.SetGameState(GameStateType.ChangePlayer, true);      // as the change screen's completion
            });
            mgr.Start(false);
            Assert.DoesNotContain(mgr.subPitchers, d => d.player == starter);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J16/J20: the change box opened while watching shows its wait group alone: a user who taps
    // what it shows, the pitcher's row and then a bench pitcher's (the lineup and bench of the last,
    // played, opening stayed shown), its change and completion, and OK, sends no change (one was
    // completed while watching, where the code allows a change only in a played game).
    [Fact]
    public void TheChangeBoxOpenedWhileWatchingCompletesNoChange()
    {
        LoadWatchedLeagueGame(PlayModuleType.SinglePlay, true);
        try
        {
            EachState(5000, last => last == GameStateType.Ready2Hit, (gm, last) => { });
            System.Collections.Generic.List<ChangeData> sent = null;
            GameManager game = Match.Instance.gameMgr;
            GameMenuUI menu = Object.FindObjectOfType<GameMenuUI>();
            menu.OnPlayerChange();      // the menu's player change button: played, the box's change group
            Object.FindObjectOfType<GamePlayerChangeUI>().Shuts();
            for (int i = 0; i < 30; i++) Engine.Frame();
            menu.tg_playTypeChange[3].isOn = true;
            menu.OnToggle_PlayModeChange(menu.tg_playTypeChange[3]);     // watched from here
            GameKeeper.onSendPlayerChange = (side, changes) => { sent = changes; return Net.Result.OK; };     // where a league game's completion sends its change (a module's start links the protocol's)
            menu.OnPlayerChange();
            GamePlayerChangeUI box = Object.FindObjectOfType<GamePlayerChangeUI>();
            box.GetComponentsInChildren<GamePlayerChangeItem>().FirstOrDefault(i => i.cardTID == game.homeTeam.pitcher.cardTID)?.OnClickItem();
            box.GetComponentsInChildren<GamePlayerChangeSubPlayerUI>().SelectMany(l => l.GetComponentsInChildren<GamePlayerChangeItem>()).FirstOrDefault()?.OnClickItem();
            box.OnClickChange();
            box.OnClickComplete();
            MessageBoxUI.main.OnOk();
            Assert.Null(sent);
        }
        finally
        {
            UnloadGame();
        }
    }

    // J20: an out made on a runner (forced, doubled off, caught stealing) is an out in the
    // pitcher's innings, as the simulator counts it: a watched game whose runners on first (second
    // open) and on third steal (the toggle's call) until one is caught; its pitchers' outs add up
    // to three a half (the batters' outs alone counted).
    [Fact]
    public void ARunnersOutCountsInThePitchersInnings()
    {
        LoadWatchedLeagueGame();
        try
        {
            int halves = 0, runnerOuts = 0;
            EachState(20000, last => runnerOuts > 0 && last == GameStateType.ChangeInning, (gm, last) =>
            {
                if (last == GameStateType.Ready2Hit && gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) == null && gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null)
                    gm.gameInterface.OnSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, true);
                if (last == GameStateType.Ready2Hit && gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null)
                    gm.gameInterface.OnSteal(E_PLAYER_POSITION.ePP_RUNNER_3B, true);
                if (last == GameStateType.TurnEnd)
                    runnerOuts += Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.dead);
                if (last == GameStateType.ChangeInning)
                    halves++;
            });
            GameRecorder rec = Match.Instance.gameMgr.gameRecorder;
            Assert.True(runnerOuts > 0, "a runner put out");
            Assert.Equal(3 * halves, new[] { rec.awayTeam, rec.homeTeam }.Sum(t => t.playerRecorders.Sum(p => p.pitcherRecord.GetRecord(PitcherRecord.Type.Outs))));
        }
        finally
        {
            UnloadGame();
        }
    }

    // J12, J13, J17, J20: a played fly caught with a runner on third who scores is a sacrifice fly
    // (SF, as the simulator records it): a plate appearance with no at-bat (it was AO, an at-bat).
    [Fact]
    public void APlayedFlyOnWhichARunnerScoresIsASacrificeFly()
    {
        LoadWatchedLeagueGame();
        UnityEngine.Random.InitState(4);       // a draw with a fly caught in the 3rd, one out, its runner on third home
        try
        {
            BatterRecord batter = null;
            int ab = -1, bat = 0, outs = 0;
            bool sacrifice = false;
            EachState(60000, last => sacrifice, (gm, last) =>
            {
                if (last == GameStateType.Ready2Hit)
                {
                    batter = gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null && gm.gameInfo.outCount < 2 ? gm.attackTeam.curBatter.batterRec : null;
                    ab = batter?.AB ?? -1;
                    bat = batter?.GetRecord(BatterRecord.Type.Bat) ?? 0;
                    outs = gm.gameInfo.outCount;
                }
                if (last == GameStateType.TurnEnd && batter != null && gm.gameInfo.hitResult == HitResult.FlyOut && gm.gameInfo.outCount > outs
                    && Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.score) > 0)
                {
                    Assert.Equal(GameSituationType.SF, gm.gameSituation[gm.gameSituation.count - 1].situation);
                    Assert.Equal(new[] { ab, bat + 1 }, new[] { batter.AB, batter.GetRecord(BatterRecord.Type.Bat) });
                    sacrifice = true;
                }
            });
            Assert.True(sacrifice, "a fly caught with a runner scoring from third");
        }
        finally
        {
            UnloadGame();
        }
    }

    // J20: a runner sent on the pitch (the batter's steal toggle) who reaches second with no out has
    // his stolen base in the records and the result screen's steals (neither counted one).
    [Fact]
    public void ARunnerWhoStealsSecondHasHisStolenBaseRecorded()
    {
        LoadWatchedLeagueGame();
        try
        {
            Player stealer = null;
            bool safe = false;
            EachState(40000, last => safe, (gm, last) =>
            {
                if (stealer == null && last == GameStateType.Ready2Hit && gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) == null
                    && (stealer = gm.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B)) != null)
                    gm.gameInterface.OnSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, true);       // the toggle's call
                else if (stealer != null && last == GameStateType.TurnEnd && !(safe = Gong.Mechanism.Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B).currentBase == Gong.Mechanism.MBaseType.Base2))
                    stealer = null;     // thrown out or held: the next runner on first tries
            });
            Assert.Equal(Gong.Mechanism.MBaseType.Base2, Gong.Mechanism.Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B).currentBase);
            Assert.Equal(1, stealer.batterRec.GetRecord(BatterRecord.Type.StealSuccess));
            Assert.Single(Match.Instance.gameMgr.gameSituation.GetListByType(GameSituationType.SB, Match.Instance.gameMgr.gameInfo.inningType));
        }
        finally
        {
            UnloadGame();
        }
    }

    // The home side leading after the top of the 9th has no need to bat: the third out ends the
    // game there; with the away side ahead the bottom half is played.
    [Fact]
    public void HomeAheadAfterTheTopOfTheNinthEndsTheGame()
    {
        var board = new GameScoreboard();
        board.Reset(1, 12);
        board.SetInning(9);
        board.AddScore(1, Match.InningType.Bottom);
        Assert.False(board.IsGameEnd(2));
        Assert.True(board.IsGameEnd(3));
        board.AddScore(2, Match.InningType.Top);
        Assert.False(board.IsGameEnd(3));
    }

    // The result's record pages: a row cloned from the page's row template, as
    // MatchResult_RecordUI.AddBatterRecord and AddPitcherRecord make each, writes its own record
    // cells, a pitcher's figures too (they went into the template's, and so into every later
    // row's); the template's stay as they were.
    [Fact]
    public void EachRecordRowWritesItsOwnCells()
    {
        var template = Resources.Load<GameObject>("MatchResult_RecordItemUI").AddComponent<MatchResult_RecordItemUI>();
        UnityEngine.UI.Text[] cells = template.GetComponentsInChildren<UnityEngine.UI.Text>(true);
        foreach (var cell in cells) cell.text = "template";
        MatchResult_RecordItemUI row = UnityEngine.Object.Instantiate(template);
        row.SetBatterRecord(new System.Collections.Generic.List<MatchResult_RecordUI.RecordType>(), 0, null, null);
        MatchResult_RecordItemUI pitcherRow = UnityEngine.Object.Instantiate(template);
        pitcherRow.SetPitcherRecord(new System.Collections.Generic.List<MatchResult_RecordUI.RecordType>(), 0, PitcherRecord.Type.RecordMax, new PitcherRecord(0, 0, 0));
        Assert.All(cells, cell => Assert.Equal("template", cell.text));
        Assert.Contains(row.GetComponentsInChildren<UnityEngine.UI.Text>(true), cell => cell.text == "");
        Assert.Contains(pitcherRow.GetComponentsInChildren<UnityEngine.UI.Text>(true), cell => cell.text == "IP");
    }

    // J20 with the option box's auto defense and auto running on (OptionUI's toggles), my side at
    // home: my pitcher's pitches pressed, my fielders field and throw as the AI would, with no
    // throw control on screen, to the half's third out (the options reached no fielding or
    // running AI: a fielder held a grounder and the batter was safe).
    [Fact]
    public void ThePlayersSideUnderTheAutoOptionsFieldsByItself()
    {
        GameSetting.UpdateSetting(SettingType.PlayOptionAutoDefense, true);
        GameSetting.UpdateSetting(SettingType.PlayOptionAutoRunning, true);
        LoadWatchedLeagueGame(PlayModuleType.SinglePlay, true);
        try
        {
            int inPlayOuts = 0, outsBefore = 0;
            bool inPlay = false;
            GameStateType last = GameStateType.None;
            for (int i = 0; i < 20000 && last != GameStateType.ChangeInning; i++)
            {
                Engine.Frame();
                GameManager gm = Match.Instance.gameMgr;
                if (i % 60 == 0 && gm?.GetGameState() == GameStateType.Ready2Hit)
                    UnityEngine.Object.FindObjectOfType<PitcherControlUI>().OnPitchPress();
                if (gm == null || gm.GetGameState() == last) continue;
                last = gm.GetGameState();
                if (last == GameStateType.Control)
                {
                    inPlay = true;
                    outsBefore = gm.gameInfo.outCount;
                    Assert.True(gm.defenseTeam.isControl);
                    Assert.Equal(Gong.Mechanism.MControlType.AI, Gong.Mechanism.Instance.INFO_CONTAINER.DefenseControlType);
                }
                if (last == GameStateType.TurnEnd)
                {
                    if (inPlay && gm.gameInfo.outCount > outsBefore) inPlayOuts++;
                    inPlay = false;
                }
            }
            Assert.Equal(GameStateType.ChangeInning, last);
            Assert.True(inPlayOuts > 0);
        }
        finally
        {
            UnloadGame();
            GameSetting.UpdateSetting(SettingType.PlayOptionAutoDefense, false);
            GameSetting.UpdateSetting(SettingType.PlayOptionAutoRunning, false);
        }
    }

    /// <summary> A single-player league game as LeagueScene starts it (the match data, a game loader, league mode, then the scene), watched: the AI plays both sides (my side at home, as the player's, if homePlayed). </summary>
    static void LoadWatchedLeagueGame(PlayModuleType module = PlayModuleType.SinglePlay, bool homePlayed = false)
    {
        TestWorld.Started();
        var leagueMgr = Singleton<LeagueManager>.Inst;
        leagueMgr.Initialize();
        DataManager dataMgr = leagueMgr.scheduleMgr.matchDataMgr;
        dataMgr.Initialize();
        dataMgr.setInfo.stadiumTID = Manage.Utility.GetStadiumTIDFromTeamTID(101);     // the home team's ground, as LeagueSeason.Utility.BuildMatchTeams sets it
        Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Away, 102));
        Assert.True(TeamFactory.BuildLeagueTeam(dataMgr, FieldType.Home, 101, 0, homePlayed));
        dataMgr.ApplyGameLoader(new GameLoader { playTypeBegin = PlayType.View, playType = PlayType.View });
        dataMgr.SetModuleType(module);
        GameData.OnMatchMode(GameMode.League, GameSubMode.None);
        Engine.ThrowExceptions = true;
        UnityEngine.Random.InitState(5);       // one fixed draw of pitches, swings and plays
        Engine.RegisterScene("GamePlayScene", typeof(GamePlayScene));
        Engine.LoadScene("GamePlayScene");
    }

    /// <summary>
    /// Runs the loaded game's frames (limit at most) until done says so of the state it is in, and
    /// hands each state it enters, with its game, to onState; an inning change goes on at once.
    /// </summary>
    static void EachState(int limit, System.Func<GameStateType, bool> done, System.Action<GameManager, GameStateType> onState)
    {
        GameStateType last = GameStateType.None;
        for (int i = 0; i < limit && !done(last); i++)
        {
            Engine.Frame();
            GameManager gm = Match.Instance.gameMgr;
            if (gm == null || gm.GetGameState() == last) continue;
            last = gm.GetGameState();
            if (last == GameStateType.ChangeInningEnd)
                GameKeeper.UnPauseInningChange();
            onState(gm, last);
        }
    }

    static void UnloadGame()
    {
        Engine.ThrowExceptions = false;
        if (AppScene.scene is GamePlayScene scene)
            UnityEngine.Object.Destroy(scene.gameObject);
        Engine.FlushDestroys();
    }

    // h-mission: in-game missions
    // The game's mission screens: the list of the game's start shows its missions (to bat, to field)
    // on the mission screen and hides in the other states; the panel of the pitch shows them while
    // the pitch is readied in a club versus game, not in a season game.
    [Fact]
    public void TheMissionScreensShowTheGamesMissionsInTheirStates()
    {
        AppData.Initialize();
        DataManager Missions(GameSubMode mode)
        {
            var dataMgr = new DataManager(GameMode.MyClub, mode);
            dataMgr.AddInGameMission(new InGameMission(1, 0));      // a walk
            dataMgr.AddInGameMission(new InGameMission(7, 0));      // three strikeouts
            typeof(Match.Instance).GetProperty("dataMgr").SetValue(null, dataMgr);
            return dataMgr;
        }
        Missions(GameSubMode.MyClub_Season);
        var list = Resources.Load<GameObject>("MissionGamePlayListUI").AddComponent<MissionGamePlayListUI>();
        list.OnEnter(GameStateType.MissionGamePlayInfo);
        Assert.True(list.isActive);
        Assert.Equal(new[] { "볼넷 1개 얻기", "삼진 3개 잡기" }, list.GetComponentsInChildren<UnityEngine.UI.Text>(true).Where(t => t.name.StartsWith("text_Mission")).Select(t => t.text).Where(t => t != ""));
        list.OnEnter(GameStateType.BatterAdmission);
        Assert.False(list.isActive);

        var panel = Resources.Load<GameObject>("MissionGamePlayInfoUI").AddComponent<MissionGamePlayInfoUI>();
        panel.OnEnter(GameStateType.Ready2Hit);
        Assert.False(panel.isActive);
        Missions(GameSubMode.MyClub_Versus);
        panel.OnEnter(GameStateType.Ready2Hit);
        Assert.True(panel.isActive);
        panel.OnEnter(GameStateType.ThrowStart);
        Assert.False(panel.isActive);
        typeof(Match.Instance).GetProperty("dataMgr").SetValue(null, null);
    }
}
