/*
 * Plays a match as a series of highlights. Both teams are AI, and a match simulator advances the
 * game off screen until it reports a highlight, which is then played out on the field.
 * OnEnterBatterAdmission steps the simulator and copies its batter, pitch count and ball-strike
 * count into the live game. OnEnterReady2Hit then calls SetPitch, which turns the simulator's
 * situation into forced pitch and hit settings in gameForce, and OnEnterThrowStart applies those
 * settings to the batter. Inning changes pass through inningChangeDirection, which the admission
 * and ChangeInning handlers share, so a change the simulator reports is shown first and the
 * admission then resumes without simulating again.
 */
using UnityEngine;
using Gong.Mechanism;

namespace Match
{
    public class SingleHighlightModule : SinglePlayModule
    {
        /// <summary>
        /// Stage of an inning change, shared by admission and the ChangeInning handlers. Doing
        /// means a change is under way, BatterAdmission means ChangeInning is playing it out before
        /// the next admission, and Not means neither.
        /// </summary>
        private InningChangeSeq inningChangeDirection = InningChangeSeq.Not;

        /// <summary>
        /// Count of highlights logged by SetHighlight, printed as each log entry's number.
        /// </summary>
        private int directionCount = 0;
        /// <summary>
        /// Simulation loop iterations over the module's life. A value of zero marks the first
        /// admission, which the continued-game check depends on, and nothing in this class resets
        /// it.
        /// </summary>
        private int simulCount = 0;

        /// <summary>
        /// Fixed play times returned by GetPlayTime and compared against timer.Time. For Control,
        /// the value only serves as a floor under the base play time.
        /// </summary>
        private float time_ThrowEnd = 1f;
        private float time_Hold = 2f;
        private float time_Control = 2f;
        private float time_TurnEnd = 0.6f;

        /// <summary>
        /// True only when the data manager and its game loader both exist and the loader flags a
        /// continued game. A missing manager or loader reads as a new game.
        /// </summary>
        private bool isContinue { get { return Instance.dataMgr != null && Instance.dataMgr.gameLoader != null && Instance.dataMgr.gameLoader.isContinue; } }


        public SingleHighlightModule()
            : base()
        {
        }

        /// <summary>
        /// Does not call SinglePlayModule.Initialize, so that class's per-team control choice,
        /// starting camera and steal camera flag are not applied here; both teams are AI instead.
        /// The state moves to MatchInfo only when no state has been set yet (Max).
        /// </summary>
        public override bool Initialize(GameManager gm)
        {
            // 해당 게임 모듈 관리자 설정
            Module.gameMgr = gm;
            Module.gameMgr.awayTeam.controlType = ControlType.AI;
            Module.gameMgr.homeTeam.controlType = ControlType.AI;

            if (Module.gameMgr.GetGameState() == GameStateType.Max)
                Module.gameMgr.SetGameState(GameStateType.MatchInfo);

            gameCamera.SetLock(false);

            GameKeeper.OnSend_INGAME_PLAYTYPE(PlayType.Highlight);

            return true;
        }
        public override void Destroy()
        {
        }

        public override PlayModuleType GetModuleType()
        {
            return PlayModuleType.SingleHighlight;
        }
        /// <summary>
        /// Ready2Hit and ThrowWait use the auto-play speed and Throw uses the auto-play throw
        /// speed; every other state falls to the auto-play defense speed.
        /// </summary>
        protected override float CalcTimeScale(GameStateType state)
        {
            GameSpeedType type = GameSpeedType.AutoPlay_Defense_Speed;
            switch (state)
            {
                case GameStateType.Ready2Hit:
                case GameStateType.ThrowWait:
                    type = GameSpeedType.AutoPlay_Speed;
                    break;
                case GameStateType.Throw:
                    type = GameSpeedType.AutoPlay_Throw_Speed;
                    break;
            }
            return GameSpeedTBL.GetData(type);
        }
        protected override float GetPlayTime(GameStateType state)
        {
            switch (state)
            {
                case GameStateType.ThrowEnd:
                    return this.time_ThrowEnd;
                case GameStateType.Hold:
                    return this.time_Hold;
                case GameStateType.Control:
                    return Mathf.Max(this.time_Control, base.GetPlayTime(state));    // a ball over the fence plays until its ball is dead
                case GameStateType.TurnEnd:
                    return this.time_TurnEnd;

                // Direction states take their length from the direction table, and any state not
                // listed uses the base play time.
                case GameStateType.HomeRun:
                    return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionHomerunTime);
                case GameStateType.Score:
                    return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionScoreTime);
                case GameStateType.ChangeInning:
                    return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionChangeInningTime);
                case GameStateType.ChangePlayer:
                    return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionChangePlayerTime);
                case GameStateType.Pause:
                    return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionPauseTime);
                case GameStateType.GameEnd:
                    return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionGameEndTime);
                case GameStateType.GameExit:
                    return IngameDirectionInfoTBL.GetPlayTime(IngameDirectionInfo.DirectionGameExitTime);
                default:
                    return base.GetPlayTime(state);
            }
        }


        public override void OnEnter(GameStateType state)
        {
            base.OnEnter(state);
        }
        public override void OnUpdate(GameStateType state)
        {
            base.OnUpdate(state);
        }
        public override void OnExit(GameStateType state)
        {
            base.OnExit(state);
        }


        protected override void OnEnterMatchInfo()
        {
            base.OnEnterMatchInfo();
            // Starts the match simulator once the match info is entered; OnEnterBatterAdmission
            // later steps it with GameUpdate.
            Instance.matchSimulator.GameStart();
        }
        protected override void OnUpdateMatchInfo()
        {
            // After MatchInfo's play time, the away highlight lineup follows.
            if (GetPlayTime(GameStateType.MatchInfo) < timer.Time)
                Module.gameMgr.SetGameState(GameStateType.HighlightAwayLineup);
        }
        protected override void OnEnterBatterAdmission()
        {
            // BatterAdmission here means this admission follows an inning change the simulation
            // already reported. In that case the simulation is skipped and the flag is cleared in
            // the else branch.
            if (inningChangeDirection != InningChangeSeq.BatterAdmission)
            {
                // Ends any force left from the previous at-bat, so the next at-bat is forced only
                // if the code below sets it up.
                Module.gameMgr.gameForce.End();

                SimulationTurnResult simulResult;
                // Steps the simulator at most 1000 turns looking for a highlight, and simulCount
                // grows with each turn that continues. If the loop finds none, the live at-bat
                // starts from whatever batter and counts the game already has.
                for (int i = 0; i < 1000; ++i, simulCount++)
                {
                    // On the first admission of a continued game, no simulation runs, unless the
                    // continued at-bat ended its half-inning, whose change the simulation makes (the
                    // next batter leads off the next half). The batter is forced only when their
                    // card matches the one configured for this module type.
                    if (simulCount == 0 && isContinue && gameInfo.outCount < 3)
                    {
                        // Incremented here because the break skips the for-increment, and this
                        // branch must fire only while simulCount is zero.
                        simulCount++;

                        PlayModuleType playType = Module.gameMgr.curModuleType;
                        int cardType = GameSetting.FindBatterCardTID(playType.ToString());
                        // The forced pitch is a random strike using one of the pitcher's pitch
                        // types. The hit values come from the setting looked up by this module
                        // type's name.
                        if (cardType == attackTeam.curBatter.cardTID)
                        {
                            Module.gameMgr.gameForce.Reset();
                            Module.gameMgr.gameForce.Start();

                            Module.gameMgr.gameForce.pitchForce.isForcePitch = true;
                            Module.gameMgr.gameForce.pitchForce.pitchType = pitcher.playerAttribute.GetRandomPitchType();
                            Module.gameMgr.gameForce.pitchForce.pitchPosition = MatchUtility.GetRandomStrikePitch();

                            Module.gameMgr.gameForce.hitForce.isForceHit = true;
                            PlayModuleType type = Module.gameMgr.curModuleType;
                            GameSetting.FindHitBall(type.ToString(), ref Module.gameMgr.gameForce.hitForce.hitPosition,
                                ref Module.gameMgr.gameForce.hitForce.LHValue, ref Module.gameMgr.gameForce.hitForce.LRValue,
                                ref Module.gameMgr.gameForce.hitForce.hitForce);
                        }
                        break;
                    }

                    simulResult = Instance.matchSimulator.GameUpdate();
                    switch (simulResult)
                    {
                        // The game ended inside the simulation, so no at-bat is set up.
                        case SimulationTurnResult._GAME_END:
                            Module.gameMgr.SetGameState(GameStateType.GameEnd);
                            return;
                        // Notes the inning change and clears the runners, then keeps simulating
                        // into the next half. The change itself is shown after a highlight is
                        // found.
                        case SimulationTurnResult._INNING_CHANGE:
                            inningChangeDirection = InningChangeSeq.Doing;
                            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.ClearRunner);
                            continue;
                        case SimulationTurnResult._HIGHLIGHT:
                            break;
                        // Turns that are not highlights are skipped.
                        default:
                            continue;
                    }

                    MatchSimulator.HighlightSimulData simulData = Instance.matchSimulator.GetSimulationData();
                    // Without simulator data, the at-bat starts from the current live state.
                    if (simulData == null)
                        break;

                    // Brings the live game to the simulator's state: its batter, the pitcher's
                    // added pitches, and the ball-strike count the highlight starts from.
                    attackTeam.SetBattingOrder(simulData.batterIndex);
                    pitcher.IncPitchCount(simulData.pitchingCount);

                    gameInfo.SetBallCount(simulData.ballCount);
                    gameInfo.SetStrikeCount(simulData.strikeCount);

                    SetHighlight(simulData.situation);

                    break;
                }
            }
            else
            {
                inningChangeDirection = InningChangeSeq.Not;
            }

            // An inning change found during simulation is shown first. The flag becomes
            // BatterAdmission and ChangeInning is forced; that state's exit rebuilds the field
            // before admission comes back here.
            if (inningChangeDirection == InningChangeSeq.Doing)
            {
                inningChangeDirection = InningChangeSeq.BatterAdmission;
                Module.gameMgr.SetGameState(GameStateType.ChangeInning, true);
                return;
            }

            // Checks first, second and third base. If the incoming batter is the player standing
            // on one of them, that runner is removed and an error is logged before the batter is
            // created.
            for (int i = 0; i < 3; ++i)
            {
                if (playerMgr.GetPlayer(E_PLAYER_POSITION.FIRST + i) == batter)
                {
                    Gong.Mechanism.Instance.DestroyRunner(E_PLAYER_POSITION.FIRST + i);
                    Debug.LogError("하이라이트 타자 이상 현상.");
                }
            }

            // Sets up the live at-bat: fresh pitching data, the batter actor, the at-bat record,
            // and a reset of game objects and player records.
            gameInfo.ClearPitchingData();
            playerMgr.CreateBatter();
            GameRecorder.OnEnterAtBat(attackTeam.curBatter, defenseTeam.pitcher);

            Module.gameMgr.OnReset();
            Module.gameMgr.RefreshPlayerRecord();

            SetCamera(CameraType.TurnEndCamera);

            gameSound.StopCheer(0f);
            ActState.PlayCheer();
            // Plays the plain crowd loop and stops the full-count loop that may remain from the
            // previous at-bat.
            SetEffectSound(EffectSoundType.CrowdIdle, EffectSoundType.CrowdIdleFullcount);

            gameAct.shift.Reset();
            // Resets the defensive shift and lays the fielders out for the new batter.
            gameAct.shift.OnDefenseFormation();

            // Overall ratings shown on the FPS display for this matchup.
            FPSDisplay.pitcherOverall = defenseTeam.pitcher.gameOverall;
            FPSDisplay.batterOverall = attackTeam.curBatter.gameOverall;

            Module.gameMgr.SetGameState(GameStateType.Ready2Hit);
        }
        protected override void OnEnterReady2Hit()
        {
            Module.gameMgr.OnReset();
            // Runs on every entry to Ready2Hit, so each pitch of the at-bat is forced from the
            // simulator data current at that moment.
            SetPitch();

            ActState.PlayCheer();
            SetCamera(CameraType.TurnEndCamera);

            // A full count of 3 balls and 2 strikes swaps in the full-count crowd loop; any other
            // count swaps back.
            if (gameInfo.strikeCount == 2 && gameInfo.ballCount == 3)
            {
                SetEffectSound(EffectSoundType.CrowdIdleFullcount, EffectSoundType.CrowdIdle);
            }
            else
            {
                SetEffectSound(EffectSoundType.CrowdIdle, EffectSoundType.CrowdIdleFullcount);
            }

            gameAct.steal.OnLeadRunner();
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.EnterPitchAndSteal);

            Module.gameMgr.defenseTeam.RefreshPitchAnalysisZone();
            gameAct.batting.ResetPrediction();
            gameAct.batting.CalcPredictionSize();

            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Ready2Hit);
        }
        protected override void OnUpdateReady2Hit()
        {
            // Does not call the base update, which waits on the pitch id and an AI attacker. After
            // the catcher lead and pitch info, the pitch starts at once.
            gameAct.pitching.CatcherLead();
            gameAct.pitching.OnPitchInfo();
            Module.gameMgr.SetGameState(GameStateType.ThrowWait);
        }
        protected override void OnEnterThrowStart()
        {
            base.OnEnterThrowStart();
            // Applies the forced settings made by SetPitch or by the continued-game branch. A
            // forced hit makes the AI swing using the z of the stored hit position, which is then
            // replaced by the ball manager's spline zero point. A forced ball or hit-by-pitch
            // resets the batting AI instead.
            if (Module.gameMgr.gameForce.isActive)
            {
                if (Module.gameMgr.gameForce.hitForce.isForceHit)
                {
                    gameAct.batting.ForceSwingAI(Module.gameMgr.gameForce.hitForce.hitPosition.z);
                    Module.gameMgr.gameForce.hitForce.hitPosition = ballMgr.splineZeroPos;
                }
                else if (Module.gameMgr.gameForce.pitchForce.isBalls || Module.gameMgr.gameForce.pitchForce.isHitByPitch)
                    gameAct.batting.ResetBattingAI();
            }
        }
        /// <summary>
        /// Replaces the base TurnEnd handling without calling it, and differs from it only at the
        /// third out.
        /// </summary>
        protected override void OnUpdateTurnEnd()
        {
            if (GetPlayTime(GameStateType.TurnEnd) < timer.Time)
            {
                timer.Active = false;

                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.TurnEnd);
                if (gameInfo.IsNextBatter())
                {
                    attackTeam.OnNextBatter();
                    attackTeam.IncBattingOrder();
                }

                if (gameInfo.IsGameEnd())
                    Module.gameMgr.SetGameState(GameStateType.GameEnd);
                else if (3 <= gameInfo.outCount)
                {
                    // With no different module queued (Max or this same type), the third out goes
                    // to admission, where the simulation loop handles any inning change it
                    // reports. Otherwise ChangeInning applies the change itself.
                    if (Module.gameMgr.gameModule.nextModuleType == PlayModuleType.Max || Module.gameMgr.gameModule.nextModuleType == GetModuleType())
                    {
                        Module.gameMgr.SetGameState(GameStateType.BatterAdmission);
                    }
                    else
                    {
                        Module.gameMgr.SetGameState(GameStateType.ChangeInning);
                    }
                }
                else if (gameInfo.IsNextBatter())
                    Module.gameMgr.SetGameState(GameStateType.BatterAdmission);
                else
                    Module.gameMgr.SetGameState(GameStateType.Ready2Hit);
            }
        }
        protected override void OnEnterChangeInning()
        {
            // Pitching data is cleared on both paths.
            gameInfo.ClearPitchingData();

            // When entered straight from TurnEnd, this clears the runners, advances the inning
            // here, and skips the ChangeInning display by forcing ChangeInningEnd. When entered
            // from admission (flag BatterAdmission), the state stays and plays out.
            if (inningChangeDirection != InningChangeSeq.BatterAdmission)
            {
                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.ClearRunner);

                inningChangeDirection = InningChangeSeq.Doing;
                gameInfo.ChangeInning();

                Module.gameMgr.SetGameState(GameStateType.ChangeInningEnd, true);
            }
        }
        protected override void OnUpdateChangeInning()
        {
            // Uses a fixed 2 on the timer rather than GetPlayTime for ChangeInning.
            if (2f < timer.Time)
            {
                timer.Active = false;
                Module.gameMgr.SetGameState(GameStateType.ChangeInningEnd);
            }
        }
        protected override void OnExitChangeInning()
        {
            // Only the change shown from admission rebuilds the field on exit. It sets team sides
            // by inning type, resets the ball and events, creates a new pitcher and fielders, then
            // broadcasts reset and setup.
            if (inningChangeDirection != InningChangeSeq.BatterAdmission)
                return;

            Module.gameMgr.ChangeInning(gameInfo.inningType);

            ballMgr.Reset();
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Clear);
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.ClearRunner);

            playerMgr.CreatePitcher();
            playerMgr.CreateDefender();

            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Reset);
            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.Reset);

            Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Setup);

            // Reactivates the actors on first through third base where they exist; empty bases are
            // skipped.
            for (int i = 0; i < 3; ++i)
            {
                Gong.Mechanism.Actor actor = Gong.Mechanism.Instance.GetActor(E_PLAYER_POSITION.FIRST + i);
                if (actor == null)
                    continue;

                actor.SetActive(true);
            }
        }


        /// <summary>
        /// Logs one warning line per highlight: a two-digit entry number, the current minutes and
        /// seconds, the situation, the batter's name, the inning with its top or bottom mark,
        /// strikes, balls and outs, then the away and home scores.
        /// </summary>
        private void SetHighlight(GameSituationType situation)
        {
            directionCount++;
            string str = string.Format("No.{0} [{1}][{2}] {3} | {4}회{5}, {6}(S) {7}(B) {8}(O) | Score {9} : {10}",
                directionCount.ToString("00"), System.DateTime.Now.ToString("mm:ss"), situation, attackTeam.curBatter.playerBase.name,
                gameInfo.inning, gameInfo.inningType == InningType.Top ? "초" : "말",
                gameInfo.strikeCount, gameInfo.ballCount, gameInfo.outCount,
                gameInfo.awayScore, gameInfo.homeScore);
            Debug.LogWarning(str);
        }
        private void SetPitch()
        {
            MatchSimulator.HighlightSimulData simulData = Instance.matchSimulator.GetSimulationData();
            // Without simulator data, the force is left as it was.
            if (simulData == null)
                return;

            // Starts from a fresh force, and each situation sets only the parts it needs.
            Module.gameMgr.gameForce.Reset();
            Module.gameMgr.gameForce.Start();

            switch (simulData.situation)
            {
                case GameSituationType.HR:
                    {
                        SetStrikePitch();

                        float LRvalueMin = HighlightHomerunDefineTBL.GetData(HighlightHomerunDefineType.HighlightHomerunLRvalueMin);
                        float LRvalueMax = HighlightHomerunDefineTBL.GetData(HighlightHomerunDefineType.HighlightHomerunLRvalueMax);
                        float LHvalueMin = HighlightHomerunDefineTBL.GetData(HighlightHomerunDefineType.HighlightHomerunLHvalueMin);
                        float LHvalueMax = HighlightHomerunDefineTBL.GetData(HighlightHomerunDefineType.HighlightHomerunLHvalueMax);
                        float LRForce = HighlightHomerunDefineTBL.GetData(HighlightHomerunDefineType.HighlightHomerunLRForce);
                        float CenterForce = HighlightHomerunDefineTBL.GetData(HighlightHomerunDefineType.HighlightHomerunCenterForce);

                        Module.gameMgr.gameForce.hitForce.isForceHit = true;
                        Module.gameMgr.gameForce.hitForce.LRValue = UnityEngine.Random.Range(LRvalueMin, LRvalueMax);
                        Module.gameMgr.gameForce.hitForce.LHValue = UnityEngine.Random.Range(LHvalueMin, LHvalueMax);
                        // Blends the hit force from LRForce toward CenterForce by |LRValue| / 44,
                        // which Mathf.Lerp clamps to 0..1. LRValue 0 gives LRForce, 22 or -22
                        // gives the midpoint, and 44 or beyond gives CenterForce.
                        Module.gameMgr.gameForce.hitForce.hitForce = Mathf.Lerp(LRForce, CenterForce,
                            Mathf.Abs(Module.gameMgr.gameForce.hitForce.LRValue / 44));
                        break;
                    }
                case GameSituationType.BB:
                    // A walk: a ball pitch with isBalls set and no forced hit.
                    SetBallPitch();
                    Module.gameMgr.gameForce.pitchForce.isBalls = true;
                    Module.gameMgr.gameForce.hitForce.isForceHit = false;
                    break;
                case GameSituationType.HBP:
                    SetStrikePitch();
                    Module.gameMgr.gameForce.pitchForce.isHitByPitch = true;
                    Module.gameMgr.gameForce.hitForce.isForceHit = false;
                    // Moves the pitch sideways: between -0.6 and -0.5 for a batter not marked
                    // left-handed, and between 0.5 and 0.6 otherwise.
                    Module.gameMgr.gameForce.pitchForce.pitchPosition.x = (batter.isLeftHand == false) ?
                        UnityEngine.Random.Range(-0.5f, -0.6f) : UnityEngine.Random.Range(0.5f, 0.6f);
                    break;
                case GameSituationType.SO:
                    {
                        SetStrikePitch();
                        Module.gameMgr.gameForce.hitForce.isHitMiss = true;
                        // The integer Random.Range excludes its max, so the result is 0 or 1 and
                        // isForceHit is set on about half the strikeouts.
                        Module.gameMgr.gameForce.hitForce.isForceHit = (UnityEngine.Random.Range(0, 2) == 0);
                    }
                    break;
                case GameSituationType.GDP:
                    {
                        SetStrikePitch();
                        // Takes the hit ranges from a random defense table row. With no row, only
                        // the strike pitch is forced.
                        HighlightDefenseData data = HighlightDefenseTBL.GetRandomData();
                        if (data != null)
                        {
                            Module.gameMgr.gameForce.hitForce.isForceHit = true;
                            Module.gameMgr.gameForce.hitForce.hitForce = UnityEngine.Random.Range(data.HitForceMin, data.HitForceMax);
                            Module.gameMgr.gameForce.hitForce.LRValue = UnityEngine.Random.Range(data.LRValueMin, data.LRValueMax);
                            Module.gameMgr.gameForce.hitForce.LHValue = UnityEngine.Random.Range(data.LHValueMin, data.LHValueMax);
                        }
                    }
                    break;

                default:
                    // Other situations play without any force.
                    Module.gameMgr.gameForce.End();
                    break;
            }
        }
        /// <summary>
        /// Forces a random pitch type from the pitcher's attributes at a random strike location;
        /// SetBallPitch does the same at a ball location.
        /// </summary>
        private void SetStrikePitch()
        {
            Module.gameMgr.gameForce.pitchForce.isForcePitch = true;
            Module.gameMgr.gameForce.pitchForce.pitchType = pitcher.playerAttribute.GetRandomPitchType();
            Module.gameMgr.gameForce.pitchForce.pitchPosition = MatchUtility.GetRandomStrikePitch();
        }
        private void SetBallPitch()
        {
            Module.gameMgr.gameForce.pitchForce.isForcePitch = true;
            Module.gameMgr.gameForce.pitchForce.pitchType = pitcher.playerAttribute.GetRandomPitchType();
            Module.gameMgr.gameForce.pitchForce.pitchPosition = MatchUtility.GetRandomBallPitch();
        }
        private void SetCamera(CameraType type)
        {
            gameCamera.ActiveCamera(type);
        }
        /// <summary>
        /// Stops the stop sound unless it is Max, then plays the play sound. Call sites pass the
        /// other crowd loop as stop, so only one crowd loop plays at a time.
        /// </summary>
        private void SetEffectSound(EffectSoundType play, EffectSoundType stop = EffectSoundType.Max)
        {
            if (stop != EffectSoundType.Max)
                gameSound.StopSound(stop);
            gameSound.PlaySound(play);
        }
    }
}
