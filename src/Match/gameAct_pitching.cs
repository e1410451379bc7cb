/*
 * Turns a chosen pitch into the PitchInfo stored in gameInfo and later judges hit-by-pitch and
 * wild pitches. A type, target and release are set through SelectPitch, or CatcherLead for a
 * random choice; OnPitchInfo then applies forced overrides or the control-type setting, which can
 * roll a careless pitch that changes release and target, and computes indicator position, reach
 * time and movement from ball tables and pitcher stats. After the throw, OnCheckHitByPitch and
 * OnCheckWildPitch read gameInfo's careless-pitch result and the ball's crossing position to set
 * the hit-by-pitch flag and a WildPitchInfo.
 */
using System;
using UnityEngine;

using Gong;
using Gong.Mechanism;

namespace Match
{
    //=====================================================================
    public partial class GameAct
    //=====================================================================
    {
        //=================================================================
        public partial class Pitching : Act                     // 투구 담당 클래스
        //=================================================================
        {
            const string tag = "[Pitching]";

            //=================================================================
            #region Public

            public Pitching(GameManager gMgr) : base(gMgr)
            {   
                Reset();
            }

            public int pitchTID { get; private set; }
            public Vector2 pitchPos { get; private set; }
            public PitchRelease pitchRelease { get; private set; }
            

            public void Reset()
            {
                pitchTID                        =   0;
                pitchPos                        =   MatchUtility.strikeZoneCenter;
                // PitchRelease.Max means no release chosen yet, and OnPitchInfo computes one when
                // it sees it.
                pitchRelease                    =   PitchRelease.Max;                
            }

            public void SelectPitch(int _pitchTID, Vector2 _pitchPos, PitchRelease _pitchRelease = PitchRelease.Max)
            {
                pitchTID                        =   _pitchTID;
                pitchPos                        =   _pitchPos;
                pitchRelease                    =   _pitchRelease;                
            }

            public void CatcherLead()
            {
                bool bCenter                    =   false;
                // Only a local game with the CPU defending rolls for a centre pitch.
                if ( gameMgr.isLocalGame && !defenseTeam.isMyTeam)
                    bCenter                     =   MatchUtility.CheckRandomPer100(GlobalConstTBL.GetValue(GlobalConstType.CenterPitchingRatio));
                SelectPitch(pitcher.playerAttribute.GetRandomPitchTID(), pitcher.playerAttribute.GetRandomPitchPos( bCenter ), PitchRelease.Max);                
            }

            public void SetIndicatorStartPos(Vector2 _indicatorStartPos)
            {
                gameInfo.SetPitchIndicatorStartPos(_indicatorStartPos);
            }

            public void OnPitchInfo()
            {
                int             _pitchTID       = this.pitchTID;
                Vector2         _pitchPos       = this.pitchPos;
                PitchRelease    _release        = this.pitchRelease;
                CarelessPitchType _careless     = CarelessPitchType.Max;

                // 강제 설정 체크
                if (!GetPitchingByGameCheat( ref _pitchTID, ref _pitchPos, ref _careless, ref _release ) &&
                    !GetPitchingByGameForce( ref _pitchTID, ref _pitchPos, ref _careless, ref _release ) )
                {
                    // Control type 0 rolls a careless pitch, computes an unset release and adds
                    // control scatter to the target; type 1 computes an unset release and rolls a
                    // careless type only for a Fail release; any other setting leaves the pitch as
                    // selected.
                    switch (GameSetting.GetSetting_Int(SettingType.PB_ControlType))
                    {
                    // 플레이어 볼배합, 첫공일 경우
                    case 0:
                        // The careless roll uses the aimed position, before AdjustPitching can
                        // move a centre pitch to the middle.
                        _careless               =   CalcCarelessPitch(_pitchPos);
                        AdjustPitching( _careless, ref _pitchTID, ref _pitchPos, ref _release );
                        // The pitch strays from its aim within the pitcher's control (the
                        // screen's tension ring shows its range).
                        _pitchPos               +=  MatchUtility.CorrectionPitchPos(_pitchPos);
                        break;


                    // 자동 볼배합
                    case 1:
                        if (_release == PitchRelease.Max)
                        {
                            _release            =   CalcAIPitchRelease();
                        }

                        if (_release == PitchRelease.Fail)
                        {
                            // alreadyFail rolls within the total chance, so with a positive total
                            // one of the three careless types is chosen almost every time.
                            _careless           =   CalcCarelessPitch(_pitchPos, true);
                        } else {
                            _careless           =   CarelessPitchType.Max;
                        }
                        break;
                    }
                }

                // A pitch type under 1 falls back to the pitcher's first pitch.
                if ( _pitchTID < 1 )
                {
                    _pitchTID                   =   pitcher.playerAttribute.GetFirstPitchTID();
                }

                PitchInfo info                  =   new PitchInfo();
                info.pitchTID                   =   _pitchTID;
                info.pitchPos                   =   _pitchPos;
                info.indicatorPos               =   CalcPitchIndicatorPos(_pitchTID, _pitchPos);
                info.pitchRelease               =   _release;
                info.carelessPitch              =   _careless;
                // One random speed ratio is drawn per pitch and feeds the reach time.
                info.ballSpeedRatio             =   UnityEngine.Random.value;
                info.ballReachTime              =   CalcBallReachTime(_pitchTID, _release, info.ballSpeedRatio);
                info.ballMovement               =   CalcBallMovement(_pitchTID, _release);
                gameInfo.SetPitchInfo(info);                
                
            }

            /// <summary>
            /// At-IBB path: Normal release, no careless pitch, full speed ratio, and the indicator
            /// placed at the target itself.
            /// </summary>
            public void OnPitchInfoAtIBB()
            {
                PitchInfo info                  =   new PitchInfo();
                info.pitchTID                   =   pitchTID;
                info.pitchPos                   =   pitchPos;
                info.indicatorPos               =   pitchPos;
                info.pitchRelease               =   PitchRelease.Normal;
                info.carelessPitch              =   CarelessPitchType.Max;
                info.ballSpeedRatio             =   1.0f;
                info.ballReachTime              =   CalcBallReachTime(pitchTID, PitchRelease.Normal, 1.0f);
                info.ballMovement               =   CalcBallMovement(pitchTID, PitchRelease.Normal);
                gameInfo.SetPitchInfo(info);                
            }
            #endregion
            //=================================================================


            //=================================================================
            #region ForceSetting

            bool GetPitchingByGameCheat(ref int _pitchTID, ref Vector2 _pitchPos, ref CarelessPitchType _careless, ref PitchRelease _release)
            {
                return false;
            }

            /// <summary>
            /// A forced pitch gets Normal release and no careless pitch; its type comes from the
            /// forced pitchType, with the first pitch as fallback.
            /// </summary>
            bool GetPitchingByGameForce(ref int _pitchTID, ref Vector2 _pitchPos, ref CarelessPitchType _careless, ref PitchRelease _release)
            {
                if (!gameForce.isActive)
                    return false;

                if (!gameForce.pitchForce.isForcePitch)
                    return false;

                _pitchTID                       =   pitcher.playerAttribute.GetPitchTID(gameForce.pitchForce.pitchType);

                if ( _pitchTID < 1 )
                {
                    _pitchTID                   =   pitcher.playerAttribute.GetFirstPitchTID();
                }

                _pitchPos                       =   gameForce.pitchForce.pitchPosition;
                _careless                       =   CarelessPitchType.Max;
                _release                        =   PitchRelease.Normal;
                return true;
            }
            #endregion
            //=================================================================

            //=================================================================
            #region AIPitching

            PitchRelease CalcAIPitchRelease()
            {
                // Cumulative bands on a 0..100 roll: Perfect, then Good, then Normal, and Fail for
                // the rest, each band size lerped by P_PitchControl. Example: bands 10, 30 and 40
                // give Perfect under 10, Good under 40, Normal under 80, Fail otherwise.
                float nPlayerStatus             =   pitcher.playerAttribute.GetStat(PlayerDetailStat.P_PitchControl);

                float eNegativeRatio           =   MatchUtility.LerpByStat( GlobalConstTBL.GetValue( GlobalConstType.AIPitcherControl_MIN_BEST ),
                                                                            GlobalConstTBL.GetValue( GlobalConstType.AIPitcherControl_MAX_BEST ), nPlayerStatus );

                float ePowerRatio              =   MatchUtility.LerpByStat(GlobalConstTBL.GetValue(GlobalConstType.AIPitcherControl_MIN_POWER),
                                                                            GlobalConstTBL.GetValue(GlobalConstType.AIPitcherControl_MAX_POWER), nPlayerStatus);

                float eNormalRatio             =   MatchUtility.LerpByStat(GlobalConstTBL.GetValue(GlobalConstType.AIPitcherControl_MIN_NORMAL),
                                                                            GlobalConstTBL.GetValue(GlobalConstType.AIPitcherControl_MAX_NORMAL), nPlayerStatus);

                float fAIProb                   =   UnityEngine.Random.Range(0f, 100f);

                if (fAIProb < eNegativeRatio)
                    return PitchRelease.Perfect;
                if (fAIProb < eNegativeRatio + ePowerRatio)
                    return PitchRelease.Good;
                if (fAIProb < eNegativeRatio + ePowerRatio + eNormalRatio)
                    return PitchRelease.Normal;
                return PitchRelease.Fail;
            }

            /// <summary>
            /// Picks at most one mistake: a centre pitch, hit-by-pitch or wild pitch. Each chance
            /// is clamped to zero or more and then scaled by fatigue and the pitcher-versus-batter
            /// correction.
            /// </summary>
            /// <summary>
            /// The player's own pitch: a release not yet chosen is computed as for the AI, any
            /// mistake makes the release a failure, and a center-pitch mistake lands in the middle
            /// cell of the zone, like the CPU's center pitch.
            /// </summary>
            void AdjustPitching(CarelessPitchType _careless, ref int _pitchTID, ref Vector2 _pitchPos, ref PitchRelease _release)
            {
                if (_release == PitchRelease.Max)
                    _release                    =   CalcAIPitchRelease();

                // Any careless pitch forces a Fail release, even one chosen by the player.
                if (_careless != CarelessPitchType.Max)
                    _release                    =   PitchRelease.Fail;

                if (_careless == CarelessPitchType.CenterPitch)
                    _pitchPos                   =   pitcher.playerAttribute.GetRandomPitchPos(true);
            }

            /// <summary>
            /// Three chances share one uniform roll: below bcPow is a centre pitch, the next hbPow
            /// a hit by pitch, the next pbPow a wild pitch, anything above nothing. Fatigue adds
            /// only to the centre-pitch chance. Example: chances 0.05, 0.02 and 0.03 with roll 0.06
            /// give HitByPitch.
            /// </summary>
            CarelessPitchType CalcCarelessPitch(Vector2 _pitchPos, bool alreadyFail = false)
            {   
                float p                         =   pitcher.playerAttribute.GetStat(PlayerDetailStat.P_PitchControl);
                float b                         =   batter.playerAttribute.GetStat(PlayerDetailStat.B_BatControl);
                float fatigue                   =   pitcher.playerBase.fatigue;

                #region Value                                                
                float bcPow                     =   0.0f;
                float hbPow                     =   0.0f;
                float pbPow                     =   0.0f;
                #endregion

                float bcRand                    =   UnityEngine.Random.Range( 0.0f, 1.0f );
                #region Calc
                float bcBasicProb               =   DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingCarelessPitchDefault);
                float bcMaxProb                 =   AddPitcherTBL.GetData(AddPitcherData.Add_CarelessPitch_Max);
                float bcMinProb                 =   AddPitcherTBL.GetData(AddPitcherData.Add_CarelessPitch_Min);
                float bcValueProb               =   MatchUtility.LerpByStat(bcMinProb, bcMaxProb, p);
                bcPow                           =   Mathf.Max( 0.0f, bcBasicProb + bcValueProb );

                float bLocationY                =   DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingHitByPitchLocationIncourse );
                // The hit-by-pitch chance exists only when the target's absolute x passes the
                // in-course threshold, on either side.
                bool  bBodyBall                 =   ( bLocationY < Mathf.Abs( _pitchPos.x ) );

                if ( bBodyBall )
                {
                    float HBPBasicProb          =   DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingHitByPitchDefault);
                    float HBPMaxProb           =   AddPitcherTBL.GetData(AddPitcherData.Add_HitByPitch_Max);
                    float HBPMinProb           =   AddPitcherTBL.GetData(AddPitcherData.Add_HitByPitch_Min);
                    float HBProb                =   MatchUtility.LerpByStat(HBPMinProb, HBPMaxProb, p);

                    hbPow                       =   Mathf.Max(0.0f, HBPBasicProb + HBProb);
                }

                // The wild-pitch chance exists only for targets below the pass-ball height.
                if ( _pitchPos.y < DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingPastballLocationHeight ) )
                {
                    float PBPBasicProb          = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingPastballDefault);
                    float PBPMaxProb            = AddPitcherTBL.GetData(AddPitcherData.Add_Pastball_Max);
                    float PBPMinProb            = AddPitcherTBL.GetData(AddPitcherData.Add_Pastball_Min);
                    float PBProb                = MatchUtility.LerpByStat(PBPMinProb, PBPMaxProb, p);
                    pbPow                       = Mathf.Max(0.0f, PBPBasicProb + PBProb);
                }
                                               
                float Set4Fatigue               = DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingFatiguePanelty4 );
                float Set5Fatigue               = DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingFatiguePanelty5 );
                // Past the first fatigue threshold, the centre-pitch chance grows by fatigue's
                // ratio between the two thresholds times the penalty value.
                if ( Set4Fatigue < fatigue )
                {
                    float fp                    = MatchUtility.Ratio( Set4Fatigue, Set5Fatigue, fatigue );
                    float fxp                   = DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingFatiguePaneltyValue5 ) * fp;
                    bcPow                       += fxp;
                }

                float fxp2                      = CorrectionStatValueTBL.GetData(CorrectionStatValueData.CareLessPitch_Limit) * 0.01f;
                float hx2                       = CorrectionStatValueTBL.GetData(CorrectionStatValueData.HBPPitch_Limit) * 0.01f;
                float pb2                       = CorrectionStatValueTBL.GetData(CorrectionStatValueData.PastPitch_Limit) * 0.01f;

                // One pitcher-control versus batter-control correction scales all three chances,
                // each with its own percentage limit.
                float fxp3                      = MatchUtility.CorrectionStatVS( p, b );
                bcPow                           *= 1.0f + (fxp2 * fxp3);
                hbPow                           *= 1.0f + (hx2 * fxp3);
                pbPow                           *= 1.0f + (pb2 * fxp3);
                #endregion

                float prob                      = bcPow + hbPow + pbPow;
                if (alreadyFail)
                {
                    bcRand                      = UnityEngine.Random.Range( 0.0f, prob );
                }

                if (bcRand < prob)
                {
                    if (bcRand < bcPow)
                    {
                        return CarelessPitchType.CenterPitch;
                    }
                    else if ( bcRand < bcPow + hbPow )
                    {
                        return CarelessPitchType.HitByPitch;
                    }
                    else
                    {
                        return CarelessPitchType.WildPitch;
                    }
                }
                return CarelessPitchType.Max;
            }
            #endregion
            //=================================================================

            //=================================================================
            #region BallInfo

            Vector2 CalcPitchIndicatorPos(int _pitchTID, Vector2 _pitchPos)
            {
                // The indicator shifts the target by the last SPMax points of the start and end
                // ball data: x by end minus start, y by start minus end. Missing ball data leaves
                // the target unchanged.
                BallData sData                  =   BallDataTBL.GetBallData(_pitchTID, true);
                BallData eData                  =   BallDataTBL.GetBallData(_pitchTID, false);

                if (sData == null || eData == null)
                    return _pitchPos;

                int nIndex                      =   sData.count - 1;
                return new Vector2(_pitchPos.x - sData.SPMax[nIndex].x + eData.SPMax[nIndex].x,
                                   _pitchPos.y + sData.SPMax[nIndex].y - eData.SPMax[nIndex].y);
            }

            /// <summary>
            /// Movement is the stat ratio minus a fatigue penalty past the first threshold, then
            /// times a breaking factor for a Fail release.
            /// </summary>
            float CalcBallMovement(int _pitchTID, PitchRelease _release)
            {
                float fSV                       =   MatchUtility.Ratio_Stat(pitcher.playerAttribute.GetPitchStat(_pitchTID, PitchStatType.Movement));
                             
                float setValue1                 =   DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingFatiguePanelty1 );
                float setValue2                 =   DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingFatiguePanelty2 );
                if ( setValue1 < pitcher.playerBase.fatigue )
                {
                    float ft                    =   MatchUtility.Ratio( setValue1, setValue2, pitcher.playerBase.fatigue );
                    float ftx                   =   DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingFatiguePaneltyValue2 ) * -ft;
                    fSV                         +=  ftx;
                }                

                if (_release == PitchRelease.Fail)
                {
                    float c                     = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingCarelessPitchBallBreaking);
                    fSV *= c;
                }
                return fSV;
            }

            float CalcBallReachTime(int _pitchTID, PitchRelease _release, float _speedRatio)
            {
                return CalcBallReachTime(pitcher, _pitchTID, _release, _speedRatio);
            }

            /// <summary>
            /// Static so Steal can estimate a pitch's flight without a Pitching instance. Reach
            /// time = distance * 3600 / speed, where speed lerps by the velocity stat between the
            /// ball's min and max, the speed ratio picks between that minus the random fraction and
            /// that, fatigue subtracts penalty * ratio * 1000, Fail scales it, and throwSpeedRatio
            /// divides it. Example: distance 20 and speed 144000 give 0.5.
            /// </summary>
            public static float CalcBallReachTime(Player _pitcher, int _pitchTID, PitchRelease _release, float _speedRatio)
            {
                float pithingPower              =   DefaultCommonTBL.GetData(DefaultCommonData.Pitching_Distance);

                BallData bData                  =   BallDataTBL.GetBallData(_pitchTID, true);
                float speedStat                 =   _pitcher.playerAttribute.GetPitchStat(bData.TID, PitchStatType.Velocity);
                float speedByStat               =   MatchUtility.LerpByStat(bData.minSpeed, bData.maxSpeed, speedStat);

                float randValue                 =   DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingBallSpeedRand );
                float minSpeedByFatigue         =   speedByStat - (speedByStat * randValue);

                float nMaxSpeedByFatigue        =   Mathf.Lerp(minSpeedByFatigue, speedByStat, _speedRatio);

                //체력에 따른 구속 감소
                float fatigueMin                =   0.0f;
                float fatigueMax                =   DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingFatiguePanelty1 );
                // Any fatigue above 0 lowers speed, by the ratio of fatigue to the first
                // threshold.
                if ( fatigueMin < _pitcher.playerBase.fatigue )
                {
                    float fatigue               =   MatchUtility.Ratio( fatigueMin, fatigueMax, _pitcher.playerBase.fatigue );
                    float speedPenalty          =   DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingFatiguePaneltyValue1 ) * -fatigue;
                    nMaxSpeedByFatigue          +=  speedPenalty * 1000;
                }

                // 경구 투구일 경우
                if (_release == PitchRelease.Fail)
                {
                    float incale                = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingCarelessPitchBallSpeed);
                    nMaxSpeedByFatigue          *= incale;
                }

                float nMaxSpeed                 =   nMaxSpeedByFatigue / bData.throwSpeedRatio;
                float nDuration                 =   pithingPower * 60 * 60 / nMaxSpeed;
                return nDuration;
            }
            #endregion
            //=================================================================


            //=================================================================
            #region HitByPitch
            
            public void OnCheckHitByPitch(BallManager ball)
            {
                bool hitByPitch                 =   false;

                // The cheat never decides; a forced hit-by-pitch wins, then a careless HitByPitch,
                // then a crossing x inside a fixed band on the batter's side, from 0.48 to 0.98 in
                // positive x for left-handers and in negative x for right-handers.
                if (!GetHitByPitchByGameCheat(out hitByPitch) && !GetHitByPitchByGameForce( out hitByPitch ) )
                {
                    // 빈볼의 경우 바로 True
                    if (gameInfo.carelessPitch == CarelessPitchType.HitByPitch)
                    {
                        hitByPitch              =   true;
                    }
                    else
                    {
                        Vector2 ballPos         =   ball.splineZeroPos;
                        // 좌 우타자 구분
                        if (batter.isLeftHand)
                        {
                            // 몸쪽 체크
                            if ( 0.48f <= ballPos.x && ballPos.x <= 0.98f )
                                hitByPitch = true;
                        } else {
                            if ( -0.98f <= ballPos.x && ballPos.x <= -0.48f )
                                hitByPitch = true;
                        }
                    }
                }
                gameInfo.SetHitByPitch( hitByPitch );                
            }

            bool GetHitByPitchByGameCheat(out bool _hitByPitch)
            {
                _hitByPitch                     =   false;
                return false;
            }

            bool GetHitByPitchByGameForce(out bool _hitByPitch)
            {
                _hitByPitch                     =   false;

                if (!gameForce.isActive)
                    return false;

                if (!gameForce.pitchForce.isHitByPitch)
                    return false;

                _hitByPitch                     =   true;
                return true;
            }
            #endregion
            //=================================================================

         
            //=================================================================
            #region WildPitch
            
            public void OnCheckWildPitch(BallManager ball)
            {
                WildPitchInfo   info            =   new WildPitchInfo();

                info.active                     =   IsWildPitch();

                if ( info.active )                
                    CalcWildPitch(ref info, ball);

                gameInfo.SetWildPitchInfo( info );
            }

            bool IsWildPitch()
            {
                // Rules out a wild pitch when ballCount is already 3 or more, when there are two
                // strikes and the batter swung, when the careless type is not WildPitch, or when
                // AIFunc's catcher-block roll succeeds; the block roll is last, so it only runs
                // for a careless wild pitch.
                if ( 3 <= gameInfo.ballCount )
                    return false;

                if ( 2 <= gameInfo.strikeCount && gameInfo.isSwing )
                    return false;

                if (gameInfo.carelessPitch != CarelessPitchType.WildPitch )
                    return false;

                if ( AIFunc.CalcWildPitchCatcherBlock() )
                    return false;

                return true;
            }

            /// <summary>
            /// Direction and power are random within table ranges, and the ball starts from its
            /// position at the zero plane.
            /// </summary>
            void CalcWildPitch(ref WildPitchInfo _info, BallManager ball)
            {
                _info.lh                        =   UnityEngine.Random.Range( DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingPastballHAngle_Min ),
                                                                               DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingPastballHAngle_Max ) );
                _info.lr                        =   UnityEngine.Random.Range( DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingPastballLAngle ),
                                                                              DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingPastballRAngle )  );

                _info.power                     =   UnityEngine.Random.Range( DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingPastballPower_Min ),
                                                                              DefaultPitcherTBL.GetData( DefaultPitcherData.PitchingPastballPower_Max ) );
                _info.pos                       =   ball.splineZeroPos;
            }
            #endregion
            //=================================================================
        }
    }
}
