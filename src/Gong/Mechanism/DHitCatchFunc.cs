/*
 * Works out where and when a fielder can catch a batted ball, then picks the catch motion to play.
 * Calc_Best_Reach_Time first tries each catchable bounce segment with CheckCatchableBoundBall,
 * then each rolling segment with CheckRollBall, and otherwise falls back to the ball's final
 * position. Bounce and roll candidate points are accepted when ArriveTimeCheck finds the ball
 * arrives strictly later than the player. The filled DHitCatchInfo then goes to SelectMotion,
 * which classifies it with DecideMotionType and filters the matching condition table through
 * CheckCondition. The methods share no state of their own; results travel only in DHitCatchInfo,
 * and the fallback renews the player's best-time backup.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gong.Mechanism
{
    /// <summary>
    /// 捕球演出計算アルゴリズム群
    /// </summary>
    public class DHitCatchFunc
    {
        /// <summary>
        /// 捕れるボールバウンドかどうかをチェック。
        /// 自分のスピードで追いついた場合+スピードを変更して追いついた場合の判定
        /// </summary>
        /// <param name="ball">対象ボールのクラス</param>
        /// <param name="player">捕る選手のクラス</param>
        /// <param name="catchableBoundBall">捕りやすそうなボールバウンド地点のデータ</param>
        /// <param name="speedType">何のスピードで追いつくか</param>
        /// <param name="catchInfo">捕球演出に必要な情報</param>
        /// <returns>捕球演出が可能ならtrue</returns>
        public static bool
        CheckCatchableBoundBall(
            BallPhysics ball,
            DPlayer player,
            DHitCatchParseBoundBall catchableBoundBall,
            HIT_CATCH_SPEED_TYPE speedType,
            out DHitCatchInfo catchInfo
        )
        {
            // The out object is created before any early return, so a false result still hands
            // back an instance, possibly carrying the fence-play state set by CheckFencePlay
            // below.
            catchInfo = new DHitCatchInfo();

            Vector3 vStart = catchableBoundBall.vStart;
            Vector3 vEnd = catchableBoundBall.vEnd;
            float Start = catchableBoundBall.Start;
            float End = catchableBoundBall.End;
            // Only the segment whose BoundIdx is 0 sets this flag, and it is passed to both Setup
            // calls below.
            bool isLinedrive = catchableBoundBall.BoundIdx == 0;

            Vector3 LinedrivePos;
            // Only infielders get the line-drive check. CheckLineDriveRange also yields
            // LinedrivePos, the point on the segment whose distance from vStart equals the
            // player's distance from vStart.
            if (Utility.IsInFielder(player.DefenseRole) && CheckLineDriveRange(vStart, vEnd, player.FootStepPos, out LinedrivePos))
            {
                // The time at which the ball reaches LinedrivePos's distance from the origin; a
                // line-drive catch is only considered when that time lies inside
                // [LineDriveMinTime, LineDriveMaxTime].
                float zPosTime = ball.GetZPosTime(LinedrivePos.magnitude);
                if (zPosTime >= DDefine.LineDriveMinTime && zPosTime <= DDefine.LineDriveMaxTime)
                {
                    // dd maps the time to 0..1 across the window, and Sin(dd*PI/2) bends it onto a
                    // rising quarter sine. For example, with min 0.2, max 0.6 and zPosTime 0.4, dd
                    // is 0.5 and the value passed is about 0.707; the window start gives 0 and the
                    // end gives 1.
                    float dd = (zPosTime - DDefine.LineDriveMinTime) / (DDefine.LineDriveMaxTime - DDefine.LineDriveMinTime);
                    if (player.CheckLineDriveChance(Mathf.Sin (dd * Mathf.PI / 2)))
                    {
                        catchInfo.IsLinedrive = true;
                        // Height is the ball's y at the catch time, scaled by 100 as in the bounce
                        // path below.
                        catchInfo.Setup (player, isLinedrive, LinedrivePos, zPosTime, ball.GetPosition (zPosTime).y * 100);
                        // Ball speed is taken over the whole segment from vStart to vEnd with its
                        // full duration, not only up to the catch point.
                        catchInfo.CalcBallSpeed (vStart, vEnd, End - Start);
                        return true;
                    }
                }
            }

			
            // The fence check runs before the scan so that catchInfo.IsFencePlay is known when
            // ArriveTimeCheck is called. In fence-play mode that check always fails for infielders
            // and uses FencePlay_Reach_Time for everyone else.
            float fenceImpactTime = ball.GetFenceImpactTime();
            catchInfo.CheckFencePlay (fenceImpactTime, End);

            // Samples BoundCatchCalcCount+1 evenly spaced points, both ends included, lerping
            // position and time with the same fraction. With a count of 10, i=3 is 30% along both
            // the path and the time span. The first sample the player reaches in time wins, so the
            // earliest reachable point along the segment is chosen.
            for (int i = 0; i <= DDefine.BoundCatchCalcCount; i++)
            {
                Vector3 tmpPos = Vector3.Lerp (catchableBoundBall.vStart, catchableBoundBall.vEnd, (float)i / (float)DDefine.BoundCatchCalcCount);
                float tmpTime = Mathf.Lerp (Start, End, (float)i / (float)DDefine.BoundCatchCalcCount);
                // Pitchers may not take samples earlier than Pitcher_CatchTime_Min, so the scan
                // moves on to later points for them.
                if (player.DefenseRole == E_PLAYER_POSITION.ePP_P && tmpTime < DDefine.Pitcher_CatchTime_Min)
                {
                    continue;
                }
                if (ArriveTimeCheck (player, tmpPos, tmpTime, ball, catchInfo.IsFencePlay, speedType))
                {
                    catchInfo.CatchSpeedType = speedType;
                    catchInfo.Setup (player, isLinedrive, tmpPos, tmpTime, ball.GetPosition (tmpTime).y * 100);
                    catchInfo.CalcBallSpeed (catchableBoundBall.vStart, catchableBoundBall.vEnd, End - Start);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 捕れるボールローリングかどうかをチェック。
        /// 自分のスピードで追いついた場合+スピードを変更して追いついた場合の判定
        /// </summary>
        /// <param name="ball">対象ボールのクラス</param>
        /// <param name="rollIndex">捕りやすそうなローリングの配列インデックス</param>
        /// <param name="player">捕る選手のクラス</param>
        /// <param name="speedType">何のスピードで追いつくか</param>
        /// <param name="catchInfo">捕球演出に必要な情報</param>
        /// <returns>捕球演出が可能ならtrue</returns>
        public static bool
        CheckRollBall(
            BallPhysics ball,
            int rollIndex,
            DPlayer player,
            HIT_CATCH_SPEED_TYPE speedType,
            out DHitCatchInfo catchInfo
        )
        {
            // As in the bounce check, the out object exists even when false is returned. A null or
            // unused roll item fails at once.
            catchInfo = new DHitCatchInfo();
            BallRollItem rollItem = ball.GetBallRollItem (rollIndex);
            if (rollItem == null || !rollItem.GetUseItem())
            {
                return false;
            }
            Vector3 vStart = rollItem.GetStartPos();
            Vector3 vEnd = rollItem.GetImpactPos();
            // The point on the roll line that Utility.GetLineCrossPoint gives for the player's
            // ground position, with Y dropped.
            Vector3 vLineCross = Utility.GetLineCrossPoint (player.GetPlayerPosNoY(), vStart, vEnd);
            // The cross point counts as in line when its distance from the origin lies between
            // those of vStart and vEnd; otherwise the segment midpoint is used in its place.
            bool isInLine = (vStart.sqrMagnitude <= vLineCross.sqrMagnitude && vLineCross.sqrMagnitude <= vEnd.sqrMagnitude);
            if (!isInLine)
            {
                vLineCross = Vector3.Lerp (vStart, vEnd, 0.5f);
            }
            // Compares the player's reach time at the cross point with the ball's time there, to
            // decide which half of the roll holds the earliest catchable point.
            float vLineCrossReachTime = player.Catch_Reach_Time (vLineCross, speedType);
            float vLineCrossBallTime = rollItem.CalcZPosTime (Vector3.Distance (vStart, vLineCross));
            Vector3 vNearLine = vStart;
            Vector3 vFarLine = vEnd;
            // If the ball gets to the cross point no sooner than the player, the player is already
            // in time there, so the search covers vStart..cross. Otherwise it covers cross..vEnd,
            // because earlier points are unreachable.
            if (vLineCrossBallTime >= vLineCrossReachTime)
            {
                vFarLine = vLineCross;
            }
            else 
            {
                vNearLine = vLineCross;
            }
            // Coarse scan of RollCatchCalcCount+1 points across the chosen half. Unlike the bounce
            // scan, each sample's time comes from its distance along the roll through CalcZPosTime
            // rather than from a lerp.
            for (int i = 0; i <= DDefine.RollCatchCalcCount; i++)
            {
                Vector3 tmpPos = Vector3.Lerp (vNearLine, vFarLine, (float)i / (float)DDefine.RollCatchCalcCount);
                float tmpTime = rollItem.CalcZPosTime (Vector3.Distance (vStart, tmpPos));
                // Catch points the ball reaches before Minimum_Catch_Delay are passed over.
                if (tmpTime < DDefine.Minimum_Catch_Delay) 
                {
                    continue;
                }
                if (ArriveTimeCheck (player, tmpPos, tmpTime, ball, catchInfo.IsFencePlay, speedType, true))
                {
                    // When the first reachable coarse sample is not the first one, the gap between
                    // the previous (unreachable) sample and this one is rescanned at the same
                    // count to find an earlier reachable point. With a count of 10 and a hit at
                    // i=4, the rescan steps through samples 3..4 in hundredths of the whole half.
                    // If nothing in the rescan passes, the coarse tmpPos and tmpTime are kept.
                    if (i > 0)
                    {
                        Vector3 vPrev = Vector3.Lerp (vNearLine, vFarLine, (float)(i - 1) / (float)DDefine.RollCatchCalcCount);
                        vFarLine = tmpPos;
                        for (int j = 0; j <= DDefine.RollCatchCalcCount; j++)
                        {
                            Vector3 tmp2Pos = Vector3.Lerp (vPrev, vFarLine, (float)j / (float)DDefine.RollCatchCalcCount);                            
                            float tmp2Time = rollItem.CalcZPosTime (Vector3.Distance (vStart, tmp2Pos));     
                            if (ArriveTimeCheck (player, tmp2Pos, tmp2Time, ball, catchInfo.IsFencePlay, speedType, true))
                            {
                                tmpTime = tmp2Time;
                                tmpPos = tmp2Pos;
                                break;
                            }
                        }
                    }
                    catchInfo.CatchSpeedType = speedType;
                    // Rolls are never flagged as line drives and are set up with a height of 0.
                    catchInfo.Setup (player, false , tmpPos, tmpTime, 0f);
                    // Ball speed runs from the roll start to the catch point over the time elapsed
                    // since the roll's own start time.
                    catchInfo.CalcBallSpeed (vStart, tmpPos, tmpTime - rollItem.GetStartTime());
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 捕球演出計算
        /// </summary>
        /// <param name="ball">対象ボールのクラス</param>
        /// <param name="player">捕る選手のクラス</param>
        /// <param name="catchableBoundList">捕りやすそうなバウンド地点のデータ</param>
        /// <param name="speedType">何のスピードで追いつくか</param>
        /// <param name="catchDetail">捕球演出に必要な情報</param>
        public static void 
        Calc_Best_Reach_Time (
            BallPhysics ball, 
            DPlayer player, 
            List<DHitCatchParseBoundBall> catchableBoundList, 
            HIT_CATCH_SPEED_TYPE speedType,
            out DHitCatchInfo catchDetail
        )
        {
            // Bounce segments are tried in list order, and the first success returns, so the list
            // order sets priority over later bounces and all rolls.
            for (int i = 0; i < catchableBoundList.Count; i++)
            {
                DHitCatchInfo tmpInfo;
                if (CheckCatchableBoundBall (ball, player, catchableBoundList [i], speedType, out tmpInfo))
                {
                    catchDetail = tmpInfo;
                    return;
                }
            }
            // Roll segments are tried by index from 0 up to cfBallRollCount-1, again taking the
            // first success.
            for (int i = 0; i < BallPhysicsUtil.cfBallRollCount; i++)
            {
                DHitCatchInfo tmpInfo;
                if (CheckRollBall (ball, i, player, speedType, out tmpInfo))
                {
                    catchDetail = tmpInfo;
                    return;
                }
            }

            // Fallback when no bounce or roll point is reachable in time: target the ball's
            // position at the end of its live time.
            catchDetail = new DHitCatchInfo();
            catchDetail.CatchSpeedType = speedType;
            Vector3 endPos = ball.GetPosition (ball.GetLiveTime());
            float endTime = player.Catch_Reach_Time (endPos, catchDetail.CatchSpeedType);

            catchDetail.Setup (player, false, endPos, endTime, 0f);
            // The best time always uses SafeSpeed, whatever speedType was requested, before it is
            // handed to RenewBestBackup.
            float bestTime = player.Catch_Reach_Time (catchDetail.Position, HIT_CATCH_SPEED_TYPE.SafeSpeed);
            player.RenewBestBackup (bestTime);


            // The recorded time becomes the later of the player's arrival and the ball's live
            // time. For example, if the player needs 2.0 and the ball lives 3.5, the time is 3.5.
            if (ball.GetLiveTime() > endTime)
            {
                catchDetail.SetTime (ball.GetLiveTime());
            }
            // The fallback carries no ball speed, so the BallSpeedMin and BallSpeedMax conditions
            // see 0.
            catchDetail.BallSpeed = 0f;
        }

        public static HitCatchMotionType
        DecideMotionType(DHitCatchInfo catchInfo)
        {
            // Checks run in priority order: line drive first, then easy high fly, fence play and
            // after-fence. Only after those is the catch classified by speed type, distance and
            // height.
            if (catchInfo.IsLinedrive)
            {
                return HitCatchMotionType.LINE_DRIVE;
            }
            // An easy high fly needs all three: a fly ball, remaining time with best speed above
            // Easy_High_Fly_Remain_Time, and height above Easy_High_Fly_Height.
            if (catchInfo.IsFly && catchInfo.RemainTimeWithBestSpeed > DDefine.Easy_High_Fly_Remain_Time && catchInfo.Height > DDefine.Easy_High_Fly_Height)
            {
                return HitCatchMotionType.EASY_HIGH_FLY;
            }
            if (catchInfo.IsFencePlay)
            {
                return HitCatchMotionType.FENCE_PLAY;
            }
            if (catchInfo.IsAfterFence)
            {
                return HitCatchMotionType.FENCE_PLAY_LINEAR;
            }

            // A full 3D distance from the player's foot position to the catch point, used for the
            // dynamic-catch test below.
            float catchDist = Vector3.Distance (catchInfo.Position, catchInfo.Player.FootStepPos);

            bool isEasyCatch = false;
            bool isSafeBall = false;
            bool isDynamicCatch = false;
            switch (catchInfo.CatchSpeedType)
            {
            case HIT_CATCH_SPEED_TYPE.DynamicSpeed:
                isDynamicCatch = true;
                break;
            // This case matches the enum's zero-valued member. Within it, pitchers and catchers
            // are kept out of the safe-ball class. Speed types with no case set none of these
            // flags.
            case default(HIT_CATCH_SPEED_TYPE):
                if (!isEasyCatch)
                {
                    isSafeBall = true;
                    if (catchInfo.Player.DefenseRole == E_PLAYER_POSITION.ePP_P || catchInfo.Player.DefenseRole == E_PLAYER_POSITION.ePP_C)
                    {
                        isSafeBall = false;
                    }
                }
                break;
            }

            // Both distance and time must exceed their standards before the needed average speed
            // is compared with the player's tough speed for that distance. For example, 6 units in
            // 1.5 s needs 4 per second, which makes the catch dynamic if Tough_Speed_By_Dist(6) is
            // below 4.
            if (catchDist > DDefine.Dynamic_Catch_Motion_Dist_Standard && catchInfo.Time > DDefine.Dynamic_Catch_Motion_Time_Standard)
            {
                float dynamicSpeed = catchDist / catchInfo.Time;
                if (dynamicSpeed > catchInfo.Player.Tough_Speed_By_Dist(catchDist))
                {
                    isDynamicCatch = true;
                }
            }

            if (isEasyCatch)
            {
                if (catchInfo.Height < DDefine.Low_Catch_Height)
                {
                    return HitCatchMotionType.EASY_GROUND_HIGH;
                }
                else if (catchInfo.Height < DDefine.Waist_Hight_Catch_Height)
                {
                    return HitCatchMotionType.EASY_WAIST_HIGH;
                }
                else
                {
                    return HitCatchMotionType.EASY_HEIGHT_HIGH;
                }
            }
            // Height bands here and below: under Low_Catch_Height is the ground band, under
            // Waist_Hight_Catch_Height is the waist band, and anything else is the height band.
            if (isSafeBall)
            {
                if (catchInfo.Height < DDefine.Low_Catch_Height)
                {
                    return HitCatchMotionType.SAFE_BUT_FAST_GROUND_HIGH;
                }
                else if (catchInfo.Height < DDefine.Waist_Hight_Catch_Height)
                {
                    return HitCatchMotionType.SAFE_BUT_FAST_WAIST_HIGH;
                }
                else
                {
                    return HitCatchMotionType.SAFE_BUT_FAST_HEIGHT_HIGH;
                }
            }
            // A dynamic catch only gets its own motion for low balls; higher dynamic catches fall
            // through to the tough classification by height.
            if (isDynamicCatch)
            {
                if (catchInfo.Height < DDefine.Low_Catch_Height)
                {
                    return HitCatchMotionType.DYNAMIC_GROUND_HIGH;
                }
            }
            // The remaining case is a tough catch, split by the same height bands.
            if (catchInfo.Height < DDefine.Low_Catch_Height)
            {
                return HitCatchMotionType.TOUGH_GROUND_HIGH;
            }
            else if (catchInfo.Height < DDefine.Waist_Hight_Catch_Height)
            {
                return HitCatchMotionType.TOUGH_WAIST_HIGH;
            }
            else
            {
                return HitCatchMotionType.TOUGH_HEIGHT_HIGH;
            }
        }

        /// <summary>
        /// Each table row holds parallel ConditionType and ConditionParam entries, Count long. A
        /// row passes when none of its conditions sets isSkip. Null inputs or no passing row give
        /// null.
        /// </summary>
        public static DHitCatchMotionInfo
        CheckCondition(List<DHitCatchCondition> TBLData, DHitCatchInfo catchInfo, bool randomize = false)
        {
            if (catchInfo == null || null == catchInfo.Player || TBLData == null)
            {
                return null;
            }

            // One roll from 0 to 99 per call, shared by every Random condition in every row. A row
            // with param P passes when the roll is at most P, so P=30 passes 31 of the 100 values.
            int randomParam = Random.Range (0, 100);

            List<DHitCatchMotionInfo> okMotionList = new List<DHitCatchMotionInfo>();

            for (int i = 0; i < TBLData.Count; i++)
            {
                bool isSkip = false;
                for (int j = 0; j < TBLData[i].Count; j++)
                {
                    // For yes/no conditions, a param of 1 requires the state and any other value
                    // forbids it.
                    switch (TBLData[i].ConditionType [j])
                    {
                    case HIT_CATCH_CONDITION_TYPE.Front:
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (catchInfo.Dir != DEFENSE_DIRECTION.Front)
                            {
                                isSkip = true;
                            }
                        }
                        else if (catchInfo.Dir == DEFENSE_DIRECTION.Front)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.Back:
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (catchInfo.Dir != DEFENSE_DIRECTION.Back)
                            {
                                isSkip = true;
                            }
                        }
                        else if (catchInfo.Dir == DEFENSE_DIRECTION.Back)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.ForeHand:
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (catchInfo.Dir != DEFENSE_DIRECTION.ForeHand)
                            {
                                isSkip = true;
                            }
                        }
                        else if (catchInfo.Dir == DEFENSE_DIRECTION.ForeHand)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.BackHand:
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (catchInfo.Dir != DEFENSE_DIRECTION.BackHand)
                            {
                                isSkip = true;
                            }
                        }
                        else if (catchInfo.Dir == DEFENSE_DIRECTION.BackHand)
                        {
                            isSkip = true;
                        }
                        break;
                    // Speed bounds are inclusive: a row is skipped only when BallSpeed lies
                    // strictly outside its min or max.
                    case HIT_CATCH_CONDITION_TYPE.BallSpeedMin:
                        if (TBLData[i].ConditionParam [j] > catchInfo.BallSpeed)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.BallSpeedMax:
                        if (TBLData[i].ConditionParam [j] < catchInfo.BallSpeed)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.InFielder:
                        bool isInFielder = Utility.IsInFielder (catchInfo.Player.DefenseRole);
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (!isInFielder)
                            {
                                isSkip = true;
                            }
                        }
                        else if (isInFielder)
                        {
                            isSkip = true;
                        }
                        break;
                    // Times are in seconds and are multiplied by 1000 to compare with millisecond
                    // params. For example, a Time of 0.45 becomes 450, so a row with MinCatchTime
                    // 500 is skipped.
                    case HIT_CATCH_CONDITION_TYPE.MinCatchTime:
                        if (TBLData[i].ConditionParam [j] > catchInfo.Time * 1000)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.MaxCatchTime:
                        if (TBLData[i].ConditionParam [j] < catchInfo.Time * 1000)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.DefenseStatMin:
                        break;
                    case HIT_CATCH_CONDITION_TYPE.DefenseStatMax:
                        break;
                    case HIT_CATCH_CONDITION_TYPE.IsFly:
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (!catchInfo.IsFly)
                            {
                                isSkip = true;
                            }
                        }
                        else if (catchInfo.IsFly)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.IsPitcher:
                        bool isPitcher = (catchInfo.Player.DefenseRole == E_PLAYER_POSITION.ePP_P);
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (!isPitcher)
                            {
                                isSkip = true;
                            }
                        }
                        else if (isPitcher)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.IsCatcher:
                        bool isCatcher = (catchInfo.Player.DefenseRole == E_PLAYER_POSITION.ePP_C);
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (!isCatcher)
                            {
                                isSkip = true;
                            }
                        }
                        else if (isCatcher)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.BallHeightMin:
                        if (TBLData[i].ConditionParam [j] > catchInfo.Height)
                        {
                            isSkip = true;
                        }
                        break;
                    // Unlike the minimum, the height maximum is exclusive: a height equal to the
                    // param skips the row.
                    case HIT_CATCH_CONDITION_TYPE.BallHeightMax:
                        if (TBLData[i].ConditionParam [j] <= catchInfo.Height)
                        {
                            isSkip = true;
                        }
                        break;
                    // With a param of 1, a right-handed player needs the catch x to be at least
                    // FootStepPos.x+0.25 and a left-handed player needs it at most
                    // FootStepPos.x-0.25. Any other param imposes nothing.
                    case HIT_CATCH_CONDITION_TYPE.LineDriveForeHand:
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
							if (catchInfo.Player.isLeftHand) {
								if (catchInfo.Position.x > (catchInfo.Player.FootStepPos.x - 0.25f)) {
									isSkip = true;
								}
							} else {
								if (catchInfo.Position.x < (catchInfo.Player.FootStepPos.x + 0.25f)) {
									isSkip = true;

								}
							}
                        }
						break;
					// The center band is FootStepPos.x ±0.25 and is applied whatever the param is.
					case HIT_CATCH_CONDITION_TYPE.LineDriveCenter:
						if (catchInfo.Position.x < (catchInfo.Player.FootStepPos.x - 0.25f) 
							|| catchInfo.Position.x > (catchInfo.Player.FootStepPos.x + 0.25f)) {
							isSkip = true;
						}
						break;
					// The mirror of the forehand test: with a param of 1, a right-handed player
					// needs x at most FootStepPos.x-0.25 and a left-handed player needs x at least
					// FootStepPos.x+0.25.
					case HIT_CATCH_CONDITION_TYPE.LineDriveBackHand:
						if (TBLData[i].ConditionParam [j] == 1)
						{
							if (catchInfo.Player.isLeftHand) {
								if (catchInfo.Position.x < (catchInfo.Player.FootStepPos.x + 0.25f)) {
									isSkip = true;
								}
							} else {
								if (catchInfo.Position.x > (catchInfo.Player.FootStepPos.x - 0.25f)) {
									isSkip = true;
								}
							}
						}
						break;
                    case HIT_CATCH_CONDITION_TYPE.IsEndMotionSituation:
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (!catchInfo.IsToEndMotion)
                            {
                                isSkip = true;
                            }
                        }
                        else if (catchInfo.IsToEndMotion)
                        {
                            isSkip = true;
                        }
                        break;
                    // A param of 1 passes when either the end-motion situation holds or the player
                    // is an infielder. Any other param requires neither to hold.
                    case HIT_CATCH_CONDITION_TYPE.IsEndMotionSituationOrInfielder:
                        bool isInfielder = Utility.IsInFielder (catchInfo.Player.DefenseRole);
                        if (TBLData[i].ConditionParam [j] == 1)
                        {
                            if (!catchInfo.IsToEndMotion && !isInfielder)
                            {
                                isSkip = true;
                            }
                        }
                        else if (catchInfo.IsToEndMotion || isInfielder)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.Random:
                        if (randomParam > TBLData[i].ConditionParam [j])
                        {
                            isSkip = true;
                        }
                        break;
                    // The remaining time with best speed is compared in milliseconds; the minimum
                    // is inclusive and the maximum exclusive.
                    case HIT_CATCH_CONDITION_TYPE.MinRemainTime:
                        if (TBLData[i].ConditionParam [j] > catchInfo.RemainTimeWithBestSpeed * 1000)
                        {
                            isSkip = true;
                        }
                        break;
                    case HIT_CATCH_CONDITION_TYPE.MaxRemainTime:
                        if (TBLData[i].ConditionParam [j] <= catchInfo.RemainTimeWithBestSpeed * 1000)
                        {
                            isSkip = true;
                        }
                        break;
                    }
                }

                // Passing rows whose Result id is not found in DHitCatchMotionInfoTBL are dropped
                // rather than returned.
                if (!isSkip)
                {
                    DHitCatchMotionInfo result = DHitCatchMotionInfoTBL.GetData (TBLData [i].Result);
                    if (result != null)
                    {
                        okMotionList.Add (result);
                    }
                }
            }

            if (okMotionList.Count > 0)
            {
                // The random index is drawn even when randomize is false. In that case the first
                // passing row is returned, so row order in the table sets priority.
                int randIndex = Random.Range (0, okMotionList.Count);
                if (randIndex < 0 || randIndex >= okMotionList.Count)
                {
                    randIndex = 0;
                }
                if (randomize)
                {
                    return okMotionList [randIndex];
                }
                else
                {
                    return okMotionList [0];
                }
            }

            return null;
        }

        /// <summary>
        /// 捕球演出パターンを選択する
        /// </summary>
        /// <param name="catchInfo">捕球演出に必要な情報</param>
        /// <param name="motionType"></param>
        /// <param name="moveType"></param>
        /// <returns>捕球演出のクラス</returns>
        public static DHitCatchMotionInfo
        SelectMotion(
            DHitCatchInfo catchInfo,
            out HitCatchMotionType motionType,
            out HIT_CATCH_MOVE_TYPE moveType
        )
        {
            // Both out values are set to None before the null checks, so they are defined on every
            // return.
            motionType = HitCatchMotionType.None;
            moveType = HIT_CATCH_MOVE_TYPE.None;
            if (catchInfo == null)
            {
                return null;
            }
            if (null == catchInfo.Player)
            {
                return null;
            }

            // Each motion type maps to a condition table and a move type. The move type is set
            // whether or not a row matches, so a null result can come back with a move type other
            // than None.
            motionType = DecideMotionType (catchInfo);
            switch (motionType)
            {
            case HitCatchMotionType.FENCE_PLAY:
                moveType = HIT_CATCH_MOVE_TYPE.FENCE_PLAY_MOVE;
                return CheckCondition (
                    DHitCatchMotion_Fence_PlayTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
            case HitCatchMotionType.FENCE_PLAY_LINEAR:
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP;
                return CheckCondition (
                    DHitCatchMotion_Fence_PlayTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
            case HitCatchMotionType.LINE_DRIVE:
                moveType = HIT_CATCH_MOVE_TYPE.NO_MOVE;
                return CheckCondition (
                    DHitCatchMotion_Line_DriveTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
            case HitCatchMotionType.EASY_HIGH_FLY:
                moveType = HIT_CATCH_MOVE_TYPE.FLY_ARRIVE_AND_WAIT;
                return CheckCondition (
                    DHitCatchMotion_Easy_High_FlyTBL.GetData(),
                    catchInfo,
                    randomize: true
                );
            case HitCatchMotionType.EASY_GROUND_HIGH:
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP;
                return CheckCondition (
                    DHitCatchMotion_Easy_GroundTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
            case HitCatchMotionType.EASY_WAIST_HIGH:
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP;
                return CheckCondition (
                    DHitCatchMotion_Easy_WaistTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
            case HitCatchMotionType.EASY_HEIGHT_HIGH:
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP;
                return CheckCondition (
                    DHitCatchMotion_Easy_HeightTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
            case HitCatchMotionType.SAFE_BUT_FAST_GROUND_HIGH:
                DHitCatchMotionInfo resSafeFastGround = CheckCondition (
                    DHitCatchMotion_SafeFast_GroundTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP;
                return resSafeFastGround;
            case HitCatchMotionType.SAFE_BUT_FAST_WAIST_HIGH:
                DHitCatchMotionInfo resSafeFastWaist = CheckCondition (
                    DHitCatchMotion_SafeFast_WaistTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP;
                return resSafeFastWaist;
            case HitCatchMotionType.SAFE_BUT_FAST_HEIGHT_HIGH:
                DHitCatchMotionInfo resSafeFastHeight = CheckCondition (
                    DHitCatchMotion_SafeFast_HeightTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP;
                return resSafeFastHeight;
            case HitCatchMotionType.TOUGH_GROUND_HIGH:
                DHitCatchMotionInfo resToughGround = CheckCondition (
                    DHitCatchMotion_Tough_GroundTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME;
                return resToughGround;
            case HitCatchMotionType.TOUGH_WAIST_HIGH:
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME;
                return CheckCondition (
                    DHitCatchMotion_Tough_WaistTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
            case HitCatchMotionType.TOUGH_HEIGHT_HIGH:
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME_2STEP;
                return CheckCondition (
                    DHitCatchMotion_Tough_HeightTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
            // If no dynamic ground row matches, the tough ground table is tried instead, keeping
            // the AT_BALL_REACH_TIME move type.
            case HitCatchMotionType.DYNAMIC_GROUND_HIGH:
                moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME;
                DHitCatchMotionInfo resDynamicGround = CheckCondition (
                    DHitCatchMotion_Dynamic_GroundTBL.GetData(),
                    catchInfo,
                    randomize: false
                );
                if (resDynamicGround == null)
                {
                    return CheckCondition (
                        DHitCatchMotion_Tough_GroundTBL.GetData(),
                        catchInfo,
                        randomize: false
                    );
                }
                return resDynamicGround;
            }

            // Any motion type without a case above, such as None, gets AT_BALL_REACH_TIME and the
            // entry that GetData(1) returns.
            moveType = HIT_CATCH_MOVE_TYPE.AT_BALL_REACH_TIME;
            return DHitCatchMotionInfoTBL.GetData(1);
        }

        public static bool
        CheckLineDriveRange(
            Vector3 vStart,
            Vector3 vEnd,
            Vector3 playerPos,
            out Vector3 vPos
        )
        {
            vPos = Vector3.zero;
            // Rejects the player when their distance from the origin is not between the distances
            // of vStart and vEnd.
            if (vStart.magnitude > playerPos.magnitude || vEnd.magnitude < playerPos.magnitude)
            {
                return false;
            }
            float dist = Vector3.Distance (vStart, playerPos);
            // The point along the start-to-end direction at the player's distance from vStart. For
            // example, with vStart (0,0,0), vEnd (0,0,30) and the player at (1,0,10), dist is
            // about 10.05, vPos is (0,0,10.05), and it lies about 1.0 from the player, passing
            // when LineDriveDist is at least that.
            vPos = Vector3.Normalize (vEnd - vStart) * dist + vStart;
            return (Vector3.Distance (vPos, playerPos) <= DDefine.LineDriveDist);
        }

        public static bool
        ArriveTimeCheck(
            DPlayer player,
            Vector3 vPos,
            float ballTime,
            BallPhysics ball,
            bool isFencePlay,
            HIT_CATCH_SPEED_TYPE speedType,
            bool isRoll = false
        )
        {
            float reachTime;
            // During fence play, infielders always fail, and other players' reach time is computed
            // from the fence impact time, force and position.
            if (isFencePlay)
            {
                if (Utility.IsInFielder (player.DefenseRole))
                {
                    return false;
                }
                else
                {
                    reachTime = player.FencePlay_Reach_Time (
                        ball.GetFenceImpactTime(),
                        ball.GetFenceImpactForce(),
                        ball.GetFenceImpactPos(),
                        vPos
                    );
                }
            }
            else
            {
                reachTime = player.Catch_Reach_Time (vPos, speedType);
            }

            // Strict comparison: the player must arrive before the ball, and equal times fail.
            return ballTime > reachTime;
        }
    }
}
