/*
 * Static predicates that test whether the live match state fits one coded variant of a commentary
 * situation. They share one signature, taking a CommentarySituation and an int param and returning
 * a bool, and the param picks which variant is being asked about. They read state through the
 * gameMgr shortcut: score, inning, count and hit data in gameInfo, the batter and runners in
 * playerMgr, and the ball kind and physics in ballMgr. In many of them param 0 is a wildcard that
 * matches whatever the state is.
 */
using Gong.Mechanism;
using UnityEngine;

namespace Match
{
    public class CommentaryFunc
    {
        /// <summary>
        /// Resolved through Instance on every read rather than stored, so each condition sees
        /// whichever GameManager Instance holds at the moment of the call.
        /// </summary>
        static GameManager gameMgr
        {
            get
            {
                return Instance.gameMgr;
            }
        }

        /// <summary>
        /// Matches for every situation and param; neither argument is read.
        /// </summary>
        public static bool ConditionRandom(CommentarySituation type, int param)
        {
            return true;
        }
        /// <summary>
        /// Param 0 matches any match; params other than 0 and 1 are read as a stadium TID.
        /// </summary>
        public static bool ConditionMatchType(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }
            if (param == 1)
            {
                TeamListData teamData = TeamListTBL.GetData(gameMgr.homeTeam.teamInfo.teamTID);

                if (teamData == null)
                    return false;
            }
            else
            {
                // Example: param 12 returns true only when dataMgr.setInfo.stadiumTID is 12; any
                // other stadium falls through to false.
                if (Instance.dataMgr.setInfo.stadiumTID == param)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Param 0 matches any state, 1 a zero inning score, 2 a positive one and 3 a negative one,
        /// after the sign correction below.
        /// </summary>
        public static bool ConditionPreInningScored(CommentarySituation type, int param)
        {
            int preInningScore = gameMgr.gameInfo.inningScore;
            // The raw inningScore is negated when the user's team is home in a Top half or away in
            // a Bottom half, so its sign is read from the user's side. Example: user at home, Top
            // inning, inningScore 2 gives -2, which satisfies param 3 and not param 2.
            if (gameMgr.homeTeam.isMyTeam)
            {
                if (gameMgr.gameInfo.inningType == InningType.Top)
                {
                    preInningScore = -preInningScore;
                }
            }
            else
            {
                if (gameMgr.gameInfo.inningType == InningType.Bottom)
                {
                    preInningScore = -preInningScore;
                }
            }

            if (param == 0)
            {
                return true;
            }

            if (param == 1)
            {
                if (preInningScore == 0)
                {
                    return true;
                }
            }
            else
            {
                if (param == 2 && preInningScore > 0)
                {
                    return true;
                }

                if (param == 3 && preInningScore < 0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Ignores param and matches only in the Top half of inning 10; the Bottom of the 10th and
        /// every later inning return false.
        /// </summary>
        public static bool ConditionOverTime(CommentarySituation type, int param)
        {
            if (gameMgr.gameInfo.inning == 10 && gameMgr.gameInfo.inningType == InningType.Top)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Param 0 matches when the user's team leads, 1 when it trails and 2 on a tie; any other
        /// param never matches.
        /// </summary>
        public static bool ConditionGameResult(CommentarySituation type, int param)
        {
            // The -1 start is always overwritten, because the branches below cover greater, less
            // and equal scores.
            int gameResult = -1;

            // Example: home 5, away 3 with the user as the away team sets gameResult to 1, so only
            // param 1 returns true.
            if (gameMgr.gameInfo.homeScore > gameMgr.gameInfo.awayScore)
            {
                if (gameMgr.homeTeam.isMyTeam)
                {
                    gameResult = 0;
                }
                else
                {
                    gameResult = 1;
                }
            }
            else if (gameMgr.gameInfo.homeScore < gameMgr.gameInfo.awayScore)
            {
                if (gameMgr.homeTeam.isMyTeam)
                {
                    gameResult = 1;
                }
                else
                {
                    gameResult = 0;
                }
            }
            else
            {
                gameResult = 2;
            }

            if (gameResult == 0 && param == 0)
            {
                return true;
            }
            if (gameResult == 1 && param == 1)
            {
                return true;
            }
            if (gameResult == 2 && param == 2)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Params 0, 1 and 2 match the same number of outs; three or more outs, and any other
        /// param, return false.
        /// </summary>
        public static bool ConditionOutCount(CommentarySituation type, int param)
        {
            int outCount = gameMgr.gameInfo.outCount;
            if (outCount == 0 && param == 0)
            {
                return true;
            }
            if (outCount == 1 && param == 1)
            {
                return true;
            }

            if (outCount == 2 && param == 2)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Param codes the occupied bases: 1, 2 and 3 mean only that base, 4 first and second, 5
        /// first and third, 6 second and third, 7 all three. A base counts as occupied when
        /// GetPlayer returns non-null for its runner slot. Empty bases and params outside 1-7 never
        /// match. The codes are not bit flags: 3 means third alone, not first plus second.
        /// </summary>
        public static bool ConditionRunner(CommentarySituation type, int param)
        {
            Player runner1B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
            Player runner2B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
            Player runner3B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

            if (param == 1 && runner1B != null && runner2B == null && runner3B == null)
            {
                return true;
            }
            if (param == 2 && runner1B == null && runner2B != null && runner3B == null)
            {
                return true;
            }
            if (param == 3 && runner1B == null && runner2B == null && runner3B != null)
            {
                return true;
            }

            if (param == 4 && runner1B != null && runner2B != null && runner3B == null)
            {
                return true;
            }
            if (param == 5 && runner1B != null && runner2B == null && runner3B != null)
            {
                return true;
            }

            if (param == 6 && runner1B == null && runner2B != null && runner3B != null)
            {
                return true;
            }

            if (param == 7 && runner1B != null && runner2B != null && runner3B != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Param 0 matches any batter; any other value is a playerTID compared with the current
        /// batter's, e.g. param 3021 matches only while the player with TID 3021 bats.
        /// </summary>
        public static bool ConditionBatterAdmission(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }
            int batterID = gameMgr.playerMgr.batter.playerBase.playerTID;
            if (batterID == param)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Param packs at-bats and hits into one code: 3 at-bats use params 0-3 for 0-3 hits, 4
        /// at-bats use 4-8 for 0-4 hits, 2 at-bats use 9-11 for 0-2 hits, 5 at-bats use 12-17 for
        /// 0-5 hits. Example: 4 at-bats with 2 hits matches only param 6. At-bat totals of 0, 1 or
        /// above 5 match no param.
        /// </summary>
        public static bool ConditionThreeBA_OrMore(CommentarySituation type, int param)
        {
            // At-bats come from the current batter's Bat record and hits from its HIT total.
            int batCount = gameMgr.playerMgr.batter.recorder.batterRecord.GetRecord(BatterRecord.Type.Bat);
            int batHit = gameMgr.playerMgr.batter.recorder.batterRecord.HIT;

            if (batCount == 3)
            {
                if (batHit == 0 && param == 0)
                {
                    return true;
                }
                if (batHit == 1 && param == 1)
                {
                    return true;
                }
                if (batHit == 2 && param == 2)
                {
                    return true;
                }
                if (batHit == 3 && param == 3)
                {
                    return true;
                }
            }
            else if (batCount == 4)
            {
                if (batHit == 0 && param == 4)
                {
                    return true;
                }
                if (batHit == 1 && param == 5)
                {
                    return true;
                }
                if (batHit == 2 && param == 6)
                {
                    return true;
                }
                if (batHit == 3 && param == 7)
                {
                    return true;
                }
                if (batHit == 4 && param == 8)
                {
                    return true;
                }
            }
            else if (batCount == 2)
            {
                if (batHit == 0 && param == 9)
                {
                    return true;
                }
                if (batHit == 1 && param == 10)
                {
                    return true;
                }
                if (batHit == 2 && param == 11)
                {
                    return true;
                }
            }
            else if (batCount == 5)
            {
                if (batHit == 0 && param == 12)
                {
                    return true;
                }
                if (batHit == 1 && param == 13)
                {
                    return true;
                }
                if (batHit == 2 && param == 14)
                {
                    return true;
                }
                if (batHit == 3 && param == 15)
                {
                    return true;
                }
                if (batHit == 4 && param == 16)
                {
                    return true;
                }
                if (batHit == 5 && param == 17)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Only param 0 can match, and only while gameInfo.hitResult is Homerun.
        /// </summary>
        public static bool ConditionHomerunBefore(CommentarySituation type, int param)
        {
            if (gameMgr.gameInfo.hitResult == HitResult.Homerun && param == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Params 0 and 1 ask whether any runner counted with the dead type exists: 0 for none, 1
        /// for at least one.
        /// </summary>
        public static bool ConditionRunnerExist(CommentarySituation type, int param)
        {
            int deadRunner = AIFunc.GetRunnerCount(RunnerCountType.dead);
            
            if (param == 0 && deadRunner == 0)
            {
                return true;
            }
            if (param == 1 && deadRunner > 0)
            {
                return true;
            }
            
            // Any param not matched above is compared with a playerTID, which for a BatterChange
            // situation is the current batter's.
            int playerTID = -1;

            if (type == CommentarySituation.BatterChange)
            {
                playerTID = gameMgr.playerMgr.batter.playerBase.playerTID;
            }
            else if (type == CommentarySituation.BatterChange)
            {
                playerTID = gameMgr.playerMgr.pitcher.playerBase.playerTID;
            }

            if (playerTID == param)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// pitchCount is strikes plus balls in the current count, so param 1 means no counted pitch
        /// yet, 2 one and 3 two; param 0 matches any count. Example: a 1-1 count gives 2 and
        /// matches param 3.
        /// </summary>
        public static bool ConditionFirstBall(CommentarySituation type, int param)
        {
            int pitchCount = gameMgr.gameInfo.strikeCount + gameMgr.gameInfo.ballCount;

            if (param == 0)
            {
                return true;
            }

            if (param == 1 && pitchCount == 0)
            {
                return true;
            }
            if (param == 2 && pitchCount == 1)
            {
                return true;
            }
            if (param == 3 && pitchCount == 2)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Params 0-10 list every count except 0-0 with strikes as the major key: params 0 to 2
        /// cover zero strikes with one to three balls, 3 to 6 one strike with zero to three balls,
        /// 7 to 10 two strikes with zero to three balls. Example: one strike and two balls match
        /// only param 5.
        /// </summary>
        public static bool ConditionBallCount(CommentarySituation type, int param)
        {
            int strikeCount = gameMgr.gameInfo.strikeCount;
            int ballCount = gameMgr.gameInfo.ballCount;

            if (param == 0 && strikeCount == 0 && ballCount == 1)
            {
                return true;
            }
            if (param == 1 && strikeCount == 0 && ballCount == 2)
            {
                return true;
            }
            if (param == 2 && strikeCount == 0 && ballCount == 3)
            {
                return true;
            }

            if (param == 3 && strikeCount == 1 && ballCount == 0)
            {
                return true;
            }
            if (param == 4 && strikeCount == 1 && ballCount == 1)
            {
                return true;
            }
            if (param == 5 && strikeCount == 1 && ballCount == 2)
            {
                return true;
            }
            if (param == 6 && strikeCount == 1 && ballCount == 3)
            {
                return true;
            }

            if (param == 7 && strikeCount == 2 && ballCount == 0)
            {
                return true;
            }
            if (param == 8 && strikeCount == 2 && ballCount == 1)
            {
                return true;
            }
            if (param == 9 && strikeCount == 2 && ballCount == 2)
            {
                return true;
            }
            if (param == 10 && strikeCount == 2 && ballCount == 3)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Params 0-6 test gameInfo.hitResult and param 7 a failed pitch release. Param 3 matches
        /// any Strike while param 4 also needs isSwing, so a swinging strike satisfies both; params
        /// 5 and 6 split StrikeOut by isSwing.
        /// </summary>
        public static bool ConditionBallJudge(CommentarySituation type, int param)
        {
            if (gameMgr.gameInfo.hitResult == HitResult.Ball && param == 0)
            {
                return true;
            }
            if (gameMgr.gameInfo.hitResult == HitResult.Balls && param == 1)
            {
                return true;
            }
            if (gameMgr.gameInfo.hitResult == HitResult.HitByPitch && param == 2)
            {
                return true;
            }
            if (gameMgr.gameInfo.hitResult == HitResult.Strike && param == 3)
            {
                return true;
            }
            if (gameMgr.gameInfo.isSwing && gameMgr.gameInfo.hitResult == HitResult.Strike && param == 4)
            {
                return true;
            }
            if (gameMgr.gameInfo.isSwing && gameMgr.gameInfo.hitResult == HitResult.StrikeOut && param == 5)
            {
                return true;
            }
            if (!gameMgr.gameInfo.isSwing && gameMgr.gameInfo.hitResult == HitResult.StrikeOut && param == 6)
            {
                return true;
            }

            if (gameMgr.gameInfo.pitchRelease == PitchRelease.Fail && param == 7)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Param 0 matches any state; params 1-3 match when gameInfo.holdBase is Base_1, Base_2 or
        /// Base_3 respectively.
        /// </summary>
        public static bool ConditionHoldBase(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }
            if (gameMgr.gameInfo.holdBase == BaseType.Base_1 && param == 1)
            {
                return true;
            }
            if (gameMgr.gameInfo.holdBase == BaseType.Base_2 && param == 2)
            {
                return true;
            }
            if (gameMgr.gameInfo.holdBase == BaseType.Base_3 && param == 3)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// LRValue is split into three bands: param 0 for (-100, -40], param 1 for [40, 100), param
        /// 2 for -100 or below and 100 or above. Values strictly between -40 and 40 match no param.
        /// Example: -55 matches param 0, -100 matches param 2.
        /// </summary>
        public static bool ConditionFoulDirection(CommentarySituation type, int param)
        {
            float lrValue = gameMgr.gameInfo.LRValue;
            if (param == 0 && -40 >= lrValue && lrValue > -100)
            {
                return true;
            }
            if (param == 1 && 40 <= lrValue && lrValue < 100)
            {
                return true;
            }

            if (param == 2 && (-100 >= lrValue || 100 <= lrValue))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// After the param 0 wildcard, LRValue bands decide: param 1 covers [22.5, 50), param 2
        /// (-22.5, 22.5), param 3 (-50, -22.5]. A value of 50 or more in size matches none.
        /// Example: 22.5 falls in param 1, -22.5 in param 3.
        /// </summary>
        public static bool ConditionBuntDirection(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }

            float lrValue = gameMgr.gameInfo.LRValue;
            if (param == 1 && 22.5f <= lrValue && lrValue < 50)
            {
                return true;
            }
            if (param == 2 && -22.5f < lrValue && lrValue < 22.5f)
            {
                return true;
            }
            if (param == 3 && -22.5f >= lrValue && lrValue > -50)
            {
                return true;
            }
            return false;
        }
        public static bool ConditionInFieldHitDirection(CommentarySituation type, int param)
        {
            float distance = gameMgr.gameInfo.impactDistance;
            // The distance check runs before the param 0 wildcard, so an impact beyond 60 fails
            // every param, 0 included.
            if (60f < distance)
            {
                return false;
            }

            if (param == 0)
            {
                return true;
            }

            // Params 1 and up need the ball to be a HitBall; any other ball type returns false.
            if (gameMgr.ballMgr.ballType == BallType.HitBall)
            {
                float lrValue = gameMgr.gameInfo.LRValue;
                float lhValue = gameMgr.gameInfo.LHValue;
                float force = gameMgr.gameInfo.hitForce;
                Vector3 startPos = gameMgr.ballMgr.ballPhysics.GetStartPos();

                // Params 1-4 are four LRValue bands, [40, 50], [5, 20], [-20, -5] and [-50, -40],
                // each also needing LHValue 5-10 and hitForce of at least 300.
                if (param == 1)
                {
                    if (40 <= lrValue && lrValue <= 50 && 5 <= lhValue && lhValue <= 10 && 300 <= force)
                    {
                        return true;
                    }
                }
                else if (param == 2)
                {
                    if (5 <= lrValue && lrValue <= 20 && 5 <= lhValue && lhValue <= 10 && 300 <= force)
                    {
                        return true;
                    }
                }
                else if (param == 3)
                {
                    if (-20 <= lrValue && lrValue <= -5 && 5 <= lhValue && lhValue <= 10 && 300 <= force)
                    {
                        return true;
                    }
                }
                else if (param == 4)
                {
                    if (-50 <= lrValue && lrValue <= -40 && 5 <= lhValue && lhValue <= 10 && 300 <= force)
                    {
                        return true;
                    }
                }
                else
                {
                    // Params 5 and above tighten the distance limit to 50. Param 5 needs LRValue
                    // within 5 of zero and LHValue 0-6; params 6 and 7 need LRValue 20 to 40 or
                    // -40 to -20, LHValue 5-10 and hitForce at most 400; param 8 needs LHValue
                    // 40-90 and hitForce above 100 at any LRValue. Example: distance 45, LRValue
                    // 30, LHValue 7, force 350 matches param 6, but the same ball at distance 55
                    // does not.
                    if (50f < distance)
                    {
                        return false;
                    }
                    if (param == 5)
                    {
                        if (-5 <= lrValue && lrValue <= 5 && 0 <= lhValue && lhValue <= 6)
                        {
                            return true;
                        }
                    }
                    else if (param == 6)
                    {
                        if (20 <= lrValue && lrValue <= 40 && 5 <= lhValue && lhValue <= 10 && force <= 400)
                        {
                            return true;
                        }
                    }
                    else if (param == 7)
                    {
                        if (-40 <= lrValue && lrValue <= -20 && 5 <= lhValue && lhValue <= 10 && force <= 400)
                        {
                            return true;
                        }
                    }
                    else if (param == 8)
                    {
                        if (40 <= lhValue && lhValue <= 90 && 100 < force)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Param 0 matches anything; every other param needs a HitBall.
        /// </summary>
        public static bool ConditionOutFieldHitDirection(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }

            if (gameMgr.ballMgr.ballType == BallType.HitBall)
            {
                float lrValue = gameMgr.gameInfo.LRValue;
                // Beyond GameGlobal.bigHitDistance only param 6 can match, whatever the direction.
                if (gameMgr.gameInfo.impactDistance > Singleton<GameGlobal>.Inst.bigHitDistance)
                {
                    if (param == 6)
                    {
                        return true;
                    }
                }
                else
                {
                    // Within bigHitDistance, five LRValue bands cover the whole range: 1 below
                    // -23, 4 from -23 to below -9, 2 from -9 to below 9, 5 from 9 to below 23, 3
                    // at 23 and up. Example: 15 matches param 5.
                    if (param == 1 && lrValue < -23)
                    {
                        return true;
                    }
                    if (param == 2 && -9 <= lrValue && lrValue < 9)
                    {
                        return true;
                    }
                    if (param == 3 && 23 <= lrValue)
                    {
                        return true;
                    }
                    if (param == 4 && -23 <= lrValue && lrValue < -9)
                    {
                        return true;
                    }
                    if (param == 5 && 9 <= lrValue && lrValue < 23)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public static bool ConditionDefenderCatch(CommentarySituation type, int param)
        {
            return false;
        }
        /// <summary>
        /// Param 0 matches anything; other params need a HitBall and are chosen by fence contact,
        /// distance, LHValue and LRValue.
        /// </summary>
        public static bool ConditionHit(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }

            if (gameMgr.ballMgr.ballType == BallType.HitBall)
            {
                float lrValue = gameMgr.gameInfo.LRValue;
                float lhValue = gameMgr.gameInfo.LHValue;

                // A fence collision on the first bounce item takes precedence: then only param 18
                // can match.
                if (gameMgr.ballMgr.ballPhysics.GetBallBounceItem(0).GetFenceCollision())
                {
                    if (param == 18)
                    {
                        return true;
                    }
                }
                else if (gameMgr.gameInfo.impactDistance <= Singleton<GameGlobal>.Inst.outFieldDistance && lhValue <= 10)
                {
                    // Balls within GameGlobal.outFieldDistance and with LHValue at most 10 use
                    // params 1-7, seven LRValue bands running from above 30 down to -30 or below,
                    // 10 wide in the middle. Example: 15 matches param 3, -10 matches param 5.
                    if (param == 1 && lrValue > 30f)
                    {
                        return true;
                    }

                    if (param == 2 && lrValue <= 30f && lrValue > 20f)
                    {
                        return true;
                    }

                    if (param == 3 && lrValue <= 20f && lrValue > 10f)
                    {
                        return true;
                    }

                    if (param == 4 && lrValue <= 10f && lrValue > -10f)
                    {
                        return true;
                    }

                    if (param == 5 && lrValue <= -10f && lrValue > -20f)
                    {
                        return true;
                    }

                    if (param == 6 && lrValue <= -20f && lrValue > -30f)
                    {
                        return true;
                    }

                    if (param == 7 && lrValue <= -30f)
                    {
                        return true;
                    }
                }
                else
                {
                    // Other balls split by bigHitDistance: below it params 8, 10 and 12 cover
                    // LRValue below -23, -9 to below 9, and 23 and up; at or beyond it params 9,
                    // 11 and 13 cover the same bands.
                    if (gameMgr.gameInfo.impactDistance < Singleton<GameGlobal>.Inst.bigHitDistance)
                    {
                        if (param == 8 && lrValue < -23f)
                        {
                            return true;
                        }

                        if (param == 10 && -9 <= lrValue && lrValue < 9)
                        {
                            return true;
                        }

                        if (param == 12 && 23 <= lrValue)
                        {
                            return true;
                        }
                    }
                    else if (gameMgr.gameInfo.impactDistance >= Singleton<GameGlobal>.Inst.bigHitDistance)
                    {
                        if (param == 9 && lrValue < -23)
                        {
                            return true;
                        }

                        if (param == 11 && -9 <= lrValue && lrValue < 9)
                        {
                            return true;
                        }

                        if (param == 13 && 23 <= lrValue)
                        {
                            return true;
                        }
                    }


                    // Params 14-17 are tested for every ball in this branch whatever the distance,
                    // so one ball can satisfy two params: LRValue -50 matches 16 and also 8 or 9.
                    if (param == 14 && -23 <= lrValue && lrValue < -9)
                    {
                        return true;
                    }
                    if (param == 15 && 9 <= lrValue && lrValue < 23)
                    {
                        return true;
                    }
                    if (param == 16 && lrValue < -40)
                    {
                        return true;
                    }
                    if (param == 17 && lrValue > 40)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Param 0 matches any state; params 1-4 match 0, 1, 2 or 3 runners as counted by
        /// GetRunnerCount with the normal type. Example: two runners match param 3.
        /// </summary>
        public static bool ConditionHomerun(CommentarySituation type, int param)
        {
            int runnerCount = AIFunc.GetRunnerCount(RunnerCountType.normal);
            if (param == 0)
            {
                return true;
            }
            if (param == 1 && runnerCount == 0)
            {
                return true;
            }
            if (param == 2 && runnerCount == 1)
            {
                return true;
            }
            if (param == 3 && runnerCount == 2)
            {
                return true;
            }
            if (param == 4 && runnerCount == 3)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Param 1 matches when hitResult is FlyOut; a param 1 without FlyOut falls through and
        /// fails the later checks, which need params 2-4.
        /// </summary>
        public static bool ConditionFoulCall(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }
            if (param == 1)
            {
                if (gameMgr.gameInfo.hitResult == HitResult.FlyOut)
                {
                    return true;
                }
            }
            // Params 2-4 reuse the LRValue bands of ConditionFoulDirection shifted by two: (-100,
            // -40], [40, 100), and magnitude 100 or more.
            float lrValue = gameMgr.gameInfo.LRValue;
            if (param == 2 && -40 >= lrValue && lrValue > -100)
            {
                return true;
            }
            if (param == 3 && 40 <= lrValue && lrValue < 100)
            {
                return true;
            }

            if (param == 4 && (-100 >= lrValue || 100 <= lrValue))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Param 1 matches while ballMgr holds a HitBall and param 2 while it holds a ThrowBall.
        /// </summary>
        public static bool ConditionError(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }
            if (param == 1 && gameMgr.ballMgr.ballType == BallType.HitBall)
            {
                return true;
            }
            if (param == 2 && gameMgr.ballMgr.ballType == BallType.ThrowBall)
            {
                return true;
            }
            return false;
        }

        public static bool ConditionHustlePlay(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }
            if (param == 1)
            {

            }

            return false;
        }
        /// <summary>
        /// Matches param 0 and no other; game state is not read.
        /// </summary>
        public static bool ConditionDefenderThrow(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Params 1 and 2 match an Out or a Safe turnResult; any other turnResult matches only
        /// param 0.
        /// </summary>
        public static bool ConditionDefenderThrowResult(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }
            if (param == 1 && gameMgr.gameInfo.turnResult == TurnResult.Out)
            {
                return true;
            }
            if (param == 2 && gameMgr.gameInfo.turnResult == TurnResult.Safe)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Unlike most conditions, param 0 is not a wildcard here: it matches any turnResult other
        /// than Out, and param 1 matches Out.
        /// </summary>
        public static bool ConditionHoldJudge(CommentarySituation type, int param)
        {
            if (gameMgr.gameInfo.turnResult == TurnResult.Out)
            {
                if (param == 1)
                {
                    return true;
                }
            }
            else
            {
                if (param == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Param 0 tests steal1Bto2B, 1 steal2Bto3B and 2 steal3BtoHB; the flags are checked
        /// independently, so when several are set more than one param returns true.
        /// </summary>
        public static bool ConditionSteal(CommentarySituation type, int param)
        {
            if (gameMgr.gameInfo.steal1Bto2B && param == 0)
            {
                return true;
            }
            if (gameMgr.gameInfo.steal2Bto3B && param == 1)
            {
                return true;
            }
            if (gameMgr.gameInfo.steal3BtoHB && param == 2)
            {
                return true;
            }
            return false;
        }
        public static bool ConditionStealSuccess(CommentarySituation type, int param)
        {
            if (param == 0)
            {
                return true;
            }
            if (param == 1)
            {
                bool has_1b_to_2b = false;
                bool is_1b_to_2b_successful = false;
                bool has_2b_to_3b = false;
                bool is_2b_to_3b_successful = false;
                bool has_3b_to_hb = false;
                bool is_3b_to_hb_successful = false;

                if (gameMgr.gameInfo.steal1Bto2B)
                {
                    has_1b_to_2b = true;
                    if (AIFunc.IsRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_1B))
                    {
                        is_1b_to_2b_successful = true;
                    }
                }
                if (gameMgr.gameInfo.steal2Bto3B)
                {
                    has_1b_to_2b = true;
                    if (AIFunc.IsRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_2B))
                    {
                        is_2b_to_3b_successful = true;
                    }
                }
                if (gameMgr.gameInfo.steal3BtoHB)
                {
                    has_1b_to_2b = true;
                    if (AIFunc.IsRunnerOut(E_PLAYER_POSITION.ePP_RUNNER_3B))
                    {
                        is_3b_to_hb_successful = true;
                    }
                }

                if (!is_1b_to_2b_successful && !is_2b_to_3b_successful && !is_3b_to_hb_successful)
                {
                    if (has_1b_to_2b || has_2b_to_3b || has_3b_to_hb)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public static bool ConditionStealFail(CommentarySituation type, int param)
        {
            return false;
        }
    }
}
