/*
 * Holds the static helpers the match logic leans on: field coordinates for bases, dugouts,
 * umpires, coaches and default fielding spots, role tests over E_PLAYER_POSITION, camera target
 * calculations, floor and wall raycasts, and small math and random helpers. Coordinates put home
 * plate at the origin, first base on the +x side, third base on -x and second base along +z.
 * GetDefaultPosition, ResetPosition and GetBaseRunPos are built on GetBasePos. Game state is read
 * through the Instance and Match.Instance singletons. The camera and timing helpers fall back to
 * zero or float.MaxValue when the defense manager or ball is absent.
 */
namespace Gong.Mechanism
{
    using System;
    using System.Linq;
    using UnityEngine;

	/// <summary>
	/// Every member is static; the empty public constructor sets nothing up, so an instance carries
	/// no state.
	/// </summary>
	public class Utility
	{
        public Utility()
        {
        }

        /// <summary>
        /// The mound sits on the z axis, the same line second base sits on at z 38.5, at the
        /// distance DDefine.Mound_Dist gives.
        /// </summary>
        public static Vector3 MoundPos = new Vector3(0.0f, 0.0f, DDefine.Mound_Dist);

        //--------------------------------------------------------------
        // 보간법(현재 값 기준으로 최대/최소값 확인후 비율 확인).
        //--------------------------------------------------------------
        public static float Ratio(float min, float max, float value)
        {            
            // Maps value onto 0..1 across [min, max] and clamps. Example: min 10, max 20, value 15
            // gives 5 / 10 = 0.5; value 25 gives 1.5, clamped to 1; value 5 gives -0.5, clamped to
            // 0. If min equals max, the division gives an infinity that clamps to 0 or 1, or NaN
            // when value also equals min; NaN fails both comparisons and is returned as is.
            float Range = max - min;
            float fRetValue = (value - min) / Range;

            if (0 > fRetValue)
            {
                return (0);
            }
            else if (1 < fRetValue)
            {
                return (1);
            }

            return (fRetValue);
        }

        //--------------------------------------------------------------
        // 수비팀만 득점했다면 공격 종료.
        //--------------------------------------------------------------
        public static bool IsWorkOff(bool IsAddHomeRunnerScore)
        {
            // Only the bottom of the ninth or a later inning can end the game here, and only when
            // the home score ends up above the away score.
            if ((Instance.INFO_CONTAINER.inning >= 9) && (Instance.INFO_CONTAINER.inningType == InningType.Bottom))
            {
                int nHomeScore = Match.Instance.MatchInfo.homeScore;

                if (IsAddHomeRunnerScore)
                {
                    // With the flag set, runners the AI counts as scoring on this play are added
                    // before comparing. Example: away 3, home 2 and two scoring runners give 4,
                    // and 3 < 4 returns true; with one runner the test is 3 < 3 and returns false.
                    nHomeScore += AIFunc.GetRunnerCount(RunnerCountType.score);
                }

                if (Match.Instance.MatchInfo.awayScore < nHomeScore)
                {
                    return (true);
                }
            }

            return (false);
        }

        //--------------------------------------------------------------
        // 1루측 더그아웃인지 확인.
        //--------------------------------------------------------------
        public static bool IsHomeDugOut1B()
        {
            Match.DataManager dataMgr = Match.Instance.dataMgr;

            // Reads the current stadium's table row: info.home 0 puts the home dugout on the
            // first-base side and any other value puts it on the third-base side. A missing row
            // defaults to first base.
            StadiumData stadiumData = StadiumTBL.GetData(dataMgr.setInfo.stadiumTID);
            if (stadiumData != null)
            {
                if (stadiumData.info.home == 0)
                {
                    return (true);
                }
                else
                {
                    return (false);
                }
            }

            return (true);
        }

        // 1루측 덕아웃 or 3루측.
        public static bool Is1BDugOut(bool isHomeTeam)
        {
            // A team gets the first-base dugout when it is home and the home dugout is on first,
            // or when it is away and the home dugout is on third; equality of the two flags covers
            // both cases.
            bool isHomeDugOut1B = IsHomeDugOut1B();

            if (isHomeTeam == isHomeDugOut1B)
            {
                return true;
            }

            return false;
        }

        //--------------------------------------------------------------
        // 덕아웃 위치 가져오기.
        //--------------------------------------------------------------
        public static Vector3 GetDugOutPos(bool bHome)
        {
            bool bDugOut1B = Is1BDugOut(bHome);

            // The dugout x sign follows the base layout in GetBasePos: +22 on the first-base side,
            // where first base sits at x 19.1, and -22 on the third-base side. Both sides use z
            // -3, behind home plate.
            if (bDugOut1B == false)
            {
                return new Vector3(-22.0f, 0.3f, -3f);
            }
            else
            {
                return new Vector3(22.0f, 0.3f, -3f);
            }
        }

        //--------------------------------------------------------------
        // ePosition의 default위치 가져오기.
        //--------------------------------------------------------------
        public static Vector3 GetDefaultPosition(E_PLAYER_POSITION ePosition, bool bLeft = false)
        {
            // A role that matches no case below returns this Vector3.zero, which is the home plate
            // point.
            Vector3 pos = Vector3.zero;
            
            switch (ePosition)
            {
                case E_PLAYER_POSITION.ePP_P:       // 투수.
                    // The pitcher and the eight fielders read the stadium's default formation,
                    // whose position array is indexed by the enum value minus one. The pitcher's
                    // height is then fixed at 0.23, while the other fielders keep the table's
                    // height.
                    FormationData battingFormationData = DefenseFormationTBL.GetFormationData_ByGroupTID(Match.Instance.dataMgr.setInfo.stadiumTID, (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID));
                    pos = battingFormationData.position[(int)ePosition - 1];
                    pos.y = 0.23f;
                    break;
                case E_PLAYER_POSITION.ePP_C:       // 포수.
                case E_PLAYER_POSITION.ePP_1B:      // 1루수.
                case E_PLAYER_POSITION.ePP_2B:      // 2루수.
                case E_PLAYER_POSITION.ePP_3B:      // 3루수.
                case E_PLAYER_POSITION.ePP_SS:      // 유격수.
                case E_PLAYER_POSITION.ePP_LF:      // 좌익수.
                case E_PLAYER_POSITION.ePP_CF:      // 중견수.
                case E_PLAYER_POSITION.ePP_RF:      // 우익수.
                    FormationData battingFormationData2 = DefenseFormationTBL.GetFormationData_ByGroupTID(Match.Instance.dataMgr.setInfo.stadiumTID, (int)AIDefenseConstTBL.GetData(AIDefenseConstantsType.Default_Formation_ID));
                    pos = battingFormationData2.position[(int)ePosition - 1];
                    break;
                case E_PLAYER_POSITION.ePP_BATTER:      // 타자.
                    // The batter stands 0.75 to one side of home plate: +x when bLeft is true, -x
                    // otherwise.
                    pos = bLeft == true ? new Vector3(0.75f, 0f, 0f) : new Vector3(-0.75f, 0f, 0f);
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_1B:       // 주자1루수.
                    {
                        // Runners start exactly on their base, as GetBasePos gives it.
                        pos = GetBasePos(MBaseType.Base1);
                    }
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_2B:       // 주자2루수.
                    {
                        pos = GetBasePos(MBaseType.Base2);
                    }
                    break;
                case E_PLAYER_POSITION.ePP_RUNNER_3B:       // 주자3루수.
                    {
                        pos = GetBasePos(MBaseType.Base3);
                    }
                    break;

                case E_PLAYER_POSITION.ePP_JUDGE_H:     // 심판 주심
                    // Umpire and coach spots are fixed coordinates; the first- and third-side
                    // umpires and coaches mirror each other across x.
                    pos = new Vector3(0.0f, 0.0f, -2.6f);
                    break;
                case E_PLAYER_POSITION.ePP_JUDGE_1B:    // 심판 1루심
                    pos = new Vector3(23.5f, 0.0f, 20.5f);
                    break;
                case E_PLAYER_POSITION.ePP_JUDGE_2B:    // 심판 2루심
                    pos = new Vector3(6.0f, 0.0f, 42.0f);
                    break;
                case E_PLAYER_POSITION.ePP_JUDGE_3B:    // 심판 3루심
                    pos = new Vector3(-23.5f, 0.0f, 20.5f); 
                    break;
                case E_PLAYER_POSITION.ePP_COACH_1B:    // 1루코치
                    pos = new Vector3(20.0f, 0f, 15f);
                    break;
                case E_PLAYER_POSITION.ePP_COACH_3B:     // 3루코치
                    pos = new Vector3(-20.0f, 0f, 15f); 
                    break;
            }

            return (pos);
        }

        //--------------------------------------------------------------
        // Position에 맞게 이동시키기.
        //--------------------------------------------------------------
        public static void ResetPosition(Actor actor)
        {
            // Without a model there is nothing to move or turn, so the call does nothing.
            if (actor.model == null)
            {
                return;
            }

            // Umpires and coaches match no case and are left untouched.
            switch (actor.playerRole)
            {
                case E_PLAYER_POSITION.ePP_P:       // 투수.
                case E_PLAYER_POSITION.ePP_C:       // 포수.
                case E_PLAYER_POSITION.ePP_1B:      // 1루수.
                case E_PLAYER_POSITION.ePP_2B:      // 2루수.
                case E_PLAYER_POSITION.ePP_3B:      // 3루수.
                case E_PLAYER_POSITION.ePP_SS:      // 유격수.
                case E_PLAYER_POSITION.ePP_LF:      // 좌익수.
                case E_PLAYER_POSITION.ePP_CF:      // 중견수.
                case E_PLAYER_POSITION.ePP_RF:      // 우익수.
                        // Fielders are not moved here; they are only turned to face the origin,
                        // which is home plate.
                        actor.model.LookAt(Vector3.zero);
                        break;

                case E_PLAYER_POSITION.ePP_BATTER:      // 타자.
                        actor.model.SetPosition(GetDefaultPosition(actor.playerRole, actor.isLeftHand),false);
                        // Once placed beside the plate, the batter faces down the +z axis toward
                        // second base.
                        actor.model.LookAt(new Vector3(0f, 0f, 100f));
                        break;
                case E_PLAYER_POSITION.ePP_RUNNER_1B:    // 1루 주자.
                        // Each runner is placed on its base and turned toward the base behind it:
                        // the first-base runner toward home, the second-base runner toward first,
                        // the third-base runner toward second.
                        actor.model.SetPosition(GetDefaultPosition(actor.playerRole, actor.isLeftHand), false);
						actor.model.LookAt(GetBasePos(MBaseType.BaseH));
                        break;
                case E_PLAYER_POSITION.ePP_RUNNER_2B:   // 2루 주자.
                        actor.model.SetPosition(GetDefaultPosition(actor.playerRole, actor.isLeftHand), false);
                        actor.model.LookAt(GetBasePos(MBaseType.Base1));
				        break;
                case E_PLAYER_POSITION.ePP_RUNNER_3B:   // 3루 주자.
                        actor.model.SetPosition(GetDefaultPosition(actor.playerRole, actor.isLeftHand), false);
                        actor.model.LookAt(GetBasePos(MBaseType.Base2));
                        break;
            }
        }

        //--------------------------------------------------------------
        // 수비가 예상 시간.
        //--------------------------------------------------------------
        public static float GetDefenseExpectTimeFromNow(int Base, bool bRunnerForce = false)
        {
            // With no defense manager the result is float.MaxValue, so the defense reads as unable
            // to arrive in any finite time.
            if (Instance.DEFENSE_MANAGER != null)
            {
                return Instance.DEFENSE_MANAGER.TIME_EXPECT_MANAGER.GetExpectTimeFromNow(Base, bRunnerForce);
            }

            return float.MaxValue;
        }

        //--------------------------------------------------------------
        // HomeRun을 제외한 공의 경로의 목표점, Time.
        //--------------------------------------------------------------
        public static void CalcHitBallCam(out Vector3 tPos, out float FollowTime)
        {
            // Both outputs start at zero, so the early returns hand back the origin and a zero
            // follow time.
            tPos        = Vector3.zero;
            FollowTime  = 0f;

            if (Instance.DEFENSE_MANAGER == null)   
            { 
                return; 
            }

            BallPhysics Ball = Instance.DEFENSE_MANAGER.Ball;

            if (null == Ball)   
            { 
                return; 
            }

            // The fallback target is the ball's landing point and landing time from BallPhysics.
            tPos = Ball.GetImpactPosition();
            FollowTime = Ball.GetImpactTime();

            if (Instance.INFO_CONTAINER != null && Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER != null && Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.SetupDone)
            {
                // Once the catch setup is done, every result except Homerun and GroundDouble aims
                // at the catch point. The follow time is then the midpoint of the catch Time and
                // MoveEndTime; for example, Time 2.0 and MoveEndTime 3.0 give 2.5.
                if (Instance.INFO_CONTAINER.hitResult != HitResult.Homerun && Instance.INFO_CONTAINER.hitResult != HitResult.GroundDouble)
                {
                    tPos        = Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.CatchPos;
                    FollowTime  = (Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.Time + Instance.DEFENSE_MANAGER.HIT_CATCH_MANAGER.MoveEndTime) * 0.5f;
                }
            }
            // The target is flattened to the ground, whichever source it came from.
            tPos.y = 0f;
        }

        //--------------------------------------------------------------
        // WIldPitch내 캠 좌표 측정.
        //--------------------------------------------------------------
        public static void CalcWildPitchCam(out Vector3 tPos, out float FollowTime)
        {
            tPos = Vector3.zero;
            FollowTime = 0f;

            if (Instance.DEFENSE_MANAGER == null)
            {
                return;
            }

            BallPhysics Ball = Instance.DEFENSE_MANAGER.Ball;

            if (null == Ball)
            {
                return;
            }

            tPos        = Ball.GetImpactPosition();
            FollowTime  = Ball.GetImpactTime();
            tPos.y = 0f;
            // Unlike CalcHitBallCam, this has no hit-result filter, and the lose-ball catch Time
            // is used directly rather than averaged. The y is flattened again because CatchPos may
            // carry height.
            if (Instance.INFO_CONTAINER != null && Instance.DEFENSE_MANAGER.LOSE_BALL_CATCH_MANAGER != null && Instance.DEFENSE_MANAGER.LOSE_BALL_CATCH_MANAGER.SetupDone)
            {
                tPos = Instance.DEFENSE_MANAGER.LOSE_BALL_CATCH_MANAGER.CatchPos;
                FollowTime = Instance.DEFENSE_MANAGER.LOSE_BALL_CATCH_MANAGER.Time;
			}
            tPos.y = 0f;
        }

        //--------------------------------------------------------------
        // 캠에 보여줄 높이를 보정한다.
        //--------------------------------------------------------------
        public static Vector3 GetPosForCam()
        {
            // Returns the origin when there is no defense manager; otherwise the manager supplies
            // the camera-adjusted ball position.
            if (Instance.DEFENSE_MANAGER == null)   
            { 
                return Vector3.zero; 
            }

            return (Instance.DEFENSE_MANAGER.GetBallPos_For_Camera());
        }

        //--------------------------------------------------------------        
        // 베이스에게 다가가기 위한 가중치를 계산하여 리턴.
        //--------------------------------------------------------------
        public static Vector3 GetBaseRunPos(MBaseType nBase)
        {
            // Only first base gets a separate run target, (19.58, 0, 19.36), about half a unit
            // toward +x from the base point (19.1, 0, 19.4). Every other value, None and BaseH
            // included, returns the GetBasePos coordinate.
            switch (nBase)
            {
                case MBaseType.Base1:
                    return (new Vector3(19.58f, 0f, 19.36f));                    
                default:
                    return (GetBasePos(nBase));
            }
        }

        //--------------------------------------------------------------
        // 베이스좌표 GET
        //--------------------------------------------------------------
        public static Vector3 GetBasePos(MBaseType nBase)
        {
            // Home and None share the origin, first and third base mirror each other across x, and
            // second base sits on the z axis at 38.5. Values that match no case also return the
            // origin.
            switch (nBase)
            {
                case MBaseType.None:
                case MBaseType.BaseH:
                    return (Vector3.zero);   
                case MBaseType.Base1:
                        return (new Vector3(19.1f, 0f, 19.4f));
                case MBaseType.Base2:
                        return (new Vector3(0f, 0f, 38.5f));
                case MBaseType.Base3:
                        return (new Vector3(-19.1f, 0f, 19.4f));
                default:
                    return (Vector3.zero);
            }
        }

        //--------------------------------------------------------------
        // 베이스에 달한 것으로 판정할 위치 계산
        //-------------------------------------------------------------
        public static Vector3 GetBaseNearPos(MBaseType nBase)
        {
            // Each reach-check point sits a little toward the infield from its base: first base at
            // (18, 0, 20) against (19.1, 0, 19.4), second base at z 37 against 38.5, and home at z
            // 1.5 in front of the origin. Values that match no case return the origin.
            switch (nBase)
            {
                case MBaseType.None:
                case MBaseType.BaseH:
                    return (new Vector3(0f, 0f, 1.5f));
                case MBaseType.Base1:
                    return (new Vector3(18f, 0f, 20f));
                case MBaseType.Base2:
                    return (new Vector3(0f, 0f, 37f));
                case MBaseType.Base3:
                    return (new Vector3(-18f, 0f, 20f));
                default:
                    return (Vector3.zero);
            }
        }

        /// <summary>
        /// Clear points sit farther from each base than the GetBaseNearPos points: x 16 against 18
        /// for first and third, z 36 against 37 for second, and z 2 against 1.5 for home. Values
        /// that match no case return the origin.
        /// </summary>
        public static Vector3 GetBaseClearPos(MBaseType nBase)
        {
            switch (nBase)
            {
                case MBaseType.None:
                case MBaseType.BaseH:
                    return (new Vector3(0f, 0f, 2f));
                case MBaseType.Base1:
                    return (new Vector3(16f, 0f, 20f));
                case MBaseType.Base2:
                    return (new Vector3(0f, 0f, 36f));
                case MBaseType.Base3:
                    return (new Vector3(-16f, 0f, 20f));
                default:
                    return (Vector3.zero);
            }
        }

        //--------------------------------------------------------------
        // 내야수
        //--------------------------------------------------------------
        public static bool IsInFielder(E_PLAYER_POSITION ePosition)
        {
            // The infield set here includes the pitcher and the catcher as well as the four
            // infield positions; IsDefenser is this set joined with IsOutFielder.
            switch (ePosition)
            {
                case E_PLAYER_POSITION.ePP_P:      // 투수.
                case E_PLAYER_POSITION.ePP_C:      // 포수.
                case E_PLAYER_POSITION.ePP_1B:     // 1루수.
                case E_PLAYER_POSITION.ePP_2B:     // 2루수.
                case E_PLAYER_POSITION.ePP_3B:     // 3루수.
                case E_PLAYER_POSITION.ePP_SS:     // 유격수.
                    return (true);
                default:
                    return (false);
            }
        }

        //--------------------------------------------------------------
        // 외야수
        //--------------------------------------------------------------
        public static bool IsOutFielder(E_PLAYER_POSITION position)
        {
            // Only the three outfield positions return true; runners, the batter, umpires and
            // coaches all fall through to false.
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_LF:     // 좌익수.
                case E_PLAYER_POSITION.ePP_CF:     // 중견수.
                case E_PLAYER_POSITION.ePP_RF:     // 우익수.
                    return (true);
            }

            return (false);
        }

        //--------------------------------------------------------------
        // 주자
        //--------------------------------------------------------------
        public static bool IsRunner(E_PLAYER_POSITION position)
        {
            // Only the three base runners count; the batter is not a runner here.
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_RUNNER_1B:    // 1루 주자.
                case E_PLAYER_POSITION.ePP_RUNNER_2B:    // 2루 주자.
                case E_PLAYER_POSITION.ePP_RUNNER_3B:    // 3루 주자.
                    return (true);
            }
            return (false);
        }

        //--------------------------------------------------------------
        // 수비수 (주/심판, 코치 포함 안됨)
        //--------------------------------------------------------------
        public static bool IsDefenser(E_PLAYER_POSITION position)
        {
            // These are the nine fielding roles that IsInFielder and IsOutFielder cover between
            // them.
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_P:      // 투수.
                case E_PLAYER_POSITION.ePP_C:      // 포수.
                case E_PLAYER_POSITION.ePP_1B:     // 1루수.
                case E_PLAYER_POSITION.ePP_2B:     // 2루수.
                case E_PLAYER_POSITION.ePP_3B:     // 3루수.
                case E_PLAYER_POSITION.ePP_SS:     // 유격수.
				case E_PLAYER_POSITION.ePP_LF:     // 좌익수.
				case E_PLAYER_POSITION.ePP_CF:     // 중견수.
				case E_PLAYER_POSITION.ePP_RF:     // 우익수.
                    return (true);
            }
            return (false);
        }

        //--------------------------------------------------------------
        // 심판
        //--------------------------------------------------------------
        public static bool IsJudge(E_PLAYER_POSITION position)
        {
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_JUDGE_H:     // 심판 주심
                case E_PLAYER_POSITION.ePP_JUDGE_1B:    // 심판 1루심
                case E_PLAYER_POSITION.ePP_JUDGE_2B:    // 심판 2루심
                case E_PLAYER_POSITION.ePP_JUDGE_3B:    // 심판 3루심
                    return true;
                default:
                    return false;
            }
        }

        //--------------------------------------------------------------
        // 코치
        //--------------------------------------------------------------
        public static bool IsCoach(E_PLAYER_POSITION position)
        {
            switch (position)
            {
                case E_PLAYER_POSITION.ePP_COACH_1B:    // 1루코치
                case E_PLAYER_POSITION.ePP_COACH_3B:    // 3루코치
                    return true;
                default:
                    return false;
            }
        }

        //--------------------------------------------------------------
        // 일정 범위를 벗어나지는 지 확인한다.
        //--------------------------------------------------------------
        public static bool Move_PlayerPos_Check_Outside(Vector3 beforePos, Vector3 pos)
        {
            // Pushes the check point DDefine.Out_Side_Check_Range beyond pos, along the horizontal
            // move from beforePos, and tests that point from the default ray start. The result is
            // true when a barrier is hit or no floor lies under the point. If beforePos and pos
            // share x and z, the direction normalizes to zero and pos itself is tested.
            Vector3 vCollision;

            // Out_Side_Check_Range이내에 막힌게 있나.
            if (IsFloor(ExtendVector(beforePos, pos, DDefine.Out_Side_Check_Range), out vCollision) == false)
            {
                return true;
            }

            return false;
        }

        //--------------------------------------------------------------
        // bool return만 하는 함수, Collision Pos필요할 때는 따로 만들기로.
        //--------------------------------------------------------------
        public static bool IsFloor(Vector3 pos)
        {
            Vector3 collisionPos;
            // Casts from (0, 0.2, 65), a point on the z axis beyond second base, and discards the
            // collision point.
            return (IsFloor(new Vector3(0f, 0.2f, 65f), pos, out collisionPos));
        }

        //--------------------------------------------------------------
        // Collision Pos반환도 필요할 때.
        //--------------------------------------------------------------
        public static bool IsFloor(Vector3 pos, out Vector3 collisionPos)
        {
            // Uses the same fixed start as the one-argument overload but returns the barrier hit
            // point to the caller.
            return (IsFloor(new Vector3(0f, 0.2f, 65f), pos, out collisionPos));
        }

 		//--------------------------------------------------------------
        // startPos에서 체크, Collision Pos반환도 필요할 때.
        //--------------------------------------------------------------
        public static bool IsFloor(Vector3 startPos, Vector3 pos, out Vector3 collisionPos)
        {   
            // This stays Vector3.zero unless the horizontal ray hits something.
            collisionPos = Vector3.zero;

            // #####################################################
            // ######
            // ###### Raycast검출하기전에 검출할 vector.y값 설정 사전에 설정해줘야 관중석 안쪽 체크가능.
            // ######
            // #####################################################
            pos.y = 0.2f;

            RaycastHit hit;
            // Both casts see only the VisCollision layer.
            int layer = CalculateUtility.MakeLayer(GameObjectLayer.VisCollision);

            // 중앙에서 빗겨나간거 검출하기위해서.
            if (Physics.Raycast(startPos, pos - startPos, out hit, Vector3.Distance(startPos, pos), layer))
            {             
                // A hit between startPos and pos means a barrier lies in the way, so pos counts as
                // off the floor; the hit point is returned flattened to y 0.
                collisionPos = hit.point;
                collisionPos.y = 0f;
                return (false);
            }
            else
            {                
                // With a clear path, a second ray is cast straight down at pos's x and z, from y
                // 10 toward y -10. Anything on VisCollision there makes the point not floor, and
                // collisionPos stays zero in that case.
                pos.y = -10f;
                Vector3 top = pos;
                top.y = 10f;

                layer = CalculateUtility.MakeLayer(GameObjectLayer.VisCollision);
                if (Physics.Raycast(top, pos - top, out hit, Vector3.Distance(startPos, pos), layer))
                {
                    return (false);
                }
            }

            // The point counts as floor only when neither ray hit.
            return (true);
        }

        //--------------------------------------------------------------
        // 특정 벡터 연장시킨 벡터로 반환.(y 무시).
        //--------------------------------------------------------------
        public static Vector3 ExtendVector(Vector3 from, Vector3 to, float fExtendDist)
        {            
            // Both y values are zeroed, so the extension is horizontal and the result lies at y 0.
            // Example: from (0, 0, 0) to (3, 0, 4) with fExtendDist 5 gives direction (0.6, 0,
            // 0.8) and result (6, 0, 8). If from and to share x and z, Vector3.Normalize yields
            // zero and the flattened to is returned.
            from.y = 0;
            to.y = 0;

            // ToDir*ExtendDist+To.
            return ((to + Vector3.Normalize(to - from) * fExtendDist));              
        }

        //--------------------------------------------------------------
        // 100%중 fValue보다 작으면(나올 확률이 작으면) true.
        //--------------------------------------------------------------
        public static bool CheckRandomPer100(float fValue)
        {
            // fValue is a percentage. Zero always fails without a draw, and a negative value
            // always fails because the draw is at least 0. A value of 100 or more always passes,
            // because the float Random.Range(0, 100) never exceeds 100. Example: fValue 30 passes
            // when the draw lands at or below 30.
            if (fValue == 0f || UnityEngine.Random.Range(0f, 100f) > fValue)
            {
                return false;
            }

            return true;
        }
        
        //--------------------------------------------------------------
        // 애니메이션 Replace하기.
        //--------------------------------------------------------------
        public static bool ReplaceAnimationClip(PlayerAnimation playerAnim, Animator animator, string szSrcClip, AnimationClip aniReplaceClip)
        {
            // This needs an AnimatorOverrideController on playerAnim, and playerAnim itself must
            // be non-null. Without the controller nothing is replaced and the result is false.
            if ((null == playerAnim.animOverrideCtrl) == true)  
            {
                return false; 
            }        	
	        
            // The override is keyed by the source clip's name, and Rebind makes the Animator pick
            // up the new clip.
            playerAnim.animOverrideCtrl[szSrcClip] = aniReplaceClip;
            animator.Rebind();  

            return true;
        }
        
        //--------------------------------------------------------------
        // 턴 종료 가능한지 확인
        //--------------------------------------------------------------
        public static bool IsEnableTurnEnd()
	    {
	        // The checks run in priority order. Three outs, a hit batter, or a Foul, BuntOut,
	        // Homerun or GroundDouble result end the turn at once, skipping the runner and defense
	        // checks below.
	        if (Instance.INFO_CONTAINER.outCount > 2)
		    {
			    return true;
		    }
    		
	        if (Instance.INFO_CONTAINER.isHitByPitch == true)
		    {
			    return true;
		    }
    		
	        if (Instance.INFO_CONTAINER.hitResult == HitResult.Foul ||
                Instance.INFO_CONTAINER.hitResult == HitResult.BuntOut ||
                Instance.INFO_CONTAINER.hitResult == HitResult.Homerun ||
                Instance.INFO_CONTAINER.hitResult == HitResult.GroundDouble)
		    {
			    return true;
		    }
    		
	        // Past those cases, every runner must have finished. The defense manager is consulted
	        // as well, but only when IsMyClientControl is true.
	        if (AIFunc.IsRunnerTurnEnd() == false)
	        {			
		        return false;
	        }

            if (Instance.DEFENSE_MANAGER.IsMyClientControl())
	        {
		        if (Instance.DEFENSE_MANAGER.IsEnableTurnEnd() == false)
		        {
			        return false;
		        }
	        }
	        
	        return true;
	    }

        //--------------------------------------------------------------
        // 서있는 높이와 상관없이 선수가 타겟을 보게 하기 위해 추가.
        //--------------------------------------------------------------
        public static void SetLookAt(GameObject model, Vector3 target)
        {
            // Uses the model's own height for the target, so the model turns only about the
            // vertical axis. Example: a model at y 1 with target (5, 3, 5) looks at (5, 1, 5).
            Vector3 tempVec = new Vector3(target.x, model.transform.position.y, target.z);
            model.transform.LookAt(tempVec);            
        }

        //--------------------------------------------------------------
        // 해당 포지션의 애니메이션 클립 길이 가져오기
        //--------------------------------------------------------------
        public static float GetPlayerAnimationPlayTime(E_PLAYER_POSITION position, string aniclip)
        {            
            // Looks the clip up through the override controller first, then falls back to
            // PlayerAnimation.GetAnimationClip with an empty second argument. A result of -1 means
            // a missing actor, animation component, controller or clip, so callers must check for
            // a negative length.
            Actor actor = Instance.GetActor(position);

            if (actor != null && actor.playerAnim != null && null != actor.playerAnim.animOverrideCtrl)
            {
				AnimationClip AniClip = actor.playerAnim.animOverrideCtrl[aniclip];
				
				if (null == AniClip)
				{
					AniClip = actor.playerAnim.GetAnimationClip(aniclip, string.Empty);
				}

				if (null != AniClip)
				{
					return AniClip.length;
				}
            }            
            return -1f;
        }

        //--------------------------------------------------------------
        // 속도로 거리를 나누어 목표를 향해가는데 걸리는 시간 계산
        //--------------------------------------------------------------
        public static float CalcDistance_ReachTime(Vector3 start, Vector3 end, float speed)
        {
            // Distance divided by speed: 10 units at speed 5 takes 2. A speed of zero gives
            // infinity, or NaN if start and end also coincide.
            return Vector3.Distance(start, end) / speed;
        }

        //--------------------------------------------------------------
        // 수비팀 중 해당 위치 포지션의 위치를 반환
        //--------------------------------------------------------------        
        public static Vector3 GetActorPos(E_PLAYER_POSITION position)
        {            
            // When the actor or its model is missing this returns the origin, the same point as
            // home plate, so a zero result cannot tell the two apart.
            Actor actor = Instance.GetActor(position);
            if (actor != null && actor.model != null)
            {
                return actor.model.GetPosition();
            }
            return Vector3.zero;
        }

        //--------------------------------------------------------------
        // 현재 목표 각도에 연장선 상에서 가장 가깝게 침범한 지점을 반환
        //--------------------------------------------------------------        
        public static Vector3 GetLineCrossPoint(Vector3 pPos, Vector3 ballStart, Vector3 ballEnd)
        {
            // Projects pPos onto the xz line through ballStart and ballEnd and returns the foot of
            // the perpendicular. With slope a = dz/dx and intercept b = ballStart.z -
            // a*ballStart.x, x comes to (pPos.x + a*(pPos.z - b)) / (a*a + 1) and z = a*x + b.
            // Example: a ball from (0, 0, 0) to (10, 0, 10) and pPos (0, 0, 4) give a 1, b 0, x 2,
            // z 2. A line parallel to either axis, or equal start and end points, makes the result
            // NaN.
            Vector3 line = ballEnd - ballStart;
            float a = line.z / line.x;
            float x = (a * (pPos.z + pPos.x / a - ballStart.z + a * ballStart.x)) / (a * a + 1);
            float z = a * x + ballStart.z - a * ballStart.x;    
            return new Vector3(x, 0, z);            
        }

        //--------------------------------------------------------------
        // 하위 Transform까지 위치/회전/스케일 초기화
        //--------------------------------------------------------------
        public static void SetLocalPositionClear(Transform transform)
        {
            // Children are reset first, depth first, before the transform itself, and each one
            // ends with zero local position, identity rotation and unit scale.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform trChild = transform.GetChild(i);
                if (null != trChild)
                {
                    SetLocalPositionClear(trChild);
                }
            }

            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        /// <summary>
        /// These last helpers pass straight through to Match.Instance and its managers, with no
        /// null checks of their own.
        /// </summary>
        public static int GetStadiumTID()
        {
            return Match.Instance.dataMgr.setInfo.stadiumTID;
        }

        public static float GetBallSpeed()
        {
            return Match.Instance.gameMgr.gameInfo.ballReachTime;
        }

        public static UnityEngine.Object FindSrcAnimator(E_PLAYER_POSITION position)
        {
            return Match.Instance.gameMgr.resourceCacheMgr.FindSrcAnimator(position);
        }

        public static RuntimeAnimatorController FindSpecialMotion(string motion)
        {
            return Match.Instance.gameMgr.resourceCacheMgr.FindSpecialMotion(motion);
        }

        public static void ActiveCamera(CameraType type)
        {
            Match.Instance.gameMgr.gameCamera.ActiveCamera(type);
        }
    }
}
