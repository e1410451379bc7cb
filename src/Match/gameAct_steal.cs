/*
 * Decides and records stolen-base attempts for the three runners. OnLeadRunner, at the start of a
 * pitch, raises the lead event, clears the steal flags and computes for each base whether the AI
 * would go and a randomised delay. CheckStealBaseByAI copies those AI decisions into the steal
 * flags, or a human sets them with SetStealRunner. OnVerifyStealState drops a trailing runner's
 * steal when the runner ahead is not going, and OnStealRunner writes the final flags and delays
 * into gameInfo by target base.
 */
using System;

using Gong;
using Gong.Mechanism;
using UnityEngine.UI;
using DG.Tweening;

namespace Match
{
    //=====================================================================
    public partial class GameAct
    //=====================================================================
    {
        //=====================================================================
        /** 주자 도루에 대한 내용을 다루는 클래스 */
        public class Steal : Act
        //=====================================================================
        {
            const string tag = "[Steal]";

          //=================================================================
            #region Public

            public Steal(GameManager gMgr) : base(gMgr)
            {
                Reset();
            }

            public bool isSteal1Bto2B { get; private set; }
            public bool isSteal2Bto3B { get; private set; }
            public bool isSteal3BtoHB { get; private set; }

            public bool isEnable1Bto2B { get; private set; }
            public bool isEnable2Bto3B { get; private set; }
            public bool isEnable3BtoHB { get; private set; }

            public float delayTime1Bto2B { get; private set; }
            public float delayTime2Bto3B { get; private set; }
            public float delayTime3BtoHB { get; private set; }

            public void Reset()
            {

            }

            public void SetStealRunner( E_PLAYER_POSITION position, bool steal )
            {
                switch ( position )
                {
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    isSteal1Bto2B   =   steal;
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    isSteal2Bto3B   =   steal;
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    isSteal3BtoHB   =   steal;
                    break;
                }
            }


            /// <summary>
            /// 각 주자 도루 딜레이 시간 정보 설정
            /// </summary>
            /// <param name="position">주자 위치</param>
            /// <param name="value">설정 값</param>
            public void SetStealDelayTime( E_PLAYER_POSITION position, float value )
            {
                switch ( position )
                {
                case E_PLAYER_POSITION.ePP_RUNNER_1B:
                    delayTime1Bto2B   =   value;
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_2B:
                    delayTime2Bto3B   =   value;
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_3B:
                    delayTime3BtoHB   =   value;
                    break;
                }
            }

            // AI도루 판단
            public void CheckStealBaseByAI()
            {
                // AI steals are exactly the enable flags OnLeadRunner computed, so it relies on
                // OnLeadRunner having run this pitch.
                SetStealRunner( E_PLAYER_POSITION.ePP_RUNNER_1B, isEnable1Bto2B );
                SetStealRunner( E_PLAYER_POSITION.ePP_RUNNER_2B, isEnable2Bto3B );
                SetStealRunner( E_PLAYER_POSITION.ePP_RUNNER_3B, isEnable3BtoHB );
            }

            // 주자 리드 계산
            public void OnLeadRunner()
            {                
                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Offense(OFFENSE_EVENT_TYPE.CalcRunnerLead);
                Gong.Mechanism.Instance.INFO_CONTAINER.ResetStealInfo();

                // Steal flags are cleared while enable and delay are recomputed right after, so a
                // choice from the previous pitch does not carry over.
                isSteal3BtoHB   =   isSteal2Bto3B   =   isSteal1Bto2B   =   false;

                isEnable1Bto2B  =   IsEnableStealAI( E_PLAYER_POSITION.ePP_RUNNER_1B );
                isEnable2Bto3B  =   IsEnableStealAI( E_PLAYER_POSITION.ePP_RUNNER_2B );
                isEnable3BtoHB  =   IsEnableStealAI( E_PLAYER_POSITION.ePP_RUNNER_3B );
                
                delayTime1Bto2B =   CalcStealDelayTime( E_PLAYER_POSITION.ePP_RUNNER_1B );
                delayTime2Bto3B =   CalcStealDelayTime( E_PLAYER_POSITION.ePP_RUNNER_2B );
                delayTime3BtoHB =   CalcStealDelayTime( E_PLAYER_POSITION.ePP_RUNNER_3B );
            }

            // 도루 설정
            public void OnStealRunner()
            {
                // A delay is passed only for a runner who goes; the others get 0.
                gameInfo.SetStealBase( BaseType.Base_2, isSteal1Bto2B, isSteal1Bto2B ? delayTime1Bto2B : 0.0f );
                gameInfo.SetStealBase( BaseType.Base_3, isSteal2Bto3B, isSteal2Bto3B ? delayTime2Bto3B : 0.0f );
                gameInfo.SetStealBase( BaseType.Base_H, isSteal3BtoHB, isSteal3BtoHB ? delayTime3BtoHB : 0.0f );
            }

            // 도루 초기화
            public void OnResetRunner()
            {
                isSteal3BtoHB   =   isSteal2Bto3B   =   isSteal1Bto2B   =   false;
                isEnable3BtoHB  =   isEnable2Bto3B  =   isEnable1Bto2B  =   false;
                delayTime3BtoHB =   delayTime2Bto3B =   delayTime1Bto2B =   0.0f;
                Gong.Mechanism.Instance.INFO_CONTAINER.ResetStealInfo();
            }

            // 도루 타이밍 체크
            public void OnVerifyStealState()
            {                   
                // 2루 도루를 체크시 이미 3루 도루 타이밍이라면 2루도루가 불가능 하다
                if ( isSteal2Bto3B && ( Gong.Mechanism.Instance.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_3B ) != null ) && ( isSteal3BtoHB == false ))
                    isSteal2Bto3B = false;

                // 1루 도루를 체크시 이미 2루 도루 타이밍이라면 1루 도루가 불가능 하다
                if ( isSteal1Bto2B && ( Gong.Mechanism.Instance.GetRunner( E_PLAYER_POSITION.ePP_RUNNER_2B ) != null ) && ( isSteal2Bto3B == false ) )
                    isSteal1Bto2B = false;
            }
            #endregion
            //=================================================================


            //=================================================================
            #region Calculation
            
            public bool IsEnableStealAI( E_PLAYER_POSITION position )
            {
                // Compares the runner's expected time to the next base, plus a judgement delay,
                // with the delivery plus catcher throw time, grades the margin, and looks up a try
                // chance for that grade, base and game situation. No actor or no runner AI means
                // no steal.
                Actor runner            =   Gong.Mechanism.Instance.GetActor( position );
                if ( runner == null || runner.aiRunner == null )
                    return false;

                float runTime           =  0f;
                float pitchTime         =  0f;
                float throwTime         =  0f;

                runTime                 =   AIFunc.CalcExpectedRunTime(runner.aiRunner, runner.model.GetPosition(), MatchUtility.GetBasePos((BaseType)(runner.aiRunner.currentBase + 1)), false, false);
                runTime                 +=  DefaultRunnerConstTBL.GetData( DefaultRunnerConstType.Steal_Judgement_Delay );

                Player pitcher          =   playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_P );
                int    nPitchTID        =   0;
                if ( pitcher != null )
                {
                    nPitchTID           =   pitcher.playerAttribute.GetFirstPitchTID();
                    pitchTime           =   Gong.Mechanism.Utility.GetPlayerAnimationPlayTime( E_PLAYER_POSITION.ePP_P, "P_throw_1" );
                    // Uses the first pitch type at speed ratio 0.9 with Normal release, lengthened
                    // by 10%, added to the throw animation time.
                    pitchTime           +=  GameAct.Pitching.CalcBallReachTime(pitcher, nPitchTID, PitchRelease.Normal, 0.9f) * 1.1f;
                }

                Actor catcher           =   Gong.Mechanism.Instance.GetActor( E_PLAYER_POSITION.ePP_C );
                if ( catcher != null )
                {
                    // The throw targets the base after the runner's startBase, while the run time
                    // above uses currentBase + 1.
                    DThrowFunc.CalcThrowTime( catcher.dPlayer, catcher.dPlayer.FootStepPos, MatchUtility.GetBasePos( (BaseType)(runner.aiRunner.startBase + 1) ),
                                              (int)runner.aiRunner.startBase + 1, out throwTime, false );

                    throwTime           +=  DThrowFunc.CalcThrowMotionTime();
                    throwTime           +=  DDefine.Default_Tag_Ready_Time;
                }

                // 도루 성공조건 시간 계산
                float fSuccessProtage   =   DefaultRunnerConstTBL.GetData( DefaultRunnerConstType.Steel_Success_Protage );

                // 3단계로 나누어짐 - 아웃(2), 세이프(0), 런다운(1)
                int   nTryResult        =   0;
                // A negative margin means the runner beats the ball: at or below -fSuccessProtage
                // the grade is 1, strictly inside the window 0, otherwise 2. Example: window 0.2,
                // run 3.0 and ball 3.4 give -0.4, grade 1.
                float fResultValue      =   runTime - ( pitchTime + throwTime );
                if ( fResultValue <= -fSuccessProtage ) 
                    nTryResult          =   1;
                else if ( (-fSuccessProtage < fResultValue) && (fResultValue < fSuccessProtage) )
                    nTryResult          =   0;
                else
                    nTryResult          =   2;// 아웃


                int     situationPlus       =   0;

                int nTeamScore              =   (!runner.isHomeTeam) ? (gameInfo.awayScore - gameInfo.homeScore) : (gameInfo.homeScore - gameInfo.awayScore);                    
                if (nTeamScore != 0)
                    situationPlus           =   (0 >= nTeamScore) ? (int)eSCENARIO_BONUS.Basic_Smallscore : (int)eSCENARIO_BONUS.Basic_Big;

                // At a full count with two outs, situation, margin and grade are all set to -1
                // before the table lookup.
                if (gameInfo.outCount == 2 && gameInfo.ballCount == 3 && gameInfo.strikeCount == 2)
                {
                    situationPlus               =   -1;
                    nTeamScore                  =   -1;
                    nTryResult                  =   -1;
                }

                AISituationData pData           =   AISituationTBL.GetData( AIFunc.GetBaseRunnerState(), gameInfo.outCount, gameInfo.ballCount, gameInfo.strikeCount, situationPlus, nTeamScore );
                if (pData != null)
                {                                
                    AIRunnerConditionData cData =   AIRunnerConditionTBL.GetData( (int)runner.aiRunner.startBase, nTryResult, pData.id ); 
                    if ( cData != null )
                    {                        
                        // Lerp with t 1 returns stealTryMax, so the roll's chance is stealTryMax
                        // times 100 percent.
                        bool bResult            = MatchUtility.CheckRandomPer100( UnityEngine.Mathf.Lerp( cData.stealTryMin, cData.stealTryMax, 1f ) * 100f );
                        return bResult;
                    }
                }
                return false;
            }

            
            /**
             * @brief 주자의 도루 딜레이 시간 계산
             * @param position 주자 위치
             * @return 딜레이 시간값
             */
            float CalcStealDelayTime(E_PLAYER_POSITION position)
            {
                // Delay is the base value plus the runner's attribute bonus, then scaled by a
                // random factor in 0.7..1.3; with no runner it stays 0. Example: 0.5 gives 0.35 to
                // 0.65.
                float fDelayTime         =   0f;

                Actor runner            =   Gong.Mechanism.Instance.GetActor( position );
                if ( runner != null )
                {
                    fDelayTime           =   DefaultRunnerConstTBL.GetData( DefaultRunnerConstType.Steal_DelayTime );
                    fDelayTime           +=  runner.actorAttrib.GetAttrib( ActorAttributeType.R_AddStat_Steal_DelayTime );

                    // 도루 딜레이 타임에 랜덤값 추가
                    float fRandRatio    = UnityEngine.Random.Range(-0.3f, 0.3f);
                    fDelayTime          += fDelayTime * fRandRatio;
                }
                return fDelayTime;
            }
            #endregion
            //=================================================================
        }
    }
}
