/*
 * Static geometry helpers for a Unity game. They build layer masks from enum names, measure and
 * rotate directions on the XZ plane, find the bisecting heading of a yaw turn, project points onto
 * a bat line or a ball's flight, and pick where a defender should stand at a base. Angles passed
 * between methods are in degrees. GetAngleXZ and RotateVectorToAngle use the same sign, so
 * CalcAdjustXZPosition can turn a local offset into world space. Several methods share one
 * projection: Vector2Angle gives two headings from a centre, and a distance is scaled by the
 * cosine of their difference.
 */
using System;
using UnityEngine;

namespace Gong.Mechanism
{
    //类描述：计算
    public class CalculateUtility
    {
        /// <summary>
        /// 1弧度度
        /// </summary>
        public const float Rad2Angle = 57.295776f;
        /// <summary>
        /// 1角度弧度
        /// </summary>
        public const float Radian = 0.017453292f;
        /// <summary>
        /// 创建
        /// </summary>
        public CalculateUtility()
        {
        }
        #region 标准化位置
        /// <summary>
        /// Makes the layer.
        /// </summary>
        /// <returns>The layer.</returns>
        /// <param name="eGO1Layer">E go1 layer.</param>
        public static int MakeLayer(GameObjectLayer eGO1Layer)
        {
            // The enum value's name must match a layer defined in the project, because
            // LayerMask.NameToLayer returns -1 for an unknown name.
            string eGO1Tag = eGO1Layer.ToString();
            // Turns the layer index into a single-bit mask; layer 8 gives 1 << 8 = 256.
            int GO1Layer = 1 << LayerMask.NameToLayer(eGO1Tag);
            return GO1Layer;
        }
        /// <summary>
        /// Makes the layer.
        /// </summary>
        /// <returns>The layer.</returns>
        /// <param name="eGO1Layer">E go1 layer.</param>
        /// <param name="eGO2Layer">E go2 layer.</param>
        public static int MakeLayer(GameObjectLayer eGO1Layer, GameObjectLayer eGO2Layer)
        {
            string eGO1Tag = eGO1Layer.ToString();
            string eGO2Tag = eGO2Layer.ToString();
            int GO1Layer = 1 << LayerMask.NameToLayer(eGO1Tag);
            int GO2Layer = 1 << LayerMask.NameToLayer(eGO2Tag);
            // OR-ing the bits gives a mask that hits either layer; passing the same layer twice
            // yields a single bit.
            int GOLayer = GO1Layer | GO2Layer;
            return GOLayer;
        }
        /// <summary>
        /// Makes the layer.
        /// </summary>
        /// <returns>The layer.</returns>
        /// <param name="eGO1Layer">E go1 layer.</param>
        /// <param name="eGO2Layer">E go2 layer.</param>
        /// <param name="eGO3Layer">E go3 layer.</param>
        public static int MakeLayer(GameObjectLayer eGO1Layer, GameObjectLayer eGO2Layer, GameObjectLayer eGO3Layer)
        {
            string eGO1Tag = eGO1Layer.ToString();
            string eGO2Tag = eGO2Layer.ToString();
            string eGO3Tag = eGO3Layer.ToString();
            int GO1Layer = 1 << LayerMask.NameToLayer(eGO1Tag);
            int GO2Layer = 1 << LayerMask.NameToLayer(eGO2Tag);
            int GO3Layer = 1 << LayerMask.NameToLayer(eGO3Tag);
            // Same as the two-layer overload with a third bit; any repeated layers collapse into
            // one bit.
            int GOLayer = GO1Layer | GO2Layer | GO3Layer;
            return GOLayer;
        }
        #endregion
        #region 计算XZ坐标、角度
        /// <summary>
        /// 计算本地X分离Z位置，调整为世界坐标
        /// </summary>
        public static Vector3 CalcAdjustXZPosition(Vector3 pos, float adjustX, float adjustZ)
        {
            // pos is both the reference direction, measured from the world origin, and the point
            // being moved. The offset is therefore taken relative to the heading from the origin
            // to pos.
            return CalcAdjustXZPosition(pos, pos, adjustX, adjustZ);
        }

        /// <summary>
        /// 计算本地X分离Z位置，调整为世界坐标
        /// </summary>
        public static Vector3 CalcAdjustXZPosition(Vector3 baseVector, Vector3 pos, float adjustX, float adjustZ)
        {
            // World +Z is used as the unrotated front, so an adjustZ offset ends up pointing along
            // baseVector.
            return CalcAdjustXZPosition(new Vector3(0, 0, 1), baseVector, pos, adjustX, adjustZ);
        }

        /// <summary>
        /// 计算本地X分离Z位置，调整为世界坐标
        /// </summary>
        public static Vector3 CalcAdjustXZPosition(Vector3 baseFront, Vector3 baseVector, Vector3 pos, float adjustX, float adjustZ)
        {
            // Example: baseFront (0,0,1) and baseVector (1,0,0) give an angle of -90. Rotating
            // (0,0,1) by -90 gives (1,0,0), so a forward offset follows baseVector.
            Vector3 adjust = new Vector3(adjustX, 0, adjustZ);
            //获取基准Vec
            float angle = GetAngleXZ(baseFront, baseVector);
            //旋转调整到基准面
            Vector3 realAdjust = RotateVectorToAngle(adjust, angle);
            //获取目标点调整后位置
            return pos + realAdjust;
        }

        /// <summary>
        /// 取得XZ平面两点间夹角
        /// </summary>
        public static float GetAngleXZ(Vector3 v3Pos1, Vector3 v3Pos2)
        {
            // Y is dropped, so only the horizontal headings are compared.
            Vector2 pos1 = new Vector2(v3Pos1.x, v3Pos1.z);
            Vector2 pos2 = new Vector2(v3Pos2.x, v3Pos2.z);
            pos1.Normalize();
            pos2.Normalize();
            // After Normalize the divisor is the squared length of pos1, which is 1 unless pos1
            // was zero. The result is 0..180 degrees before the sign is applied.
            float fAngle = Mathf.Acos(Vector2.Dot(pos1, pos2) / (Vector3.Distance(pos1, Vector3.zero) * Vector3.Distance(pos1, Vector3.zero)));
            fAngle *= Rad2Angle;

            //求法向量得出左右(pos1 -> pos2)
            float fDir = (pos1.x * pos2.y - pos1.y * pos2.x > 0) ? fAngle : -fAngle;
            // NaN appears for a zero-length input (0/0) or a dot product rounded just past ±1. It
            // becomes 0, so the final range is -180..180.
            if (float.IsNaN(fDir))
            {
                fDir = 0f;
            }
            return fDir;
        }

        /// <summary>
        /// 角度转成XZ平面上法向量
        /// </summary>
        /// <param name="fAngle"></param>
        /// <returns></returns>
        public static Vector3 AngleToXZNormal(float fAngle)
        {
            // Zero degrees points along +Z and 90 along +X, giving a unit vector (sin a, 0, cos
            // a).
            float x = Mathf.Sin(fAngle * Radian);
            float z = Mathf.Cos(fAngle * Radian);
            return new Vector3(x, 0, z);
        }

        /// <summary>
        /// 向量按预计值顺转
        /// </summary>
        public static Vector3 RotateVectorToAngle(Vector3 vS, float fAngle)
        {
            // Standard 2D rotation applied to (x, z), in degrees; (1,0,0) rotated by 90 gives
            // (0,0,1). The input's Y is discarded and the result has Y = 0.
            float cosa = Mathf.Cos(fAngle * Mathf.PI / 180.0f);
            float sina = Mathf.Sin(fAngle * Mathf.PI / 180.0f);
            float x = vS.x * cosa - vS.z * sina;
            float z = vS.x * sina + vS.z * cosa;
            return new Vector3(x, 0, z);
        }

        /// <summary>
        /// 取得旋转过程中的法向量座标
        /// </summary>
        public static Vector3 CalcMidRotPosition(Quaternion qStart, Quaternion qEnd, bool bLeft)
        {
            // eulerAngles.y is in 0..360. Values above 180 are wrapped so both yaws lie in
            // -180..180; for example 270 becomes -90.
            float fStart = qStart.eulerAngles.y;
            float fEnd = qEnd.eulerAngles.y;
            if (fStart > 180) fStart -= 360;
            if (fStart < -180) fStart += 360;
            if (fEnd > 180) fEnd -= 360;
            if (fEnd < -180) fEnd += 360;

            float fLeft = 0;
            float fRight = 0;
            // In every branch, when the end yaw is greater than the start, fRight is the plain
            // average of the two and fLeft is 180° away from it; otherwise the roles swap.
            // Example: -90 to -30 gives fRight -60 and fLeft 120. Example: -170 to 160 gives
            // fRight -5 and fLeft 175, the bisector through ±180.
            if (fStart < 0 && fStart >= -180 && fEnd < 0 && fEnd >= -180)
            {   //-180~0 -> -180~0
                if (fStart < fEnd)
                {
                    fRight = (fStart + fEnd) / 2;
                    fLeft = fRight + 180;
                }
                else
                {
                    fLeft = (fStart + fEnd) / 2;
                    fRight = fLeft + 180;
                }
            }
            else if (fStart < 0 && fStart >= -180 && fEnd >= 0 && fEnd <= 180)
            {   //-180~0 -> 0~180
                // f1 and f2 are the distances of start and end from the ±180 seam. Half their sum
                // is half the gap across the seam, so fEnd + fMid or fStart - fMid lands on the
                // seam-side bisector.
                float f1 = 180 + fStart;
                float f2 = 180 - fEnd;
                float fMid = (f1 + f2) / 2;
                if (f2 > f1)
                {   //往左旋时
                    fLeft = fEnd + fMid;
                    fRight = fLeft - 180;
                }
                else
                {   //往右旋时
                    fLeft = fStart - fMid;
                    fRight = fLeft + 180;
                }
            }
            else if (fStart >= 0 && fStart <= 180 && fEnd < 0 && fEnd >= -180)
            {   //0~180 -> -180~0
                // Mirror of the previous case. Example: 170 to -160 gives f1 10, f2 20 and fMid
                // 15, so fRight is -175 and fLeft is 5.
                float f1 = 180 - fStart;
                float f2 = 180 + fEnd;
                float fMid = (f1 + f2) / 2;
                if (f2 > f1)
                {   //往左旋时
                    fRight = fEnd - fMid;
                    fLeft = fRight + 180;
                }
                else
                {   //往右旋时
                    fRight = fStart + fMid;
                    fLeft = fRight - 180;
                }
            }
            else if (fStart >= 0 && fStart <= 180 && fEnd >= 0 && fEnd <= 180)
            {   //0~180 -> 0~180
                if (fStart < fEnd)
                {
                    fRight = (fStart + fEnd) / 2;
                    fLeft = fRight - 180;
                }
                else
                {
                    fLeft = (fStart + fEnd) / 2;
                    fRight = fLeft - 180;
                }
            }

            float fFinal = 0;
            // bLeft selects fRight, and false selects fLeft.
            if (bLeft) {
                fFinal = fRight;
            } else {
                fFinal = fLeft;
            }

            Vector3 vNormal = new Vector3(0, 0, 1f);
            // Rotating forward by the yaw gives the unit vector (sin f, 0, cos f), the same
            // convention as AngleToXZNormal.
            return Quaternion.Euler(0, fFinal, 0)*vNormal;
        }
        #endregion

        /// <summary>
        /// 交会点向量
        /// </summary>
        /// <returns>The meet position.</returns>
        /// <param name="BatStart">Bat start.</param>
        /// <param name="BatEnd">Bat end.</param>
        /// <param name="Ball">Ball.</param>
        public static Vector3 GetMeetPos(Vector3 BatStart, Vector3 BatEnd, Vector3 Ball)
        {

            // Headings are taken in the XY plane, seen from BatStart.
            float ballAngle = CalculateUtility.Vector2Angle(new Vector2(BatStart.x, BatStart.y), new Vector2(Ball.x, Ball.y));
            float batAngle = CalculateUtility.Vector2Angle(new Vector2(BatStart.x, BatStart.y), new Vector2(BatEnd.x, BatEnd.y));

            float angle = Mathf.Abs(ballAngle - batAngle);
            float dis = Vector2.Distance(new Vector2(BatStart.x, BatStart.y), new Vector2(Ball.x, Ball.y));

            // The distance from BatStart to the ball is scaled by the cosine of the heading gap,
            // giving the length of the ball's projection onto the bat line. Example: bat
            // (0,0,0)→(2,0,0) and ball (1,1,0) give 45°, √2 and cos 45 = 1. Abs keeps the step
            // forward along the bat.
            float computeResult = Mathf.Abs(dis * Mathf.Cos(angle * (CalculateUtility.Radian)));


            Vector3 batDir = (BatEnd - BatStart).normalized;
            // The step is taken along the full 3D bat direction, even though the projection used
            // only X and Y.
            Vector3 resultPos = batDir * (computeResult) + BatStart;

            return resultPos;
        }

        /// <summary>
        /// P1~P2板塊世界向量和右方向量的夾角，值：0~360
        /// </summary>
        /// <param name="pos1">Pos1.</param>
        /// <param name="pos2">Pos2.</param>
        public static float Vector2Angle(Vector2 pos1, Vector2 pos2)
        {
            // Vector2.Angle is unsigned (0..180).
            Vector2 dir = pos2 - pos1;
            Vector2 v2 = new Vector2(1f, 0f);
            float angle = Vector2.Angle(dir, v2);

            // The cross product's z equals -dir.y, so headings below the X axis are reflected to
            // 180..360. Example: dir (0,-1) gives 90, which becomes 270. The result is a
            // counter-clockwise angle from +X.
            if (Vector3.Cross(dir, v2).z > 0)
            {
                angle = 360 - angle;
            }
            return angle;
        }

        /// <summary>
        /// 選手首先跑到的平面位置
        /// </summary>
        /// <param name="ball"> item of BallPhysics </param>
        /// <param name="index"> index 為 0 則 時間為開始直接判斷 </param>
        /// <param name="playerPos">Player position.</param>
        /// <summary>
        /// The same point on the first flight; false when the ball never gets there.
        /// </summary>
        public static bool GetNearestPosition(BallPhysics ball, Vector3 playerPos, out Vector3 nearestPos, out float fballTime)
        {
            // Returns true only when the time is a number and not negative; nearestPos is filled
            // either way.
            nearestPos = GetNearestPosition(ball, 0, playerPos, out fballTime);
            return !float.IsNaN(fballTime) && fballTime >= 0f;
        }

        public static Vector3 GetNearestPosition(BallPhysics ball, int index, Vector3 playerPos, out float fballTime)
        {
            Vector3 ballPos = ball.GetImpactPosition(index);

            // Headings are taken from the world origin in the XZ plane.
            float playerAngle = CalculateUtility.Vector2Angle(new Vector2(0, 0), new Vector2(playerPos.x, playerPos.z));
            float ballAngle = CalculateUtility.Vector2Angle(new Vector2(0, 0), new Vector2(ballPos.x, ballPos.z));

            float angle = Mathf.Abs(playerAngle - ballAngle);

            float dis = Vector2.Distance(Vector3.zero, new Vector2(playerPos.x, playerPos.z));

            // This is the player's distance from the origin projected onto the impact heading.
            // Example: a player at (3,0,4) is 5 away, and a 60° gap gives 2.5. Abs makes a player
            // behind the origin still give a positive length.
            float computeResult = Mathf.Abs(dis * Mathf.Cos(angle * (CalculateUtility.Radian)));

            Vector3 resultVec3 = new Vector3(0f, 0f, computeResult);
            // The flight time is looked up from the ball for this projected Z distance on segment
            // index.
            fballTime = ball.GetZPosTime(index, computeResult);

            // The length is laid along local +Z and turned by the ball's rotation. No start
            // position is added, so the result is relative to the world origin.
            resultVec3 = ball.GetRotation() * resultVec3;

            return resultVec3;
        }
        /// <summary>
        /// 選手首先跑到的平面位置(延伸落球點)
        /// </summary>
        /// <param name="ball.">Ball..</param>
        /// <param name="playerPos">Player position.</param>
        public static Vector3 GetNearestPosition2(BallPhysics ball, Vector3 playerPos, out float fTime)
        {
            // fTime stays 0 when the early return below is taken.
            fTime = 0f;

            // 如果手足就在落地點前則以手足位置為主
            Vector3 plVec = ball.GetPosition(ball.GetLiveTime());
            // If the ball's position at the end of its live time is nearer the origin than the
            // player is, that position is returned as is.
            if (Vector3.Distance(Vector3.zero, plVec) < Vector3.Distance(Vector3.zero, playerPos))
            {
                return plVec;
            }

            Vector3 ballPos = ball.GetImpactPosition(0);

            float playerAngle = CalculateUtility.Vector2Angle(new Vector2(0, 0), new Vector2(playerPos.x, playerPos.z));
            float ballAngle = CalculateUtility.Vector2Angle(new Vector2(0, 0), new Vector2(ballPos.x, ballPos.z));

            float angle = Mathf.Abs(playerAngle - ballAngle);

            float dis = Vector2.Distance(Vector3.zero, new Vector2(playerPos.x, playerPos.z));

            float computeResult = Mathf.Abs(dis * Mathf.Cos(angle * (CalculateUtility.Radian)));



            Vector3 resultVec3 = new Vector3(0f, 0f, computeResult);
            // Unlike the index overload, the rotated length is offset by the ball's start
            // position.
            resultVec3 = ball.GetRotation() * resultVec3 + ball.GetStartPos();
            fTime = ball.GetZPosTime(computeResult);
            return resultVec3;
        }
        /// <summary>
        /// 点到线距离
        /// </summary>
        /// <param name="pointVector">Point vector.</param>
        /// <param name="lineVectorStart">Line vector start.</param>
        /// <param name="lineVectorEnd">Line vector end.</param>
        public static float DistanceBetweenPointAndLine(Vector3 pointVector, Vector3 lineVectorStart, Vector3 lineVectorEnd)
        {
            //点与线开始位置的夹角
            float pointAngle = CalculateUtility.Vector2Angle(new Vector2(0, 0), new Vector2(pointVector.x, pointVector.z));
            //方位角
            Vector3 dir = lineVectorEnd - lineVectorStart;
            // Both headings are measured from the world origin toward the point and toward
            // lineVectorEnd, so the line is handled as running outward from the origin.
            float lineAngle = CalculateUtility.Vector2Angle(new Vector2(0f, 0f), new Vector2(lineVectorEnd.x, lineVectorEnd.z));
            //线与点的方位角夹角
            float angle = Mathf.Abs(pointAngle - lineAngle);
            //点到中心的距离
            float dis = Vector2.Distance(Vector3.zero, new Vector2(pointVector.x, pointVector.z));

            //求出点在线段上的投影点
            float C = Mathf.Abs(dis * Mathf.Cos(angle * (CalculateUtility.Radian)));

            //端点距离
            float lengthS = lineVectorStart.magnitude;
            // C is matched against the endpoints' distances from the origin, and Lerp clamps t to
            // 0..1, so mid stays on the segment. Example: start (0,0,10), end (0,0,20) and point
            // (3,0,14) give C ≈ 14 and t = 0.4. That puts mid at (0,0,14), for a result of 3.
            float lengthE = lineVectorEnd.magnitude;

            //中间值
            Vector3 mid = Vector3.Lerp(lineVectorStart, lineVectorEnd, (C - lengthS) / (lengthE - lengthS));

            return (mid - pointVector).magnitude;
        }
        /// <summary>
        /// 防守選手最應該守在位置
        /// </summary>
        /// <returns>The feet adjust base cover pos.</returns>
        /// <param name="baseType">Base type.</param>
        /// <param name="targetPlayerPos">Target player position.</param>
        /// <param name="isLeftHand">If set to <c>true</c> is left hand.</param>
        /// <param name="originalFeet">If set to <c>true</c> 標準腳印.</param>
        public static Vector3 CalcFeetAdjustBaseCoverPos(MBaseType baseType, Vector3 targetPlayerPos, bool isLeftHand, out bool originalFeet)
        {
            // The two offsets mirror their X sign by hand. The side stand sits ahead of the base,
            // and the direction stand sits behind it and across.
            Vector3 basePos = Utility.GetBasePos(baseType);
            //往左右手守備偏位基於守備基地垂直方位確定 正朝壘源
            Vector3 adjustStandardSide = new Vector3(isLeftHand ? 0.3f : -0.3f, 0, 0.3f);
            //追相對朝向上壘源
            Vector3 adjustStandardDir = new Vector3(isLeftHand ? -0.5f : 0.5f, 0, -0.4f);

            // All positions are flattened to the ground so the headings and distances below ignore
            // height.
            targetPlayerPos.y = adjustStandardSide.y = adjustStandardDir.y = 0;

            // Both angles are the heading from the base to the target player, measured from +Z.
            // Rotating by it points each offset's local +Z toward that player.
            float angleSize = CalculateUtility.GetAngleXZ(new Vector3(0, 0, 1f), targetPlayerPos - basePos);//出发基准
            float angleDir = CalculateUtility.GetAngleXZ(new Vector3(0, 0, 1f), targetPlayerPos - basePos);

            Vector3 realSide = CalculateUtility.RotateVectorToAngle(adjustStandardSide, angleSize);
            Vector3 realDir = CalculateUtility.RotateVectorToAngle(adjustStandardDir, angleDir);

            Vector3 realStandardSidePos = basePos + realSide;//最標準左方偏位守壘
            Vector3 realStandardDirPos = basePos + realDir;

            //check 腳印相對位置！以腳印為基準
            RunnerAI aheadRunner = AIFunc.GetBaseAheadRunner(baseType, false);

            // By default the side stand is returned; only the runner check below can switch to the
            // direction stand.
            originalFeet = true; //省略検査

            bool specialExec = false;//入壘：野手距離一壘較遠 則直接退回SideSize！！

            // At first base, a target player more than 15 units from the origin skips the runner
            // check, so the side stand is kept.
            if (baseType == MBaseType.Base1 && targetPlayerPos.magnitude > 15f)
            {
                specialExec = true;
            }

            // The check runs only for a runner with an actor and model who has not yet reached the
            // base.
            if (!specialExec && aheadRunner != null && aheadRunner.GetActor() != null && aheadRunner.GetActor().model != null && !aheadRunner.isBaseReach)
            {//目标壘源是跑者 且 未到壘，入守備進入状態 不予省略 帰省 判定！！

                //　ランナー判定開始
                Vector3 aheadFootPos = aheadRunner.GetActor().model.GetFootStepPos();//取得标准腳印
                // The foot position is flattened to match the other ground-level positions.
                aheadFootPos.y = 0;

                if (baseType == MBaseType.Base1)
                {
                    // A runner heading to first or still in the batter's box uses the fixed foot
                    // position (18, 0, 16) instead of the model's footstep.
                    if (aheadRunner.runState == runDirection.RunTo1B || aheadRunner.runState == runDirection.OnBatterBox)
                    {
                        //入壘：進壘之前將腳印向本壘位置前移,不予上標點
                        aheadFootPos = new Vector3(18f, 0, 16f);
                    }
                }

                // This is the direction from the origin toward the base, not from the foot toward
                // the base.
                Vector3 aheadFootDir = (basePos).normalized;

                // The runner's line runs from the foot along that direction, for the foot-to-base
                // distance plus 5.
                Vector3 aheadRunLineVector = aheadFootPos + aheadFootDir * ((basePos - aheadFootPos).magnitude + 5f); //到達壘延長5米向前方向量推算

                float distanceSide = DistanceBetweenPointAndLine(realStandardSidePos, aheadFootPos, aheadRunLineVector);
                float distanceDir = DistanceBetweenPointAndLine(realStandardDirPos, aheadFootPos, aheadRunLineVector);

                //回標準
                if (distanceDir > distanceSide)
                {
                    // The stand farther from the runner's line is chosen; a tie keeps the side
                    // stand.
                    originalFeet = false;
                }
                //　ランナー判定終了
            }

            Vector3 resultPosition = realStandardSidePos;

            if (!originalFeet)
            {
                resultPosition = realStandardDirPos;
            }
            // The result is the side stand unless the runner check found the direction stand
            // farther from the runner's path.
            return resultPosition;
        }
    }
}
