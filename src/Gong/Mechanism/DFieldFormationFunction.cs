/*
 * Static travel-time and target-position helpers for fielders. Three time helpers divide a
 * distance by a fixed DDefine speed, and Calc_SafeZoneSpeed divides by the player's
 * Safe_Speed_By_Dist. DFieldFormationBehaviour adds these to start times to get end times.
 * CalcRelayPos chooses a relay spot between the mound and the catch point, limited by how far the
 * player can move before the catch. The hustle helpers read the shared defense manager's ball and
 * hit-catch state. One picks an outfielder's run target. The other two decide whether a fielder
 * other than the designated catcher can reach the ball's nearest point, and if so return that
 * point and time.
 */
using UnityEngine;

namespace Gong.Mechanism {
    public class DFieldFormationFunction {

        /// <summary>
        /// Height difference counts here because y is not cleared; 6 m takes 5 s.
        /// </summary>
        public static float Calc_Walk( Vector3 start, Vector3 end ) {
            return Vector3.Distance( start, end ) / DDefine.WalkSpeed;
        }

        public static float Calc_SpeedBaseCover( Vector3 start, Vector3 end ) {
            // Clearing y on these struct copies leaves only horizontal distance, so 15 m at 5 m/s
            // takes 3 s.
            start.y = end.y = 0;
            return Vector3.Distance( start, end ) / DDefine.Base_Cover_Speed_Best;
        }

        public static float Calc_WalkBaseCover( Vector3 start, Vector3 end ) {
            return Vector3.Distance( start, end ) / DDefine.Base_Cover_Speed_Walk;
        }

        public static float Calc_SafeZoneSpeed( Vector3 start, Vector3 end, DPlayer p ) {
            float distance = Vector3.Distance( start, end );
            // The speed depends on the distance itself. A zero distance with a non-zero speed
            // returns 0 s.
            var speed = p.Safe_Speed_By_Dist( distance );

            return ( distance / speed );
        }

        /// <summary>
        /// 중계 플레이 위치 얻기
        /// </summary>
        /// <param name="StartTime">포지션 모션 시작 시간</param>
        /// <param name="CatchTime">공받는 시간</param>
        /// <param name="relayTarget">타겟 타입</param>
        /// <param name="CatchPos">공 잡는 위치</param>
        public static Vector3 CalcRelayPos( DPlayer relayPlayer, float StartTime, E_PLAYER_POSITION relayTarget, float CatchTime, Vector3 CatchPos ) {

            // Sample Time
            float SampleTime = CatchTime - StartTime;
            // Negative available time is clamped to 0. Anything under 1 s then returns the current
            // position.
            SampleTime = ( SampleTime < 0 ) ? 0 : SampleTime;

            // 이동 가능 시간이 1초 미만이면 현재 포지션 그대로 사용
            Vector3 pos = relayPlayer.FootStepPos;
            Vector3 retPos = Vector3.zero;

            if ( SampleTime < 1 ) {
                return pos;
            }

            // 중계액션 정의
            Vector3 moundPos = new Vector3( 0, 0, DDefine.Mound_Dist );
            // One point lies 30 m from the mound toward the catch, the other 30 m from the catch
            // toward the mound, and the one nearer the mound wins. For a catch at z 80 on the
            // centre line, these are z 48.8 (30 m from the mound) and z 50 (31.2 m), so z 48.8 is
            // chosen.
            Vector3 toMoundPos = Vector3.Normalize( CatchPos - moundPos ) * DDefine.Relay_Dist_From_Mound + moundPos;
            Vector3 fromCatchPos = Vector3.Normalize( moundPos - CatchPos ) * DDefine.Relay_Dist_From_Catcher + CatchPos;

            // 마운드-> 캐쳐거리
            if ( Vector3.Distance( moundPos, toMoundPos ) > Vector3.Distance( moundPos, fromCatchPos ) ) {
                retPos = fromCatchPos;
            } else {
                retPos = toMoundPos;
            }

            // 이동 가능거리 체크 (베이스 커버 슬로우 속도 기준)
            Vector3 fullPowerPos = Vector3.Normalize( retPos - pos ) * DDefine.Base_Cover_Speed_Slow * SampleTime + pos;
            // The reachable distance is Base_Cover_Speed_Slow (3 m/s) times SampleTime. With 2 s
            // available that is 6 m, so a spot 20 m away is pulled back to 6 m along the same
            // line.
            if ( Vector3.Distance( pos, fullPowerPos ) < Vector3.Distance( pos, retPos ) ) {
                retPos = fullPowerPos;
            }

            return retPos;
        }

        public static Vector3 CalcOutfielderHustlePos( DPlayer player, BallPhysics ball, DHitCatchManager hitCatchManager ) {

            // When the hit-catch manager is not set up, the fallback is the ball's first bounce
            // impact position.
            if ( hitCatchManager.SetupDone ) {
                // 타구 정보가 유효 하면. 타구 정보 사용
                Vector3 hustlePos = Utility.ExtendVector( Vector3.zero, hitCatchManager.CatchPos, 2f );

                // 내야수면 타구에서 조금 뒤로 빠지는 정도.
                if ( Utility.IsInFielder( hitCatchManager.CatchPlayerRole ) ) {
                    hustlePos = Utility.ExtendVector( Vector3.zero, hitCatchManager.CatchPos, 10f );
                    hustlePos = Utility.ExtendVector( player.FootStepPos, hustlePos, -5f );
                }

                // 선수와 타구 거리가 멀면
                if ( Vector3.Distance( player.FootStepPos, hitCatchManager.CatchPos ) > DDefine.Hustle_Ball_Distance_Max * 2 ) {
                    // This runs after the infielder adjustment. When the player is more than 10 m
                    // (twice Hustle_Ball_Distance_Max of 5) from the catch point, this result
                    // replaces the earlier one.
                    hustlePos = Utility.ExtendVector( player.FootStepPos, hitCatchManager.CatchPos, -10f );     // 선수보다 10미터 떨어진 위치로 한다.
                }

                // 펜스 밖으로 나간 위치면 펜스 안쪽으로 정함.
                if ( hustlePos.magnitude > 90 ) {
                    // 허슬 목표 좌표
                    RaycastHit hit;

                    // Only targets more than 90 m from the origin are checked. The ray runs from
                    // the player toward the target against the VisCollision layer, and its length
                    // is the distance plus 1 m. If nothing is hit, the far target is kept.
                    Vector3 target = hustlePos;
                    Vector3 start = player.FootStepPos;
                    // Both ends are raised to 0.2 m so the ray runs level just above the ground.
                    start.y = target.y = 0.2f;

                    // GroundPlane은 제외한(벽) Layermask
                    var layerMask = CalculateUtility.MakeLayer( GameObjectLayer.VisCollision );

                    if ( Physics.Raycast( start, target - start, out hit, Vector3.Distance( start, target ) + 1f, layerMask ) ) {
                        hustlePos = hit.point;
                        hustlePos.y = 0;

                        hustlePos = Utility.ExtendVector( player.FootStepPos, hustlePos, -1f );                   // 선수와 1미터 남게 설정.
                    }
                }

                return hustlePos;
            } else {
                return ball.GetBallBounceItem( 0 ).GetImpactPos();
            }
        }


        /// <summary>
        /// 내/외야수 허슬 플레이 조건 체크.
        /// </summary>
        public static bool CalcInfielderHustle( DPlayer player, out Vector3 hustlePos, out float ballTime ) {

            hustlePos = Vector3.zero;
            ballTime = -1;

            // Fails, with hustlePos zero and ballTime -1, when there is no set-up catch, no
            // catcher, no player, or the player is the catcher.
            if ( Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.SetupDone == false ) {
                return false;
            }

            DPlayer CatchPlayer = Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchPlayer;

            if ( null == CatchPlayer ) {
                return false;
            }

            if ( null == player ) {
                return false;
            }

            if ( player == CatchPlayer ) {
                return false;
            }

            // 타구 마지막 시간 체크
            float maxTime = Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.Time - Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.MotionData.MotionTime;
            // maxTime is the catch time minus the catching motion time, capped by MoveEndTime. For
            // example, Time 3.0 and MotionTime 0.6 give 2.4, which a MoveEndTime of 2.0 caps to
            // 2.0.
            float allTime = Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.MoveEndTime;

            if ( maxTime > allTime ) {
                maxTime = allTime;
            }

            Vector3 ballCatchPos;
            float ballTimeL;

            // 벨런스 체크.  현재 수비수 위치에서 가장 가까운 좌표 및. 시간을 얻기.
            if ( CalculateUtility.GetNearestPosition( Instance.DEFENSE_MANAGER.Ball, player.GetPlayerPosNoY(), out ballCatchPos, out ballTimeL ) ) {

                // 조건에 맞는지 체크.
                Vector3 overpassPos = Instance.DEFENSE_MANAGER.Ball.GetPosition( ballTimeL );
                // A ball higher than 3 m at its nearest point rules out a hustle.
                if ( overpassPos.y > DDefine.Hustle_Ball_Height_Max ) {
                    return false;
                }

                overpassPos.y = 0;

                // 허슬조건 (1.거리로 체크, 2.시간으로 체크)
                float distance = Vector3.Distance( overpassPos, player.GetPlayerPosNoY() );
                // Travel time at the player's safe speed for this distance, plus Pitcher_Delay
                // (0.15 s) while the player is on delay.
                float totalTime = distance / player.Safe_Speed_By_Dist( distance );

                // 딜레이중이면 딜레이 시간 추가.
                if ( player.OnDelay ) {
                    totalTime += DDefine.Pitcher_Delay;
                }

                // Succeeds only when the travel time lies strictly between the ball's
                // nearest-point time and maxTime. For example, ballTimeL 0.8, travel 1.2 and
                // maxTime 2.0 return true.
                if ( totalTime < maxTime && totalTime > ballTimeL ) {
                    ballTime = ballTimeL;
                    hustlePos = overpassPos;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 투수의 라인드라이브 대응 조건 체크
        /// </summary>
        public static bool CalcPitcherLinedriveHustle( DPlayer player, out Vector3 hustlePos, out float ballTime ) {

            // The early rejections match CalcInfielderHustle and leave the same default outputs.
            hustlePos = Vector3.zero;
            ballTime = -1;

            if ( Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.SetupDone == false ) {
                return false;
            }

            DPlayer CatchPlayer = Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchPlayer;

            if ( null == CatchPlayer ) {
                return false;
            }

            if ( null == player ) {
                return false;
            }

            if ( player == CatchPlayer ) {
                return false;
            }

            Vector3 ballCatchPos;
            float ballTimeL;

            // 벨런스 체크.  현재 수비수 위치에서 가장 가까운 좌표 및. 시간을 얻기.
            if ( CalculateUtility.GetNearestPosition( Instance.DEFENSE_MANAGER.Ball, player.GetPlayerPosNoY(), out ballCatchPos, out ballTimeL ) ) {
                // 판정 로직 체크.
                Vector3 overpassPos = Instance.DEFENSE_MANAGER.Ball.GetPosition( ballTimeL );
                Vector3 defPos = player.FootStepPos;
                Vector3 tempOverPass = overpassPos;

                tempOverPass.y = 0;

                // All three must hold: horizontal distance within 1.5 m, height below 2.25 m
                // (Height_High_Catch_Height 225 cm / 100), and nearest-point time within 0.1 to
                // 1.0 s. A ball passing 1 m to the side at 1.4 m height after 0.5 s qualifies.
                if ( Vector3.Distance( tempOverPass, defPos ) <= DDefine.LineDrive_Hustle_Distance_Max &&
                     overpassPos.y < ( DDefine.Height_High_Catch_Height / 100f ) &&
                     ballTimeL >= DDefine.LineDriveMinTime && ballTimeL <= DDefine.LineDriveMaxTime ) {

                    ballTime = ballTimeL;
                    // Unlike CalcInfielderHustle, this keeps the ball's y.
                    // Hustle_LineDrive_Pitcher's Setup reads that y as the catch height when it is
                    // passed as the target.
                    hustlePos = overpassPos;

                    return true;
                }
            }

            return false;
        }
    }
}
