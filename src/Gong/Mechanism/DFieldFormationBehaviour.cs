/*
 * Holds one scheduled fielder action: its kind, player, start time, end position and expected end
 * time, plus an integer parameter. The constructor passes everything to Setup, which flattens the
 * target onto the ground. For some kinds, Setup replaces a zero or negative start with a default
 * delay. It then derives endTime from startTime plus either a travel time from
 * DFieldFormationFunction or a fixed length. For the two pitcher reactions, Setup picks an
 * animation variant from the target position, handedness, ball height and sometimes a coin flip.
 * It stores that choice in parameter as a FIELD_FORMATION_BEHAVIOUR value cast to int.
 */
using UnityEngine;

namespace Gong.Mechanism {
    public class DFieldFormationBehaviour {
        public FIELD_FORMATION_BEHAVIOUR actionType;
        public DPlayer Player;
        public float startTime;
        public Vector3 endPos;
        /// <summary>
        /// Stop_Dash_To_Ball and Go_Dugout never set this. Look_Hit_Ball sets neither this nor
        /// endPos, so those fields keep their default values.
        /// </summary>
        public float endTime;
        /// <summary>
        /// Defaults to -1 from the constructor. The pitcher cases in Setup may overwrite it with
        /// the motion they choose.
        /// </summary>
        public int parameter { get; private set; }
        /// <summary>
        /// Setup sets this to float.MaxValue, and nothing in this class lowers it.
        /// </summary>
        public float NeverPlayAfter;
        public bool needPlayAction;

        /// <summary>
        /// The default param of -1 makes Hustle_LineDrive_Pitcher choose its motion from height.
        /// Look_Hit_Ball_Pitcher makes an automatic choice only for 0.
        /// </summary>
        public DFieldFormationBehaviour( DPlayer p, FIELD_FORMATION_BEHAVIOUR action, Vector3 targetPos, float StartTime, int param = -1 ) {
            Setup( p, action, targetPos, StartTime, param );
        }

        /// <summary>
        /// Behaviour 설정
        /// </summary>
        private void Setup( DPlayer p, FIELD_FORMATION_BEHAVIOUR action, Vector3 targetPos, float StartTime, int param ) {

            // 시작됐는지 체크 시간
            NeverPlayAfter = float.MaxValue;

            // 목표 높이(cm)
            float targetHeight = targetPos.y * 100;

            // Vector3 is a struct, so clearing y changes only this local copy. The height was
            // already saved in centimetres, so a y of 1.6 becomes targetHeight 160.
            targetPos.y = 0;
            needPlayAction = true;

            Player = p;
            actionType = action;
            startTime = StartTime;
            parameter = param;

            switch ( actionType ) {
                case FIELD_FORMATION_BEHAVIOUR.Cover_To_Base:                   // 0. 베이스 커버 따로 움직이게 함.
                    // A start of zero or less becomes Default_Base_Cover_Delay (0.1 s). The same
                    // rule is used for Look_Hit_Ball, Dash_To_Ball and Move_To_Relay.
                    if ( startTime <= 0 ) {
                        startTime = DDefine.Default_Base_Cover_Delay;
                    }

                    // 이미 도착해 있으면.
                    if ( Vector3.Distance( Player.FootStepPos, targetPos ) < 1f ) {
                        // When the player is closer than 1 m to the target, they stay where they
                        // are and the action ends as it starts.
                        endPos = Player.FootStepPos;
                        endTime = startTime;
                    } else {
                        endPos = Utility.ExtendVector( Player.FootStepPos, targetPos, -1 );      // targetPos에서 -1. 살짝 베이스보다 앞에서 서라는 의미.
                        // Travel time is distance divided by the player's Safe_Speed_By_Dist for
                        // that distance.
                        endTime = startTime + DFieldFormationFunction.Calc_SafeZoneSpeed( Player.GetFootStepPos(), endPos, Player );
                    }

                    break;

                case FIELD_FORMATION_BEHAVIOUR.Cover_Near_Base:                 // 1. 가까운 베이스 커버
                    if ( startTime <= 0 ) {
                        startTime = DDefine.Default_Base_Cover_Delay;
                    }

                    endPos = targetPos;
                    endTime = startTime + DFieldFormationFunction.Calc_SafeZoneSpeed( Player.GetFootStepPos(), endPos, Player );
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Cover_To_Base_Full_Speed:        // 2. 베이스 커버 따로 움직이게 함.
                    endPos = targetPos;
                    // Uses horizontal distance at 5 m/s, so 20 m takes 4 s. No default delay is
                    // applied, so a start of 0 stays 0.
                    endTime = startTime + DFieldFormationFunction.Calc_SpeedBaseCover( Player.GetFootStepPos(), endPos );
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Approching_Base:                 // 3. 베이스 접근.
                    endPos = targetPos;
                    // Fixed duration of Approching_Base_Time (0.5 s), whatever the distance.
                    endTime = startTime + DDefine.Approching_Base_Time;
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Base_Hold_Ready:         // 4. Delay 타임에 들어감.
                    endPos = targetPos;
                    // Zero duration: the action ends the moment it starts.
                    endTime = startTime;
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Look_Hit_Ball:         // 5. 타구 방향 바라보기. 
                    // Only the start time is adjusted here.
                    if ( startTime <= 0 ) {
                        startTime = DDefine.Default_Base_Cover_Delay;
                    }
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Jog_Near_Base:       // 6. 베이스 커버시 거리가 가까우면 조깅함.
                    endPos = targetPos;
                    // Moves at Base_Cover_Speed_Walk (2.5 m/s), so 10 m takes 4 s.
                    endTime = startTime + DFieldFormationFunction.Calc_WalkBaseCover( Player.GetFootStepPos(), endPos );
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Walk_Near_Base:      // 7. 베이스 커버시 거리가 가까우면 걸어감.
                    endPos = targetPos;
                    // Moves at WalkSpeed (1.2 m/s), so 6 m takes 5 s.
                    endTime = startTime + DFieldFormationFunction.Calc_Walk( Player.GetFootStepPos(), endPos );
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Dash_To_Ball:       // 8. 잡을 타구로 달려감. 
                    if ( startTime <= 0 ) {
                        startTime = DDefine.Default_Base_Cover_Delay;
                    }

                    endPos = targetPos;
                    endTime = startTime + DFieldFormationFunction.Calc_SafeZoneSpeed( Player.GetFootStepPos(), endPos, Player );
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Hustle_To_Ball:       // 9. 잡을 타구로 달려감. 
                    if ( startTime <= 0 ) {
                        // A negative start is clamped to 0 with no added delay, unlike
                        // Dash_To_Ball, which waits 0.1 s.
                        startTime = 0;
                    }

                    endPos = targetPos;
                    endTime = startTime + DFieldFormationFunction.Calc_SafeZoneSpeed( Player.GetFootStepPos(), endPos, Player );
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Hustle_To_Ball_Action:       // 10. 허슬플레이
                    endPos = targetPos;
                    // Fixed 1 s duration for the hustle motion.
                    endTime = startTime + 1f;
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Look_Hit_Ball_Pitcher:       // 11. 타구 방향을 바라봄. 
                    {
                        endPos = targetPos;

                        // 1 selects the line-drive branch. Any other value takes the default
                        // branch, but only 0 triggers an automatic choice. Other values, -1
                        // included, are kept as given, with a 5 s duration.
                        switch ( parameter ) {
                            case 1:                 // 라인 드라이브
                                endTime = startTime + 4f;

                                // The side is taken from the sign of x, and left-handers get the
                                // mirrored motion.
                                if ( endPos.x > 0 ) {
                                    parameter = ( Player.isLeftHand == false ) ? (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Right_Start : (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Left_Start;
                                } else {
                                    parameter = ( Player.isLeftHand == false ) ? (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Left_Start : (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Right_Start;
                                }

                                break;

                            default:                // 일반 타구

                                endTime = startTime + 5f;

                                if ( parameter == 0 ) {

                                    // A target with z below 20 takes the ground-ball choices, and
                                    // one within 15 m of the origin gives Pitcher_Turn_Back.
                                    if ( endPos.z < 20f ) {
                                        if ( endPos.magnitude < 15f ) {
                                            parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Turn_Back;
                                        } else {
                                            // 땅볼 방향
                                            float angleRate = endPos.x / endPos.z;

                                            // angleRate is x/z. For example, x 12 and z 8 give
                                            // 1.5, which is above 1, so a right-hander looks
                                            // right. If z is 0 and x is not, the float division
                                            // gives ±Infinity, which lands in one of the outer
                                            // branches.
                                            if ( angleRate > 1 ) {
                                                parameter = ( Player.isLeftHand == false ) ? (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Right_End :
                                                                                                        (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Left_End;
                                            } else if ( angleRate < -1 ) {
                                                parameter = ( Player.isLeftHand == false ) ? (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Left_End :
                                                                                                (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Right_End;
                                            } else {
                                                parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Turn_Back;
                                            }
                                        }
                                    } else {
                                        // 뜬공 방향
                                        if ( endPos.x > 0 ) {
                                            // 우익수 쪽.
                                            if ( Player.isLeftHand == true ) {
                                                // Random.Range(0f, 2f) < 1f picks one of the two
                                                // variants with roughly even odds.
                                                parameter = ( UnityEngine.Random.Range( 0f, 2f ) < 1f ) ? (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Outfield_Start :
                                                                                                        (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Outfield_Start_Right_Left;
                                            } else {
                                                parameter = ( UnityEngine.Random.Range( 0f, 2f ) < 1f ) ? (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Right_Outfield_Start :
                                                                                                        (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Right_Start_Left;
                                            }
                                        } else {
                                            if ( Player.isLeftHand == true ) {
                                                parameter = ( UnityEngine.Random.Range( 0f, 2f ) < 1f ) ? (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Right_Outfield_Start :
                                                                                                        (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Right_Start_Left;
                                            } else {
                                                parameter = ( UnityEngine.Random.Range( 0f, 2f ) < 1f ) ? (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Outfield_Start :
                                                                                                        (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Look_Outfield_Start_Right_Left;
                                            }
                                        }
                                    }
                                }

                                break;
                        }


                        break;
                    }

                case FIELD_FORMATION_BEHAVIOUR.Hustle_LineDrive_Pitcher:    // 12. 라인 드라이브 허슬.
                    {
                        endPos = targetPos;
                        endTime = startTime + 3f;
                        // Height above the player's feet in cm. A target at 1.8 m over feet at 0
                        // gives 180, which is above Waist_Hight_Catch_Height (150), so a high
                        // motion is used.
                        float height = targetHeight - ( Player.FootStepPosY.y * 100 );

                        // A non-negative parameter supplied by the caller is kept unchanged.
                        if ( parameter < 0 ) {

                            // 높이로 판정
                            if ( height > DDefine.Waist_Hight_Catch_Height ) {
                                float random = UnityEngine.Random.Range( 0f, 2f );

                                parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Hustle_High;
                                if ( random < 1f ) {
                                    parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Hustle_High_Left;
                                }
                            } else if ( height > DDefine.Low_Catch_Height ) {
                                // The lateral offset is negated for left-handers so one set of
                                // thresholds serves both. For a right-hander, 0.8 m gives
                                // Pitcher_Hustle_Right, 0.3 m gives Right_Step, and 0 or less
                                // gives Left.
                                float xPos = ( endPos.x - Player.FootStepPos.x ) * ( ( Player.isLeftHand == false ) ? 1 : -1 );

                                if ( xPos > 0.5f ) {
                                    parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Hustle_Right;
                                } else if ( xPos > 0 ) {
                                    parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Hustle_Right_Step;
                                } else {
                                    parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Hustle_Left;
                                }
                            } else {
                                // Below Low_Catch_Height (75 cm), an offset within ±0.5 m gives
                                // the step motion.
                                float xPos = ( endPos.x - Player.FootStepPos.x ) * ( ( Player.isLeftHand == false ) ? 1 : -1 );

                                if ( xPos > 0.5f ) {
                                    parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Hustle_Low_Right;
                                } else if ( xPos < -0.5f ) {
                                    parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Hustle_Low_Left;
                                } else {
                                    parameter = (int)FIELD_FORMATION_BEHAVIOUR.Pitcher_Hustle_Low_Step;
                                }
                            }
                        }

                        break;
                    }

                case FIELD_FORMATION_BEHAVIOUR.Stop_Dash_To_Ball:   // 13. 타구로 달리기 중지.                     
                    endPos = targetPos;
                    // Only the end position is recorded, and endTime is not set.
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Move_To_Relay:       // 14. 중계 위치로 이동.  
                    if ( startTime <= 0 ) {
                        // Same timing rule as Dash_To_Ball: default delay, then safe-speed travel.
                        startTime = DDefine.Default_Base_Cover_Delay;
                    }

                    endPos = targetPos;
                    endTime = startTime + DFieldFormationFunction.Calc_SafeZoneSpeed( Player.GetFootStepPos(), endPos, Player );
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Move_To_Defense_Position:    // 15. 수비 위치로 이동.
                    endPos = targetPos;
                    // Returns to position at the 2.5 m/s walk-cover speed.
                    endTime = startTime + DFieldFormationFunction.Calc_WalkBaseCover( Player.GetFootStepPos(), endPos );
                    break;

                case FIELD_FORMATION_BEHAVIOUR.Go_Dugout:   // 16. 덕아웃으로 이동.
                    endPos = targetPos;
                    // Only the destination is set here.
                    break;
            }
        }
    }
}
