/*
 * Decides what happens when the bat meets, or misses, a pitched ball, for both the player and the
 * AI. Per pitch, Reset clears state, CalcAutoTrackingPos or SetHitIndicatorPos place the aim, and
 * CalcPredictionSize with CheckPredictionHit decide whether the batter guessed the location; for
 * an AI batter, SetupBattingAI decides to swing and CheckBattingAI later fires
 * gameInterface.OnSwing or OnBunt once the ball reaches the chosen depth. OnSwing and OnBunt find
 * the ball's position at contact on its spline, classify the contact, build a HitInfo of angles
 * and force from table values scaled by player stats, make the hit ball and store foul, distance
 * and HitResult in gameInfo. The forced-result system can override both the contact zone and the
 * HitInfo.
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
        //=====================================================================
        public class Batting : Act                      // 배팅 담당 클래스
        //=====================================================================
        {
            const string tag = "[Batting]";

            //=================================================================
            #region Value

            public Batting(GameManager gMgr) : base(gMgr)
            {
                Reset();
            }
            
            // 타겟 마커 위치 ( 배팅 연출 )
            public Vector2 hitIndicatorPos { get; private set; }

            // 자동 추적 위치
            public Vector2 autoTrackingPos { get; private set; }
            #endregion
            //=================================================================


            //=================================================================
            #region Public

            public void Reset()
            {
                // Both markers start at the zone centre, which CheckBattingAI also uses as the
                // origin when it moves the AI's aim toward the tracked point.
                hitIndicatorPos     = MatchUtility.strikeZoneCenter;
                autoTrackingPos     = MatchUtility.strikeZoneCenter;

                ResetBattingAI();
                ResetPrediction();
            }

            public void SetHitIndicatorPos(Vector2 batPos)
            {
                hitIndicatorPos = batPos;
            }
            
            /// <summary>
            /// Called with the pitch location: the manual marker returns to the centre and the
            /// auto-tracking point is scattered around the pitch inside a stat-sized circle.
            /// </summary>
            public void CalcAutoTrackingPos(Vector2 pitchPos)
            {
                hitIndicatorPos     = MatchUtility.strikeZoneCenter;
                autoTrackingPos     = CalcAutoTrackingPos(batter, pitchPos);
            }

            public void OnSwingMotion(bool isBunt)
            {
                batter_swing bt = batter_swing.none;                
                strikezoneArea sa = strikezoneArea.none;

                // hitIndicatorPos is widened to a Vector3 with z 0; AIFunc maps it to a swing
                // animation and zone area, which gameInfo keeps.
                AIFunc.GetSwingMotion(isBunt, (Vector3)hitIndicatorPos, out bt, out sa);
                gameInfo.SetSwingMotion(bt, sa);
            }

            /// <summary>
            /// The Hit event is raised on every client; the Hit_Defense_Setup event is raised
            /// locally in offline games, and in a network game only where the batting team is
            /// controlled here or run by the AI.
            /// </summary>
            public void OnPreDefense()
            {
                // 수비 준비
                Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Hit, -1);

                if (gameMgr.isNetworkGame)
                {
                    if (attackTeam.isControl || attackTeam.isAI)
                    {
                        Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Hit_Defense_Setup, -1);
                    }
                }
                else
                {
                    Gong.Mechanism.Instance.EVENT_MANAGER.OnEvent_Defense(DEFENSE_EVENT_TYPE.Hit_Defense_Setup, -1);
                }
            }

            /// <summary>
            /// Spread radius is a base ChaseAccuracy plus a B_Acuity-scaled bonus, times 0.072, and
            /// the scattered point is then clamped to the strike zone on each axis. Example: a
            /// total of 2 gives a radius of 0.144, and a pitch left of the zone has its x pinned to
            /// xMin.
            /// </summary>
            Vector2 CalcAutoTrackingPos(Player batter, Vector2 pitchPos)
            {
                float batControl    = batter.playerAttribute.GetStat(PlayerDetailStat.B_Acuity);
                float a             = DefaultBatterTBL.GetData(DefaultBatterData.ChaseAccuracy);
                float aMax          = AddBatterTBL.GetData(AddBatterData.Add_ChaseAccuracy_Max);
                float aMin          = AddBatterTBL.GetData(AddBatterData.Add_ChaseAccuracy_Min);
                a                   += MatchUtility.LerpByStat(aMin, aMax, batControl);

                // insideUnitCircle returns a point of length up to 1, so the offset from the pitch
                // is at most a * 0.072.
                Vector2 range       = UnityEngine.Random.insideUnitCircle * a * 0.072f;
                Vector2 autoPos     = pitchPos + range;                

                Rect strikezone     = MatchUtility.strikeZoneSize;

                // Clamping keeps the auto-tracked aim inside the zone even when the pitch itself
                // is a ball.
                if (autoPos.x < strikezone.xMin)
                    autoPos.x       = strikezone.xMin;
                else if (strikezone.xMax < autoPos.x)
                    autoPos.x       = strikezone.xMax;

                if (autoPos.y < strikezone.yMin)
                    autoPos.y       = strikezone.yMin;
                else if (strikezone.yMax < autoPos.y)
                    autoPos.y       = strikezone.yMax;

                return autoPos;
            }
            #endregion
            //=================================================================


            //=================================================================
            #region AIBatting

            enum AIBattingEye { S4S = 0, S4B, B4S, B4B, Max }


            /// <summary>
            /// 타격 AI가 타격 여부 
            /// </summary>
            public bool aiSwing { get; private set; }
            public bool aiBunt { get; private set; }            
            public BuntType aiBuntType { get; private set; }
            /// <summary>
            /// aiHitPosZ is the projected contact depth at which CheckBattingAI triggers the AI's
            /// swing or bunt.
            /// </summary>
            public float aiHitPosZ { get; private set; }

            public void ResetBattingAI()
            {
                aiSwing     = false;
                aiBunt      = false;
                aiBuntType  = BuntType.Left;
                aiHitPosZ   = 0f;
            }

            /// <summary>
            /// Forces a swing at the given depth and cancels any bunt decision; aiBuntType keeps
            /// its previous value.
            /// </summary>
            public void ForceSwingAI(float hitPosZ)
            {
                aiBunt      = false;
                aiSwing     = true;
                aiHitPosZ   = hitPosZ;
            }

            /// <summary>
            /// Runs once per pitch before the ball arrives: a random trigger depth between the pull
            /// and push hit distances is drawn, then bunt or swing is decided. IsActiveAIBunt
            /// returns false, so the swing branch is the one that runs.
            /// </summary>
            public void SetupBattingAI(BallManager ball)
            {
                aiHitPosZ = CalcAIHitPosZ();

                if (IsActiveAIBunt()) {
                    aiSwing     = false;
                    aiBunt      = true;
                    aiBuntType  = GetAIBuntType();
                } else {
                    aiBunt      = false;
                    aiSwing     = IsActiveAISwing(gameInfo.pitchRelease, ball.splineZeroPos, gameInfo.ballCount, gameInfo.strikeCount, batter.isLeftHand);
                }
            }

            /// <summary>
            /// Called repeatedly while the ball travels; it fires at most once per decision because
            /// the flag is cleared before the interface is called.
            /// </summary>
            public void CheckBattingAI(BallManager ball)
            {
                if (!aiSwing && !aiBunt)
                    return;

                float   hitRatio    = 0.0f;
                if (aiSwing) {
                    // Projects the contact point: current pitch timing plus the fixed swing (or
                    // bunt) lead time, divided by the total reach time, gives the position along
                    // the spline. Example: timing 0.3, lead 0.1, reach 0.5 gives 0.8.
                    hitRatio        = (ball.pitchTiming + GameGlobal.Inst.swingHitTiming) / gameInfo.ballReachTime;
                } else {
                    if (aiBunt) {
                        hitRatio    = (ball.pitchTiming + GameGlobal.Inst.buntHitTiming) / gameInfo.ballReachTime;
                    }
                }                    

                // Triggers when the projected contact has reached aiHitPosZ or the pitch has
                // finished (pitchRatio 1), so a pending AI swing still fires at the end of the
                // pitch.
                if (ball.splineBall.FindPosition(hitRatio).z <= aiHitPosZ || 1f <= ball.pitchRatio) {
                    if (aiSwing) {
                        Vector2 autoTrackPos    = autoTrackingPos;
                        Vector2 standardPos     = MatchUtility.strikeZoneCenter;
                        // The aim moves from the zone centre toward the auto-tracking point in
                        // proportion to hitRatio: at 0.8 it covers 80% of the way.
                        Vector2 offsetPos       = standardPos + (autoTrackPos - standardPos) * hitRatio;
                        aiSwing                 = false;
                        gameInterface.OnSwing(offsetPos, true);
                    } else {
                        if (aiBunt) {
                            aiBunt  = false;
                            gameInterface.OnBunt(true);
                        }
                    }
                }
            }

            float CalcAIHitPosZ()
            {
                float pull  = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Pull_Hit);
                float push  = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Push_Hit);
                return UnityEngine.Random.Range(pull, push);
            }

            bool IsActiveAIBunt()
            {
                return false;
            }

            /// <summary>
            /// Bunt direction: Right only with runners on both first and second, otherwise Left.
            /// </summary>
            BuntType GetAIBuntType()
            {
                bool  b1Base            = (null != playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
                bool  b2Base            = (null != playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));

                if (b1Base &&  b2Base)
                    return BuntType.Right;                
                return BuntType.Left;
            }


            /// <summary>
            /// Swing chance is a product of factors that each default to 1: eye case, distance
            /// outside the zone for actual balls, count, release quality and pitch course by batter
            /// hand; the product times 100 is rolled as a percentage. A forced-result game always
            /// swings. Example: factors 0.8, 1, 0.5, 1 and 0.9 give 0.36, a 36% chance.
            /// </summary>
            bool IsActiveAISwing(PitchRelease pitchRelease, Vector2 pitchPos, int ballCount, int strikeCount, bool bLeft)
            {
                if (gameForce.isActive)
                    return true;

                float   fBask4StrikeProb        =   1f;
                float   fBask4BallProb          =   1f;
                float   fBasicByCountProb       =   1f;
                float   fBasicByThrowPerProb    =   1f;
                float   fCaseProb               =   1f;
                float   fCarelessPitchRatio     =   1f;

                AIBattingEye eCase = CalcAISwingCase(pitchRelease, pitchPos);
                switch (eCase)
                {
                case AIBattingEye.S4S:
                    // Actual strikes (S4S, S4B) are scaled by the strike eye maximum and actual
                    // balls by the ball eye maximum; fBask4StrikeProb holds the eye factor in all
                    // four cases.
                    fBask4StrikeProb = GlobalConstTBL.GetValue(GlobalConstType.Swing_CASE1) * GlobalConstTBL.GetValue(GlobalConstType.Swing_STRIKE_SWING_EYE_MAX);
                    break;
                case AIBattingEye.S4B:
                    fBask4StrikeProb = GlobalConstTBL.GetValue(GlobalConstType.Swing_CASE2) * GlobalConstTBL.GetValue(GlobalConstType.Swing_STRIKE_SWING_EYE_MAX);
                    break;
                case AIBattingEye.B4S:
                    fBask4StrikeProb = GlobalConstTBL.GetValue(GlobalConstType.Swing_CASE3) * GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_SWING_EYE_MAX);
                    break;
                case AIBattingEye.B4B:
                    fBask4StrikeProb = GlobalConstTBL.GetValue(GlobalConstType.Swing_CASE4) * GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_SWING_EYE_MAX);
                    break;
                }

                // Only for pitches actually outside the zone. Distance is the larger overshoot
                // past the zone edge on either axis, and five GameConfigTBL bands choose the
                // factor. Example: 0.05 past the side edge while inside vertically gives fWidth
                // 0.05 and a negative fHeight, so fDistance is 0.05.
                if (eCase == AIBattingEye.B4S || eCase == AIBattingEye.B4B)
                {
                    float fHeight                   = Mathf.Abs(pitchPos.y - MatchUtility.strikeZoneCenter.y) - MatchUtility.strikeZoneSize.height * 0.5f;
                    float fWidth                    = Mathf.Abs(pitchPos.x - MatchUtility.strikeZoneCenter.x) - MatchUtility.strikeZoneSize.width * 0.5f;

                    float fDistance                 = Mathf.Max(fWidth, fHeight);
                    if (fDistance < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance1))
                        fBask4BallProb              = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA1);
                    else if (fDistance < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance2))
                        fBask4BallProb              = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA2);
                    else if (fDistance < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance3))
                        fBask4BallProb              = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA3);
                    else if (fDistance < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance4))
                        fBask4BallProb              = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA4);
                    else
                        fBask4BallProb              = GlobalConstTBL.GetValue(GlobalConstType.Swing_BALL_DISTANCE_AREA5);
                }

                // Only these six counts have their own factor; every other count keeps 1.
                if (ballCount == 0 && strikeCount == 0)
                    fBasicByCountProb               =   GlobalConstTBL.GetValue(GlobalConstType.Swing_0B0S);

                else if (ballCount == 0 && strikeCount == 2)
                    fBasicByCountProb               =   GlobalConstTBL.GetValue(GlobalConstType.Swing_0B2S);

                else if (ballCount == 3 && strikeCount == 1)
                    fBasicByCountProb               =   GlobalConstTBL.GetValue(GlobalConstType.Swing_3B1S);

                else if (ballCount == 3 && strikeCount == 2)
                    fBasicByCountProb               =   GlobalConstTBL.GetValue(GlobalConstType.Swing_3B2S);

                else if (ballCount == 2 && strikeCount == 0)
                    fBasicByCountProb               =   GlobalConstTBL.GetValue(GlobalConstType.Swing_2B0S);

                else if (ballCount == 3 && strikeCount == 0)
                    fBasicByCountProb               =   GlobalConstTBL.GetValue(GlobalConstType.Swing_3B0S);
                
                
                // The release factor uses separate constants for perceived strikes (S4S, B4S) and
                // perceived balls; only Fail and Normal releases change it, and other releases
                // keep 1.
                if (eCase == AIBattingEye.S4S || eCase == AIBattingEye.B4S)
                {
                    //스트라이크 일경우
                    switch (pitchRelease)
                    {
                    case PitchRelease.Fail:
                        fCarelessPitchRatio         =   GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_FAIL);
                        break;
                    case PitchRelease.Normal:
                        fCarelessPitchRatio         =   GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_NORMAL);
                        break;
                    }
                }
                else
                {
                    //볼일 경우
                    switch (pitchRelease)
                    {
                    case PitchRelease.Fail:
                        fCarelessPitchRatio         =   GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_FAIL_BALL);
                        break;
                    case PitchRelease.Normal:
                        fCarelessPitchRatio         =   GlobalConstTBL.GetValue(GlobalConstType.Swing_PITCHING_NORMAL_BALL);
                        break;
                    }
                }

                // The corner and side factors are swapped between left and right for a left-handed
                // batter; the centre column uses the same constant for both hands.
                PitchCourse coPitchCourse           =   MatchUtility.GetPitchCourse(pitchPos);
                switch (coPitchCourse)
                {
                case PitchCourse.LeftUp:
                    fBasicByThrowPerProb            =   bLeft ==true ? GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_LEFTUP)       : GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_RIGHTUP); 
                    break;
                case PitchCourse.Up:
                    fBasicByThrowPerProb            =   GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_CENTER_H);
                    break;
                case PitchCourse.RightUp:
                    fBasicByThrowPerProb            =   bLeft == true ? GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_RIGHTUP)    : GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_LEFTUP); 
                    break;
                case PitchCourse.Left:
                    fBasicByThrowPerProb            =   bLeft == true ? GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_LEFT)       : GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_RIGHT); 
                    break;
                case PitchCourse.Center:
                    fBasicByThrowPerProb            =   GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_CENTER_C);
                    break;
                case PitchCourse.Right:
                    fBasicByThrowPerProb            =   bLeft == true ? GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_RIGHT)      : GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_LEFT); 
                    break;
                case PitchCourse.LeftDown:
                    fBasicByThrowPerProb            =   bLeft == true ? GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_LEFTDOWN)     : GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_RIGHTDOWN); 
                    break;
                case PitchCourse.Down:
                    fBasicByThrowPerProb            =   GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_CENTER_L);
                    break;
                case PitchCourse.RightDown:
                    fBasicByThrowPerProb            =  bLeft == true ?  GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_RIGHTDOWN)  : GlobalConstTBL.GetValue(GlobalConstType.Swing_LOCATION_LEFTDOWN); 
                    break;
                }

                float   fSumOfAIProb            =   fBask4StrikeProb * fBask4BallProb * fBasicByCountProb * fBasicByThrowPerProb * fCarelessPitchRatio * fCaseProb;
                bool    bResult                 =   MatchUtility.CheckRandomPer100(fSumOfAIProb * 100.0f);

                return bResult;
            }

            /// <summary>
            /// Models the batter's eye: the perceived location is the real one plus a random offset
            /// whose radius depends on the release (Fail and Normal use different constants, other
            /// releases add none). The case combines whether the real and the perceived positions
            /// are strikes; the first letter is the real result and the last the perceived one, so
            /// B4S is a ball the batter reads as a strike.
            /// </summary>
            AIBattingEye CalcAISwingCase(PitchRelease pitchRelease, Vector2 zeroPos)
            {
                Vector2 hitIndicatorPos         = zeroPos;
                switch (pitchRelease)
                {
                case PitchRelease.Fail:
                    hitIndicatorPos             += UnityEngine.Random.insideUnitCircle * GlobalConstTBL.GetValue(GlobalConstType.Hit_Focus_NORMAL);
                    break;
                case PitchRelease.Normal:
                    hitIndicatorPos             += UnityEngine.Random.insideUnitCircle * GlobalConstTBL.GetValue(GlobalConstType.Hit_Focus_POWER);
                    break;
                }

                bool bBatStrike                 =   MatchUtility.CheckStrikeZone(hitIndicatorPos);
                bool bResultStrike              =   MatchUtility.CheckStrikeZone(zeroPos);

                AIBattingEye eCase              =   AIBattingEye.Max;
                if (bResultStrike && bBatStrike != false)
                    eCase                       =   AIBattingEye.S4S;   
                else if (bResultStrike && !bBatStrike)
                    eCase                       =   AIBattingEye.S4B;   
                else if (!bResultStrike && bBatStrike != false)
                    eCase                       =   AIBattingEye.B4S;   
                else
                    eCase                       =   AIBattingEye.B4B;

                return eCase;
            }
            #endregion
            //=================================================================


            //=================================================================
            #region BuntHit

            public bool OnBunt(float buntTiming, BallManager ball)
            {
                // 공이 있는 상태
                if (ball.ballType != BallType.PitchBall)
                    return false;

                // The swing flag is set before the hit-by-pitch test, so gameInfo still records a
                // swing on a bunt attempt at a pitch that hits the batter.
                gameInfo.SetSwing(true);

                if (gameInfo.isHitByPitch)
                {
                    gameInfo.SetHitResult(HitResult.HitByPitch);
                    return false;
                }

                // 배트 충돌 타이밍
                float hitTiming             = (GameGlobal.Inst.buntHitTiming + buntTiming) / gameInfo.ballReachTime;
                // Contact point on the pitch spline, from the bunt lead time plus input timing as
                // a fraction of the total reach time.
                Vector3 hitPos              = ball.splineBall.FindPosition(hitTiming);
                float pullZ                 = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Pull_Hit);
                float pushZ                 = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Push_Hit);
                // With ratio 0 at the pull distance and 1 at the push distance, the line below
                // maps it to -1 at pull, 0 midway and 1 at push.
                float ratioZ                = MatchUtility.Ratio(pullZ, pushZ, hitPos.z);
                float newHitTiming          = ratioZ * 2.0f - 1.0f; // -1.0(Pull) to 1.0(Push), 0.0(Normal)

                // 배트 타이밍강제 변경 ( Swing이랑 동일하게 하기위해 강제 수정함, 원래 타이밍값은 현재타이밍을 사용 )
                gameInfo.SetSwingTiming(SwingTiming.Normal);
                
                // Contact depth outside -1..1 in either direction makes the bunt miss, whichever
                // side the name suggests.
                bool isPullHit              =  (newHitTiming < -1.0f || 1.0f < newHitTiming);
                // isStrikeZone is true when the contact point lies outside the zone rectangle
                // (Contains uses x and y); either condition makes the bunt miss and return false.
                bool isStrikeZone           =!MatchUtility.strikeZoneSize.Contains(hitPos);

                if (isPullHit || isStrikeZone)
                {
                    return false;
                }
                else
                {
                    // The HitInfo can still be inactive when the forced system dictates a miss,
                    // which ends the bunt with false.
                    HitInfo info            = CalcHitInfoByBunt(batter, hitPos);
                    gameInfo.SetHitInfo(info);

                    if (!info.active)
                    {
                        return false;
                    }

                    // The hit ball is built from the values just stored in gameInfo and without
                    // slice, unlike a swing.
                    ball.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue, gameInfo.hitForce, false, 0f, 0f);
                    // Foul and distance must be stored before CalcHitResult, which reads
                    // gameInfo.isFoul.
                    gameInfo.SetFoul(BallUtility.CheckFoulBall(ball.ballPhysics));
                    gameInfo.SetHitDistance(ball.ballPhysics.GetImpactPosition(0).magnitude);

                    // 타격 결과
                    gameInfo.SetHitResult(GameAct.CalcHitResult(gameInfo, ball.ballPhysics));
                    return true;
                }
            }

            /// <summary>
            /// Cheat and forced results take priority; otherwise the bunt keeps the contact point,
            /// gets no slice, and takes force and angles from the guess-ball or normal bunt tables
            /// depending on isPredictionHit.
            /// </summary>
            HitInfo CalcHitInfoByBunt(Player batter, Vector3 hitPos)
            {
                HitInfo info        = new HitInfo();

                if ( !GetHitInfoByGameCheat( out info, batter, true ) && !GetHitInfoByGameForce( out info, batter, true ) )
                {
                    info.active     = true;
                    info.hitPos     = hitPos;
                    info.hitSlice   = false;
                    info.sliceAngle = 0.0f;
                    info.slicePoint = 0.0f;

                    if ( isPredictionHit )                    
                        CaclPredictionHitOfBunt( batter, hitPos, out info.hitForce, out info.LRValue, out info.LHValue );                    
                    else                    
                        CalcNormalHitOfBunt( batter, hitPos, out info.hitForce, out info.LRValue, out info.LHValue );                     
                }
                return info;
            }

            /// <summary>
            /// Speed is random between the base speed and base plus a B_BatControl bonus. A foul
            /// roll (base chance plus bonus, as a percentage) sends the ball to fixed angles LR -60
            /// and LH -10; otherwise left or right is a coin flip, and the vertical range depends
            /// on whether contact was above the zone centre.
            /// </summary>
            void CalcNormalHitOfBunt(Player batter, Vector3 hitPos, out float hitBall, out float LRValue, out float LHValue)
            {
                float batControl        = batter.playerAttribute.GetStat(PlayerDetailStat.B_BatControl);

                float bs                = DefaultBatterTBL.GetData(DefaultBatterData.NormalBuntedSpeed);
                float bsMax             = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedSpeedMin_Max);
                float bsMin             = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedSpeedMin_Min);
                float bsv               = MatchUtility.LerpByStat(bsMin, bsMax, batControl);
                hitBall                 = UnityEngine.Random.Range(bsv + bs, bs);

                float fsp               = DefaultBatterTBL.GetData(DefaultBatterData.NormalBuntedFoulPorb);
                float fspMax            = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedFoulPorb_Max);
                float fspMin            = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedFoulPorb_Min);
                fsp                     += MatchUtility.LerpByStat(fspMin, fspMax, batControl);

                if (MatchUtility.CheckRandomPer100(fsp)) {
                    LRValue             = -60f;
                    LHValue             = -10f;
                } else {
                    if (MatchUtility.CheckRandomPer100(50)) {
                        float laL       = DefaultBatterTBL.GetData(DefaultBatterData.NormalBuntedAngleL);
                        float laMax     = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleLMin_Max);
                        float laMin     = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleLMin_Min);
                        float la        = MatchUtility.LerpByStat(laMin, laMax, batControl);
                        LRValue         = UnityEngine.Random.Range(la, laL);
                    } else {
                        float laR       = DefaultBatterTBL.GetData(DefaultBatterData.NormalBuntedAngleR);
                        float laMax     = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleRMin_Max);
                        float laMin     = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleRMin_Min);
                        float la        = MatchUtility.LerpByStat(laMin, laMax, batControl);
                        LRValue         = UnityEngine.Random.Range(la, laR);
                    }

                    // Above the centre the vertical angle lies between the centre and upper
                    // angles; at or below it, between the lower and centre angles, each bound
                    // shifted by its B_BatControl bonus.
                    if (MatchUtility.strikeZoneCenter.y < hitPos.y) {
                        float vaU       = DefaultBatterTBL.GetData(DefaultBatterData.NormalBuntedAngleVMax);
                        float vaMax     = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleVMax_Max);
                        float vaMin     = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleVMax_Min);
                        vaU             += MatchUtility.LerpByStat(vaMin, vaMax, batControl);

                        float va        = DefaultBatterTBL.GetData(DefaultBatterData.NormalBuntedAngleVCenter);
                        float vaCMax    = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleVCenter_Max);
                        float vaCMin    = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleVCenter_Min);
                        va              += MatchUtility.LerpByStat(vaCMin, vaCMax, batControl);
                        LHValue         = UnityEngine.Random.Range(va, vaU);
                    } else {
                        float va        = DefaultBatterTBL.GetData(DefaultBatterData.NormalBuntedAngleVCenter);
                        float vaCMax    = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleVCenter_Max);
                        float vaCMin    = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleVCenter_Min);
                        va              += MatchUtility.LerpByStat(vaCMin, vaCMax, batControl);

                        float vaD       = DefaultBatterTBL.GetData(DefaultBatterData.NormalBuntedAngleVMin);
                        float vaMax     = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleVMin_Max);
                        float vaMin     = AddBatterTBL.GetData(AddBatterData.Add_NormalBuntedAngleVMin_Min);
                        vaD             += MatchUtility.LerpByStat(vaMin, vaMax, batControl);
                        LHValue         = UnityEngine.Random.Range(vaD, va);
                    }
                }
            }
            #endregion
            //=================================================================


            //=================================================================
            #region PredictionHit

            public Vector2 predictionPos { get; private set; }
            /// <summary>
            /// Diameter of the guess circle; CheckPredictionHit accepts pitches within half of it
            /// from predictionPos.
            /// </summary>
            public float predictionSize { get; private set; }
            public bool isPredictionHit { get; private set; }

            public void ResetPrediction()
            {
                predictionPos   = new Vector2();
                predictionSize  = 0.0f;
                isPredictionHit = false;
            }

            public void SetPredictionPos(Vector2 pos)
            {
                predictionPos = pos;
            }

            /// <summary>
            /// Guess circle = base range plus a B_GuessHit bonus, scaled by 1 + limit *
            /// CorrectionStatVS(pitcher command, batter guess), where a crisis uses crisis command
            /// and the crisis limit. Example: base plus bonus 0.4, limit 20 (0.2 after scaling) and
            /// VS 0.5 give 0.4 * 1.1 = 0.44.
            /// </summary>
            public void CalcPredictionSize()
            {
                float batGuess                  =   batter.playerAttribute.GetStat(PlayerDetailStat.B_GuessHit);
                float baseRange                 =   DefaultBatterTBL.GetData(DefaultBatterData.GuessBallRange);
                float addRange                  =   MatchUtility.LerpByStat(AddBatterTBL.GetData(AddBatterData.Add_GuessBallRange_Min), AddBatterTBL.GetData(AddBatterData.Add_GuessBallRange_Max), batGuess);
                float targetRange               =   baseRange + addRange;

                float pitchControl              =   0f;
                float crisisStatusRatio         =   0f;
                if (MatchUtility.IsCrisis())
                {
                    pitchControl                =   pitcher.playerAttribute.GetStat(PlayerDetailStat.P_Command_Crisis);
                    // Limit table values are whole percentages, hence the 0.01 factor.
                    crisisStatusRatio           =   CorrectionStatValueTBL.GetData(CorrectionStatValueData.PinchGuessRange_Limit) * 0.01f;
                }
                else
                {
                    pitchControl                =   pitcher.playerAttribute.GetStat(PlayerDetailStat.P_Command_Normal);
                    crisisStatusRatio           =   CorrectionStatValueTBL.GetData(CorrectionStatValueData.NormalGuessRange_Limit) * 0.01f;
                }
                

                float correctionStatVS          =   MatchUtility.CorrectionStatVS(pitchControl, batGuess);                                
                targetRange                *=   (1.0f + (crisisStatusRatio * correctionStatVS));
                
                predictionSize                   =   targetRange;
            }

            public void CheckPredictionHit(Vector2 pitchPos)
            {
                isPredictionHit = false;
                // Only a human-controlled batting team with auto-tracking off can get a prediction
                // hit; otherwise it stays false for the pitch.
                if (attackTeam.isControl && !gameMgr.isAutoTracking) {
                    float distance = Vector2.Distance(predictionPos, pitchPos);
                    if (distance <= predictionSize / 2.0f)
                        isPredictionHit = true;
                }
            }

            /// <summary>
            /// Replaces the ref value rather than multiplying it: the result is the base guess
            /// speed plus a B_GuessHit bonus, and GetHitScale_xPredictionHit passes 1 in.
            /// </summary>
            void CalcPredictionHitOfSwing(Player batter, ref float hitForceScale)
            {
                float batGuess                  =   batter.playerAttribute.GetStat(PlayerDetailStat.B_GuessHit);
                float bh                        =   DefaultBatterTBL.GetData(DefaultBatterData.GuessBallHitSpeed);
                float bhMax                     =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallHitSpeed_Max);
                float bhMin                     =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallHitSpeed_Min);
                float bhv                       =   MatchUtility.LerpByStat(bhMin, bhMax, batGuess);
                hitForceScale                   =   bh + bhv;
            }

            /// <summary>
            /// Same shape as CalcNormalHitOfBunt, using the guess-ball tables and without a foul
            /// roll.
            /// </summary>
            void CaclPredictionHitOfBunt(Player batter, Vector3 hitPos, out float hitForce, out float LRValue, out float LHValue)
            {
                float batControl                =   batter.playerAttribute.GetStat(PlayerDetailStat.B_BatControl);
                float bs                        =   DefaultBatterTBL.GetData(DefaultBatterData.GuessBallBuntedSpeed);
                float bsMax                     =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedSpeedMin_Max);
                float bsMin                     =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedSpeedMin_Min);
                float bsv                       =   MatchUtility.LerpByStat(bsMin, bsMax, batControl);
                hitForce                        =   UnityEngine.Random.Range(bsv + bs, bs);

                if ( MatchUtility.CheckRandomPer100(50.0f) )
                {
                    float laL                   =   DefaultBatterTBL.GetData(DefaultBatterData.GuessBallBuntedAngleL);
                    float laMax                 =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleLMin_Max);
                    float laMin                 =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleLMin_Min);
                    float la                    =   MatchUtility.LerpByStat(laMin, laMax, batControl);
                    LRValue                     =   UnityEngine.Random.Range(la, laL);
                }
                else
                {
                    float laR                   =   DefaultBatterTBL.GetData(DefaultBatterData.GuessBallBuntedAngleR);
                    float laMax                 =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleRMin_Max);
                    float laMin                 =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleRMin_Min);
                    float la                    =   MatchUtility.LerpByStat(laMin, laMax, batControl);
                    LRValue                     =   UnityEngine.Random.Range(la, laR);
                }

                if (MatchUtility.strikeZoneCenter.y < hitPos.y)
                {
                    float vaU                   =   DefaultBatterTBL.GetData(DefaultBatterData.GuessBallBuntedAngleVMax);
                    float vaMax                 =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleVMax_Max);
                    float vaMin                 =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleVMax_Min);
                    vaU                         +=  MatchUtility.LerpByStat(vaMin, vaMax, batControl);
                    
                    float va                    =   DefaultBatterTBL.GetData(DefaultBatterData.GuessBallBuntedAngleVCenter);
                    float vaCMax                =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleVCenter_Max);
                    float vaCMin                =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleVCenter_Min);
                    va                          +=  MatchUtility.LerpByStat(vaCMin, vaCMax, batControl);
                    LHValue                     =   UnityEngine.Random.Range(va, vaU);
                }
                else
                {
                    float va                    =   DefaultBatterTBL.GetData(DefaultBatterData.GuessBallBuntedAngleVCenter);
                    float vaCMax                =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleVCenter_Max);
                    float vaCMin                =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleVCenter_Min);
                    va                          +=  MatchUtility.LerpByStat(vaCMin, vaCMax, batControl);

                    float vaD                   =   DefaultBatterTBL.GetData(DefaultBatterData.GuessBallBuntedAngleVMin);
                    float vaMax                 =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleVMin_Max);
                    float vaMin                 =   AddBatterTBL.GetData(AddBatterData.Add_GuessBallBuntedAngleVMin_Min);
                    vaD                         +=  MatchUtility.LerpByStat(vaMin, vaMax, batControl);
                    LHValue                     =   UnityEngine.Random.Range(vaD, va);
                }
            }
            #endregion
            //=================================================================


            //=================================================================
            #region SwingHit

            public bool OnSwing(float swingTiming, BallManager ball)
            {
                // 공이 있는 상태
                if (ball.ballType != BallType.PitchBall)
                    return false;

                // As in OnBunt, the swing is recorded before the hit-by-pitch test, which ends the
                // swing with the HitByPitch result.
                gameInfo.SetSwing(true);

                if (gameInfo.isHitByPitch)
                {
                    gameInfo.SetHitResult(HitResult.HitByPitch);
                    return false;
                }

                // 배트 충돌 타이밍
                float hitTiming             = (GameGlobal.Inst.swingHitTiming + swingTiming) / gameInfo.ballReachTime;
                Vector3 hitPos              = ball.splineBall.FindPosition(hitTiming);
                Vector2 hitIndicatorPos     = this.hitIndicatorPos;

                // 배트 타이밍
                float pullZ                 = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Pull_Hit);
                float pushZ                 = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Push_Hit);
                float ratioZ                = MatchUtility.Ratio(pullZ, pushZ, hitPos.z, true);
                // newHitTiming = 2 * ratioZ - 1, so ratioZ 0.25 gives -0.5 (toward pull);
                // GameUtil.ConvertTiming turns ratioZ into the SwingTiming stored in gameInfo.
                float newHitTiming          = (ratioZ * 2.0f) - 1.0f;
                gameInfo.SetSwingTiming(GameUtil.ConvertTiming(ratioZ));

                // 배트 존
                HitZone hitZone             = CheckHitZone(newHitTiming, hitPos, hitIndicatorPos);

                // None is a swing and miss; every other zone produces contact.
                if (hitZone == HitZone.None)
                {
                    // 헛스윙
                    return false;
                }
                else
                {
                    // hitOffset is contact minus aim in the zone plane: the Vector3 cast gives the
                    // aim z 0, and the Vector2 parameter drops z again.
                    HitInfo info            = CalcHitInfo( batter, hitPos, hitPos - (Vector3)hitIndicatorPos, newHitTiming, hitZone == HitZone.Fixed, hitZone == HitZone.Foul );
                    gameInfo.SetHitInfo(info);

                    if (!info.active)
                    {
                        return false;
                    }

                    // Unlike a bunt, a swing's hit ball uses the HitInfo values directly and
                    // carries slice.
                    ball.MakeHitBall(info.hitPos, info.LHValue, info.LRValue, info.hitForce, info.hitSlice, info.sliceAngle, info.slicePoint);
                    gameInfo.SetFoul(BallUtility.CheckFoulBall(ball.ballPhysics));
                    gameInfo.SetHitDistance(ball.ballPhysics.GetImpactPosition(0).magnitude);

                    // 타격 결과
                    gameInfo.SetHitResult(GameAct.CalcHitResult(gameInfo, ball.ballPhysics));
                    return true;
                }
            }

            /// <summary>
            /// Fixed is the sweet-spot rectangle, Rand the wider ring where contact is rolled, Foul
            /// a contact that gets foul angles, None a miss.
            /// </summary>
            enum HitZone { None, Fixed, Rand, Foul }

            /// <summary>
            /// A forced miss returns None and a forced hit returns Rand, so the forced HitInfo is
            /// used regardless of aim. Otherwise timing outside -1..1 can only give a foul or a
            /// miss by depth, and in-time swings are judged by the XY offset from the aim.
            /// </summary>
            HitZone CheckHitZone(float hitTiming, Vector3 hitPos, Vector2 hitIndicatorPos)
            {
                // 강제 처리 경우
                if (gameForce.isActive) {
                    if (gameForce.hitForce.isHitMiss) {
                        return HitZone.None;
                    } else {
                        if (gameForce.hitForce.isForceHit) {
                            return HitZone.Rand;
                        }
                    }
                }

                if (hitTiming < -1.0f) {
                    return CheckHitZoneZ(hitPos.z, true);   // 헛스윙 or 파울볼 체크
                }

                if (hitTiming > 1.0f) {
                    return CheckHitZoneZ(hitPos.z, false);  // 헛스윙 or 파울볼 체크
                }

                return CheckHitZoneXY(hitPos, hitIndicatorPos);
            }

            /// <summary>
            /// Depth window in which a mistimed swing still fouls: for pull, strictly between
            /// Pull_Foul_Min and Pull_Foul_Max; for push, strictly between Push_Foul_Max and
            /// Push_Foul_Min.
            /// </summary>
            HitZone CheckHitZoneZ(float hitPosZ, bool isPullHit)
            {
                if (isPullHit) {
                    float pullI = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Pull_Foul_Max);
                    float pullO = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Pull_Foul_Min);
                    if (pullO < hitPosZ && hitPosZ < pullI) {
                        return HitZone.Foul;
                    }
                } else {
                    float pushI = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Push_Foul_Min);
                    float pushO = DefaultCommonTBL.GetData(DefaultCommonData.Distance_Push_Foul_Max);
                    if (pushO < hitPosZ && hitPosZ < pushI) {
                        return HitZone.Foul;
                    }
                }

                return HitZone.None;
            }

            HitZone CheckHitZoneXY(Vector2 hitPos, Vector2 hitIndicatorPos)
            {
                // Offsets are doubled so they compare with full zone widths: contact 0.1 off the
                // aim horizontally fits a fixed zone 0.2 wide.
                float hitOffsetX = Mathf.Abs(hitPos.x - hitIndicatorPos.x) * 2.0f;
                float hitOffsetY = Mathf.Abs(hitPos.y - hitIndicatorPos.y) * 2.0f;

                // 고정 히트 처리
                float fixedWidth = DefaultBatterTBL.GetData(DefaultBatterData.HitZoneWidth);
                float fixedHeight = DefaultBatterTBL.GetData(DefaultBatterData.HitZoneHeight);

                if (hitOffsetX <= fixedWidth && hitOffsetY <= fixedHeight) {
                    return HitZone.Fixed;
                }

                // 랜덤 처리
                float randWidth = DefaultBatterTBL.GetData(DefaultBatterData.RandZoneWidth);
                float randHeight = DefaultBatterTBL.GetData(DefaultBatterData.RandZoneHeight);

                if (hitOffsetX <= randWidth && hitOffsetY <= randHeight) {

                    // A batter who guessed the location skips the contact roll. Otherwise
                    // NormalZoneHittingProb (a fraction, times 100) plus a B_ContactHit bonus is
                    // the percentage chance of making contact at all.
                    if (isPredictionHit == false) {
                        float contactHit    = batter.playerAttribute.GetStat(PlayerDetailStat.B_ContactHit);
                        float hitProb       = DefaultBatterTBL.GetData(DefaultBatterData.NormalZoneHittingProb) * 100.0f;
                        float hitProbMax    = AddBatterTBL.GetData(AddBatterData.Add_NormalZoneHittingProb_Max);
                        float hitProbMin    = AddBatterTBL.GetData(AddBatterData.Add_NormalZoneHittingProb_Min);
                        hitProb             += MatchUtility.LerpByStat(hitProbMin, hitProbMax, contactHit);

                        if (MatchUtility.CheckRandomPer100(hitProb) == false) {
                            return HitZone.None;
                        }
                    }

                    float batControl    = batter.playerAttribute.GetStat(PlayerDetailStat.B_BatControl);
                    float a             = DefaultBatterTBL.GetData(DefaultBatterData.NormalZoneFoulProb) * 100.0f;
                    float aMax          = AddBatterTBL.GetData(AddBatterData.Add_NormalZoneFoulProb_Max);
                    float aMin          = AddBatterTBL.GetData(AddBatterData.Add_NormalZoneFoulProb_Min);
                    a                   += MatchUtility.LerpByStat(aMin, aMax, batControl);

                    // Contact in the ring then becomes a foul with the bat-control-adjusted foul
                    // chance, else a Rand hit.
                    if (MatchUtility.CheckRandomPer100(a)) {
                        return HitZone.Foul;
                    }
                    else {
                        return HitZone.Rand;
                    }
                }

                return HitZone.None;
            }

            /// <summary>
            /// Angles come first because force depends on the vertical angle. The foul adjustment
            /// runs before AdjustHitAngle so a foul angle over 90 is mirrored too, and slice uses
            /// the final angles and force.
            /// </summary>
            HitInfo CalcHitInfo(Player batter, Vector3 hitPos, Vector2 hitOffset, float hitTiming, bool isFixedHit, bool isFoulHit)
            {
                HitInfo info = new HitInfo();

                if ( !GetHitInfoByGameCheat( out info, batter ) && !GetHitInfoByGameForce( out info, batter ) )
                {
                    info.active         = true;
                    info.hitPos         = hitPos;
                    info.LHValue        = CalcHitLHAngle(batter, hitOffset.y, isFixedHit);
                    info.LRValue        = CalcHitLRAngle(batter, hitOffset.x, hitTiming,  isFixedHit);

                    if (isFoulHit)
                        AdjustHitAngleByFoul( ref info );

                    AdjustHitAngle( ref info );
               
                    info.hitForce       = CalcHitForce(batter, pitcher, (Vector2)hitPos, hitOffset, hitTiming, isFixedHit, info.LHValue);
                    info.hitSlice       = true;
                    info.sliceAngle     = BallPhysicsUtil.CalculateHitBallSliceValue(info.LHValue, info.LRValue, info.hitForce, batter.isLeftHand);
                    info.slicePoint     = BallPhysicsUtil.CalculateHitBallSliceTimeRate(info.hitForce);
                }
                return info;
            }

            /// <summary>
            /// Returns false with an empty HitInfo, so the forced check or the normal calculation
            /// always follows.
            /// </summary>
            bool GetHitInfoByGameCheat(out HitInfo hitInfo, Player batter, bool isBunt = false)
            {
                // 강제 설정 체크
                hitInfo = new HitInfo();
                return false;
            }

            /// <summary>
            /// Returning true with active false tells the caller the forced state is a miss, so the
            /// normal calculation is skipped. Only isForceHit without isHitMiss fills in a hit.
            /// </summary>
            bool GetHitInfoByGameForce(out HitInfo hitInfo, Player batter, bool isBunt = false)
            {
                hitInfo = new HitInfo();

                if (!gameForce.isActive)
                    return false;

                if (gameForce.hitForce.isHitMiss)
                    return true;

                if (!gameForce.hitForce.isForceHit)
                    return false;

                hitInfo.active = true;
                hitInfo.hitPos = gameForce.hitForce.hitPosition;
                hitInfo.LHValue = gameForce.hitForce.LHValue;
                hitInfo.LRValue = gameForce.hitForce.LRValue;
                hitInfo.hitForce = gameForce.hitForce.hitForce;

                // Bunts get no slice, matching CalcHitInfoByBunt.
                if (isBunt)
                {
                    hitInfo.hitSlice = false;
                    hitInfo.sliceAngle = 0f;
                    hitInfo.slicePoint = 0f;
                }
                else
                {
                    hitInfo.hitSlice = true;
                    hitInfo.sliceAngle = BallPhysicsUtil.CalculateHitBallSliceValue(hitInfo.LHValue, hitInfo.LRValue, hitInfo.hitForce, batter.isLeftHand);
                    hitInfo.slicePoint = BallPhysicsUtil.CalculateHitBallSliceTimeRate(hitInfo.hitForce);
                }

                return true;
            }

            /// <summary>
            /// Vertical launch angle: alpha is the vertical offset as a fraction of half the zone
            /// height (fixed or random zone), and the angle lerps from the sweet-spot angle toward
            /// the down or up limit. Example: fixed height 0.2 and offset -0.05 give alpha -0.5,
            /// halfway to the down limit. Mathf.Lerp clamps alpha to 0..1, so offsets past the zone
            /// give the limit.
            /// </summary>
            float CalcHitLHAngle(Player batter, float offset, bool isFixedHit)
            {
                float valueH = 0.0f;

                if (isFixedHit) {
                    float zoneH     = DefaultBatterTBL.GetData( DefaultBatterData.HitZoneHeight);
                    float alpha     = 2.0f * offset / zoneH;
                    float batControl= batter.playerAttribute.GetStat(PlayerDetailStat.B_BatControl);
                    float vaSort    = DefaultBatterTBL.GetData( DefaultBatterData.HitBallVAngleSpot);
                   
                    if (alpha < 0.0f)
                    {                        
                        float vaU   = DefaultBatterTBL.GetData( DefaultBatterData.HitBallVAngleSpotHeightDown);
                        float vaMax = AddBatterTBL.GetData(AddBatterData.Add_HitBallVAngleSpotHeightDown_Max);
                        float vaMin = AddBatterTBL.GetData(AddBatterData.Add_HitBallVAngleSpotHeightDown_Min);
                        vaU         += MatchUtility.LerpByStat(vaMin, vaMax, batControl);
                        valueH      = Mathf.Lerp( vaSort, vaU, -alpha );
                    } else {
                        float vaU   = DefaultBatterTBL.GetData( DefaultBatterData.HitBallVAngleSpotHeightUp);
                        float vaMax = AddBatterTBL.GetData(AddBatterData.Add_HitBallVAngleSpotHeightUp_Max);
                        float vaMin = AddBatterTBL.GetData(AddBatterData.Add_HitBallVAngleSpotHeightUp_Min);
                        vaU         += MatchUtility.LerpByStat(vaMin, vaMax, batControl);
                        valueH      = Mathf.Lerp(vaSort, vaU, alpha);
                    }
                } else {
                    float zoneH = DefaultBatterTBL.GetData(DefaultBatterData.RandZoneHeight);
                    float alpha = 2.0f * offset / zoneH;
                    float batControl    = batter.playerAttribute.GetStat(PlayerDetailStat.B_BatControl);
                    float vaSort        = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAngleSpot);
                    if (alpha < 0.0f)
                    {
                        float vaU       = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAngleNormalHeightDown);
                        float vaMax     = AddBatterTBL.GetData(AddBatterData.Add_HitBallVAngleNormalHeightDown_Max);
                        float vaMin     = AddBatterTBL.GetData(AddBatterData.Add_HitBallVAngleNormalHeightDown_Min);
                        vaU             += MatchUtility.LerpByStat(vaMin, vaMax, batControl);

                        valueH          = Mathf.Lerp(vaSort, vaU, -alpha);
                    }
                    else
                    {
                        float vaU       = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAngleNormalHeightUp);
                        float vaMax     = AddBatterTBL.GetData(AddBatterData.Add_HitBallVAngleNormalHeightUp_Max);
                        float vaMin     = AddBatterTBL.GetData(AddBatterData.Add_HitBallVAngleNormalHeightUp_Min);
                        vaU             += MatchUtility.LerpByStat(vaMin, vaMax, batControl);
                        valueH          = Mathf.Lerp(vaSort, vaU, alpha);
                    }
                }
                return valueH;
            }

            /// <summary>
            /// Horizontal angle = timing part plus offset part. Early (negative) timing lerps
            /// toward the pull angle and late timing toward the push angle; the horizontal offset
            /// lerps from 0 toward the in or out limit. Both parts are negated for left-handed
            /// batters. Example: hitTiming -0.5 gives half the pull angle.
            /// </summary>
            float CalcHitLRAngle( Player batter, float offset, float hitTiming, bool isFixedHit )
            {
                float shootAngle        =   0f;
                float pullAngle         =   DefaultBatterTBL.GetData(DefaultBatterData.HitTimingPull);
                float pushAngle         =   DefaultBatterTBL.GetData(DefaultBatterData.HitTimingPush);
                if ( hitTiming < 0f )                
                    shootAngle          =   Mathf.Lerp( 0.0f, pullAngle, -hitTiming );
                else                
                    shootAngle          =   Mathf.Lerp( 0.0f, pushAngle, hitTiming );

                if (batter.isLeftHand)
                    shootAngle          *= -1.0f;

                float horzAngle         =   0f;
                if ( isFixedHit ) {
                    float zoneW         = DefaultBatterTBL.GetData( DefaultBatterData.HitZoneWidth);
                    float alpha         = 2.0f * offset / zoneW;
                    float batControl    = batter.playerAttribute.GetStat(PlayerDetailStat.B_BatControl);

                    if (alpha < 0.0f)
                    {
                        float haI       = DefaultBatterTBL.GetData(DefaultBatterData.HitBallHAngleSpotWidthIn);
                        float haMax     = AddBatterTBL.GetData(AddBatterData.Add_HitBallHAngleSpotWidthIn_Max);
                        float haMin     = AddBatterTBL.GetData(AddBatterData.Add_HitBallHAngleSpotWidthIn_Min);
                        float ha        = MatchUtility.LerpByStat(haMin, haMax, batControl);
                        horzAngle       = Mathf.Lerp(0.0f, haI + ha, -alpha);
                    }
                    else
                    {
                        float haO       = DefaultBatterTBL.GetData(DefaultBatterData.HitBallHAngleSpotWidthOut);
                        float haMax     = AddBatterTBL.GetData(AddBatterData.Add_HitBallHAngleSpotWidthOut_Max);
                        float haMin     = AddBatterTBL.GetData(AddBatterData.Add_HitBallHAngleSpotWidthOut_Min);
                        float ha        = MatchUtility.LerpByStat(haMin, haMax, batControl);
                        horzAngle       = Mathf.Lerp( 0.0f, haO + ha, alpha);
                    }
                }
                else
                {
                    float zoneW         = DefaultBatterTBL.GetData( DefaultBatterData.RandZoneWidth);
                    float alpha         = 2.0f * offset / zoneW;
                    float batControl    = batter.playerAttribute.GetStat(PlayerDetailStat.B_BatControl);

                    if (alpha < 0.0f)
                    {
                        float haI       = DefaultBatterTBL.GetData(DefaultBatterData.HitBallHAngleNormalWidthIn);
                        float haMax     = AddBatterTBL.GetData(AddBatterData.Add_HitBallHAngleNormalWidthIn_Max);
                        float haMin     = AddBatterTBL.GetData(AddBatterData.Add_HitBallHAngleNormalWidthIn_Min);
                        float ha        = MatchUtility.LerpByStat(haMin, haMax, batControl);
                        horzAngle       = Mathf.Lerp( 0.0f, haI + ha, -alpha );
                    }
                    else
                    {
                        float haO       = DefaultBatterTBL.GetData(DefaultBatterData.HitBallHAngleNormalWidthOut);
                        float haMax     = AddBatterTBL.GetData(AddBatterData.Add_HitBallHAngleNormalWidthOut_Max);
                        float haMin     = AddBatterTBL.GetData(AddBatterData.Add_HitBallHAngleNormalWidthOut_Min);
                        float ha        = MatchUtility.LerpByStat(haMin, haMax, batControl);
                        horzAngle       = Mathf.Lerp( 0.0f, haO + ha, alpha );
                    }
                }

                if (batter.isLeftHand)
                    horzAngle         *= -1.0f;

                return shootAngle + horzAngle;
            }

            /// <summary>
            /// Starts from the sweet-spot base power and multiplies seven scales: timing, contact
            /// offset, vertical angle, how far contact lies outside the zone, guess bonus, pitch
            /// power and pitcher-versus-batter correction. ballPower is rolled once here so both
            /// pitch-based scales use the same value.
            /// </summary>
            float CalcHitForce(Player batter, Player pitcher, Vector2 hitPoint, Vector2 hitOffset, float hitTiming, bool isFixedHit, float lh )
            {
                float force = DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerSpot);                

                bool  isFastBall     = MatchUtility.IsFastBall(pitcher, gameInfo.pitchTID);
                float ballPower      = CalcBallPower(pitcher, isFastBall, gameInfo.pitchRelease);
                force                *= GetHitScale_xHitTiming( hitTiming );
                force                *= GetHitScale_xHitPoint( batter, hitOffset, isFixedHit );            	
                force                *= GetHitScale_xHitAngle( lh );             	
                force                *= GetHitScale_xBallHit( hitPoint );
                force                *= GetHitScale_xPredictionHit( batter, isPredictionHit );
                force                *= GetHitScale_xPitchForce( pitcher, ballPower, isFastBall );
                force                *= GetHitScale_xCorrection( batter, pitcher, ballPower, isFastBall, gameInfo.pitchRelease );
                return force;
            }

            float GetHitScale_xHitTiming( float hitTiming )
            {
                // 타격 타이밍에 따른 배율
                float pull = DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerPullBatting);
                float push = DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerPushBatting);
                // hitTiming -1 gives the pull scale, 1 the push scale, 0 the midpoint.
                float scale = Mathf.Lerp(pull, push, (hitTiming + 1.0f) * 0.5f);
                return scale;
            }

            /// <summary>
            /// The horizontal and vertical factors are multiplied. In the fixed zone each lerps
            /// from a B_FollowSwing-based centre value toward its edge value by the normalised
            /// offset; in the random ring each lerps from the sweet-spot edge value toward the
            /// normal-zone edge value by how far past the fixed zone the offset reaches.
            /// </summary>
            float GetHitScale_xHitPoint(Player batter, Vector2 hitOffset, bool isFixedHit)
            {
                // 타격 범위에 따른 배율 처리
                float	batImpact	            =	batter.playerAttribute.GetStat(PlayerDetailStat.B_Impact);
                float	batFollowSwing	        =	batter.playerAttribute.GetStat(PlayerDetailStat.B_FollowSwing);

                // 힛존, 랜덤존 타격 범위 체크
                float   fixedWidth              =	DefaultBatterTBL.GetData(DefaultBatterData.HitZoneWidth);
                float   fixedHeight             =	DefaultBatterTBL.GetData(DefaultBatterData.HitZoneHeight);
                float   randWidth               =	DefaultBatterTBL.GetData(DefaultBatterData.RandZoneWidth);
                float   randHeight              =	DefaultBatterTBL.GetData(DefaultBatterData.RandZoneHeight);

                float	force		            =	0.0f;                     // 최종 타격력
                float	forceH		            =	1.0f;                     // 수평 힘
                float	forceV		            =	1.0f;                     // 수직 힘

                float   minValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpot_Min);
                float   maxValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpot_Max);
                float   forceBasic              =   MatchUtility.LerpByStat(minValue, maxValue, batFollowSwing);
                
                if (isFixedHit)
                {
                    float hFixed                =   2.0f * hitOffset.x / fixedWidth;
                    float vFixed                =   2.0f * hitOffset.y / fixedHeight;
                    // Relational < binds before ==, so this is isLeftHand == (hFixed < 0): the Out
                    // side is a right-hander's non-negative offset or a left-hander's negative
                    // one, mirroring by hand.
                    if (batter.isLeftHand == hFixed < 0.0f)
                    {
                        float maxWidthValue     =   DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerSpotWidthOut);
                        maxValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotWidthOut_Max);
                        minValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotWidthOut_Min);

                        forceH                  =   Mathf.Lerp(forceBasic, maxWidthValue * MatchUtility.LerpByStat(minValue, maxValue, batImpact), Mathf.Abs(hFixed));
                    }
                    else
                    {
                        float minWidthValue     =   DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerSpotWidthIn);
                        maxValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotWidthIn_Max);
                        minValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotWidthIn_Min);

                        forceH                  =   Mathf.Lerp(forceBasic, minWidthValue * MatchUtility.LerpByStat(minValue, maxValue, batImpact), Mathf.Abs(hFixed));
                    }                    
                    
                    float basicHeight           =   DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerSpotHeight);
                    maxValue                    =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotHeight_Max);
                    minValue                    =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotHeight_Min);
                    forceV                      =   Mathf.Lerp(forceBasic, basicHeight * MatchUtility.LerpByStat(minValue, maxValue, batImpact), Mathf.Abs(vFixed));
                }
                else
                {
                    // redge is the part of the doubled offset beyond the fixed width; dividing by
                    // the ring width maps the ring to 0..1. Example: fixed 0.2, rand 0.4, offset
                    // 0.15 give redge 0.1 and hRand 0.5.
                    float redge                 =   Mathf.Max(0.0f, 2.0f * Mathf.Abs(hitOffset.x) - fixedWidth);
                    float hRand                 =   redge / (randWidth - fixedWidth);
                    float vRand                 =   Mathf.Max(0.0f, 2.0f * Mathf.Abs(hitOffset.y) - fixedHeight) / (randHeight - fixedHeight);
                    if (batter.isLeftHand == hitOffset.x < 0.0f)
                    {
                        float spotWidthValue    =   DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerSpotWidthOut);
                        maxValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotWidthOut_Max);
                        minValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotWidthOut_Min);
                        float spotForce         =   spotWidthValue * MatchUtility.LerpByStat(minValue, maxValue, batImpact);

                        float maxWidthValue     =   DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerNormalWidthOut);
                        maxValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerNormalWidthOut_Max);
                        minValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerNormalWidthOut_Min);
                        forceH                  =   Mathf.Lerp(spotForce, maxWidthValue * MatchUtility.LerpByStat(minValue, maxValue, batImpact), Mathf.Abs(hRand));
                    }
                    else
                    {
                        float spotWidthValue    =   DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerSpotWidthIn);
                        maxValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotWidthIn_Max);
                        minValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotWidthIn_Min);
                        float spotForce         =   spotWidthValue * MatchUtility.LerpByStat(minValue, maxValue, batImpact);

                        float minWidthValue     =   DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerNormalWidthIn);
                        maxValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerNormalWidthIn_Max);
                        minValue                =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerNormalWidthIn_Min);
                        forceH                  =   Mathf.Lerp(spotForce, minWidthValue * MatchUtility.LerpByStat(minValue, maxValue, batImpact), Mathf.Abs(hRand));
                    }

                    float spotHeight            =   DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerSpotHeight);
                    maxValue                    =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotHeight_Max);
                    minValue                    =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerSpotHeight_Min);
                    float spotForceV            =   spotHeight * MatchUtility.LerpByStat(minValue, maxValue, batImpact);

                    float basicHeight           =   DefaultBatterTBL.GetData(DefaultBatterData.HitBallPowerNormalHeight);
                    maxValue                    =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerNormalHeight_Max);
                    minValue                    =   AddBatterTBL.GetData(AddBatterData.Add_HitBallPowerNormalHeight_Min);
                    forceV                      =   Mathf.Lerp(spotForceV, basicHeight * MatchUtility.LerpByStat(minValue, maxValue, batImpact), Mathf.Abs(vRand));
                }
                
                force                           =   forceH * forceV;
                return force;
            }

            /// <summary>
            /// Bands are checked from the extremes inward: below -10 and above 30 degrees get table
            /// scales, while -10 to 30 keeps 1. Example: lh -35 skips the -50 and -40 tests and
            /// lands in the Minus30 band.
            /// </summary>
            float GetHitScale_xHitAngle(float lh)
            {
                float scale = 1f;

                if (lh < -50.0f) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerMinus50);
                }
                else if (lh < -40.0f) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerMinus40);
                }
                else if (lh < -30.0f) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerMinus30);
                }
                else if (lh < -20.0f) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerMinus20);
                }
                else if (lh < -10.0f) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerMinus10);
                }
                else if (90.0f < lh) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerPlus90);
                }
                else if (80.0f < lh) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerPlus80);
                }
                else if (70.0f < lh) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerPlus70);
                }
                else if (60.0f < lh) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerPlus60);
                }
                else if (50.0f < lh) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerPlus50);
                }
                else if (40.0f < lh) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerPlus40);
                }
                else if (30.0f < lh) {
                    scale = DefaultBatterTBL.GetData(DefaultBatterData.HitBallVAnglePowerPlus30);
                }
                return scale;
            }

            /// <summary>
            /// Contact outside the strike zone loses force by band; offset is the larger overshoot
            /// past the zone edge, and inside the zone it is not positive, so the scale stays 1.
            /// </summary>
            float GetHitScale_xBallHit(Vector2 hitPoint)
            {
                float force = 1f;

                float dx = Mathf.Abs(hitPoint.x - MatchUtility.strikeZoneCenter.x);
                float dy = Mathf.Abs(hitPoint.y - MatchUtility.strikeZoneCenter.y);
                float offsetX = dx - MatchUtility.strikeZoneSize.width * 0.5f;
                float offsetY = dy - MatchUtility.strikeZoneSize.height * 0.5f;
                float offset = Mathf.Max(offsetX, offsetY);

                if (0 < offset) {
                    if (offset < DefaultCommonTBL.GetData(DefaultCommonData.Ball_Distance_Area1)) {
                        force = DefaultCommonTBL.GetData(DefaultCommonData.Ball_Area1_Decrease);
                    }
                    else if (offset < DefaultCommonTBL.GetData(DefaultCommonData.Ball_Distance_Area2)) {
                        force = DefaultCommonTBL.GetData(DefaultCommonData.Ball_Area2_Decrease);
                    }
                    else if (offset < DefaultCommonTBL.GetData(DefaultCommonData.Ball_Distance_Area3)) {
                        force = DefaultCommonTBL.GetData(DefaultCommonData.Ball_Area3_Decrease);
                    }
                    else if (offset < DefaultCommonTBL.GetData(DefaultCommonData.Ball_Distance_Area4)) {
                        force = DefaultCommonTBL.GetData(DefaultCommonData.Ball_Area4_Decrease);
                    }
                    else {
                        force = DefaultCommonTBL.GetData(DefaultCommonData.Ball_Area5_Decrease);
                    }
                }

                return force;
            }

            float GetHitScale_xPredictionHit( Player batter, bool isPredictionHit )
            {                
                if ( !isPredictionHit )                
                    return 1f;                

                float force = 1f;
               
                CalcPredictionHitOfSwing( batter, ref force );
                return force;                
            }   

            /// <summary>
            /// Scale is 1 minus the pitch's power reduction, from separate fastball and
            /// breaking-ball tables; a reduction of 0.2 leaves 0.8 of the force.
            /// </summary>
            float GetHitScale_xPitchForce( Player pitcher, float ballPower, bool isFastBall )
            {
                float force = 1f;

                if ( isFastBall )
                {
                    float a                 = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingFastBallPowerDefault);
                    float aMax              = AddPitcherTBL.GetData(AddPitcherData.Add_FastBallPower_Max);
                    float aMin              = AddPitcherTBL.GetData(AddPitcherData.Add_FastBallPower_Min);
                    a                       += MatchUtility.LerpByStat(aMin, aMax, ballPower);
                    force                   = 1f - a;
                }
                else
                {
                    float a                 = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingBreakingBallPowerDefault);
                    float aMax              = AddPitcherTBL.GetData(AddPitcherData.Add_BreakingBallPower_Max);
                    float aMin              = AddPitcherTBL.GetData(AddPitcherData.Add_BreakingBallPower_Min);
                    a                       += MatchUtility.LerpByStat(aMin, aMax, ballPower);
                    force                   = 1f - a;
                }
                return force;
            }

            /// <summary>
            /// Scales by 1 + limit * CorrectionStatVS(ballPower, B_Impact), with the limit chosen
            /// by fastball or breaking ball.
            /// </summary>
            float GetHitScale_xCorrection( Player batter, Player pitcher, float ballPower, bool isFastBall, PitchRelease pitchRelease )
            {
                float force     = 1f;
                float batImpact = batter.playerAttribute.GetStat(PlayerDetailStat.B_Impact);

                float a         = !isFastBall ? CorrectionStatValueTBL.GetData(CorrectionStatValueData.HittedBreakingBallSpeed_Limit) * 0.01f : CorrectionStatValueTBL.GetData(CorrectionStatValueData.HittedFastBallSpeed_Limit) * 0.01f;
                float aBVP      = MatchUtility.CorrectionStatVS( ballPower, batImpact );
                force           *= 1f + (a * aBVP);
                return force;
            }

            // 파울볼 보정                        
            void AdjustHitAngleByFoul(ref HitInfo hitInfo)
            {                
                // A back-net roll replaces the vertical angle; otherwise a pull-side (negative LR)
                // foul or a push-side foul replaces the horizontal angle within its range.
                float wait      = DefaultBatterTBL.GetData(DefaultBatterData.NormalZoneFoulProbBackNet) * 100.0f;
                if (MatchUtility.CheckRandomPer100(wait)) {                    
                    float minvalue  = DefaultBatterTBL.GetData(DefaultBatterData.FoulBackNetPlusAngleDefaultV);
                    float maxvalue  = DefaultBatterTBL.GetData(DefaultBatterData.FoulBackNetPlusAngleVMax);
                    hitInfo.LHValue = UnityEngine.Random.Range(minvalue, maxvalue);

                } else if (hitInfo.LRValue < 0.0f) {
                    float minvalue  = DefaultBatterTBL.GetData(DefaultBatterData.FoulPullPlusAngleDefaultH);
                    float maxvalue  = DefaultBatterTBL.GetData(DefaultBatterData.FoulPullPlusAngleHMax);
                    hitInfo.LRValue = UnityEngine.Random.Range(minvalue, maxvalue);

                } else {
                    float minvalue  = DefaultBatterTBL.GetData(DefaultBatterData.FoulPushPlusAngleDefaultH);
                    float maxvalue  = DefaultBatterTBL.GetData(DefaultBatterData.FoulPushPlusAngleHMax);
                    hitInfo.LRValue = UnityEngine.Random.Range(minvalue, maxvalue);
                }
            }

            /// <summary>
            /// A vertical angle above 90 means the ball passes vertical, so the horizontal angle is
            /// mirrored: 100 becomes -80, -120 becomes 60 and 30 becomes -30.
            /// </summary>
            void AdjustHitAngle( ref HitInfo hitInfo )
            {
                if (hitInfo.LHValue <= 90.0f) 
                    return;

                float angle = hitInfo.LRValue;
                if (90.0f < angle) {
                    angle -= 180.0f;
                } else if (angle < -90.0f) {
                    angle += 180.0f;
                } else {
                    angle *= -1.0f;
                }
                hitInfo.LRValue = angle;
            }

            /// <summary>
            /// Power is random between the stat reduced by the rand fraction plus a P_Balance bonus
            /// and the full stat; a Fail release multiplies it by a careless factor, and LimitStat
            /// bounds the result. Example: stat 80 with a total fraction 0.1 rolls within 72..80.
            /// </summary>
            float CalcBallPower(Player pitcher, bool fastBall, PitchRelease pitchRelease)
            {
                float power     =  !fastBall ? pitcher.playerAttribute.GetStat(PlayerDetailStat.P_BallPower_Others) : pitcher.playerAttribute.GetStat(PlayerDetailStat.P_BallPower_FastBall);
                float focus     = pitcher.playerAttribute.GetStat(PlayerDetailStat.P_Balance);

                float power_Focus_Per   = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingBallPowerRand);
                float pfpMax            = AddPitcherTBL.GetData(AddPitcherData.Add_PitchingBallPowerRand_Max);
                float pfpMin            = AddPitcherTBL.GetData(AddPitcherData.Add_PitchingBallPowerRand_Min);
                float pfp               = MatchUtility.LerpByStat(pfpMin, pfpMax, focus);

                power           = UnityEngine.Random.Range(power *(1.0f - (power_Focus_Per + pfp)), power);

                if (pitchRelease == PitchRelease.Fail)
                {
                    float batchPitch    = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingCarelessPitchBallPower);                    
                    power               *= batchPitch;
                }
                                    
                return GameGlobal.LimitStat(power);
            }
            #endregion
            //=================================================================
        }
    }
}
