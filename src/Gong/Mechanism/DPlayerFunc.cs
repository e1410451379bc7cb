/*
 * Static helpers for the fielding code. They classify where a target lies around a player as a
 * DEFENSE_DIRECTION, turn that into a run-type index, and derive positions and timings for the
 * chosen movement. Most classifiers normalize the forward vector, get a signed XZ angle in degrees
 * from CalculateUtility.GetAngleXZ, and sort it into fixed sectors, swapping the left and right
 * results for left-handed players. GetDirectionalRunType adds offsets from the forward-vector
 * CalcDirection result to a DEFENSE_RUN_TYPE, and GetRotateTarget_ByRunType and
 * GetHeadLookStartTimeByRunType read that integer back. CalcBackupPosition and
 * GetMoundCheckPosition work on world positions, sampling the ball path or raycasting the ground.
 */
using UnityEngine;
using System;

namespace Gong.Mechanism
{
    public class DPlayerFunc
    {
        /// <summary>
        /// Measures horizontal distance only. Both vectors are value copies, so zeroing their y
        /// leaves the caller's vectors untouched. Example: (0,5,0) and (3,0,4) give 5.
        /// </summary>
        static public float Distance(Vector3 v1, Vector3 v2)
        {
            v1.y = v2.y = 0;
            return Vector3.Distance(v1, v2);
        }

        /// <summary> 기준이 되는 벡터를 기준으로 플레이어 위치의 방위값을 구한다. 우완 우타 <summary>
        static public DEFENSE_DIRECTION CalcDirection_WideForeHand(Vector3 forwardVector,
                                                                    bool isLeftHand,
                                                                    Vector3 targetPos)
        {
            // Sectors are measured from the facing direction. Front is (-45, 30), BackHand is
            // (-135, -45], ForeHand is [30, 150), and anything else falls through to Back,
            // including exactly -135 and 150.
            forwardVector = Vector3.Normalize(forwardVector);
            // The side bounds derive from these two limits. BackHand starts at -180 - (-45) = -135
            // and ForeHand ends at 180 - 30 = 150, so changing either front limit also moves the
            // side sectors.
            float FrontAngleMin = -45.0f;
            float FrontAngleMax = 30.0f;
            // vBase is the reversed forward vector, and zero minus vBase turns it back, so the
            // angle is taken from the direction the player faces.
            Vector3 vBase = -1.0f * forwardVector;
            targetPos.Normalize();

            // 두 벡터 사이 각도 요청
            float angle = CalculateUtility.GetAngleXZ(Vector3.zero - vBase, targetPos);

            // 좌완인 경우
            if (isLeftHand == true)
            {
                // This mirrors the sectors for a left-hander. A target at +60 gives ForeHand for a
                // right-hander, but for a left-hander it becomes -60 and gives BackHand.
                angle = angle * -1.0f;  // 반전 시킨다.
            }

            // 정면
            if (FrontAngleMin < angle && angle < FrontAngleMax)
            {
                return DEFENSE_DIRECTION.Front;
            }
                // 백핸드
            else if (-180.0f - FrontAngleMin < angle && angle <= FrontAngleMin)
            {
                return DEFENSE_DIRECTION.BackHand;
            }
                // 포핸드
            else if (FrontAngleMax <= angle && angle < 180.0f - FrontAngleMax)
            {
                return DEFENSE_DIRECTION.ForeHand;
            }

            // Reached for angles at or below -135 or at or above 150.
            return DEFENSE_DIRECTION.Back;
        }

		/// <summary> 기준이 되는 벡터를 기준으로 플레이어 위치의 방위값을 구한다. 우사이드 우타 <summary>
		static public DEFENSE_DIRECTION CalcDirection_WideSide(Vector3 forwardVector,
																bool isLeftHand,
																Vector3 targetPos, out float fAngle)
		{
			// fAngle is returned before any handedness swap. A target at -90 gives BasicRight for
			// a right-hander and BasicLeft for a left-hander, while Front and Back are the same
			// for both hands.
			forwardVector = Vector3.Normalize(forwardVector);
			Vector3 vBase = -1.0f * forwardVector;
			targetPos.Normalize();

			// 두 벡터 사이 각도 요청
			fAngle = CalculateUtility.GetAngleXZ(Vector3.zero - vBase, targetPos);

			// 정면
			if (-30.0f < fAngle && fAngle < 30.0f)
			{
				return DEFENSE_DIRECTION.Front;
			}
			// 중녀이
			else if (-30.0f >= fAngle && fAngle > -150.0f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.BasicRight : DEFENSE_DIRECTION.BasicLeft;
			}
			// 중우이
			else if (30.0f <= fAngle && fAngle < 150.0f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.BasicLeft : DEFENSE_DIRECTION.BasicRight;
			}

			// Back covers every angle with an absolute value of 150 or more, including exactly
			// ±150.
			return DEFENSE_DIRECTION.Back;
		}

        /// <summary> 기준이 되는 벡터를 기준으로 플레이어 위치의 방위값을 구한다. 내야에서만 사용하는 좁은각도 녀이 60도 우이 60도 우사이드 우타 <summary>
        static public DEFENSE_DIRECTION CalcDirection_Narrow_Side(Vector3 forwardVector,
                                                                bool isLeftHand,
                                                                Vector3 targetPos, out float fAngle)
        {
            // Same layout as CalcDirection_WideSide, but with a wider front of (-60, 60) and side
            // bands that reach only to ±120. For example, fAngle 130 is Back here but BasicLeft in
            // the wide version.
            forwardVector = Vector3.Normalize(forwardVector);
            Vector3 vBase = -1.0f * forwardVector;
            targetPos.Normalize();

            // 두 벡터 사이 각도 요청
            fAngle = CalculateUtility.GetAngleXZ(Vector3.zero - vBase, targetPos);

            // 정면
            if (-60.0f < fAngle && fAngle < 60.0f)
            {
                return DEFENSE_DIRECTION.Front;
            }
            // 중녀이
            else if (-60.0f >= fAngle && fAngle > -120.0f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.BasicRight : DEFENSE_DIRECTION.BasicLeft;
            }
            // 중우이
            else if (60.0f <= fAngle && fAngle < 120.0f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.BasicLeft : DEFENSE_DIRECTION.BasicRight;
            }

            return DEFENSE_DIRECTION.Back;
        }

        /// <summary>
        /// Measures against the from-to direction rather than a facing vector. The handedness
        /// mapping is mirrored compared with the forward-vector overload: for a right-hander, a
        /// negative angle gives BasicLeft here but BasicRight there.
        /// </summary>
        static public DEFENSE_DIRECTION CalcDirection(Vector3 from, Vector3 to, bool isLeftHand, Vector3 targetPos)
        {
            Vector3 vBase = Vector3.Normalize((to - from));
            float angle = CalculateUtility.GetAngleXZ((to - from), targetPos);

            // 정면
            if (-45.0f < angle && angle < 45.0f)
            {
                return DEFENSE_DIRECTION.Front;
            }
            // 중녀이
            else if (-45.0f >= angle && angle > -135.0f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.BasicLeft : DEFENSE_DIRECTION.BasicRight;
            }
            // 중우이
            else if (45.0f <= angle && angle < 135.0f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.BasicRight : DEFENSE_DIRECTION.BasicLeft;
            }
            return DEFENSE_DIRECTION.Back;
        }

        /// <summary>
        /// Splits the circle into eight 45-degree sectors centred on 0, ±45, ±90, ±135 and 180. For
        /// a right-hander, positive angles map to the Right variants: 50 gives RightCenterField,
        /// 120 gives RightBackField, and an absolute angle of 157.5 or more gives Back.
        /// </summary>
        static public DEFENSE_DIRECTION CalcDirection2(Vector3 from, Vector3 to, bool isLeftHand, Vector3 targetPos)
        {
            Vector3 vBase = Vector3.Normalize((to - from));
            float angle = CalculateUtility.GetAngleXZ((to - from), targetPos);

			// 정면
            if (-22.5f < angle && angle < 22.5f)
            {
                return DEFENSE_DIRECTION.Front;
            }
			else if (22.5f <= angle && angle < 67.5f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.RightCenterField : DEFENSE_DIRECTION.LeftCenterField;
            }
			else if (67.5f <= angle && angle < 112.5f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.BasicRight : DEFENSE_DIRECTION.BasicLeft;
            }
            else if (112.5f <= angle && angle < 157.5f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.RightBackField : DEFENSE_DIRECTION.LeftBackField;
            }
            else if (-67.5f < angle && angle <= -22.5f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.LeftCenterField : DEFENSE_DIRECTION.RightCenterField;
            }
			else if (-112.5f < angle && angle <= -67.5f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.BasicLeft : DEFENSE_DIRECTION.BasicRight;
			}
			else if (-157.5f < angle && angle <= -112.5f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.LeftBackField : DEFENSE_DIRECTION.RightBackField;
			}

            return DEFENSE_DIRECTION.Back;
        }

        /// <summary>
        /// Uses 90-degree sectors: Front is (-45, 45), the sides reach to ±135, and Back lies
        /// beyond. GetDirectionalRunType uses this overload and its out angle.
        /// </summary>
        static public DEFENSE_DIRECTION CalcDirection(Vector3 forwardVector, bool isLeftHand, Vector3 targetPos, out float fAngle)
        {
            forwardVector = Vector3.Normalize(forwardVector);
            Vector3 vBase = -1.0f * forwardVector;
            targetPos.Normalize();

            // 두 벡터 사이 각도 요청
            fAngle = CalculateUtility.GetAngleXZ(Vector3.zero - vBase, targetPos);

            // 정면
            if (-45.0f < fAngle && fAngle < 45.0f)
            {
                return DEFENSE_DIRECTION.Front;
            }
            // 중녀이
            else if (-45.0f >= fAngle && fAngle > -135.0f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.BasicRight : DEFENSE_DIRECTION.BasicLeft;
            }
            // 중우이
            else if (45.0f <= fAngle && fAngle < 135.0f)
            {
                return isLeftHand == false ? DEFENSE_DIRECTION.BasicLeft : DEFENSE_DIRECTION.BasicRight;
            }
            return DEFENSE_DIRECTION.Back;
        }

        /// <summary>
        /// Same eight sectors as the from-to CalcDirection2, but with the sides swapped: for a
        /// right-hander, 50 gives LeftCenterField here and RightCenterField there.
        /// </summary>
        static public DEFENSE_DIRECTION CalcDirection2(Vector3 forwardVector, bool isLeftHand, Vector3 targetPos, out float fAngle)
        {
            forwardVector = Vector3.Normalize(forwardVector);
            Vector3 vBase = -1.0f * forwardVector;
            targetPos.Normalize();

			// 두 벡터 사이 각도 요청
			fAngle = CalculateUtility.GetAngleXZ(Vector3.zero - vBase, targetPos);

			// 정면
			if (-22.5f < fAngle && fAngle < 22.5f)
			{
				return DEFENSE_DIRECTION.Front;
			}
			else if (22.5f <= fAngle && fAngle < 67.5f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.LeftCenterField : DEFENSE_DIRECTION.RightCenterField;
			}
			else if (67.5f <= fAngle && fAngle < 112.5f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.BasicLeft : DEFENSE_DIRECTION.BasicRight;
			}
			else if (112.5f <= fAngle && fAngle < 157.5f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.LeftBackField : DEFENSE_DIRECTION.RightBackField;
			}
			else if (-67.5f < fAngle && fAngle <= -22.5f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.RightCenterField : DEFENSE_DIRECTION.LeftCenterField;
			}
			else if (-112.5f < fAngle && fAngle <= -67.5f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.BasicRight : DEFENSE_DIRECTION.BasicLeft;
			}
			else if (-157.5f < fAngle && fAngle <= -112.5f)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.RightBackField : DEFENSE_DIRECTION.LeftBackField;
			}

            return DEFENSE_DIRECTION.Back;
        }

		/// <summary>
		/// Splits the circle in two. The front half-width comes from DDefine.Tag_Front_Catch_Angle,
		/// and any angle outside it is assigned a side by its sign alone, so this method never
		/// returns Back.
		/// </summary>
		public static DEFENSE_DIRECTION CalcDirection_Tag(Vector3 forwardVector, bool isLeftHand, Vector3 targetPos, out float fAngle)
		{
			forwardVector = Vector3.Normalize(forwardVector);
			Vector3 vBase = -1.0f * forwardVector;
			targetPos.Normalize();

			// 두 벡터 사이 각도 요청
			fAngle = CalculateUtility.GetAngleXZ(Vector3.zero - vBase, targetPos);

			// 정면
			if (DDefine.Tag_Front_Catch_Angle > Mathf.Abs(fAngle))
			{
				return DEFENSE_DIRECTION.Front;
			}

			if (0.0f > fAngle)
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.BasicRight : DEFENSE_DIRECTION.BasicLeft;
			}
			else
			{
				return isLeftHand == false ? DEFENSE_DIRECTION.BasicLeft : DEFENSE_DIRECTION.BasicRight;
			}
		}

		/// <summary>
		/// Returns the run type as an int, offset by direction: +1 for ForeHand, +2 for BackHand,
		/// +3 for Front and, for PitcherFast only, +4 for Back. Any other direction or run type
		/// returns the base value unchanged.
		/// </summary>
		public static int GetDirectionalRunType(DPlayer player, DEFENSE_RUN_TYPE type, Vector3 targetPos, Vector3 forward)
		{
			// A pitcher asked to run Fast is switched to PitcherFast before the switch, so the
			// result comes from the pitcher range.
			if(type == DEFENSE_RUN_TYPE.Fast && player.DefenseRole == E_PLAYER_POSITION.ePP_P)
			{
				type = DEFENSE_RUN_TYPE.PitcherFast;
			}

			switch(type)
			{
			case DEFENSE_RUN_TYPE.Fast:
			{
					float fAngle;
					// The target is made relative to the player's foot position, so targetPos is
					// expected as a world position.
					DEFENSE_DIRECTION dir = DPlayerFunc.CalcDirection(forward, player.isLeftHand, targetPos - player.FootStepPos, out fAngle);

					if(player.DefenseRole == E_PLAYER_POSITION.ePP_C)
					{
						// A catcher always gets Front. This check and the next can only turn a
						// result into Front, so their order does not affect the outcome.
						dir = DEFENSE_DIRECTION.Front;
					}

					// Anything within 110 degrees either side of forward counts as Front, which is
					// wider than the 45-degree front band of CalcDirection.
					if(Mathf.Abs(fAngle) <= 110)
					{
						dir = DEFENSE_DIRECTION.Front;
					}

					// Trace for a right-hander at fAngle -150: CalcDirection gives Back, which
					// becomes BackHand and then BasicRight because -150 lies in (-180, -45].
					// BasicRight has no case below, so the method returns Fast unchanged.
					if(dir == DEFENSE_DIRECTION.Back)
					{
						dir = DEFENSE_DIRECTION.BackHand;

						if(fAngle <= -45 && fAngle > -180)
						{
							dir = player.isLeftHand == false ? DEFENSE_DIRECTION.BasicRight : DEFENSE_DIRECTION.BasicLeft;
						}
						else if(fAngle >= 45 && fAngle < 180)
						{
							dir = player.isLeftHand == false ? DEFENSE_DIRECTION.BasicLeft : DEFENSE_DIRECTION.BasicRight;
						}
					}

					switch(dir)
					{
					case DEFENSE_DIRECTION.Front:
						return (int)type + 3;

					case DEFENSE_DIRECTION.ForeHand:
						return (int)type + 1;

					case DEFENSE_DIRECTION.BackHand:
						return (int)type + 2;
					}
				}
				break;

			case DEFENSE_RUN_TYPE.PitcherFast:
				{
					float fAngle;
					// Unlike the Fast branch, this uses the direction exactly as CalcDirection
					// gives it, with no catcher or 110-degree override, and Back maps to +4.
					DEFENSE_DIRECTION dir = DPlayerFunc.CalcDirection(forward, player.isLeftHand, targetPos - player.FootStepPos, out fAngle);

					switch(dir)
					{
					case DEFENSE_DIRECTION.Front:
						return (int)type + 3;

					case DEFENSE_DIRECTION.ForeHand:
						return (int)type + 1;

					case DEFENSE_DIRECTION.BackHand:
						return (int)type + 2;

					case DEFENSE_DIRECTION.Back:
						return (int)type + 4;
					}
				}
				break;
			}

			return (int)type;
		}

        /// <summary>
        /// Convenience overload: the window start and end times computed by the full overload are
        /// discarded here.
        /// </summary>
        public static bool CalcBackupPosition(DPlayer player, BallPhysics Ball, float HitCatchTime, out Vector3 BackupPos)
        {
            BackupPos = Vector3.zero;

            float StartTime = 0.1f;
            float EndTime = HitCatchTime - 0.1f;
            return CalcBackupPosition(player, Ball, HitCatchTime, out BackupPos, out StartTime, out EndTime);

        }

        public static bool CalcBackupPosition(DPlayer player, BallPhysics Ball, float HitCatchTime, out Vector3 BackupPos, out float StartTime, out float EndTime)
        {
            BackupPos = Vector3.zero;
            // The window starts 0.1 s in and ends 0.1 s before HitCatchTime, so HitCatchTime 1.2
            // gives a 1.0 s window. These values are set before the early returns, so callers
            // receive them even when the result is false.
            StartTime = 0.1f;
            EndTime = HitCatchTime - 0.1f;

            if (null == player)
            {
                return false;
            }

            if (null == Ball)
            {
                return false;
            }

            // 볼의 착지지점을 구한다.
            Vector3 BallStopPos = Ball.GetPosition(player.GetBestBackupTime());
            // The ball is sampled at the player's own best backup time rather than at
            // HitCatchTime, then flattened onto the ground plane.
            BallStopPos.y = 0.0f;

            //내야수인 경우 너무 외야까지 가지 못하도록, 월도루 가능한 범위 내에서만 움직이도록.
            if (player.isInfielder
                    && Vector3.Distance(Vector3.zero, BallStopPos) > DDefine.Infielder_Backup_Max_Dist)
            {
                // Measured from the world origin to the sampled ball point.
                return false;
            }


            if (EndTime < 0.0f)
            {
                return false;
            }


            // Since StartTime is 0.1, this rejects any HitCatchTime below 0.2. The check above
            // already covers negative end times.
            if (EndTime < StartTime)
            {
                return false;
            }

            // Moves along the straight line toward the sampled ball point by speed times window
            // length, without stopping at that point. With a 1.0 s window and a speed of 6, the
            // result is 6 units from the feet. If the ball point equals the foot position,
            // Vector3.Normalize yields zero and the result stays at the feet.
            BackupPos = player.FootStepPos + Vector3.Normalize(BallStopPos - player.FootStepPos) * player.Safe_Speed_By_Time(EndTime - StartTime) * (EndTime - StartTime);

            return true;
        }

        /// <summary>
        /// Returns the point a player faces during the preparatory motion for a run type from
        /// GetDirectionalRunType. Types without a case face the target directly.
        /// </summary>
        public static Vector3 GetRotateTarget_ByRunType(int runType, Vector3 startPos, Vector3 targetPos, bool isLeftHand)
        {
            switch (runType)
            {
                // 정면 예비동작 -> 목표에 등뒤를 보이면 안되니까 target 방향을 바라본다.
                case (int)DEFENSE_RUN_TYPE.FastFront:
                    return targetPos;

                case (int)DEFENSE_RUN_TYPE.PitcherFastForeHand:
                case (int)DEFENSE_RUN_TYPE.PitcherFastBackHand:
                    return targetPos;

                // 예비동작 - >  
                // 왼손일 경우 : 앞으로 나가려는 의도에서 왼쪽으로 90도 회전
                // 오른손일 경우 : 앞으로 나가려는 의도에서 오른쪽으로 90도 회전
                case (int)DEFENSE_RUN_TYPE.FastForeHand:
                    {
                        // The offset is the target-to-start vector turned by ninety degrees, so
                        // the look point sits beside the start at the same distance as the target.
                        Vector3 vFromTarget = startPos - targetPos;
                        Vector3 vRotated;
                        if (isLeftHand)
                        {
                            vRotated = CalculateUtility.RotateVectorToAngle(vFromTarget, -90.0f);
                        }
                        else
                        {
                            vRotated = CalculateUtility.RotateVectorToAngle(vFromTarget, 90.0f);
                        }
                        return startPos + vRotated;
                    }
                // 예비동작 - >  
                // 왼손일 경우 : 앞으로 나가려는 의도에서 오른쪽으로 90도 회전
                // 오른손일 경우 : 앞으로 나가려는 의도에서 왼쪽으로 90도 회전
                case (int)DEFENSE_RUN_TYPE.FastBackHand:
                    {
                        Vector3 vFromTarget = startPos - targetPos;
                        Vector3 vRotated;
                        if (isLeftHand)
                        {
                            vRotated = CalculateUtility.RotateVectorToAngle(vFromTarget, 90.0f);
                        }
                        else
                        {
                            vRotated = CalculateUtility.RotateVectorToAngle(vFromTarget, -90.0f);
                        }
                        return startPos + vRotated;
                    }

                // 예비동작 - > 뒤쪽으로 나가려는 의도가 목표 (정면)
                //(이 경우는 targetPos 는 아무의미 없다)
                case (int)DEFENSE_RUN_TYPE.FastBack:
                    // This reflects the target through the start point, so the player faces
                    // directly away from it. For example, start (0,0,0) and target (0,0,10) give
                    // (0,0,-10).
                    return 2.0f * startPos - targetPos;
            }

            return targetPos;
        }

        /// <summary>
        /// Delays head tracking by a fixed 1.2 s for the listed run types, so time 3.0 becomes 4.2.
        /// Any other run type returns the time unchanged.
        /// </summary>
        public static float GetHeadLookStartTimeByRunType(int runType, float time)
        {
            switch (runType)
            {
                case (int)DEFENSE_RUN_TYPE.FastForeHand:
                case (int)DEFENSE_RUN_TYPE.FastBackHand:
                case (int)DEFENSE_RUN_TYPE.FastFront:
                case (int)DEFENSE_RUN_TYPE.FastBack:

                case (int)DEFENSE_RUN_TYPE.PitcherFastForeHand:
                case (int)DEFENSE_RUN_TYPE.PitcherFastBackHand:
                    return time + 1.2f;
            }

            return time;
        }

        /// <summary>
        /// Snaps a position to the ground. A ray cast straight down from height 20, up to 200 units
        /// long, against the Floor and Floor_Mound layers sets y to the hit height, and then fYMod
        /// is added.
        /// </summary>
        public static Vector3 GetMoundCheckPosition(Vector3 vPosition, float fYMod)
        {
            RaycastHit Info;

            Vector3 StartPos = new Vector3(vPosition.x, 20.0f, vPosition.z);
            Vector3 destPos = vPosition;
			int mask = BallPhysicsUtil.MakeLayer(GameObjectLayer.Floor, GameObjectLayer.Floor_Mound);
            if (Physics.Raycast(StartPos, new Vector3(0.0f, -1.0f, 0.0f), out Info, 200.0f, mask))
            {
                // The hit height is kept at 0.0001 or above. On a miss the input y is kept, so y 5
                // with fYMod 0.1 gives 5.1.
                destPos.y = Mathf.Max(0.0001f, Info.point.y);
            }

            destPos.y += fYMod;

            return destPos;
        }
    }
}
