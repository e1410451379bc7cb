/*
 * Holds the per-pitch action objects for a match and the static rules that turn ball and count
 * state into a HitResult and let the AI pick substitutions. The constructor builds one Pitching,
 * Hold, Steal, Batting, Change and Shift from the same GameManager, and Reset walks all six so the
 * next pitch starts from a known state. Every nested action derives from Act, which reads teams,
 * players, game info and the forced-result system through GameManager at the moment of each
 * access. The Get...Change methods scan a data table row by row and return the first bench or
 * bullpen player that fits the row, or null to keep the current lineup.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using Gong;
using Gong.Mechanism;

namespace Match
{
    //=====================================================================
    public partial class GameAct
    //=====================================================================
    {
        #region Dependency

        /// <summary>
        /// Base for the action classes. It stores only the GameManager and resolves everything else
        /// through it on each access, so batter and pitcher follow whatever GameManager reports as
        /// the attack and defense team at the moment of the call, including after the sides switch.
        /// </summary>
        public class Act
        {
            protected GameManager gameMgr;
            public Act(GameManager gMgr) { gameMgr = gMgr; }

            protected GameInfo gameInfo { get { return gameMgr.gameInfo; } }
            protected GameInterface gameInterface { get { return gameMgr.gameInterface; } }
            protected GameForceSystem gameForce { get { return gameMgr.gameForce; } }
            protected PlayerManager playerMgr { get { return gameMgr.playerMgr; } }

            protected Team attackTeam { get { return gameMgr.attackTeam; } }
            protected Team defenseTeam { get { return gameMgr.defenseTeam; } }
            /// <summary>
            /// Read at call time: a Player fetched from here before a batter or pitcher change goes
            /// stale, so callers should not keep it across a change.
            /// </summary>
            protected Player batter { get { return attackTeam.curBatter; } }
            protected Player pitcher { get { return defenseTeam.pitcher; } }
        }

        /// <summary>
        /// With both Conditional attributes, calls are removed from builds that define neither
        /// UNITY_EDITOR nor _GLOG_INGAME_, and the argument expressions at the call sites are not
        /// evaluated there either.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        [Conditional("_GLOG_INGAME_")]
        static void Log(string sort, string format, params object[] args)
        {
            Gong.Log.Output("[INGAME][ACT]" + sort, format, args);
        }
        #endregion
        //=================================================================

        //=================================================================
        #region Public

        public GameAct(GameManager gMgr)
        {
            // Each of these constructors except Change's calls its own Reset, so the actions start
            // in the same state Reset gives them later.
            pitching = new GameAct.Pitching(gMgr);
            hold = new GameAct.Hold(gMgr);
            steal = new GameAct.Steal(gMgr);
            batting = new GameAct.Batting(gMgr);
            change = new GameAct.Change(gMgr);
            shift = new GameAct.Shift(gMgr);
        }

        public Pitching pitching { get; private set; }
        public Hold hold { get; private set; }
        public Steal steal { get; private set; }
        public Batting batting { get; private set; }
        public Change change { get; private set; }
        public Shift shift { get; private set; }

        /// <summary>
        /// Clears per-pitch state on all six actions. Change is cleared with Clear, which also
        /// empties both pending change lists and resets the change roles. The null checks let it
        /// run even if an action was never assigned.
        /// </summary>
        public void Reset()
        {
            if (pitching != null)
                pitching.Reset();

            if (hold != null)
                hold.Reset();

            if (steal != null)
                steal.Reset();

            if (batting != null)
                batting.Reset();

            // Change.Clear writes through gameMgr.gameAct.change, so it relies on GameManager
            // already exposing this GameAct.
            if (change != null)
                change.Clear();

            if (shift != null)
                shift.Reset();
        }

        /// <summary>
        /// Classifies a batted ball in priority order: fence checks first, then foul, then
        /// everything else as GroundBall, so a ball past the fence is never reported as a foul.
        /// Example: a foul with a bunt set up at two strikes gives BuntOut, while the same foul at
        /// one strike gives Foul.
        /// </summary>
        public static HitResult CalcHitResult(GameInfo gameInfo, BallPhysics ball)
        {
            HitResult hitResult = HitResult.None;
            int reason;

            // IsOverFence also reports a reason code; only reason 0 counts as a Homerun, and any
            // other value gives GroundDouble.
            if (ball.IsOverFence(out reason))
            {
                if (reason == 0)
                {
                    hitResult = HitResult.Homerun;
                }
                else
                {
                    // 인플레이 2루타
                    hitResult = HitResult.GroundDouble;
                }
            }
            else if (ball.IsOutSideFenceAfterFair(out reason))
            {
                // 인플레이 2루타
                hitResult = HitResult.GroundDouble;
            }
            else if (gameInfo.isFoul)
            {
                // The count read is the count before this pitch, so strikeCount 2 plus a bunt
                // setup turns the foul into BuntOut instead of leaving the count as it is.
                if (gameInfo.isBuntReady && gameInfo.strikeCount >= 2)
                {
                    hitResult = HitResult.BuntOut;
                }
                else
                {
                    hitResult = HitResult.Foul;
                }
            }
            else
            {
                // 인플레이 ( 기타 안타 아웃 )
                hitResult = HitResult.GroundBall;
            }

            return hitResult;
        }

        /// <summary>
        /// Result for a pitch not put in play: hit by pitch wins over everything, then a swing or a
        /// pitch inside the zone is a strike, otherwise a ball. The count is the count before this
        /// pitch, so at 3-2 a taken pitch outside the zone gives Balls and a swing gives StrikeOut.
        /// </summary>
        public static HitResult CalcNonHitResult(GameInfo gameInfo, Vector2 ballZeroPos)
        {
            HitResult hitResult = HitResult.None;

            if (gameInfo.isHitByPitch)
            {
                hitResult = HitResult.HitByPitch;
            }
            else if (gameInfo.isSwing || GameUtil.IsStrike((Vector3)ballZeroPos))
            {
                if (gameInfo.strikeCount < 2)
                {
                    hitResult = HitResult.Strike;
                }
                else
                {
                    hitResult = HitResult.StrikeOut;
                }
            }
            else
            {
                if (gameInfo.ballCount < 3)
                {
                    hitResult = HitResult.Ball;
                }
                else
                {
                    hitResult = HitResult.Balls;
                }
            }
            return hitResult;
        }

        /// <summary>
        /// All-star pitching change. The current pitcher stays until he has recorded at least three
        /// outs (and, if he is a real pitcher, thrown at least one pitch). In the ninth inning
        /// pitchers[10] is preferred when present and changeable; otherwise the first changeable
        /// entry from pitchers[1] to pitchers[10] is returned, or null when none qualifies.
        /// </summary>
        public static Player GetPitcherChange_AllStar(GameManager gameMgr)
        {
            Player player = gameMgr.defenseTeam.pitcher;

            // A position player on the mound skips the pitch-count test and only needs the outs
            // condition below.
            if (player.playerBase.isPitcher)
            {
                if (player.pitchCount < 1)
                    return null;
            }

            if (player.pitcherRec.GetRecord(PitcherRecord.Type.Outs) < 3)
                return null;

            // Slot 10 is checked first for the ninth inning; the loop below still reaches it as
            // its last slot when that rule does not apply.
            Player takeOver = gameMgr.defenseTeam.pitchers[10];

            if (gameMgr.gameInfo.inning == 9 && takeOver != null && takeOver.isChangable)
                return takeOver;

            // Scans pitchers[1] through pitchers[10] in order; slot 0 is never chosen.
            for (int i = 0; i < 10; i++)
            {
                takeOver = gameMgr.defenseTeam.pitchers[i + 1];

                if (takeOver == null)
                    continue;

                if (!takeOver.isChangable)
                {
                    takeOver = null;
                    continue;
                }

                return takeOver;
            }

            return null;
        }

        /// <summary>
        /// AI reliever choice for normal games. The AIPlayerChangeConstTBL rows are tried in table
        /// order; for the first row whose every condition matches the current game, the first
        /// changeable pitcher among that row's six pitcherType slots is returned. A field of -1 in
        /// a row disables that condition. If a matching row offers no changeable pitcher, the scan
        /// moves on to later rows; null means keep the current pitcher.
        /// </summary>
        public static Player GetPitcherChange(GameManager gameMgr)
        {
            Player player = gameMgr.defenseTeam.pitcher;
            GameInfo gameInfo = gameMgr.gameInfo;

            // Only a player marked as a pitcher can be relieved by this method, and only once he
            // has thrown at least one pitch.
            if (!player.playerBase.isPitcher)
            {
                //교체선수가 투수가 아닌경우
                return null;
            }

            if (player.pitchCount < 1)
            {
                return null;
            }

            // pitcherIndex comes from the player's base data and drives the row position filter
            // inside the loop.
            int nPitchIdx = player.playerBase.pitcherIndex;

            int nTeamScore = 0;

            // Score margin from the defending team's side, positive when it leads. Example: home
            // defending, home 2, away 5 gives -3.
            if (gameMgr.defenseTeam == gameMgr.homeTeam)
                nTeamScore = gameInfo.homeScore - gameInfo.awayScore;
            else
                nTeamScore = gameInfo.awayScore - gameInfo.homeScore;

            // Base occupancy is read once here and reused by every row's runnerState test.
            Player runner1B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
            Player runner2B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
            Player runner3B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

            Player newPlayer = null;

            List<AIPlayerChangeData> datas = AIPlayerChangeConstTBL.GetData();

            // Inside the loop, inning, out, strike and ball count must equal the game value
            // exactly; scoreGap caps the absolute margin; hits, homerun, BSD and inning runs are
            // minimums read from GameRecorder's current-inning pitcher record; runs and outs are
            // minimums from the pitcher's game record, and stamina is a minimum for fatigue.
            // Example: a row with hits 2 is skipped until the inning record shows two hits
            // allowed.
            foreach (AIPlayerChangeData data in datas)
            {
                // mode limits a row to local (Pvc) or network (Pvp) games; any other mode value
                // passes both tests.
                if (data.mode != -1)
                {
                    if (data.mode == (int)GameMode.Pvc && !(gameMgr.isLocalGame))
                        continue;

                    if (data.mode == (int)GameMode.Pvp && !(gameMgr.isNetworkGame))
                        continue;
                }

                if (data.position != -1)
                {
                    if (!player.playerBase.isPitcher)
                    {
                        if (data.position != 13)
                            continue;
                    }
                    else
                    {
                        // Required row position by pitcherIndex: under 5 needs 10, 5 to 9 needs
                        // 11, exactly 10 needs 12, and an index above 10 accepts any row position.
                        if (nPitchIdx < 5)
                        {
                            if (data.position != 10)
                                continue;
                        }
                        else if (nPitchIdx < 10)
                        {
                            if (data.position != 11)
                                continue;
                        }
                        else if (nPitchIdx == 10)
                        {
                            if (data.position != 12)
                                continue;
                        }
                    }
                }

                // 이닝
                if (data.inning != -1 && data.inning != gameInfo.inning)
                    continue;

                // 아웃카운트
                if (data.outCount != -1 && data.outCount != gameInfo.outCount)
                    continue;

                // 스트라이크 카운트
                if (data.strikeCount != -1 && data.strikeCount != gameInfo.strikeCount)
                    continue;

                // 볼 카운트
                if (data.ballCount != -1 && data.ballCount != gameInfo.ballCount)
                    continue;

                // 주루 상황
                if (data.runnerState != -1)
                {
                    // Each runnerState value names one exact occupancy, and a row matches only
                    // when the bases are exactly that; Basic_1B3B, for example, needs runners on
                    // first and third with second empty. A runnerState value not listed here adds
                    // no runner condition.
                    if (data.runnerState == (int)E_RUNNER_CONDITION.Basic_NoJudge)
                    {
                        if (runner1B != null || runner2B != null || runner3B != null)
                            continue;
                    }

                    if (data.runnerState == (int)E_RUNNER_CONDITION.Basic_1B)
                    {
                        if (runner1B == null || runner2B != null || (runner3B != null))
                            continue;
                    }

                    if (data.runnerState == (int)E_RUNNER_CONDITION.Basic_2B)
                    {
                        if (runner1B != null || runner2B == null || (runner3B != null))
                            continue;
                    }

                    if (data.runnerState == (int)E_RUNNER_CONDITION.Basic_3B)
                    {
                        if (runner1B != null || runner2B != null || (runner3B == null))
                            continue;
                    }

                    if (data.runnerState == (int)E_RUNNER_CONDITION.Basic_Full)
                    {
                        if (runner1B == null || runner2B == null || (runner3B == null))
                            continue;
                    }

                    if (data.runnerState == (int)E_RUNNER_CONDITION.Basic_1B2B)
                    {
                        if (runner1B == null || runner2B == null || (runner3B != null))
                            continue;
                    }

                    if (data.runnerState == (int)E_RUNNER_CONDITION.Basic_1B3B)
                    {
                        if (runner1B == null || runner2B != null || (runner3B == null))
                            continue;
                    }

                    if (data.runnerState == (int)E_RUNNER_CONDITION.Basic_2B3B)
                    {
                        if (runner1B != null || runner2B == null || (runner3B == null))
                            continue;
                    }
                }

                // 점수 상황
                if (data.lead != -1)
                {
                    // lead 0 needs a tie, 1 needs the defense ahead, 2 needs it behind; any other
                    // lead value passes.
                    if (data.lead == 0 && nTeamScore != 0)
                        continue;

                    if (data.lead == 1 && nTeamScore <= 0)
                        continue;

                    if (data.lead == 2 && nTeamScore >= 0)
                        continue;
                }

                // 점수로 체크
                if (data.scoreGap != -1 && data.scoreGap < Mathf.Abs(nTeamScore))
                    continue;

                // 피안타
                if (data.hits != -1 && data.hits > GameRecorder.InningPitcherRecord().GetRecord(PitcherRecord.Type.PHit))
                    continue;

                // 피홈런
                if (data.homerun != -1 && data.homerun > GameRecorder.InningPitcherRecord().GetRecord(PitcherRecord.Type.PHomerun))
                    continue;

                // BSD
                if (data.BSD != -1 && data.BSD > GameRecorder.InningPitcherRecord().BSD)
                    continue;

                // 이닝 실점
                if (data.inningRuns != -1 && data.inningRuns > GameRecorder.InningPitcherRecord().GetRecord(PitcherRecord.Type.ER))
                    continue;

                // 경기내 실점
                if (data.runs != -1 && data.runs > player.recorder.GetRecord(PitcherRecord.Type.ER))
                    continue;

                // 아웃 수
                if (data.outs != -1 && data.outs > player.recorder.GetRecord(PitcherRecord.Type.Outs))
                    continue;

                // 기력
                if (data.stamina != -1f && data.stamina > player.playerBase.fatigue)
                    continue;

                // Six candidate slots per row; each pitcherType value plus 4 indexes the defense
                // team's pitchers array, and the first non-null changeable entry is returned.
                for (int j = 0; j < 6; j ++)
                {
                    newPlayer = gameMgr.defenseTeam.pitchers[ data.pitcherType[j] + 4 ];

                    if (newPlayer == null)
                        continue;

                    if (!newPlayer.isChangable)
                    {
                        newPlayer = null;
                        continue;
                    }

                    return newPlayer;
                }
            }

            return null;
        }

        /// <summary>
        /// AI pinch-hitter choice. The current batter must already have a Bat record; then the
        /// first AIBatterChangeConstTBL row that passes its filters and yields a changeable bench
        /// batter from batters[9] to batters[13] decides the change. Rows whose batter flag equals
        /// whether the current batter is a pitcher are skipped.
        /// </summary>
        public static Player GetBatterChange(GameManager gameMgr)
        {
            GameInfo gameInfo = gameMgr.gameInfo;
            Player pitcher = gameMgr.defenseTeam.pitcher;
            Player batter = gameMgr.attackTeam.curBatter;

            // A batter whose Bat record is still 0 is never replaced.
            if (batter.recorder.GetRecord(BatterRecord.Type.Bat) == 0)
                return null;

            List<AIBatterChangeData> datas = AIBatterChangeConstTBL.GetData();
            Player newPlayer = null;

            // Margin from the attacking team's side. Example: away attacking, away 4, home 1 gives
            // 3.
            int nTeamScore =  (gameMgr.attackTeam != gameMgr.homeTeam) ?  (gameInfo.awayScore - gameInfo.homeScore) : (gameInfo.homeScore - gameInfo.awayScore);
            int nSituationID = 0;

            // A tie keeps situation 0; a deficit maps to Basic_Smallscore and a lead to Basic_Big.
            // ActState.IsEqualSituation then compares the row against this value together with the
            // raw margin.
            if (nTeamScore != 0)
            {
                nSituationID = (0 >= nTeamScore) ? (int)eSCENARIO_BONUS.Basic_Smallscore : (int)eSCENARIO_BONUS.Basic_Big;
            }

            foreach (AIBatterChangeData data in datas)
            {
                if ( data.batter == batter.playerBase.isPitcher )
                    continue;
                
                // data.inning is the earliest inning a row applies from, not an exact inning: a
                // row with inning 7 also fits the eighth and ninth.
                if (gameInfo.inning < data.inning)
                    continue;

                // With hitCondition set, the batter must be hitless; GreaterEqual3 and
                // GreaterEqual4 then need exactly 3 or 4 at-bats, and GreaterEqual5 needs 5 or
                // more.
                if (data.hitCondition != -1)
                {
                    if (batter.recorder.batterRecord.HIT != 0)
                        continue;

                    if (data.hitCondition == (int)eCOUNT_CONDITION.GreaterEqual3 && batter.recorder.batterRecord.AB != 3)
                        continue;

                    if (data.hitCondition == (int)eCOUNT_CONDITION.GreaterEqual4 && batter.recorder.batterRecord.AB != 4)
                        continue;

                    if (data.hitCondition == (int)eCOUNT_CONDITION.GreaterEqual5 && batter.recorder.batterRecord.AB < 5)
                        continue;
                }

                // 상황 체크
                if (ActState.IsEqualSituation(data.situationID, nSituationID, nTeamScore) == false)
                    continue;

                // 타자 능력치 체크
                PlayerPosition currentPos = batter.batterPos;
                // Bench slots 9 to 13 in order. With positionMatching, a candidate needs at least
                // minStatusLimit at the outgoing batter's position. Only statType -1 accepts a
                // candidate, so a row with any other statType yields no pick and the scan
                // continues.
                for (int j = 0; j < 5; j ++)
                {
                    newPlayer = gameMgr.attackTeam.batters[9 + j];

                    if (newPlayer == null || !newPlayer.isChangable)
                        continue;

                    if (data.positionMatching)
                    {
                        if (newPlayer.playerBase.GetPositionStat(currentPos) < GameGlobal.Inst.minStatusLimit)
                            continue;
                    }

                    // 타자 총 능력치 ( 수비, 공격, 스피드 )
                    if (data.statType == -1)
                    {
                        batter = newPlayer;
                        break;
                    }
                }

                // batter is overwritten with the bench pick, so when no pick is made, this row
                // returns nothing.
                if (batter != gameMgr.attackTeam.curBatter && batter.isChangable)
                    return batter;
            }

            return null;
        }

        /// <summary>
        /// AI pinch-runner choice. outPlayer receives the replaced runner, or null when no change
        /// is made.
        /// </summary>
        public static Player GetRunnerChange(GameManager gameMgr, out Player outPlayer)
        {
            GameInfo gameInfo = gameMgr.gameInfo;
            PlayerManager playerMgr = gameMgr.playerMgr;
            outPlayer = null;

            Player runner1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
            Player runner2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
            Player runner3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

            // With the bases empty there is nobody to replace, so the table is not even read.
            if (runner1B == null && runner2B == null && runner3B == null)
                return null;

            List<AIRunnerChangeData> datas = AIRunnerChangeConstTBL.GetData();

            Player inPlayer = null;
            Player tempPlayer = null;

            // Margin from the attacking team's side, mapped to a situation ID the same way as in
            // GetBatterChange.
            int nTeamScore = (gameMgr.attackTeam != gameMgr.homeTeam) ? (gameInfo.awayScore - gameInfo.homeScore) : (gameInfo.homeScore - gameInfo.awayScore);

            int nSituationID = 0;

            if (nTeamScore != 0)
                nSituationID = (0 >= nTeamScore) ? (int)eSCENARIO_BONUS.Basic_Smallscore : (int)eSCENARIO_BONUS.Basic_Big;

            foreach (AIRunnerChangeData data in datas)
            {
                // 이닝으로 체크
                if (gameInfo.inning < data.inning)
                    continue;

                // 투수 포지션
                if (data.runnerBase == 1 && runner1B == null)
                    continue;

                if (data.runnerBase == 2 && runner2B == null)
                    continue;

                if (data.runnerBase == 3 && runner3B == null)
                    continue;

                // 상황 
                if (ActState.IsEqualSituation(data.situationID, nSituationID, nTeamScore) == false)
                    continue;

                // runnerBase selects the runner the row targets; the three checks above have
                // already skipped rows whose base is empty.
                if (data.runnerBase == 1)
                    inPlayer = runner1B;
                else if (data.runnerBase == 2)
                    inPlayer = runner2B;
                else if (data.runnerBase == 3)
                    inPlayer = runner3B;

                if (inPlayer == null)
                    continue;

                // 타자 능력치 체크
                outPlayer = inPlayer;
                // outPlayer is set before the bench search so that Equals after the loop tells a
                // real pick from no pick; the position stat tested is the runner's batting
                // position.
                PlayerPosition currentPos = inPlayer.batterPos;
                for (int j = 0; j < 5; j ++)
                {
                    tempPlayer = gameMgr.attackTeam.batters[9 + j];

                    if (tempPlayer == null || !tempPlayer.isChangable)
                        continue;

                    if (data.positionMatching)
                    {
                        if (tempPlayer.playerBase.GetPositionStat(currentPos) < GameGlobal.Inst.minStatusLimit)
                            continue;
                    }

                    // 타자 총 능력치 ( 수비, 공격, 스피드 )
                    if (data.statType == -1)
                    {
                        inPlayer = tempPlayer;
                        break;
                    }
                }

                // When the bench yields nobody, this row returns nothing.
                if (!inPlayer.Equals(outPlayer) && inPlayer.isChangable)
                    return inPlayer;
            }

            // outPlayer may have been set by an earlier row that found no bench player, so it is
            // cleared before the final null return to keep the out pair consistent.
            outPlayer = null;
            return null;
        }

        /**
         * 수비 교체
         */
        /// <param name="gameMgr"></param>
        /// <param name="outPlayer"> 교체 전 선수 </param>
        /// <returns> 교체 후 선수 ( 비교체시 null ) </returns>
        public static Player GetDefenderChange(GameManager gameMgr, out Player outPlayer)
        {
            GameInfo gameInfo = gameMgr.gameInfo;
            List<AIDefenseChangeData> datas = AIDefenseChangeConstTBL.GetData();

            outPlayer = null;
            Player inPlayer = null;

            // Margin from the defending team's side, mapped to a situation ID the same way as the
            // other change rules.
            int nTeamScore = (gameMgr.defenseTeam != gameMgr.homeTeam) ? (gameInfo.awayScore - gameInfo.homeScore) : (gameInfo.homeScore - gameInfo.awayScore);
            
            int nSituationID = 0;
            if ( nTeamScore != 0 )
                nSituationID = (0 >= nTeamScore) ? (int)eSCENARIO_BONUS.Basic_Smallscore : (int)eSCENARIO_BONUS.Basic_Big;

            foreach (AIDefenseChangeData data in datas)
            {
                // 이닝으로 체크
                if (gameInfo.inning < data.inning)
                    continue;
                
                // 상황 
                if ( ActState.IsEqualSituation(data.situationID, nSituationID, nTeamScore) == false )
                    continue;

                Player defender = null;

                // data.position is cast to PlayerPosition; only catcher, the four infield and the
                // three outfield cases pick a defender, so any other value leaves defender null
                // and the row is skipped.
                switch ((PlayerPosition)(data.position))
                {
                    // 포수
                    case PlayerPosition.C :
                        defender = gameMgr.defenseTeam.defender[ PlayerPosition.C ];
                        break;

                    // 1루수
                    case PlayerPosition.FB:
                        defender = gameMgr.defenseTeam.defender[PlayerPosition.FB];
                        break;

                    // 2루수
                    case PlayerPosition.SB:
                        defender = gameMgr.defenseTeam.defender[PlayerPosition.SB];
                        break;

                    // 3루수
                    case PlayerPosition.TB:
                        defender = gameMgr.defenseTeam.defender[PlayerPosition.TB];
                        break;

                    // 유격
                    case PlayerPosition.SS :
                        defender = gameMgr.defenseTeam.defender[ PlayerPosition.SS ];
                        break;

                    // 좌익수
                    case PlayerPosition.LF :
                        defender = gameMgr.defenseTeam.defender[ PlayerPosition.LF ];
                        break;

                    // 중가수
                    case PlayerPosition.CF :
                        defender = gameMgr.defenseTeam.defender[ PlayerPosition.CF ];
                        break;

                    // 우익수
                    case PlayerPosition.RF :
                        defender = gameMgr.defenseTeam.defender[ PlayerPosition.RF ];
                        break;
                }

                // A defender whose Bat record is still 0 is not replaced.
                if (defender == null || defender.recorder.GetRecord(BatterRecord.Type.Bat) == 0)
                    continue;

                // 수비 선수
                outPlayer = defender;
                // inPlayer starts equal to outPlayer so that, when the bench yields nobody, the
                // Equals test below skips the row.
                inPlayer = outPlayer;

                for ( int j = 0 ; j < 5 ; j ++ )
                {                    
                    Player player = gameMgr.defenseTeam.batters[ 9 + j ];
                    
                    if ( player == null || !player.isChangable  )
                        continue;

                    // Here the candidate's stat is read at the row's own position rather than at
                    // the outgoing player's batting position.
                    if ( data.positionMatching && player.playerBase.GetPositionStat((PlayerPosition)(data.position)) < GameGlobal.Inst.minStatusLimit )
                        continue;

                    // 타자 총 능력치 ( 수비, 공격, 스피드 )
                    if ( data.statType == -1)
                    {
                        inPlayer = player;
                        break;
                    }
                }

                // The bench loop already required isChangable, so only identity is tested before
                // returning.
                if (!inPlayer.Equals(outPlayer))
                    return inPlayer;
            }
            
            return null;
        }
        #endregion
        //=================================================================
    }
}
