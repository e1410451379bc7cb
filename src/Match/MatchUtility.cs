/*
 * Static helpers for a baseball match: strike-zone geometry, pitch and catch placement, physics
 * ray tests against the field, stat scaling, and mapping table values to grades, colours and
 * motion numbers. The strike zone is shared state held in the mechanism's info container.
 * CalcStrikeZone writes it, and the zone checks, course lookup, random pitches, control range and
 * catcher motion all read it back through the two static properties. Stat effects pass through
 * Ratio, then Ratio_Stat, then LerpByStat. GetPitchControlRange feeds CorrectionPitchPos, which
 * turns a control range into a random scatter offset. Most thresholds come from lookup tables, so
 * the results depend on table contents as well as on the code.
 */
using Gong;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

namespace Match
{
    /// <summary>
    /// Stateless holder of static helpers; nothing here keeps instance fields, and the only
    /// persistent state it touches is the strike zone kept in the mechanism's info container.
    /// </summary>
    public class MatchUtility : IUtility
    {
        // 스트라이크 존 배치
        public static Vector3 strikeZoneCenter
        {
            // Both zone properties read and write the container on every access, so any code that
            // sets them changes the zone for every other caller. Their values are only meaningful
            // once CalcStrikeZone has run.
            get { return Gong.Mechanism.Instance.INFO_CONTAINER.StrikeZoneCenter; }
            set { Gong.Mechanism.Instance.INFO_CONTAINER.SetStrikeZoneCenter(value); }
        }
        public static Rect strikeZoneSize
        {
            get { return Gong.Mechanism.Instance.INFO_CONTAINER.StrikeZoneSize; }
            set { Gong.Mechanism.Instance.INFO_CONTAINER.SetStrikeZoneSize(value); }
        }
        /// <summary>
        /// Builds the zone from three table values. The Szone_YPos value becomes the rect's yMin
        /// (lower edge) and the zone extends upward by h, centred on x = 0. Example: w 0.5, h 0.6,
        /// YPos 0.5 gives center (0, 0.8, 0) and a rect spanning x -0.25..0.25, y 0.5..1.1.
        /// </summary>
        public static void CalcStrikeZone()
        {
            float w = DefaultCommonTBL.GetData(DefaultCommonData.Szone_Width);
            float h = DefaultCommonTBL.GetData(DefaultCommonData.Szone_Height);
            float top = DefaultCommonTBL.GetData(DefaultCommonData.Szone_YPos);

            strikeZoneCenter = new Vector3(0, top + h * .5f, 0);

            // Rect(x, y, width, height) takes its lower-left corner first, so -w/2 centres the
            // zone horizontally on 0.
            strikeZoneSize = new Rect(-w * .5f, top, w, h);
        }
        /// <summary>
        /// 스트라이크 존에 들어갔는지 체크
        /// </summary>
        /// <param name="hitPos"></param>
        public static bool CheckStrikeZone(Vector2 hitPos)
        {
            // Only the zone's width, height and yMin are used. The horizontal edges are rebuilt as
            // ±width/2 around x = 0, matching how CalcStrikeZone centres the rect. xMin is never
            // read directly.
            float width = strikeZoneSize.width;
            float height = strikeZoneSize.height;
            float bot = strikeZoneSize.yMin;
            float left = width * -.5f;
            float top = height + bot;
            Vector2 topLeft = new Vector2(left, top);
            Vector2 botRight = new Vector2(topLeft.x + width, bot);

            // All four comparisons are strict, so a point exactly on an edge counts as outside.
            // With the example zone, (0.25, 0.8) returns false and (0.24, 0.8) returns true.
            if (topLeft.x < hitPos.x && topLeft.y > hitPos.y && botRight.x > hitPos.x && botRight.y < hitPos.y) return true;

            return false;
        }
        
        /// <summary>
        /// Splits the zone into a 3×3 grid at its thirds and names the cell containing pos. Points
        /// outside the zone still fall into an edge cell, because only the inner cut lines are
        /// compared. Example with zone x -0.25..0.25, y 0.5..1.1: cuts at x ±0.0833 and y 0.7 and
        /// 0.9, so (-1, 2) gives LeftUp and (0, 0.8) gives Center.
        /// </summary>
        public static PitchCourse GetPitchCourse(Vector2 pos)
        {
            float _3_left = strikeZoneSize.xMin + (strikeZoneSize.xMax - strikeZoneSize.xMin) / 3f;
            float _3_right = (strikeZoneSize.xMax) - ((strikeZoneSize.xMax) - strikeZoneSize.xMin) / 3f;
            float _3_top = (strikeZoneSize.yMax) - ((strikeZoneSize.yMax) - strikeZoneSize.yMin) / 3f;
            float _3_bot = strikeZoneSize.yMin + (strikeZoneSize.yMax - strikeZoneSize.yMin) / 3f;

            // Rows are tested top first with strict '<'. A y exactly on a cut line drops to the
            // lower row, and an x exactly on a cut line moves to the column on its right.
            if (_3_top < pos.y)
            {
                if (pos.x < _3_left) { return PitchCourse.LeftUp; }
                else if (pos.x < _3_right) { return PitchCourse.Up; }
                else { return PitchCourse.RightUp; }
            }
            else if (_3_bot < pos.y)
            {
                if (pos.x < _3_left) { return PitchCourse.Left; }
                else if (pos.x < _3_right) { return PitchCourse.Center; }
                else { return PitchCourse.Right; }
            }
            else
            {
                if (pos.x < _3_left) { return PitchCourse.LeftDown; }
                else if (pos.x < _3_right) { return PitchCourse.Down; }
                else { return PitchCourse.RightDown; }
            }
        }
        public static Vector2 GetRandomStrikePitch()
        {
            Vector2 ret;
            // Random.Range with floats includes both ends, so the point lies inside the zone inset
            // by 0.1 on every side. With a 0.5-wide zone, x stays within -0.15..0.15.
            ret.x = Random.Range(strikeZoneSize.xMin + 0.1f, strikeZoneSize.xMax - 0.1f);
            ret.y = Random.Range(strikeZoneSize.yMin + 0.1f, strikeZoneSize.yMax - 0.1f);

            return ret;
        }

        /// <summary>
        /// The first draw only decides the side; each coordinate is then shrunk to a tenth and
        /// moved past the edge on that side. For example x = 0.3 with xMax 0.25 becomes 0.03 + 0.25 =
        /// 0.28.
        /// </summary>
        public static Vector2 GetRandomBallPitch()
        {
            Vector2 ret;
            ret.x = Random.Range(strikeZoneSize.xMin - 0.2f, strikeZoneSize.xMax + 0.2f);
            ret.y = Random.Range(strikeZoneSize.yMin - 0.2f, strikeZoneSize.yMax + 0.2f);

            // Only the sign of the first x draw matters. A negative draw lands left of xMin by a
            // tenth of the draw, anything else lands right of xMax.
            if (ret.x < 0) ret.x = ret.x * 0.1f + strikeZoneSize.xMin;
            else ret.x = ret.x * 0.1f + strikeZoneSize.xMax;
            // Vertically, a first draw below 0.8 is placed under yMin by a tenth of its absolute
            // value, otherwise above yMax by a tenth of the draw. Example: y = 0.4 with yMin 0.5
            // gives 0.5 - 0.04 = 0.46, and y = 1.0 with yMax 1.1 gives 1.2.
            if (ret.y < 0.8f) ret.y = strikeZoneSize.yMin - Mathf.Abs(ret.y) * 0.1f;
            else ret.y = ret.y * 0.1f + strikeZoneSize.yMax;

            return ret;
        }

        /// <summary>
        /// Converts an average stat into a grade name through the grade table, then picks the
        /// matching badge sprite from the supplied atlas. The grade string is returned as the table
        /// gives it; only the sprite choice is limited to the listed letters.
        /// </summary>
        public static void GetPitchGrade(SpriteAtlas atlas, int statAVG, out string grade, out Sprite image)
        {
            grade = PlayerDefinePositionGradeTBL.GetGradeName(statAVG);
            string spriteName = string.Empty;

            switch (grade)
            {
                case "S": spriteName = "ID_B_S"; break;
                case "A": spriteName = "ID_B_A"; break;
                case "B": spriteName = "ID_B_B"; break;
                case "C": spriteName = "ID_B_C"; break;
                case "D": spriteName = "ID_B_D"; break;
                // Any grade other than S, A, B, C or D, including an empty or unexpected name,
                // uses the ID_B_F sprite.
                default: spriteName = "ID_B_F"; break;
            }

            image = atlas.GetSprite(spriteName);
        }
        /// <summary>
        /// Returns where value sits between min and max as a fraction: 0 at min, 1 at max. Example:
        /// min 20, max 120, value 70 gives 0.5, and value 150 gives 1.3 unclamped or 1 clamped. If
        /// min &gt; max the fraction runs the other way.
        /// </summary>
        public static float Ratio(float min, float max, float value, bool unclamped = false)
        {
            // When min equals max, float division by zero yields infinity or NaN. Clamping maps
            // infinities to 0 or 1, but NaN passes both comparisons and is returned as is.
            float totalRange = max - min;
            float ratio = (value - min) / totalRange;

            if (unclamped == false)
            {
                if (ratio < 0.0f)
                    return 0.0f;

                if (1.0f < ratio)
                    return 1.0f;
            }

            return ratio;
        }
        /// <summary>
        /// Normalises a player stat against the game-wide status limits, clamped to 0..1;
        /// LerpByStat builds on this.
        /// </summary>
        public static float Ratio_Stat(float value)
        {
            return Ratio(Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, value);
        }
        /// <summary>
        /// - 0.0 ~ , Max값과 수치차이가 가장 작을수록 100
        /// - 대립되는 능력치의 수치차이가 적을수록 좌상간 수치 적용 비율 커짐
        /// </summary>
        /// <param name="p_stat"></param>
        /// <param name="b_stat"></param>
        /// <returns></returns>
        public static float CorrectionStatVS(float p_stat, float b_stat)
        {
            // The table entry named Max acts as the lower clamp and the one named Min as the upper
            // clamp for the stat gap p_stat - b_stat.
            float maxValue = CorrectionStatValueTBL.GetData(CorrectionStatValueData.Stat_Variation_Max);
            float minValue = CorrectionStatValueTBL.GetData(CorrectionStatValueData.Stat_Variation_Min);

            float dif = p_stat - b_stat;
            if (dif < maxValue) dif = maxValue;
            else if (dif > minValue) dif = minValue;

            // Shifts the clamped gap so the lowest allowed gap maps to index 0. Example: bounds
            // -20 and 20, p_stat 50, b_stat 40 gives a gap of 10 and index 30. The table value is
            // then divided by 100 to become a multiplier.
            int tableData = Manage.Utility.RoundToInt(dif - maxValue);

            return CorrectionStatVSTBL.GetData(tableData) * 0.01f;
        }
        /// <summary>
        /// Percentage roll: returns true with roughly fValue percent probability.
        /// </summary>
        public static bool CheckRandomPer100(float fValue)
        {
            // Zero is rejected up front because Random.Range(0, 100) includes 0, and 0 <= 0 would
            // otherwise let a 0% chance succeed. A value of 100 or more always succeeds.
            if (fValue == 0) return false;
            float fRand = Random.Range(0.0f, 100.0f);
            if (fRand <= fValue) return true;

            return false;
        }
        /// <summary>
        /// Convenience overload that discards the hit point.
        /// </summary>
        public static bool IsFloor_NotCheckFromSky(Vector3 pos)
        {
            Vector3 pp;
            return IsFloor_NotCheckFromSky(pos, out pp);
        }
        
        public static bool IsFloor_NotCheckFromSky(Vector3 pos, out Vector3 collisionPos)
        {
            // Uses a fixed ray origin of (0, 0.2, 65) for the floor test.
            return IsFloor_NotCheckFromSky(new Vector3(0, 0.2f, 65), pos, out collisionPos);
        }

        /// <summary>
        /// Returns true when nothing on the VisCollision layer lies on the straight segment from
        /// startPos to pos. On a hit it returns false and reports the hit point flattened to y = 0.
        /// </summary>
        public static bool IsFloor_NotCheckFromSky(Vector3 startPos, Vector3 pos, out Vector3 collisionPos)
        {
            collisionPos = Vector3.zero;

            // The target is lifted to the same 0.2 height as the default origin, so the ray runs
            // level with the ground instead of pointing into it.
            pos.y = 0.2f;

            RaycastHit hitResult;
            int layer = BallPhysicsUtil.MakeLayer(GameObjectLayer.VisCollision);

            // The direction is not normalised, but the distance limit equals the segment length,
            // so only obstacles between the two points count.
            if (Physics.Raycast(startPos, pos - startPos, out hitResult, Vector3.Distance(startPos, pos), layer))
            {
                collisionPos = hitResult.point;
                collisionPos.y = 0;

                return false;
            }
            return true;
        }

        /// <summary>
        /// Casts straight down from one unit above endPos to ground level. Returns true when a
        /// VisCollision collider sits in that column at endPos. The input's height is ignored
        /// because startPos is built from it before it is zeroed.
        /// </summary>
        public static bool BallOutSide(Vector3 endPos)
        {
            Vector3 startPos = endPos;
            startPos.y += 1f;
            endPos.y = 0f;

            RaycastHit hitResult;
            int layer = BallPhysicsUtil.MakeLayer(GameObjectLayer.VisCollision);

            if (Physics.Raycast(startPos, endPos - startPos, out hitResult, Vector3.Distance(startPos, endPos), layer))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Segment test from startPos to endPos against ObjectMask; with CheckSphere it delegates
        /// to the swept-sphere version. Every out parameter is assigned on both paths, as C#
        /// requires. On a miss they are zero or null.
        /// </summary>
        public static bool IsBallCollideToObject(int ObjectMask, Vector3 startPos, Vector3 endPos, out Vector3 collisionPos, out GameObject pickObj, out Attribute pickAttr, out Vector3 v3PickedNormal, bool CheckSphere = false)
        {
            if (CheckSphere)
                return IsBallCollideToObject_Sphere(ObjectMask, startPos, endPos, out collisionPos, out pickObj, out pickAttr, out v3PickedNormal);

            collisionPos = Vector3.zero;

            RaycastHit hitResult;

            if (Physics.Raycast(startPos, endPos - startPos, out hitResult, Vector3.Distance(startPos, endPos), ObjectMask)
                && null != hitResult.transform
                && null != hitResult.transform.gameObject
                )
            {
                collisionPos = hitResult.point;
                pickObj = hitResult.transform.gameObject;
                // GetComponent returns null when the hit object has no Attribute, so callers can
                // receive a hit with pickAttr null.
                pickAttr = pickObj.GetComponent<Attribute>();
                v3PickedNormal = hitResult.normal;

                return true;
            }

            collisionPos = Vector3.zero;
            pickObj = null;
            pickAttr = null;
            v3PickedNormal = Vector3.zero;

            return false;
        }


        /// <summary>
        /// Same contract as the ray version, but sweeps a sphere of radius 0.077 so near misses
        /// within that radius also count. The reported point is where the sphere touched the
        /// collider.
        /// </summary>
        public static bool IsBallCollideToObject_Sphere(int ObjectMask, Vector3 startPos, Vector3 endPos, out Vector3 collisionPos, out GameObject pickObj, out Attribute pickAttr, out Vector3 v3PickedNormal)
        {
            collisionPos = Vector3.zero;

            RaycastHit hitResult;

            if (Physics.SphereCast(startPos, 0.077f, endPos - startPos, out hitResult, Vector3.Distance(startPos, endPos), ObjectMask)
                && null != hitResult.transform
                && null != hitResult.transform.gameObject
                )
            {
                collisionPos = hitResult.point;
                pickObj = hitResult.transform.gameObject;
                pickAttr = pickObj.GetComponent<Attribute>();
                v3PickedNormal = hitResult.normal;

                return true;
            }

            collisionPos = Vector3.zero;
            pickObj = null;
            pickAttr = null;
            v3PickedNormal = Vector3.zero;

            return false;
        }

        /// <summary>
        /// Flattens pos to the ground and casts a ray up to 150 units against VisCollision from (0,
        /// 1, 0), with pos used as the direction. The result is the distance from pos to the hit
        /// point with its height set to 1. If nothing is hit, that point is (0, 1, 0).
        /// </summary>
        public static float DistanceFromFenseToPosition(Vector3 pos)
        {
            Vector3 collisionPos = Vector3.zero;

            pos.y = 0;

            RaycastHit hitResult;
            int layer = BallPhysicsUtil.MakeLayer(GameObjectLayer.VisCollision);

            if (Physics.Raycast(Vector3.up, pos, out hitResult, 150f, layer))
            {
                collisionPos = hitResult.point;
            }

            collisionPos.y = 1;

            return Vector3.Distance(pos, collisionPos);

        }
        /// <summary>
        /// Returns fixed ground coordinates for the bases. Base_1 and Base_3 mirror each other
        /// across x = 0. None, Base_H and any unlisted value give the origin.
        /// </summary>
        public static Vector3 GetBasePos(BaseType eBase)
        {
            switch (eBase)
            {
                case BaseType.None: return Vector3.zero;
                case BaseType.Base_1: return new Vector3(19.1f, 0.0f, 19.4f);
                case BaseType.Base_2: return new Vector3(0.0f, 0.0f, 38.5f);
                case BaseType.Base_3: return new Vector3(-19.1f, 0.0f, 19.4f);
                case BaseType.Base_H: return Vector3.zero;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Heading from vSrc to vDst on the ground plane, in degrees. It is measured from the +z
        /// axis toward +x, because x is passed first to Atan2. Example: origin to Base_1 (19.1, 0,
        /// 19.4) gives about 44.6°; origin to Base_3 gives about -44.6°.
        /// </summary>
        public static float GetBaseAngle(Vector3 vSrc, Vector3 vDst)
        {
            float fPosX = vDst.x - vSrc.x;
            float fPosZ = vDst.z - vSrc.z;
            float fAngleY = Mathf.Atan2(fPosX, fPosZ);
            float fAngle = (fAngleY * 180.0f) / Mathf.PI;

            return fAngle;
        }

        /// <summary>
        /// Returns a ground point fDist away from vSrc along the base heading turned by -fAngle.
        /// Sin and cos match GetBaseAngle's convention. Example: origin to Base_2 (heading 0),
        /// fAngle 10 and fDist 5 gives heading -10°, so x ≈ -0.87 and z ≈ 4.92.
        /// </summary>
        public static Vector3 GetBaseMidPosition(Vector3 vSrc, Vector3 vDst, float fAngle, float fDist)
        {
            float fSupAngle = -fAngle;
            float fDstAngle = GetBaseAngle(vSrc, vDst);
            float fHalfAngle = fDstAngle + fSupAngle;
            float fRadianAngle = fHalfAngle * Mathf.PI / 180.0f;

            return new Vector3(vSrc.x + fDist * Mathf.Sin(fRadianAngle), 0f, vSrc.z + fDist * Mathf.Cos(fRadianAngle));
        }
        /// <summary>
        /// Maps a stat onto min..max by its clamped position between the global limits. Example: a
        /// stat halfway between the limits with min 2 and max 4 gives 3; a stat beyond the upper
        /// limit gives 4.
        /// </summary>
        public static float LerpByStat(float min, float max, float stat)
        {
            float ratio = Ratio_Stat(stat);
            float value = Mathf.Lerp(min, max, ratio);

            return value;
        }
        /// <summary>
        /// Moves fDist from from toward to on the ground plane; heights are dropped from both
        /// points first. If the two points coincide after flattening, Vector3.Normalize yields zero
        /// and from is returned unchanged.
        /// </summary>
        public static Vector3 SetVectorDist(Vector3 from, Vector3 to, float fDist)
        {
            from.y = 0f;
            to.y = 0f;

            return from + (Vector3.Normalize(to - from) * fDist);
        }
        /// <summary>
        /// With bThrow, the RT* values give false and the LT* values give true. Otherwise only RTRH
        /// and LTRH (false) and RTLH and LTLH (true) are matched. RTBH, LTBH and any other value
        /// fall through to false.
        /// </summary>
        public static bool IsLeftHand(bool bThrow, PlayerHand hand)
        {
            if (bThrow)
            {
                switch (hand)
                {
                    case PlayerHand.RTRH:
                    case PlayerHand.RTLH:
                    case PlayerHand.RTBH: return false;
                    case PlayerHand.LTRH:
                    case PlayerHand.LTLH:
                    case PlayerHand.LTBH: return true;
                }
            }
            else
            {
                switch (hand)
                {
                    case PlayerHand.RTRH:
                    case PlayerHand.LTRH: return false;
                    case PlayerHand.RTLH:
                    case PlayerHand.LTLH: return true;
                }
            }

            return false;
        }
        /// <summary>
        /// L_Over, L_Side and L_Under return true; the R_* values and anything unlisted return
        /// false.
        /// </summary>
        public static bool IsLeftPitch(PlayerPitcherHand hand)
        {
            switch (hand)
            {
                case PlayerPitcherHand.R_Over:
                case PlayerPitcherHand.R_Side:
                case PlayerPitcherHand.R_Under:
                    return false;
                case PlayerPitcherHand.L_Over:
                case PlayerPitcherHand.L_Side:
                case PlayerPitcherHand.L_Under:
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Converts the roster position enum to the field position enum. SP, RP and CP all become
        /// ePP_P, and any value not listed becomes ePP_NONE.
        /// </summary>
        public static E_PLAYER_POSITION ConvertPositionType(PlayerPosition type)
        {
            switch (type)
            {
                case PlayerPosition.C:
                    return E_PLAYER_POSITION.ePP_C;
                case PlayerPosition.FB:
                    return E_PLAYER_POSITION.ePP_1B;
                case PlayerPosition.SB:
                    return E_PLAYER_POSITION.ePP_2B;
                case PlayerPosition.TB:
                    return E_PLAYER_POSITION.ePP_3B;
                case PlayerPosition.SS:
                    return E_PLAYER_POSITION.ePP_SS;
                case PlayerPosition.LF:
                    return E_PLAYER_POSITION.ePP_LF;
                case PlayerPosition.CF:
                    return E_PLAYER_POSITION.ePP_CF;
                case PlayerPosition.RF:
                    return E_PLAYER_POSITION.ePP_RF;
                case PlayerPosition.SP:
                case PlayerPosition.RP:
                case PlayerPosition.CP:
                    return E_PLAYER_POSITION.ePP_P;
            }

            return E_PLAYER_POSITION.ePP_NONE;
        }


        /// <summary>
        /// Both ends of the random window are interpolated by stat between the WORST and BEST
        /// config values, using separate config keys when bAI is set. A uniform value is then drawn
        /// between them. Better stats move both ends toward the BEST values.
        /// </summary>
        public static float GetRandomStealDelayTime(bool bAI, float stat)
        {
            float max, min;
            if (bAI)
            {
                max = LerpByStat(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MAX_AI), GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MAX_AI), stat);
                min = LerpByStat(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MIN_AI), GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MIN_AI), stat);
            }
            else
            {
                max = LerpByStat(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MAX), GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MAX), stat);
                min = LerpByStat(GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_WORST_MIN), GameConfigTBL.GetData(GameConfigType.STEAL_STARTTIME_BEST_MIN), stat);
            }
            return Random.Range(min, max);
        }
        public static float GetRandomLeadBackDelayTime()
        {
            return 0;
        }
        /// <summary>
        /// Draws a random pitch type and target from the current pitcher's attributes. The return
        /// value is false only when the drawn type is PitchType.Max; pitchPos is assigned either
        /// way.
        /// </summary>
        public static bool CalcCatcherLead(out PitchType pitchType, out Vector3 pitchPos)
        {
            Player pitcher = Instance.GetPlayer(E_PLAYER_POSITION.ePP_P);
            pitchType = pitcher.playerAttribute.GetRandomPitchType();
            pitchPos = pitcher.playerAttribute.GetRandomPitchPos();

            return (PitchType.Max == pitchType) ? false : true;
        }

        public static void GetPSOMotionType(INNING_END_EMOTION_TYPE emotionType, int homeScore, int awayScore, bool isHomeTeam, out int commonType, out int commonDetailType)
        {
            // Scores are taken from the given team's side: win is its own score, lose the
            // opponent's.
            int win = isHomeTeam ? homeScore : awayScore;
            int lose = isHomeTeam ? awayScore : homeScore;

            commonType = 0;
            commonDetailType = 0;

            var max = 0f;

            List<int> commonDetailList = new List<int>();

            // When the team is level or ahead, the emotion type decides the candidate detail
            // types: two for the zero, small-small-lead and small-big-lead cases, one for
            // lead-change and big. Other types leave the list empty and both outputs 0. When
            // behind, detail type 1 is always the only candidate.
            if (win >= lose)
            {
                switch (emotionType)
                {
                    case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO:
                    case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD:
                    case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD:
                        commonDetailList.Add(1);
                        commonDetailList.Add(2);
                        break;
                    case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE:
                    case INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG:
                        commonDetailList.Add(1);
                        break;
                    default:

                        break;
                }
            }
            else
            {
                commonDetailList.Add(1);
            }

            if (commonDetailList.Count > 0)
            {
                // Picks an entry uniformly: max is in [0, count] and the first index with i + 1 >
                // max wins. With two entries, max below 1 picks 1 and max from 1 up to 2 picks 2.
                // Because the float range includes count itself, a draw of exactly count picks
                // nothing and leaves both outputs 0.
                max = Random.Range(0f, (float)commonDetailList.Count);

                for (int i = 0; i < commonDetailList.Count; i++)
                {
                    // Once a detail type is chosen, the remaining iterations are skipped so the
                    // first match is kept.
                    if (commonDetailType != 0)
                        continue;

                    if (i + 1 > max)
                    {
                        commonDetailType = commonDetailList[i];
                    }

                }
            }

            // commonType becomes 3 only when a detail type was chosen; otherwise both outputs stay
            // 0.
            if (commonDetailType != 0)
            {
                commonType = 3;
            }
        }

        /// <summary>
        /// Classifies the end of an inning from the team's view. loseInningFront is the opponent's
        /// score minus inningScore, which is compared against the team's own score.
        /// </summary>
        public static INNING_END_EMOTION_TYPE GetInningEndEmotionType(int homeScore, int awayScore, int inningScore, bool isHomeTeam, int inning)
        {
            int win = isHomeTeam ? homeScore : awayScore;
            int lose = isHomeTeam ? awayScore : homeScore;

            int loseInningFront = lose - inningScore;

            // Ahead at inning 9 or later takes the final types before any other branch.
            if (win > lose && inning >= 9)
            {
                if (inningScore <= 0)
                {
                    return INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT_ZERO;
                }

                //이닝내내 득점
                return INNING_END_EMOTION_TYPE.ON_FINAL_WIN_LOSE_POINT;
            }
            else if (win >= loseInningFront)
                //이닝 전에 이김
            {
                // Example: win 3, lose 4, inningScore 2 gives loseInningFront 2. Since 3 >= 2,
                // inningScore <= 2 and win <= lose, the result is SMALL_LEAD_CHANGE. Scores of 8
                // to 3 with inningScore 2 give SMALL_BIG_LEAD, and any inningScore above 2 gives
                // BIG.
                if (inningScore <= 0)
                {
                    return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_ZERO;
                }

                //이닝내내 득점
                if (inningScore <= 2)
                {
                    if (win <= lose) return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_LEAD_CHANGE;

                    if ((win - lose) <= 2)
                    {
                        return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_SMALL_LEAD;
                    }
                    //근소하게 역전 발판 or 근소한 리드 지킴 or 살아 남기
                    else
                    {
                        return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_SMALL_BIG_LEAD;
                    }
                    //승기
                }
                else
                {
                    return INNING_END_EMOTION_TYPE.ON_WIN_LOSE_POINT_BIG;
                }
                //압승
            }
            else if (win < loseInningFront)
            {
                // With no inning runs, a deficit of 1 or 2 and a deficit of 3 or more get separate
                // types. Combinations that reach this branch but match neither test fall through
                // to None.
                if (inningScore <= 0)
                {
                    if (((win - lose) <= -1) && (win - lose) >= -2)
                    {
                        return INNING_END_EMOTION_TYPE.ON_LOSE_SMALL_LEAD_LOSE_POINT_ZERO;
                    }
                    if ((win - lose) <= -3)
                    {
                        return INNING_END_EMOTION_TYPE.ON_LOSE_BIG_LEAD_LOSE_POINT_ZERO;
                    }
                }
                else
                {
                    return INNING_END_EMOTION_TYPE.ON_LOSE_LOSE_POINT;
                }

            }

            return INNING_END_EMOTION_TYPE.None;
        }

        /// <summary>
        /// Colours one hot/cold bucket from ConvertUnit_HotCold at alpha 0.4. Buckets 1 to 3 keep
        /// blue at full strength and raise red and green together; buckets 4 to 6 keep red at full
        /// strength and lower green and blue together.
        /// </summary>
        public static Color GetColor_HotCold(float pitchValue)
        {
            switch (ConvertUnit_HotCold(pitchValue))
            {
                case 1:
                    return new Color(0.2352941f, 0.2352941f, 1f, 0.4f);
                case 2:
                    return new Color(0.3921569f, 0.3921569f, 1f, 0.4f);
                case 3:
                    return new Color(0.8156863f, 0.8156863f, 1f, 0.4f);
                case 4:
                    return new Color(1f, 0.8627451f, 0.8627451f, 0.4f);
                case 5:
                    return new Color(1f, 0.5568628f, 0.5568628f, 0.4f);
                case 6:
                    return new Color(1f, 0.3607843f, 0.3607843f, 0.4f);
                default:
                    return Color.white;
            }
        }

        /// <summary>
        /// Buckets pitchValue against five table thresholds, checked in order with strict '&lt;'. A
        /// value equal to a threshold goes to the next bucket. Example: thresholds 10, 20, 30, 40,
        /// 50 and value 20 give bucket 3; 50 or more gives 6. The order only makes sense if the
        /// thresholds ascend; otherwise the first smaller threshold wins.
        /// </summary>
        public static int ConvertUnit_HotCold(float pitchValue)
        {
            float value1 = DefaultBatterTBL.GetData(DefaultBatterData.HotColdPerColor1);
            float value2 = DefaultBatterTBL.GetData(DefaultBatterData.HotColdPerColor2);
            float value3 = DefaultBatterTBL.GetData(DefaultBatterData.HotColdPerColor3);
            float value4 = DefaultBatterTBL.GetData(DefaultBatterData.HotColdPerColor4);
            float value5 = DefaultBatterTBL.GetData(DefaultBatterData.HotColdPerColor5);

            if (pitchValue < value1)
            {
                return 1;
            }

            if (pitchValue < value2)
            {
                return 2;
            }

            if (pitchValue < value3)
            {
                return 3;
            }

            if (pitchValue < value4)
            {
                return 4;
            }

            if (pitchValue < value5)
            {
                return 5;
            }

            return 6;
        }


        /// <summary>
        /// Uses fixed thresholds 1, 2.5, 5 and 7.5 rather than table values. Red and alpha stay
        /// fixed while green and blue fall step by step, ending at pure yellow for 7.5 and above.
        /// Example: 3 returns the third colour.
        /// </summary>
        public static Color GetColor_PitchResponse(float pitchResponse)
        {
            if (pitchResponse < 1f)
            {
                return new Color(1f, 1f, 1f, 0.8f);
            }

            if (pitchResponse < 2.5f)
            {
                return new Color(1f, 0.9490196f, 0.8f, 0.8f);
            }

            if (pitchResponse < 5f)
            {
                return new Color(1f, 0.9019608f, 0.6f, 0.8f);
            }

            if (pitchResponse < 7.5f)
            {
                return new Color(1f, 0.8509804f, 0.4f, 0.8f);
            }

            return new Color(1f, 1f, 0f, 0.8f);
        }

        /// <summary>
        /// Same bucketing rule as ConvertUnit_HotCold, with the PitchPerColor thresholds; results
        /// run from 1 to 6.
        /// </summary>
        public static int ConvertUnit_PitchLocation(float pitchResponse)
        {
            float value1 = DefaultBatterTBL.GetData(DefaultBatterData.PitchPerColor1);
            float value2 = DefaultBatterTBL.GetData(DefaultBatterData.PitchPerColor2);
            float value3 = DefaultBatterTBL.GetData(DefaultBatterData.PitchPerColor3);
            float value4 = DefaultBatterTBL.GetData(DefaultBatterData.PitchPerColor4);
            float value5 = DefaultBatterTBL.GetData(DefaultBatterData.PitchPerColor5);

            if (pitchResponse < value1)
            {
                return 1;
            }

            if (pitchResponse < value2)
            {
                return 2;
            }

            if (pitchResponse < value3)
            {
                return 3;
            }

            if (pitchResponse < value4)
            {
                return 4;
            }

            if (pitchResponse < value5)
            {
                return 5;
            }

            return 6;
        }

        /// <summary>
        /// Returns fixed constants rather than table values, so every caller gets the same four
        /// numbers.
        /// </summary>
        public static void GetPitchReleaseUIInfo(out float normalAngle, out float goodAngle, out float perfectAngle, out float indicatorSpeedMultiplier)
        {
            normalAngle = 45f;
            goodAngle = 20f;
            perfectAngle = 9f;
            indicatorSpeedMultiplier = 80f;
        }

        /// <summary>
        /// Control spread for a pitch aimed at pitchPos. The base comes from how far the target
        /// sits from the zone centre, then a stat-based bonus is added and a pitcher-versus-batter
        /// multiplier applied. Needs a current batter and defending pitcher in the game manager,
        /// and reads the zone set by CalcStrikeZone.
        /// </summary>
        public static float GetPitchControlRange(Vector2 pitchPos)
        {
            float center = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingControlDirectionCenter);
            float border = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingControlDirectionBorder);
            float outMost = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingControlDirectionOutMost);

            float result = 0;

            // Offsets are normalised by half the zone width and height, so 1 means on the edge.
            // The larger of the two is used, giving a box-shaped distance. x is measured from 0
            // because the zone is centred there.
            float xRange = Mathf.Abs(pitchPos.x) / (strikeZoneSize.width * 0.5f);
            float yRange = Mathf.Abs(pitchPos.y - strikeZoneCenter.y) / (strikeZoneSize.height * 0.5f);

            float dist = xRange < yRange ? yRange : xRange;

            if (1 < dist)
            {
                // Beyond the edge, only the fractional part is kept and inverted. Example: dist
                // 1.3 becomes 0.7, giving outMost + 0.7 × (border - outMost). Inside the zone,
                // dist 0.5 gives halfway between the center and border values.
                dist = 1 - (dist % 1);
                result = outMost + dist * (border - outMost);
            }
            else
            {
                result = center + dist * (border - center);
            }

            // 위기상황 / 평시 체크
            float pitcherControl = 40.0f;
            // The batter's B_GuessHit stat is the opposing value in CorrectionStatVS below.
            float batterControlPuls = IUtility.gameMgr.attackTeam.curBatter.playerAttribute.GetStat(PlayerDetailStat.B_GuessHit);

            float statAdd_valueMax;
            float statAdd_valueMin;
            float correctionStatValueMax;

            // Outside a crisis, the pitcher's normal command stat and the normal-direction table
            // keys are used; in a crisis, the crisis stat and the scoring-position keys.
            if (IsCrisis() == false)
            {
                pitcherControl = IUtility.gameMgr.defenseTeam.pitcher.playerAttribute.GetStat(PlayerDetailStat.P_Command_Normal);

                statAdd_valueMax = AddPitcherTBL.GetData(AddPitcherData.Add_NormalControlDirection_Max);
                statAdd_valueMin = AddPitcherTBL.GetData(AddPitcherData.Add_NormalControlDirection_Min);
                correctionStatValueMax = CorrectionStatValueTBL.GetData(CorrectionStatValueData.NormalPitchDirection_Limit) * 0.01f;
            }
            else
            {
                pitcherControl = IUtility.gameMgr.defenseTeam.pitcher.playerAttribute.GetStat(PlayerDetailStat.P_Command_Crisis);

                statAdd_valueMax = AddPitcherTBL.GetData(AddPitcherData.Add_ScoringPositionControlDirection_Max);
                statAdd_valueMin = AddPitcherTBL.GetData(AddPitcherData.Add_ScoringPositionControlDirection_Min);
                correctionStatValueMax = CorrectionStatValueTBL.GetData(CorrectionStatValueData.PinchPitchDirection_Limit) * 0.01f;
            }
            // 상황별 스탯 영향치 계산 추가
            float statAdd = LerpByStat(statAdd_valueMin, statAdd_valueMax, pitcherControl);
            result += statAdd;

            // 상대능력치로 보정
            float correctionStat = CorrectionStatVS(pitcherControl, batterControlPuls);

            // The limit is a percentage turned into a fraction. Example: a limit of 20 (0.2) and a
            // correction of 0.5 scale the range by 1.1.
            result *= 1.0f + (correctionStatValueMax * correctionStat);

            // A negative total is returned as 0 so later scaling cannot flip direction; positive
            // totals are scaled by 0.072.
            if (result < 0)
            {
                return 0;
            }

            return result * 0.072f;
        }

        /// <summary>
        /// Produces a random scatter offset whose size is governed by GetPitchControlRange. The
        /// result is built only from random values scaled by that range; pitchPos only feeds the
        /// range and is not added to the returned vector.
        /// </summary>
        public static Vector2 CorrectionPitchPos(Vector2 pitchPos)
        {
            float range = GetPitchControlRange(pitchPos);

            Vector2 result = Random.insideUnitCircle;

            float percentProb = Random.Range(0f, 1f);

            float boundryMin = 0f;
            float boundryMax = 0f;

            //구간 확률
            float boundary1Prob = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary1Prob);
            float boundary2Prob = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary2Prob);
            float boundary3Prob = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary3Prob);
            float boundary4Prob = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary4Prob);

            // The four probabilities are used cumulatively against a roll in [0, 1], so they are
            // expected on that scale. Any roll past their sum uses the last band, Boundary4 to
            // Boundary5.
            if (percentProb < boundary1Prob)
            {
                boundryMin = 0f;
                boundryMax = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary1);
            }
            else if (percentProb >= boundary1Prob && percentProb < boundary1Prob + boundary2Prob)
            {
                boundryMin = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary1);
                boundryMax = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary2);
            }
            else if (percentProb >= boundary1Prob + boundary2Prob && percentProb < boundary1Prob + boundary2Prob + boundary3Prob)
            {
                boundryMin = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary2);
                boundryMax = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary3);
            }
            else if (percentProb >= boundary1Prob + boundary2Prob + boundary3Prob && percentProb < boundary1Prob + boundary2Prob + boundary3Prob + boundary4Prob)
            {
                boundryMin = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary3);
                boundryMax = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary4);
            }
            else
            {
                boundryMin = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary4);
                boundryMax = DefaultPitcherTBL.GetData(DefaultPitcherData.PitchingTensionBoundary5);
            }
            //최소, 최대 길이 구해서 대입
            if (result.x < 0)
            {
                // Each component keeps its sign, and its magnitude is mapped from 0..1 onto
                // boundryMin..boundryMax. Example: band 0.2–0.5 with x = -0.4 gives -0.4 × 0.3 -
                // 0.2 = -0.32. Components therefore never fall inside ±boundryMin, except exactly
                // 0, which counts as positive.
                result.x = result.x * (boundryMax - boundryMin) - boundryMin;
            }
            else
            {
                result.x = result.x * (boundryMax - boundryMin) + boundryMin;
            }
            if (result.y < 0)
            {
                result.y = result.y * (boundryMax - boundryMin) - boundryMin;
            }
            else
            {
                result.y = result.y * (boundryMax - boundryMin) + boundryMin;
            }

            // Logs a warning on every call with the chosen band.
            Debug.LogWarningFormat("[_PITCHER_] 투구 분포 : {0} ~ {1}", boundryMin, boundryMax);

            return result * range;
        }

        /// <summary>
        /// A crisis means a runner is on second or third base.
        /// </summary>
        public static bool IsCrisis()
        {
            if (IUtility.gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null ||
                IUtility.gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null)
            {
                return true; // 득점권
            }

            return false; // 평시
        }

        /// <summary>
        /// Returns true when the pitch ID maps to Pitch01, Pitch02, Pitch06 or Pitch07, and false
        /// for every other type.
        /// </summary>
        public static bool IsFastBall(Player pitcher, int pitchTID)
        {
            PitchType type = pitcher.playerAttribute.GetPitchTypeByID(pitchTID);

            if (type == PitchType.Pitch01 || type == PitchType.Pitch02 || type == PitchType.Pitch06 || type == PitchType.Pitch07)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses the catcher's catch motion for a ball at Pos by dividing a zone widened 1.4
        /// times into a 3×3 grid. Positions beyond the widened edges set bEx and a second grid
        /// index one step outside, which selects nMotionEx. When bEx stays false, nMotionEx equals
        /// nMotion.
        /// </summary>
        public static void GetCatcherCatchMotion(Vector3 Pos, out int nMotion, out int nMotionEx)
        {
            //1. 좌우상하를 기준으로 2개씩의 영역으로 나눔(포수미트 보정된 ST_Zone 기준)
            //2. 이벤트 ex를 공 좌표의 상하좌우 상황에 따라 교차 매칭됨
            //3. 좌/우/상/하 아니면 가운데

            float fStZoneWidth, fStZoneHeight;
            Rect area = strikeZoneSize;
            fStZoneWidth = area.width;
            fStZoneHeight = area.height;


            float fStZoneBottom = area.yMin;
            // The centre uses the unwidened height; widening below keeps the same centre, so both
            // zones share it.
            Vector2 g_v2ZoneCenter = new Vector2(0, fStZoneBottom + fStZoneHeight * 0.5f);

            //포수 캐칭 영역은 스트라이크존 보다 넓게 봄 계산 편하게 1.4배 확장 시킴
            fStZoneWidth *= 1.4f;
            fStZoneHeight *= 1.4f;

            float fFullWidthInterval = fStZoneWidth / 3.0f;
            float fFullHeightInterval = fStZoneHeight / 3.0f;
            // xGab is the distance from the left edge of the widened zone, which is centred on x =
            // 0.
            float xGab = Pos.x + fStZoneWidth * 0.5f;

            //0 ~ 2 정상 범위
            int xIndex = (int)(xGab / fFullWidthInterval);


            int yIndex_Sub = 0;
            bool bEx = false;
            int xIndex_Sub = xIndex;
            int yIndex = 0;


            // Example: zone width 0.5 becomes 0.7, giving an interval of about 0.233. Pos.x 0.4
            // gives xGab 0.75 and a quotient of about 3.2, so xIndex is capped at 2 and the extra
            // index is 3.
            if (xIndex >= 3)
            {
                bEx = true;
                xIndex = 2;
                xIndex_Sub = 3; //비정상 범위는 두칸 오른쪽
            }
            else if (xIndex > 2)
            {
                xIndex = 2; //비정상 범위는 한칸 왼쪽
            }
            else if ((xGab / fFullWidthInterval) < 0)
            {
                bEx = true; // 비정상 범위는 음수값
                xIndex = 0;
                xIndex_Sub = -1; //비정상 범위는 한칸 왼쪽
            }


            // Vertically, the middle row spans half an interval above and below the centre.
            // Example: height 0.6 becomes 0.84, giving an interval of 0.28, so the middle row
            // covers centre ±0.14.
            float yGab = Pos.y - g_v2ZoneCenter.y;
            if (yGab > 0)
            {
                if (yGab > fFullHeightInterval * 0.5f)
                {
                    yIndex = 2;
                    // Above the widened top (centre + half the widened height), the extra row
                    // index is 3; otherwise it stays 2.
                    if (Pos.y > g_v2ZoneCenter.y + fStZoneHeight * 0.5f)
                    {
                        bEx = true;
                        yIndex_Sub = 3;

                    }
                    else
                    {
                        yIndex_Sub = 2; //비정상 범위는 한칸 내려옴
                    }
                }
                else
                {
                    yIndex = 1;
                    yIndex_Sub = 1;
                }
            }
            else
            {
                if (Mathf.Abs(yGab) > fFullHeightInterval * 0.5f)
                {
                    yIndex = 0;

                    // The low cutoff is 0.6 of the widened height below centre, not 0.5. Balls
                    // between those levels keep an extra row index of 0.
                    if (Pos.y < g_v2ZoneCenter.y - fStZoneHeight * 0.6f)
                    {
                        yIndex_Sub = -1;
                        bEx = true;
                    }

                }
                else
                {
                    yIndex = 1;
                    yIndex_Sub = 1;
                }
            }


            // Example continued: x indices 2 and 3 with the middle row give motion 4 and extra
            // motion 13.
            nMotion = GetCatchPos(GetCatcherMotionNo(xIndex, yIndex));

            nMotionEx = nMotion;
            if (bEx == true)
            {
                nMotionEx = GetCatchPos(GetCatcherMotionNo(xIndex_Sub, yIndex_Sub));
            }
        }

        /// <summary>
        /// Every value from 1 to 17 is returned unchanged and anything else becomes 5.
        /// GetCatcherMotionNo only produces values in 1..17, so its results pass through as is.
        /// </summary>
        private static int GetCatchPos(int nMotion)
        {
            switch (nMotion)
            {
                case 1://UR
                    return 1;
                case 2://U
                    return 2;
                case 3://UL
                    return 3;
                case 4://TU
                    return 4;
                case 5://TR
                    return 5;
                case 6://TRL
                    return 6;
                case 7://TL
                    return 7;
                case 8://B
                    return 8;
                case 9://BR
                    return 9;
                case 10://BU
                    return 10;
                case 11://BU
                    return 11;
                case 12://BU
                    return 12;
                case 13://BL
                    return 13;
                case 14://LU
                    return 14;
                case 15://L
                    return 15;
                case 16://LB
                    return 16;
                case 17://LB
                    return 17;
            }

            return 5;
        }

        /// <summary>
        /// Looks up a motion number from grid column -1..3 and row -1..3, where -1 and 3 are the
        /// out-of-zone indices. Within columns 0 to 2 the numbers fall as the column rises. Any
        /// pair not listed returns 1.
        /// </summary>
        private static int GetCatcherMotionNo(int xIndex, int yIndex)
        {
            switch (xIndex)
            {
                case -1:
                    if (yIndex == -1) return 17;
                    else if (yIndex == 0) return 17;
                    else if (yIndex == 1) return 14;
                    else if (yIndex == 2) return 12;
                    else if (yIndex == 3) return 12;

                    break;
                case 0:
                    if (yIndex == -1) return 17;
                    else if (yIndex == 0) return 9;
                    else if (yIndex == 1) return 6;
                    else if (yIndex == 2) return 3;
                    else if (yIndex == 3) return 12;

                    break;
                case 1:
                    if (yIndex == -1) return 16;
                    else if (yIndex == 0) return 8;
                    else if (yIndex == 1) return 5;
                    else if (yIndex == 2) return 2;
                    else if (yIndex == 3) return 11;

                    break;
                case 2:
                    if (yIndex == -1) return 15;
                    else if (yIndex == 0) return 7;
                    else if (yIndex == 1) return 4;
                    else if (yIndex == 2) return 1;
                    else if (yIndex == 3) return 10;

                    break;
                case 3:
                    if (yIndex == -1) return 15;
                    else if (yIndex == 0) return 15;
                    else if (yIndex == 1) return 13;
                    else if (yIndex == 2) return 10;
                    else if (yIndex == 3) return 10;

                    break;
            }

            return 1;
        }


    }

}
