/*
 * Static handlers that turn ball, pitch, throw and fielding reports into match-state changes,
 * sounds, camera moves, cut-scene directions and network messages. Every handler reaches shared
 * state through _gameMgr and through the Gong.Mechanism singleton's event manager, so they all act
 * on one game at a time. A pitch is settled in OnThrowEnd, which updates the counts and may call
 * OnJudgeRunnerOut. A batted ball is built in OnHitBall and then followed through OnBallReport as
 * it lands, stops or dies. Fielding and base-running reports go through OnJudgeReport, which
 * decides out or safe and, when this side controls the defense or it is AI, sends the verdict
 * through matchProtocol. OnJudgeRunnerOut is the shared endpoint that raises the out count, sets
 * turnResult and drives the plate umpire.
 */
using System;
using UnityEngine;

using Gong;

namespace Match
{
    public static class ActState
    {
        /// <summary>
        /// Re-reads Instance.gameMgr on every access, so each handler below always sees the current
        /// game manager rather than a cached one.
        /// </summary>
        private static GameManager _gameMgr { get { return Instance.gameMgr; } }

        /// <summary>
        /// Because of these Conditional attributes, calls to LOG and the evaluation of their
        /// arguments are removed from builds that define neither symbol.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        [System.Diagnostics.Conditional("_GLOG_INGAME_")]
        public static void LOG(string sort, string format, params object[] args)
        {
            // The sort text is appended to a fixed in-game tag so output from this class can be
            // filtered by category.
            Log.Output(string.Format("[INGAME][Act.State]{0}", sort), format, args);
        }

        //------------------------------------------------------------------------------
        // 공의 상태에 따른 변화
        //------------------------------------------------------------------------------
        public static void OnBallReport(ObjectReportType reportType)
        {
            // The subsystems are fetched up front, but only gameInfo and ballMgr are used before
            // the ball-type guard returns.
            GameInfo gameInfo       = _gameMgr.gameInfo;
            GameSound gameSound     = _gameMgr.gameSound;
            GameCamera gameCamera   = _gameMgr.gameCamera;
            GameInterface gameInfc  = _gameMgr.gameInterface;
            BallManager ballMgr     = _gameMgr.ballMgr;

            // Only reports about a batted ball are handled; pitched or thrown balls reach here too
            // and are dropped.
            if (ballMgr.ballType != BallType.HitBall)   //타격중인 공이 아니면 무시
                return;

            switch (reportType)
            {
                case ObjectReportType.BallInfieldFlyJudgeTiming:
                    break;
                case ObjectReportType.BallImpact:
                    // A bunt that is already judged as an out is called on the batter the moment
                    // the ball first lands.
                    if(gameInfo.hitResult == HitResult.BuntOut)
                    {
                        OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
                    }
                    else if(gameInfo.hitResult == HitResult.GroundBall)
                    {
                        Vector3 pointOther = Vector3.zero;
                        int index = 0;

                        // When the ground ball's first recorded collision is the object at index
                        // 0, the fence sound plays and the fair-call check is skipped.
                        if (ballMgr.ballPhysics.IsCollision(out pointOther, out index) && index == 0)
                        {
                            gameSound.PlaySound(EffectSoundType.FenceHit);
                        }
                        else if (gameInfo.LRValue < -40f || gameInfo.LRValue > 40f)
                        {
                            if (ballMgr.GetBallPos().magnitude > 30f)
                            {
                                gameSound.PlaySound(EffectSoundType.CallFair);
                            }
                        }
                    }
                    break;

                case ObjectReportType.BallEnd:
                    // When the ball comes to rest on a ground-rule double, the offense is told so
                    // runners can be advanced.
                    if(gameInfo.hitResult == HitResult.GroundDouble)
                    {
                        Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.GroundDouble, -1);
                    }
                    break;
                case ObjectReportType.BallDead:
                    // A home run both notifies the offense and moves the game into the HomeRun
                    // state, which is where the scoring sequence continues.
                    if(gameInfo.hitResult == HitResult.Homerun)
                    {
                        Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.HomeRun, -1);
                        _gameMgr.SetGameState(GameStateType.HomeRun, true);
                    }
                    else if(gameInfo.hitResult == HitResult.GroundDouble)
                    {
                        gameInfo.turnResult = TurnResult.GroundRuleDouble;
                        gameInfc.OnTurnResult(gameInfo.turnResult);
                        Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.GroundDouble, -1);
                    }

                    // Runs for every dead ball regardless of hit result: the ball object is
                    // removed and the camera stops following it, so the camera must not be given
                    // the destroyed ball again.
                    ballMgr.DestroyBall();
                    gameCamera.SetTarget(null);
                    break;
            }
        }

        //------------------------------------------------------------------------------
        // 관객 응원
        //------------------------------------------------------------------------------
        public static void PlayCheer()
        {
            GameInfo gameInfo       = _gameMgr.gameInfo;
            GameSound gameSound     = _gameMgr.gameSound;

            Team homeTeam           = _gameMgr.homeTeam;
            // The local named awayTeam holds the defending team, so the home cheer plays when the
            // home side is in the field and the away cheer when the away side is.
            Team awayTeam           = _gameMgr.defenseTeam;

            // Returning early keeps a running cheer from being restarted or stacked.
            if (gameSound.isPlayingCheer == true)       //Cheer가 진행중이면 패스
                return;

            // Cheers only start on a two-strike count; any other count leaves the crowd silent.
            if(gameInfo.strikeCount == 2)
            {
                gameSound.PlayCheer((awayTeam == homeTeam) ? CheerSoundType.StrikeOut_Home : CheerSoundType.StrikeOut_Away);
            }
        }


        //------------------------------------------------------------------------------
        // BaseSteal 연출
        //------------------------------------------------------------------------------
        public static void OnDirectionWildPitch()
        {
            GameCamera gameCamera = _gameMgr.gameCamera;
            BallManager ballMgr = _gameMgr.ballMgr;

            // The wild-pitch camera is aimed at the current ball object, so the ball must exist
            // when this is called.
            gameCamera.ActiveCamera(CameraType.Wild_Pitch_Defense, false, ballMgr.ballObject);
        }

        public static void OnDirectionSteal()
        {
            GameInfo gameInfo       = _gameMgr.gameInfo;
            GameCamera gameCamera   = _gameMgr.gameCamera;
            GameDirection direction = _gameMgr.gameDirection;
            BallManager ballMgr     = _gameMgr.ballMgr;
            Team attackTeam         = _gameMgr.attackTeam;

            // The flags are checked from the lead base backward, so only the most advanced steal
            // gets a direction. A steal of home uses the defense camera tracking the ball instead
            // of a scripted direction.
            if(gameInfo.steal3BtoHB == true)
            {
                gameCamera.ActiveCamera(CameraType.Steal_Defense, false, ballMgr.ballObject);
                gameCamera.SetLookAt(ballMgr.ballObject);
            }
            else if(gameInfo.steal2Bto3B == true)
            {
                // Steals of second and third pick the attacker or defender version of the scene
                // depending on whether the batting side is the local player's team.
                if (attackTeam.isMyTeam == true)
                    direction.PlayDirection(IngameDirectionType.ThrowEnd_Steal3B_Att);
                else
                    direction.PlayDirection(IngameDirectionType.ThrowEnd_Steal3B_Def);
            }
            else if(gameInfo.steal1Bto2B == true)
            {
                if (attackTeam.isMyTeam == true)
                    direction.PlayDirection(IngameDirectionType.ThrowEnd_Steal2B_Att);
                else
                    direction.PlayDirection(IngameDirectionType.ThrowEnd_Steal2B_Def);
            }
        }
        //------------------------------------------------------------------------------
        // 삼진 연출
        //------------------------------------------------------------------------------
        public static void OnDirectionSO()
        {
            GameInfo gameInfo       = _gameMgr.gameInfo;
            GameCamera gameCamera   = _gameMgr.gameCamera;
            GameDirection direction = _gameMgr.gameDirection;
            Team attackTeam         = _gameMgr.attackTeam;
            Player batter           = _gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER);
            Player pitcher          = _gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_P);

            // Both the batter and the pitcher are needed, for handedness and for the inning-end
            // emotion, so nothing plays, including the vibration, when either is missing.
            if(batter == null || pitcher == null)
            {
                return;
            }

            if (attackTeam.isMyTeam == true)
            {
                // When the local player is batting, the scene depends on whether the batter swung
                // or took the third strike and on the batter's hand.
                if (gameInfo.isSwing == true)
                {
                    if (batter.isLeftHand)
                        direction.PlayDirection(IngameDirectionType.StrikeOut_L);
                    else
                        direction.PlayDirection(IngameDirectionType.StrikeOut_R);
                }
                else
                {
                    if (batter.isLeftHand)
                        direction.PlayDirection(IngameDirectionType.Looking_StrikeOut_L);
                    else
                        direction.PlayDirection(IngameDirectionType.Looking_StrikeOut_R);
                }


                // Only when the catcher-arm camera is active is the catcher's animator told the
                // catch is finished and given a catch detail.
                if(gameCamera.isActiveCatcherArm == true)
                {
                    Gong.Mechanism.Instance.SetParameterBool(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), true);
                    // With no live runners the detail is chosen at random: half the time 101,
                    // otherwise 102 for a left-handed batter and 100 for a right-handed one.
                    if(Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.alive) == 0)
                    {
                        if(MatchUtility.CheckRandomPer100(50f))
                            Gong.Mechanism.Instance.SetParameterInt(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.CatcherCatchDetailType.ToString(), 101);
                        else
                            if (batter.isLeftHand == true)
                                Gong.Mechanism.Instance.SetParameterInt(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.CatcherCatchDetailType.ToString(), 102);
                            else
                                Gong.Mechanism.Instance.SetParameterInt(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.CatcherCatchDetailType.ToString(), 100);
                    }
                }
            }
            else
            {
                // When the local player is pitching and this is not the third out, the
                // pitcher-side scene is chosen by the batter's hand, and the catcher's parameters
                // are always set.
                if(gameInfo.outCount < 3)
                {
                    if (batter.isLeftHand)
                        direction.PlayDirection(IngameDirectionType.StrikeOut_Pitcher_L);
                    else
                        direction.PlayDirection(IngameDirectionType.StrikeOut_Pitcher_R);

                    Gong.Mechanism.Instance.SetParameterBool(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), true);
                    if(batter.isLeftHand)
                        Gong.Mechanism.Instance.SetParameterInt(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.CatcherCatchDetailType.ToString(), 102);
                    else
                        Gong.Mechanism.Instance.SetParameterInt(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.CatcherCatchDetailType.ToString(), 100);
                }
                else
                {
                    // On the third out the inning-change scene plays instead, chosen by the
                    // pitcher's hand rather than the batter's.
                    if (pitcher.isLeftHand)
                        direction.PlayDirection(IngameDirectionType.StrikeOut_Change_L);
                    else
                        direction.PlayDirection(IngameDirectionType.StrikeOut_Change_R);
                }
            }

            // 이닝종료 이모션 연출 : 아웃카운트가 세번째가 아닌경우!!
            if(gameInfo.outCount < 3)
            {
                // The emotion type is derived from both scores, the inning's score, which side the
                // pitcher is on and the inning number. It is then turned into a pitcher motion and
                // loop count, where a motion of 0 means nothing is played.
                INNING_END_EMOTION_TYPE emotionType = MatchUtility.GetInningEndEmotionType(gameInfo.homeScore, gameInfo.awayScore, gameInfo.inningScore, pitcher.isHomeTeam, gameInfo.inning);
                int motionType = 0;
                int excuteLoop = 0;
                MatchUtility.GetPSOMotionType(emotionType,gameInfo.homeScore,gameInfo.awayScore, pitcher.isHomeTeam, out motionType, out excuteLoop);
                if(motionType != 0)
                {
                    Gong.Mechanism.Instance.EVENT_MANAGER.OnSituation_Defense(E_PLAYER_POSITION.ePP_P, motionType, excuteLoop, true);        // 이닝 종료등 강제 처리(이벤트 시스템 적용)
                }
            }

            // Vibration runs once both players are found, whichever branch was taken above.
            GameSetting.PlayVibrate();
        }
        //------------------------------------------------------------------------------

        //------------------------------------------------------------------------------
        // 1루주자 컨텐드 연출
        //------------------------------------------------------------------------------
        public static void OnDirectionContendBase1()
        {
            GameDirection direction = _gameMgr.gameDirection;
            direction.PlayDirection(IngameDirectionType.Contend_base1);
        }
        //------------------------------------------------------------------------------
        // HOME 컨텐드 연출
        //------------------------------------------------------------------------------
        public static void OnDirectionContendHome(E_PLAYER_POSITION playerRole)
        {
            GameDirection direction = _gameMgr.gameDirection;
            // The player role is passed through so the direction can focus on the runner
            // contending at home.
            direction.PlayDirection(IngameDirectionType.Contend_home, false, playerRole);
        }

        //------------------------------------------------------------------------------
        // 홈런 주자득점 연출
        //------------------------------------------------------------------------------
        public static void OnDirectionHomeRunScore(int runnerCount)
        {
            GameDirection direction = _gameMgr.gameDirection;
            // The run total is the runner count plus the batter. Any value outside 1 to 3,
            // including negative counts, falls to the solo-homer direction.
            switch (runnerCount)
            {
                case 1:     //주자가 1명 있다(2점)
                    direction.PlayDirection(IngameDirectionType.HomeRun_Score2);
                    break;
                case 2:     //주자가 2명 있다(3점)
                    direction.PlayDirection(IngameDirectionType.HomeRun_Score3);
                    break;
                case 3:     //주자가 3명 있다(4점, 만루홈런)
                    direction.PlayDirection(IngameDirectionType.HomeRun_Score4);
                    break;
                case 0:     //주자가 없다(1점, 솔로포)
                default:
                    direction.PlayDirection(IngameDirectionType.HomeRun_Score1);
                    break;
            }
        }

        //------------------------------------------------------------------
        public static bool IsEqualSituation(int situationID, int scoreType, int scoreUnit)
        {
            GameInfo gameInfo = _gameMgr.gameInfo;

            // The situation row is looked up by id; an unknown id makes the whole check fail.
            AISituationData data = AISituationTBL.GetData(situationID);
            if (data != null)
            {
                // Every field of the row must match, and a field set to Any matches anything. The
                // score-unit range is inclusive: with a minimum of 1 and a maximum of 3, a
                // scoreUnit of 3 passes and 4 fails.
                if (data.scoreUnitMin <= scoreUnit && scoreUnit <= data.scoreUnitMax)
                {
                    if (data.runnerState == BaseRunnerState.Any || data.runnerState == Gong.Mechanism.AIFunc.GetBaseRunnerState())
                    {
                        // The count fields are compared by casting the enum to int, so each enum
                        // value's number must equal the count it stands for.
                        if (data.outCount == ballCountType.Any || (int)data.outCount == gameInfo.outCount)
                        {
                            if (data.strikeCount == ballCountType.Any || (int)data.strikeCount == gameInfo.strikeCount)
                            {
                                if (data.ballCount == ballCountType.Any || (int)data.ballCount == gameInfo.ballCount)
                                {
                                    if (data.scoreType == ScoreType.Any || (int)data.scoreType == scoreType)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }
        //------------------------------------------------------------------
        public static void SetErrorChance()
        {
            GameInfo gameInfo = _gameMgr.gameInfo;

            // Both chances are drawn as floats from 0 to 100, ready to be compared against
            // percentage thresholds.
            gameInfo.errorTunnelChance = UnityEngine.Random.Range(0f, 100f);
            gameInfo.errorFumbleChance = UnityEngine.Random.Range(0f, 100f);

            float fSafetyZoneDegree_Max = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MAX);
            float fSafetyZoneDegree_Min = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_DIGREE_MIN);

            // The left-right bounce angle is drawn between the two table limits, which are passed
            // maximum first.
            gameInfo.errorLRDegeree = UnityEngine.Random.Range(fSafetyZoneDegree_Max, fSafetyZoneDegree_Min);
            // The integer overload excludes its upper bound, so the vertical angle is 5 to 29
            // before the byte cast.
            gameInfo.errorLHDegeree = (byte)UnityEngine.Random.Range(5, 30);
            float errorPowerMin = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_SPEED_MIN);
            float errorPowerMax = AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_SPEED_MAX);
            // The float draw is truncated by the byte cast, so a roll of 12.7 is stored as 12.
            gameInfo.errorPower = (byte)UnityEngine.Random.Range(errorPowerMin, errorPowerMax);
        }
        //----------------------------------------------------------------------------

        //----------------------------------------------------------------------------
        public static void OnHitBall()
        {
            GameInfo gameInfo = _gameMgr.gameInfo;
            BallManager ballMgr = _gameMgr.ballMgr;
            GameForceSystem gameForce = _gameMgr.gameForce;
            JudgeManager judgeMgr = _gameMgr.judgeMgr;
            PlayerManager playerMgr = _gameMgr.playerMgr;

            // A pitch that was never hit, or that hit the batter, does not build a batted ball.
            if (gameInfo.isHit == false || gameInfo.isHitByPitch == true)                     // 타격 정보 유무(All)
                return;

            ballMgr.OnHit(gameInfo.hitPos);
            // The flight is rebuilt entirely from the hit values already stored in gameInfo, so
            // they must be filled in before this call.
            ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

            // On a foul, the force system is ended as soon as the ball is made.
            if (gameInfo.isFoul == true)
            {
                if (gameForce != null)
                    gameForce.End();
            }

            // Stores the length of the first impact point's position vector as the impact
            // distance, so it is measured from the origin.
            if (ballMgr.ballPhysics != null)
                gameInfo._impactDistance(ballMgr.ballPhysics.GetImpactPosition(0).magnitude);

            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.Hit);

            // The plate umpire's hit trigger fires only when it has an animator.
            Judge judge = judgeMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
            if (judge != null && null != judge.animator)
            {
                judge.animator.SetTrigger(E_PARAMETER_JUDGE.tHit.ToString());
            }

            // The Hit state is entered last, after the ball, the events and the umpire have all
            // been set up.
            _gameMgr.SetGameState(GameStateType.Hit, true);
        }

        // 배팅후 바로 뛸 수 있도록 변경
        public static void OnRunToFirstBase()
        {
            // Lets the batter start running at once after contact by turning them into a runner.
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.ChangeBatter2Runner);
        }

        public static void OnHitRewindStart()
        {
            GameInfo gameInfo = _gameMgr.gameInfo;
            BallManager ballMgr = _gameMgr.ballMgr;

            // Rebuilds the same ball as OnHitBall but skips its hit, foul and hit-by-pitch checks.
            // The defense is told of the rewind before the offense.
            ballMgr.OnHit(gameInfo.hitPos);
            ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle, gameInfo.slicePoint);

            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.HitRewind);
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.HitRewind);
        }

        public static void OnJudgeReport(Gong.Mechanism.AI_REPORT report, E_PLAYER_POSITION position, Gong.Mechanism.MBaseType targetBase = Gong.Mechanism.MBaseType.None)
        {
            PlayerManager playerMgr = _gameMgr.playerMgr;
            // A position with no player gives null here, and the other overload then returns
            // without doing anything.
            Player player = playerMgr.GetPlayer(position);

            OnJudgeReport(report, player, targetBase);
        }

        public static void OnJudgeReport(Gong.Mechanism.AI_REPORT report, Player player, Gong.Mechanism.MBaseType targetBase = Gong.Mechanism.MBaseType.None)
        {
            GameInfo gameInfo = _gameMgr.gameInfo;
            GameSound gameSound = _gameMgr.gameSound;
            GameCamera gameCamera = _gameMgr.gameCamera;
            GameDirection direction = _gameMgr.gameDirection;
            GameInterface gameInfc = _gameMgr.gameInterface;
            BallManager ballMgr = _gameMgr.ballMgr;
            JudgeManager judgeMgr = _gameMgr.judgeMgr;
            PlayerManager playerMgr = _gameMgr.playerMgr;
            Team attackTeam = _gameMgr.attackTeam;
            Team defenseTeam = _gameMgr.defenseTeam;

            if (player == null)
                return;

            // The runner is looked up before the guards and may be null; only the base-tag case
            // checks it.
            Gong.Mechanism.RunnerAI runner = Gong.Mechanism.Instance.GetRunner(player.actorPosition);

            // The guards run in this order: the game is over, the inning already has three outs, a
            // foul that is neither a fly out nor a bunt out, and hit results that OnBallReport
            // settles.
            if (gameInfo.IsGameEnd() == true)
                return;

            if (gameInfo.outCount > 2)
                return;
            if (gameInfo.isFoul == true && gameInfo.hitResult != HitResult.FlyOut && gameInfo.hitResult != HitResult.BuntOut)
                return;

            if (gameInfo.hitResult == HitResult.GroundDouble || gameInfo.hitResult == HitResult.Homerun)
                return;

            switch (report)
            {
                case Gong.Mechanism.AI_REPORT.eAR_FLY_CATCH:
                    // A caught fly ball puts the batter out, whoever made the catch.
                    OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
                    break;
                case Gong.Mechanism.AI_REPORT.eAR_ERRORBALL_CATCH:
                    break;
                case Gong.Mechanism.AI_REPORT.eAR_DEFENDER_BASE_CATCH:
                case Gong.Mechanism.AI_REPORT.eAR_DEFENDER_BASE_REACH:
                    // The runner judged is the one ahead of the target base, not the fielder who
                    // reported.
                    Gong.Mechanism.RunnerAI beAbove = Gong.Mechanism.AIFunc.GetBaseAheadRunner(targetBase, true);
                    // Only the side that owns the defense, by local control or AI, decides the
                    // play and broadcasts it, so the verdict is made once.
                    if (defenseTeam.isControl == true || defenseTeam.isAI == true)
                    {
                        bool isCheckReachIsNoneOut = false;
                        if(beAbove != null && beAbove.isOut == false)
                        {
                            // A runner who can be forced out is out if they have not reached the
                            // base yet and safe if they have. Either way the result is sent with
                            // the runner's role.
                            if(beAbove.isBaseCatchOutState == true)
                            {
                                if (beAbove.isBaseReach == false)
                                {
                                    OnJudgeRunnerOut(beAbove.playerRole, true);
                                    Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(beAbove.playerRole, E_PLAYER_POSITION.ePP_NONE, true);
                                    isCheckReachIsNoneOut = true;
                                }
                                else
                                {
                                    OnJudgeRunnerOut(beAbove.playerRole, false);
                                    Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(beAbove.playerRole, E_PLAYER_POSITION.ePP_NONE, false);
                                    isCheckReachIsNoneOut = true;
                                }
                            }
                        }

                        // When no live forceable runner was found, a report naming
                        // ePP_RUNNER_TOTAL with no out is still sent.
                        if(isCheckReachIsNoneOut == false)
                        {
                            Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, E_PLAYER_POSITION.ePP_NONE, false);
                        }
                    }
                    break;

                case Gong.Mechanism.AI_REPORT.eAR_ATTACKER_BASE_REACH:
                    // A runner whose arrival counts as a score is marked scored before any control
                    // check, so this happens on every client.
                    if (Gong.Mechanism.AIFunc.IsValidScore(player.actorPosition)) runner.SetScore(true);
                    if (defenseTeam.isControl == true || defenseTeam.isAI == true)
                    {
                        if(_gameMgr.isLocalGame)
                        {
                            // 9회 말 스코어 상황이 나올 수 있는지 여부 조사
                            if(gameInfo.inning >= 9 && gameInfo.inningType == InningType.Bottom)
                            {
                                if(gameInfo.awayScore < gameInfo.homeScore + Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.score))
                                {
                                    Gong.Mechanism.RunnerAI batter = Gong.Mechanism.Instance.GetRunner(E_PLAYER_POSITION.ePP_BATTER);
                                    // A batter who has not reached a base yet is placed on first
                                    // so the final play ends with a valid batter position.
                                    if(batter != null && batter.currentBase == Gong.Mechanism.MBaseType.None)
                                    {
                                        batter.SetCurrentBase(Gong.Mechanism.MBaseType.Base1);
                                    }
                                    _gameMgr.SetGameState(GameStateType.Score, true);
                                }
                            }
                        }
                        else
                        {
                            // In a networked game the attacker's arrival is only reported, and the
                            // score is not checked here.
                            Instance.matchProtocol.OnSend_N_MATCH_ATTACKER_BASE_REACH(player.actorPosition);
                        }
                    }
                    break;
                case Gong.Mechanism.AI_REPORT.eAR_DEFENDER_BASE_TAG:
                    if (defenseTeam.isControl == true || defenseTeam.isAI == true)
                    {
                        // A tag on a missing runner sends nothing. A live runner is out unless
                        // already on the base, and the result is sent with the tagging player's
                        // position.
                        if (runner != null)
                        {
                            bool isCheckReachIsNoneOut = false;
                            if (runner.isOut == false)
                            {
                                if (runner.isBaseReach == false)
                                {
                                    OnJudgeRunnerOut(runner.playerRole, true);
                                    Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(player.actorPosition, E_PLAYER_POSITION.ePP_NONE, true);
                                    isCheckReachIsNoneOut = true;
                                }
                                else
                                {
                                    OnJudgeRunnerOut(runner.playerRole, false);
                                    Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(player.actorPosition, E_PLAYER_POSITION.ePP_NONE, false);
                                    isCheckReachIsNoneOut = true;
                                }

                            }

                            // A runner who was already out still leads to a report naming
                            // ePP_RUNNER_TOTAL with no out.
                            if(isCheckReachIsNoneOut == false)
                            {
                                Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_BASE_TAG(E_PLAYER_POSITION.ePP_RUNNER_TOTAL, E_PLAYER_POSITION.ePP_NONE, false);
                            }
                        }
                    }
                    break;
            }
        }

        public static void OnJudgeRunnerOut(E_PLAYER_POSITION position, bool isOut)
        {
            GameInfo gameInfo = _gameMgr.gameInfo;
            GameSound gameSound = _gameMgr.gameSound;
            GameCamera gameCamera = _gameMgr.gameCamera;
            GameDirection direction = _gameMgr.gameDirection;
            GameInterface gameInfc = _gameMgr.gameInterface;
            BallManager ballMgr = _gameMgr.ballMgr;
            JudgeManager judgeMgr = _gameMgr.judgeMgr;
            PlayerManager playerMgr = _gameMgr.playerMgr;
            Team attackTeam = _gameMgr.attackTeam;
            Team defenseTeam = _gameMgr.defenseTeam;

            Player player = playerMgr.GetPlayer(position);
            Gong.Mechanism.RunnerAI runner = Gong.Mechanism.Instance.GetRunner(position);
            // Both the player and the mechanism runner must exist for the position, or no call is
            // made, including to the umpire.
            if (player == null || runner == null)
                return;

            if (isOut == true)
            {
                // The offense event is raised before the out count goes up, so listeners see the
                // position before the scoreboard changes.
                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.OnBaseOut, (int)position);
                gameSound.StopCheer();
                gameInfo.IncOutCount();
                gameInfc.OnRefreshScoreBoard();
                gameInfo.turnResult = TurnResult.Out;
                gameInfc.OnTurnResult(gameInfo.turnResult);

                // 수비 아웃 사운드 연출 추가
                gameSound.PlaySound(runner.targetBase == Gong.Mechanism.MBaseType.BaseH ? EffectSoundType.CallHomeOut : EffectSoundType.CallOut);
                
                // 주자 아웃 상황
                int runnerDeadCount = Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.dead);
                // The dead-runner count picks the commentary. With exactly one, the checks run in
                // order: a steal, a held base, a foul fly out, then a ground ball, and the first
                // match wins.
                if (runnerDeadCount == 1)   // 주자 아웃 1명
                {
                    if (gameInfo.isSteal == true)        // 베이스 스틸
                    {
                        gameSound.PlayCommentary(CommentarySituation.StealFail);
                    }
                    else if (gameInfo.holdBase != BaseType.Max)    // 베이스 홀드(주자의 역할 리버스 지정)
                    {
                        gameSound.PlayCommentary(CommentarySituation.HoldJudge);
                    }
                    else if (gameInfo.hitResult == HitResult.FlyOut && gameInfo.isFoul == true)    // 파울 플라이 아웃
                    {
                        gameSound.PlayCommentary(CommentarySituation.FoulFlyOut);
                    }
                    else if (gameInfo.hitResult == HitResult.GroundBall)
                    {
                        gameSound.PlayCommentary(CommentarySituation.DefenderThrowResult);
                    }
                }
                else if (runnerDeadCount == 2) // 주자 아웃 2명은 병살
                {
                    // Two dead runners are treated as a double play and logged with the inning,
                    // the half and the out count.
                    Debug.LogWarningFormat("[병살]성공! {0}회{1} {2}아웃 병살 성공!", gameInfo.inning, (gameInfo.inningType == InningType.Top) ? "초" : "말", gameInfo.outCount);
                    gameSound.PlayCommentary(CommentarySituation.DoublePlay);
                }
            }
            else
            {
                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.OnBaseSafe, (int)position);
                gameInfo.turnResult = TurnResult.Safe;

                int runnerDeadCount = Gong.Mechanism.AIFunc.GetRunnerCount(Gong.Mechanism.RunnerCountType.dead);
                // Commentary for a safe call plays only while no runner has been put out. A
                // steal-success line needs the safe runner to be the one whose steal flag is set.
                if (runnerDeadCount == 0)
                {
                    if(gameInfo.isSteal == true)
                    {
                        if (position == E_PLAYER_POSITION.ePP_RUNNER_1B && gameInfo.steal1Bto2B == true
                        || position == E_PLAYER_POSITION.ePP_RUNNER_2B && gameInfo.steal2Bto3B == true
                        || position == E_PLAYER_POSITION.ePP_RUNNER_3B && gameInfo.steal3BtoHB == true)
                        {
                            gameSound.PlayCommentary(CommentarySituation.StealSuccess);     //스틸 성공
                        }
                    }
                    else if(gameInfo.holdBase != BaseType.Max)
                    {
                        gameSound.PlayCommentary(CommentarySituation.HoldJudge);     // 베이스 주자 재역할(홀드) 성공
                    }
                }

                // Unlike the out branch, the safe result is shown with the player, so the
                // interface can point to that runner.
                gameInfc.OnTurnResult(gameInfo.turnResult, player);

                // 수비 세이프 사운드 연출 추가
                gameSound.PlaySound(runner.targetBase == Gong.Mechanism.MBaseType.BaseH ? EffectSoundType.CallHomeSafe : EffectSoundType.CallSafe);
            }

            // The runner's target base is cast straight to BaseType, so the two enums must keep
            // matching numbers.
            judgeMgr.JudgeRunnerOut(isOut, (BaseType)runner.targetBase);
        }
        //----------------------------------------------------------------------------

        public static void OnPitchingStart()
        {
            Judge judge = _gameMgr.judgeMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
            if (judge != null && null != judge.animator)
            {
                // Sets the plate umpire's throw flag when the pitch starts, if the umpire has an
                // animator.
                judge.animator.SetBool(E_PARAMETER_JUDGE.bThrow.ToString(), true);
            }
        }

        public static void OnPitching()
        {
            // Moves only from ThrowStart to Throw, so repeated calls or calls in any other state
            // change nothing.
            if(_gameMgr.GetGameState() == GameStateType.ThrowStart)
                _gameMgr.SetGameState(GameStateType.Throw, true);
        }

        public static void OnPitchingEnd()
        {
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.Pitching_End);
        }

        public static void OnCatcherCatch()
        {
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.Pitching_Catcher_Catch_Ready);
        }

        public static void OnCatcherReturn()
        {
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.Pitching_Catcher_Return);
        }

        public static void OnCatcherReturn1B()
        {
            // The same return event as OnCatcherReturn, but with an extra argument of 1 or 3 that
            // selects which base the catcher throws to.
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.Pitching_Catcher_Return,1);
        }

        public static void OnCatcherReturn3B()
        {
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(Gong.Mechanism.DEFENSE_EVENT_TYPE.Pitching_Catcher_Return,3);
        }

        public static void AddPlayPattern()
        {
            GameInfo gameInfo = _gameMgr.gameInfo;
            Team attackTeam = _gameMgr.attackTeam;
            Team defenseTeam = _gameMgr.defenseTeam;
            GameSituation gameSituation = _gameMgr.gameSituation;
            UserPlayPattern userPlaypattern = _gameMgr.userPlayPattern;

            // Only batted balls are recorded.
            if (gameInfo.isHit == false)
                return;

            bool isMyTeam = defenseTeam.isMyTeam;
            // If the local player is not defending, the attacking team's control flag is used;
            // otherwise the defending team's. Plays the user does not control are skipped.
            bool isControl = (defenseTeam.isMyTeam == false) ? attackTeam.isControl : defenseTeam.isControl;
            if (isControl == false)
                return;

            // The situation is found from the current batter's card and the inning half; with no
            // match nothing is recorded.
            GameSituationInfo situationData = gameSituation.FindFromDesc(attackTeam.curBatter.cardTID, gameInfo.inningType);
            if (situationData == null)
                return;

            // When the local team is batting the opposing pitcher's hand is used, and when it is
            // pitching the opposing batter's hand.
            bool isPitcherLeftHand = (isMyTeam == false) ? defenseTeam.pitcher.isLeftHand : attackTeam.curBatter.isLeftHand;
            // The spray direction is bucketed by LRValue: below -15 is 0, from -15 up to but not
            // including 15 is 1, and 15 or more is 2. For example, -20 gives 0, 0 gives 1 and 15
            // gives 2.
            int directionType = (gameInfo.LRValue < -15f) ? 0 : ((gameInfo.LRValue < 15f) ? 1 : 2);
            PitchCourse course = MatchUtility.GetPitchCourse(gameInfo.pitchPos);
            switch (situationData.situation)
            {
                case GameSituationType.SO: // 스트라이크 아웃
                case GameSituationType.GO: // 땅볼 아웃
                case GameSituationType.AO: // 뜬공 아웃
                case GameSituationType.GDP: // 병살
                case GameSituationType.TP: // 삼중살
                    //--------방향--------
                    userPlaypattern.directionHitBall[(isMyTeam == false) ? 0 : 1].direction[directionType]++;
                    // Outs count toward the hot-cold zone with true and sacrifices with false.
                    // Every other situation, such as a hit, records nothing.
                    userPlaypattern.AddHotColdCount(isMyTeam, isPitcherLeftHand, course, 1, true);
                    break;
                case GameSituationType.SF: // 희생플라이
                case GameSituationType.SAC: // 희생 번트
                    //--------방향--------
                    userPlaypattern.directionHitBall[(isMyTeam == false) ? 0 : 1].direction[directionType]++;
                    userPlaypattern.AddHotColdCount(isMyTeam, isPitcherLeftHand, course, 1, false);
                    break;
            }
        }
        //----------------------------------------------------------------------------

        public static void OnThrowEnd()
        {
            GameInfo gameInfo = _gameMgr.gameInfo;
            GameSound gameSound = _gameMgr.gameSound;
            GameCamera gameCamera = _gameMgr.gameCamera;
            GameDirection direction = _gameMgr.gameDirection;
            GameInterface gameInfc = _gameMgr.gameInterface;
            GameAct gameAct = _gameMgr.gameAct;
            BallManager ballMgr = _gameMgr.ballMgr;
            JudgeManager judgeMgr = _gameMgr.judgeMgr;
            PlayerManager playerMgr = _gameMgr.playerMgr;
            Team attackTeam = _gameMgr.attackTeam;
            Team defenseTeam = _gameMgr.defenseTeam;

            // The offense hears ThrowEnd before the pitch result is applied, whatever the result.
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.ThrowEnd);

            switch (gameInfo.hitResult)
            {
                case HitResult.Strike:
                    // When the batter made no swing, any pending hit is cancelled so the batter
                    // does not go on to swing.
                    if(gameInfo.swingType == batter_swing.none)
                    {
                        Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.BatterHitCancel);
                    }

                    // The count is raised before the call is chosen, so a strikeCount of 1 means
                    // the first strike and gets CallStrike, and any later strike gets CallStrike2.
                    gameInfo.IncStrikeCount();
                    gameInfo.turnResult = TurnResult.Strike;
                    gameInfc.OnTurnResult(gameInfo.turnResult);

                    if (gameInfo.isSwing == true)
                    {
                        gameSound.PlayCommentary(CommentarySituation.SwingStrike);
                    }
                    else
                    {
                        gameSound.PlayCommentary(CommentarySituation.Strike);
                    }
                    gameSound.PlaySound(EffectSoundType.CatcherCatch);

                    if (gameInfo.strikeCount == 1)
                        gameSound.PlaySound(EffectSoundType.CallStrike);
                    else
                        gameSound.PlaySound(EffectSoundType.CallStrike2);
                    Gong.Mechanism.Instance.SetParameterBool(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), true);
                    break;
                case HitResult.StrikeOut:
                    if (gameInfo.isSwing == true)
                    {
                        gameSound.PlayCommentary(CommentarySituation.SwingOut);
                    }
                    else
                    {
                        gameSound.PlayCommentary(CommentarySituation.StrikeOut);
                    }
                    gameSound.PlaySound(EffectSoundType.CatcherCatch);
                    gameSound.PlaySound(EffectSoundType.CallStrikeOut);
                    // OnJudgeRunnerOut adds the out and shows Out first; StrikeOut then replaces
                    // it and is shown with the pitcher only when the local team is defending.
                    OnJudgeRunnerOut(E_PLAYER_POSITION.ePP_BATTER, true);
                    gameInfo.turnResult = TurnResult.StrikeOut;
                    gameInfc.OnTurnResult(gameInfo.turnResult, (defenseTeam.isMyTeam == true) ? defenseTeam.pitcher : null);
                    break;
                case HitResult.Ball:
                    if(gameInfo.swingType == batter_swing.none)
                    {
                        Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.BatterHitCancel);
                    }
                    gameSound.PlayCommentary(CommentarySituation.Ball);
                    gameSound.PlaySound(EffectSoundType.CatcherCatch);
                    // The call sound is offset by the ball count before it is raised. With no
                    // balls yet it plays CallBall itself, and with one ball it plays the next
                    // member after it.
                    gameSound.PlaySound(EffectSoundType.CallBall + gameInfo.ballCount);

                    gameInfo.IncBallCount();
                    gameInfo.turnResult = TurnResult.Ball;
                    gameInfc.OnTurnResult(gameInfo.turnResult);
                    // Unlike a strike, the catcher's catch-end flag is set on a ball only while
                    // the catcher-arm camera is active.
                    if (gameCamera.isActiveCatcherArm == true)
                        Gong.Mechanism.Instance.SetParameterBool(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.bCatcherCatchEnd.ToString(), true);
                    break;
                case HitResult.Balls:
                    gameSound.PlaySound(EffectSoundType.CatcherCatch);
                    // An ordinary walk gets commentary and a call. An intentional walk instead
                    // resets any steal runners and is shown without a call.
                    if (gameInfo.isIBB == false)
                    {
                        // NotIBB
                        gameSound.PlayCommentary(CommentarySituation.BaseOnBalls);
                        gameInfo.turnResult = TurnResult.BaseOnBalls;
                        gameSound.PlaySound(EffectSoundType.CallBaseOnBalls);
                    }
                    else
                    {
                        // IBB
                        gameAct.steal.OnResetRunner();

                        gameInfo.turnResult = TurnResult.IntentionalWalk;
                    }
                    // Both kinds of walk raise the same BaseOnBalls event and the same batter
                    // direction.
                    Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.BaseOnBalls);
                    gameInfc.OnTurnResult(gameInfo.turnResult);
                    direction.PlayDirection(IngameDirectionType.Balls, attackTeam.curBatter.isLeftHand, E_PLAYER_POSITION.ePP_BATTER);
                    break;
                case HitResult.HitByPitch:
                    gameSound.PlayCommentary(CommentarySituation.HitByPitch);
                    gameSound.StopCheer();
                    gameSound.PlaySound(EffectSoundType.HitByPitch);
                    gameSound.PlaySound(EffectSoundType.CallHitByPitch);
                    Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.HitByPitch);
                    gameInfo.turnResult = TurnResult.HitByPitch;
                    gameInfc.OnTurnResult(gameInfo.turnResult);
                    direction.PlayDirection(IngameDirectionType.HitByPitch, attackTeam.curBatter.isLeftHand, E_PLAYER_POSITION.ePP_BATTER);
                    GameSetting.PlayVibrate();
                    break;
            }

            // The umpire is given whatever turnResult now holds. For hit results not handled
            // above, that is the value left from before.
            Judge judge = judgeMgr.GetJudge(E_PLAYER_POSITION.ePP_JUDGE_H);
            if (judge != null)
                judge.SetTurnResult(gameInfo.turnResult, true);

            // Runs after every pitch result, so counts and outs changed above appear on the
            // scoreboard.
            gameInfc.OnRefreshScoreBoard();
        }

        public static void SetTieBreakingRunner()
        {
            var gameInfo = _gameMgr.gameInfo;
            var attackTeam = _gameMgr.attackTeam;
            var playerMgr = _gameMgr.playerMgr;
            // In the tenth inning the batting order is first set to 2 before the runners are
            // chosen.
            if (gameInfo.inning == 10)
            {
                attackTeam.SetBattingOrder(2);
            }

            // The runner on second is the batter two places before the current one, wrapped around
            // a nine-man order. With a current order of 1, that is -1 + 9 = 8.
            int runner2bOrder = attackTeam.curBattingOrder - 2;
            if (runner2bOrder < 0)
                runner2bOrder += 9;

            // The existing runners are cleared before the new ones are created, so the bases start
            // empty.
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(Gong.Mechanism.OFFENSE_EVENT_TYPE.ClearRunner);
            playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_2B, attackTeam.batters[runner2bOrder].cardTID);

            // The runner on first is the next batter after the runner on second, wrapping from 8
            // to 0. With a current order of 5, the runners are orders 3 and 4, and with a current
            // order of 1 they are orders 8 and 0.
            runner2bOrder += 1;
            if (runner2bOrder > 8)
                runner2bOrder = 0;
            playerMgr.CreateRunner(E_PLAYER_POSITION.ePP_RUNNER_1B, attackTeam.batters[runner2bOrder].cardTID);
        }
    }
}
