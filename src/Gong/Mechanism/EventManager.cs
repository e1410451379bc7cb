/*
 * Turns numbered offense and defense event codes into calls on the shared Instance's offense
 * manager, defense manager, actors and AIFunc helpers, so a caller raises one enum value plus an
 * optional int instead of reaching into each subsystem. OnEvent_Offense and OnEvent_Defense each
 * switch on their event type, and each case reads the int param its own way: as an on/off flag, a
 * player position, a base, a pitch mistake type or a raw value passed on. The only state kept here
 * is a vector that SetEventParamterVector stores and the PitcherThrowMotionStart defense case
 * hands on. OnSituation_Offense and OnSituation_Defense write situation numbers into a player's
 * named int parameters and then set a named trigger.
 */
using UnityEngine;
using DG.Tweening;

namespace Gong.Mechanism
{
    public class EventManager
    {
        /// <summary>
        /// Starts as the zero vector and keeps whatever was last set; only the
        /// PitcherThrowMotionStart defense case reads it, so the setter has to be called before
        /// that event for the throw to use a fresh value.
        /// </summary>
        Vector3 parameterVector = new Vector3();

        public EventManager()
        {
        }
        
        public void SetEventParamterVector(Vector3 param) { parameterVector = param; }

        /***************************************\
         * 공격 이벤트
         * OFFENSE_EVENT_TYPE으로 분기 처리 함.
        \***************************************/
        public void OnAttachBall2Hand()
        {
            // Both attach methods pass ePP_NONE as the position and differ only in the attach
            // type; which player ends up holding the ball is decided inside
            // DEFENSE_MANAGER.AttachBall.
            Instance.DEFENSE_MANAGER.AttachBall(E_PLAYER_POSITION.ePP_NONE, BallAttachType.Hand);
        }
        public void OnAttachBall2Glove()
        {
            Instance.DEFENSE_MANAGER.AttachBall(E_PLAYER_POSITION.ePP_NONE, BallAttachType.Glove);
        }

        /// <summary>
        /// param defaults to -1 and means something different per case. For example, Reset with -1
        /// passes true (only 0 gives false), PitcherThrowMotionStart with -1 passes false (only 1
        /// gives true), and BatterPowerEffect with -1 turns the effect off (only values above 0
        /// turn it on).
        /// </summary>
        public void OnEvent_Offense(OFFENSE_EVENT_TYPE eventType, int param = -1)
        {
            switch (eventType)
            {
                case OFFENSE_EVENT_TYPE.Reset:
                    {
                        // Walks every enum value from ePP_BATTER up to ePP_RUNNER_3B inclusive, so
                        // it relies on the batter and the three runners being declared in that
                        // order with nothing else between them; positions with no actor are
                        // skipped.
                        for (E_PLAYER_POSITION eID = E_PLAYER_POSITION.ePP_BATTER; eID <= E_PLAYER_POSITION.ePP_RUNNER_3B; eID++)
                        {
                            Actor pPlayer = Instance.GetActor(eID);

                            if (pPlayer != null)
                            {
                                // Each actor's own state is reset first and then it is moved back
                                // to its position, before the offense manager itself is reset
                                // below.
                                pPlayer.Reset();
                                Utility.ResetPosition(pPlayer);
                            }
                        }

                        // Any param other than 0, including the default -1, resets with true.
                        Instance.OFFENSE_MANAGER.Reset((param == 0) ? false : true);
                    }
                    break;
                case OFFENSE_EVENT_TYPE.CalcRunnerLead:
                    {
                        //선행거리 계산

                        // 주루기본 선행
                        for (int i = 1; i < 4; ++i)
                        {
                            // Calls the lead setup once each with 1, 2 and 3, one call per base
                            // runner slot.
                            AIFunc.SetAILeadPosition(i);
                        }

                        float runner_1b_lead = 0;
                        float runner_2b_lead = 0;
                        float runner_3b_lead = 0;
                        RunnerAI runner = null;

                        if ((runner = Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B)) != null)
                            runner_1b_lead = runner.leadEndPosition;
                        if ((runner = Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B)) != null)
                            runner_2b_lead = runner.leadEndPosition;
                        if ((runner = Instance.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B)) != null)
                            runner_3b_lead = runner.leadEndPosition;
                    }
                    break;
                case OFFENSE_EVENT_TYPE.EnterPitchAndSteal:
                    AIFunc.OnEnterPitchAndSteal();
                    break;
                case OFFENSE_EVENT_TYPE.PitcherThrowMotionStart:
                    // Only a param of exactly 1 passes true; the default -1 and every other value
                    // pass false.
                    AIFunc.OnPitcherThrowMotionStart((param == 1) ? true : false);
                    break;
                case OFFENSE_EVENT_TYPE.EnterThrow:
                    // EnterThrow and Pitching_End both put the batter back in the ready hit step.
                    AIFunc.SetBatterHitStep(batter_hitstep.ready);
                    break;
                case OFFENSE_EVENT_TYPE.Pitching_End:
                    AIFunc.SetBatterHitStep(batter_hitstep.ready);
                    break;
                case OFFENSE_EVENT_TYPE.ThrowEnd:
                    {
                        // After a wild pitch runners keep whatever they are doing. Otherwise each
                        // runner actor present on 1B, 2B or 3B is sent back to its base unless the
                        // steal flag for its own base is set, so a runner stealing from 1B keeps
                        // running while the others return.
                        if (Instance.INFO_CONTAINER.hitBallCatchType != HITBALL_CATCH_TYPE.WildPitch)
                        {
                            Actor pActor = null;

                            if ((pActor = Instance.GetActor(E_PLAYER_POSITION.ePP_RUNNER_1B)) != null)
                            {
                                if (Instance.INFO_CONTAINER.GetIsSteal(StealType.Base1ToBase2) == false)
                                    pActor.aiRunner.SetRunnerState(runnerState.returnbase);
                            }
                            if ((pActor = Instance.GetActor(E_PLAYER_POSITION.ePP_RUNNER_2B)) != null)
                            {
                                if (Instance.INFO_CONTAINER.GetIsSteal(StealType.Base2ToBase3) == false)
                                    pActor.aiRunner.SetRunnerState(runnerState.returnbase);
                            }
                            if ((pActor = Instance.GetActor(E_PLAYER_POSITION.ePP_RUNNER_3B)) != null)
                            {
                                if (Instance.INFO_CONTAINER.GetIsSteal(StealType.Base3ToBaseH) == false)
                                    pActor.aiRunner.SetRunnerState(runnerState.returnbase);
                            }
                        }
                    }
                    break;
                case OFFENSE_EVENT_TYPE.RunnerWait:
                    {
                        // param must carry the runner's E_PLAYER_POSITION value; if no actor or no
                        // runner AI is found, nothing happens.
                        Actor pActor = Instance.GetActor((E_PLAYER_POSITION)param);
                        if (pActor != null)
                        {
                            RunnerAI runner = pActor.aiRunner;
                            if (runner != null)
                            {
                                AIFunc.SetRunnerRunStep(runner, runner_runstep.wait);
                            }
                        }
                    }
                    break;
                case OFFENSE_EVENT_TYPE.BatterWait:
                    AIFunc.SetBatterHitStep(batter_hitstep.wait);
                    break;
                case OFFENSE_EVENT_TYPE.PressBunt:
                    Instance.OFFENSE_MANAGER.OnBunt(true);
                    break;
                case OFFENSE_EVENT_TYPE.ReleaseBunt:
                    Instance.OFFENSE_MANAGER.OnBunt(false);
                    break;
                case OFFENSE_EVENT_TYPE.BatterHitCancel:
                    AIFunc.SetBatterHitStep(batter_hitstep.cancel);
                    break;
                case OFFENSE_EVENT_TYPE.WildPitch:
                    // A wild pitch goes through the same runner-state update as a hit, passing the
                    // current foul flag from INFO_CONTAINER.
                    Instance.OFFENSE_MANAGER.OnHitRunnerState(Instance.INFO_CONTAINER.isFoul);
                    break;
                case OFFENSE_EVENT_TYPE.BaseOnBalls:
                    AIFunc.OnBaseOnBalls(false);
                    break;
                case OFFENSE_EVENT_TYPE.HitByPitch:
                    AIFunc.OnBaseOnBalls(true);
                    break;
                case OFFENSE_EVENT_TYPE.BatterHit:
                    AIFunc.SetBatterHitStep(batter_hitstep.hit);
                    break;
                case OFFENSE_EVENT_TYPE.Hit:
                    {
                        // Pitcher and catcher both receive the bHit flag copied from
                        // INFO_CONTAINER.isHit before the runners' state is updated for the hit.
                        Instance.SetParameterBool(E_PLAYER_POSITION.ePP_P, E_PARAMETER_DEFENDER.bHit.ToString(), Instance.INFO_CONTAINER.isHit);
                        Instance.SetParameterBool(E_PLAYER_POSITION.ePP_C, E_PARAMETER_DEFENDER.bHit.ToString(), Instance.INFO_CONTAINER.isHit);
                        Instance.OFFENSE_MANAGER.OnHitRunnerState(Instance.INFO_CONTAINER.isFoul);
                    }
                    break;
                case OFFENSE_EVENT_TYPE.HitRewind:
                    Instance.OFFENSE_MANAGER.OnRewind();
                    break;
                case OFFENSE_EVENT_TYPE.BatterPowerEffect:
                    {
                        Actor pActor = Instance.GetActor(E_PLAYER_POSITION.ePP_BATTER);
                        // Only a param above 0 switches the batter's power effect on; 0 and the
                        // default -1 switch it off.
                        if (pActor != null) { pActor.ActivePowerEffect((param > 0) ? true : false); }
                    }
                    break;
                case OFFENSE_EVENT_TYPE.ChangeBatter2Runner:
                    AIFunc.SwitchBatterToRunnerParts();
                    break;
                case OFFENSE_EVENT_TYPE.OnBaseOut:
                    {
                        // param carries the runner's position; if no runner is found there the out
                        // is not recorded.
                        RunnerAI runner = Instance.GetRunner((E_PLAYER_POSITION)param);
                        if(runner != null)
                        {
                            Instance.OFFENSE_MANAGER.OnOut(runner);
                        }
                    }
                    break;
                case OFFENSE_EVENT_TYPE.OnBaseSafe:
                {
                    // Same lookup as OnBaseOut, but the runner found is marked safe instead.
                    RunnerAI runner = Instance.GetRunner((E_PLAYER_POSITION)param);
                    if(runner != null)
                    {
                        Instance.OFFENSE_MANAGER.OnSafe(runner);
                    }
                }
                    break;
                case OFFENSE_EVENT_TYPE.HomeRun:
                    AIFunc.OnHomerun();
                    break;
                case OFFENSE_EVENT_TYPE.GroundDouble:
                    AIFunc.OnGroundDouble();
                    break;
                case OFFENSE_EVENT_TYPE.Update:
                    Instance.OFFENSE_MANAGER.OUpdate();
                    break;
                case OFFENSE_EVENT_TYPE.ClearRunner:
                    Instance.OFFENSE_MANAGER.ClearRunner();
                    break;
                case OFFENSE_EVENT_TYPE.TurnEnd:
                    AIFunc.OnTurnEnd();
                    break;
                case OFFENSE_EVENT_TYPE.ChangeInning:
                    AIFunc.OnChangeInning();
                    break;
            }
        }
        /***************************************\
        * 수비 이벤트
        * DEFENSE_EVENT_TYPE으로 분기 처리 함.
        \***************************************/
        public void OnEvent_Defense(DEFENSE_EVENT_TYPE eventType, int param = -1)
        {
            switch(eventType)
            {
                case DEFENSE_EVENT_TYPE.Clear:
                    {
                        // Covers every enum value from ePP_P to ePP_RF inclusive, relying on the
                        // fielders being declared in that order; each fielder actor found is
                        // deactivated.
                        for (E_PLAYER_POSITION eID = E_PLAYER_POSITION.ePP_P; eID <= E_PLAYER_POSITION.ePP_RF; eID++)
                        {
                            Actor pPlayer = Instance.GetActor(eID);

                            if (pPlayer != null)
                            {
                                pPlayer.SetActive(false);
                            }
                        }
                    }
                    break;
                case DEFENSE_EVENT_TYPE.Setup:
                    Instance.DEFENSE_MANAGER.SetupDefensePlayer();
                    break;
                case DEFENSE_EVENT_TYPE.Reset:
                    {
                        // Every fielder actor is reset and repositioned first, and only after the
                        // loop is the defense manager reset.
                        for (E_PLAYER_POSITION eID = E_PLAYER_POSITION.ePP_P; eID <= E_PLAYER_POSITION.ePP_RF; eID++)
                        {
                            Actor pPlayer = Instance.GetActor(eID);

                            if (pPlayer != null)
                            {
                                pPlayer.Reset();
                                Utility.ResetPosition(pPlayer);
                            }
                        }

                        Instance.DEFENSE_MANAGER.Reset();
                    }
                    break;
                case DEFENSE_EVENT_TYPE.SetFormation:
                    Instance.DEFENSE_MANAGER.SetFormationShift(Instance.INFO_CONTAINER.formationID);
                    break;
                case DEFENSE_EVENT_TYPE.PitcherThrowWait:
                    Instance.DEFENSE_MANAGER.OnEnterThrowWait();
                    break;
                case DEFENSE_EVENT_TYPE.Ready2Hit:
                    // Ready2Hit runs the same throw-wait handler as PitcherThrowWait.
                    Instance.DEFENSE_MANAGER.OnEnterThrowWait();
                    break;
                case DEFENSE_EVENT_TYPE.PitcherErrorMark:
                    {
                        Actor pActor = Instance.GetActor(E_PLAYER_POSITION.ePP_P);
                        // param is cast straight to CarelessPitchType to choose which error mark
                        // to show.
                        if(pActor != null) { pActor.ActiveErrorMark((CarelessPitchType)param); }
                    }
                    break;
                case DEFENSE_EVENT_TYPE.PitcherPowerEffect:
                    {
                        Actor pActor = Instance.GetActor(E_PLAYER_POSITION.ePP_P);
                        // As on offense, only a param above 0 turns the pitcher's power effect on.
                        if (pActor != null) { pActor.ActivePowerEffect((param > 0) ? true : false); }
                    }
                break;
                case DEFENSE_EVENT_TYPE.PitcherThrowMotionStart:
                    // Passes the vector stored by SetEventParamterVector, so that setter must run
                    // before this event.
                    Instance.DEFENSE_MANAGER.OnEnterThrowStart(parameterVector);
                    break;
                case DEFENSE_EVENT_TYPE.RunnerSteal:
                    Instance.DEFENSE_MANAGER.OnSteal();
                    break;
                case DEFENSE_EVENT_TYPE.Pitching_Catcher_Catch_Ready:
                    {
                        Instance.DEFENSE_MANAGER.OnCatcherCatchSetup();
                    }
                    break;
                case DEFENSE_EVENT_TYPE.PitcherThrowEnd:
                    // Only a pitched ball is put in the catcher's glove at the end of the throw;
                    // other ball types are not attached here.
                    if (Instance.DEFENSE_MANAGER.BALL_MANAGER.ballType == BallType.PitchBall)
                        Instance.DEFENSE_MANAGER.AttachBall(E_PLAYER_POSITION.ePP_C, BallAttachType.Glove);
                    break;
                case DEFENSE_EVENT_TYPE.Pitching_Catcher_Return:
                    // param is handed to the catcher return handler unchanged.
                    Instance.DEFENSE_MANAGER.OnCatcherReturnBall(param);
                    break;
                case DEFENSE_EVENT_TYPE.StrikeOut:
                    Instance.DEFENSE_MANAGER.OnStrikeOut();
                    break;
                case DEFENSE_EVENT_TYPE.WildPitch:
                    Instance.DEFENSE_MANAGER.OnWildPitch();
                    break;
                case DEFENSE_EVENT_TYPE.Hit:
                    Instance.DEFENSE_MANAGER.OnHit();
                    break;
                case DEFENSE_EVENT_TYPE.Hit_Defense_Setup:
                    Instance.DEFENSE_MANAGER.OnHitDefenseSetup();
                    break;
                case DEFENSE_EVENT_TYPE.HitRewind:
                    Instance.DEFENSE_MANAGER.OnRewind(DEFENSE_REWIND_TIMING.Timing_Ball_Hit);
                    break;
                case DEFENSE_EVENT_TYPE.HoldBase:
                    // The hold event runs first, then AIFunc.OnHold with param as a base, and only
                    // for Base1, Base2 or Base3 is a throw to that base started; any other param
                    // value gets no throw.
                    Instance.DEFENSE_MANAGER.OnHold_Event();
                    AIFunc.OnHold((MBaseType)param);
                    switch (param)
                    {
                        case (int)MBaseType.Base1: Instance.DEFENSE_MANAGER.OnHold_Throw(MBaseType.Base1); break;
                        case (int)MBaseType.Base2: Instance.DEFENSE_MANAGER.OnHold_Throw(MBaseType.Base2); break;
                        case (int)MBaseType.Base3: Instance.DEFENSE_MANAGER.OnHold_Throw(MBaseType.Base3); break;
                    } break;
                case DEFENSE_EVENT_TYPE.HomeRun:
                    Instance.DEFENSE_MANAGER.OnHomeRun(); break;
                case DEFENSE_EVENT_TYPE.DefenseBase:
                    {
                        // Uses literal numbers: 1 to 4 map to first, second, third and home, and 5
                        // to the relay; any other value, including the default -1, does nothing.
                        switch (param)
                        {
                            case 1: Instance.DEFENSE_MANAGER.OnBaseButton(MBaseType.Base1); break;
                            case 2: Instance.DEFENSE_MANAGER.OnBaseButton(MBaseType.Base2); break;
                            case 3: Instance.DEFENSE_MANAGER.OnBaseButton(MBaseType.Base3); break;
                            case 4: Instance.DEFENSE_MANAGER.OnBaseButton(MBaseType.BaseH); break;
                            case 5: Instance.DEFENSE_MANAGER.OnBaseButton(MBaseType.Relay); break;
                        }
                    }
                    break;
                case DEFENSE_EVENT_TYPE.RunnerRun:
                    // param is cast to MBaseType for both the run and the arrival handlers.
                    Instance.DEFENSE_MANAGER.OnRunnerRun((MBaseType)param);
                    break;
                case DEFENSE_EVENT_TYPE.RunnerArrive:
                    Instance.DEFENSE_MANAGER.OnRunnerArrive((MBaseType)param);
                    break;
                case DEFENSE_EVENT_TYPE.Update:
                    Instance.DEFENSE_MANAGER.DUpdate();
                    break;
                case DEFENSE_EVENT_TYPE.Catcher_Camera_Parts_Set:
                    {
                        Actor pActor = Instance.GetActor(E_PLAYER_POSITION.ePP_C);
                        // Needs both the catcher actor and its model; param 1 passes true and any
                        // other value false.
                        if (pActor != null && pActor.model != null) { pActor.ExceptActiveParts_Camera((param == 1) ? true : false); }
                    }
                    break;
            }
        } 

        //상황 이벤트
        public void OnSituation_Offense(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
        {
            // The position's offense triggers are cleared first, then the type and detail numbers
            // are written, and tEvent is set only when bPlay is true; with bPlay false the numbers
            // are stored without setting the trigger.
            Instance.ResetTrigger_Offense(ePosition);

            Instance.SetParameterInt(ePosition, atk_common.nEventType.ToString(), nType);
            Instance.SetParameterInt(ePosition, atk_common.nEventDetailType.ToString(), nDetailType);

            if (bPlay)
                Instance.SetParameterTrigger(ePosition, atk_common.tEvent.ToString(), true);
        }

        /// <summary>
        /// Writes the type and detail numbers for any position, then picks the trigger by position:
        /// tSituationC for the catcher, tSituationP for the pitcher, tSituationD for the seven
        /// other fielders; positions outside those cases get the numbers but no trigger.
        /// </summary>
        public void OnSituation_Defense(E_PLAYER_POSITION ePosition, int nType, int nDetailType = 0, bool bPlay = true)
        {
            Instance.SetParameterInt(ePosition, E_PARAMETER_DEFENDER.SituationType.ToString(), nType);
            Instance.SetParameterInt(ePosition, E_PARAMETER_DEFENDER.SituationDetailType.ToString(), nDetailType);

            switch (ePosition)
            {
                case E_PLAYER_POSITION.ePP_C:
                    Instance.SetParameterTrigger(ePosition, E_PARAMETER_DEFENDER.tSituationC.ToString(), true);
                    break;
                case E_PLAYER_POSITION.ePP_P:
                    // The mound check exception is set only if a DPlayer exists for the pitcher,
                    // and the PitcherWait trigger is cleared before tSituationP is set.
                    DPlayer curPlayer = Instance.GetDPlayer(E_PLAYER_POSITION.ePP_P);
                    if (curPlayer != null)
                        curPlayer.SetMoundCheckException(true);

                    Instance.ResetTrigger(ePosition, E_PARAMETER_DEFENDER.PitcherWait.ToString());
					Instance.SetParameterTrigger(ePosition, E_PARAMETER_DEFENDER.tSituationP.ToString(), true);
                    break;
                case E_PLAYER_POSITION.ePP_1B:
                case E_PLAYER_POSITION.ePP_2B:
                case E_PLAYER_POSITION.ePP_3B:
                case E_PLAYER_POSITION.ePP_SS:
                case E_PLAYER_POSITION.ePP_LF:
                case E_PLAYER_POSITION.ePP_CF:
                case E_PLAYER_POSITION.ePP_RF:
                    Instance.SetParameterTrigger(ePosition, E_PARAMETER_DEFENDER.tSituationD.ToString(), true);
                    break;
                   
            }
        }
    }
}
