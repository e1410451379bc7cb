/*
 * Holds the shared match and play state: strike zone geometry, control types, swing, hit and
 * wild-pitch data, the count, inning, out count, several flags, and per-steal-type flags and delay
 * times. Most properties have private setters and change only through the Set methods below, which
 * store values without checks. The event handlers read values of the same names, such as
 * hitBallCatchType, isHit, isFoul, formationID and the steal flags, through INFO_CONTAINER. Steal
 * data lives in two arrays indexed by StealType, and their accessors ignore or default any type
 * outside the valid range.
 */
using DG.Tweening;

namespace Gong.Mechanism
{
    using UnityEngine;

    public class InfoContainer
    {
        /// <summary>
        /// Default zone center at 0.72 height, the vertical midpoint of the default zone rect
        /// below.
        /// </summary>
        Vector3 strikeZoneCenter = new Vector3(0.0f, 0.72f, 0.0f);
        /// <summary>
        /// Rect(x, y, width, height): the default spans x from -0.275 to 0.275 and y from 0.42 to
        /// 1.02, so its middle height is 0.42 + 0.6 / 2 = 0.72, matching the default center.
        /// </summary>
        Rect strikeZoneSize = new Rect(-0.275f, 0.42f, 0.55f, 0.6f);

        public Vector3 StrikeZoneCenter {
            get { return strikeZoneCenter; }
           
        }

        public Rect StrikeZoneSize {
            get { return strikeZoneSize; }
        }

        /// <summary>
        /// Holds the enum's default value until SetStrikezoneType is called.
        /// </summary>
        public strikezoneArea strikezoneType{ get; private set; }

        public void SetStrikeZoneCenter(Vector3 v3) { strikeZoneCenter = v3; }
        public void SetStrikeZoneSize(Rect r) { strikeZoneSize = r; }
        public void SetStrikezoneType(strikezoneArea area) { strikezoneType = area; }

        public MControlType DefenseControlType { get; private set; }
        public MControlType OffenseControlType { get; private set; }
        /// <summary>
        /// Unlike most properties, swingType has a public setter, so it can be changed directly as
        /// well as through SetSwingType; isBuntReady works the same way.
        /// </summary>
        public batter_swing swingType { get;  set; }
        public float hitTime { get; private set; }
        public HitResult hitResult { get; private set; }
        public HITBALL_CATCH_TYPE hitBallCatchType { get; private set; }
        public E_PLAYER_POSITION hitCatchPlayer { get; private set; }
        public bool IsInfieldFly { get; private set; }
        public Vector3 hitPos { get; private set; }
        public float LHValue { get; private set; }
        public float LRValue { get; private set; }
        public float hitForce { get; private set; }
        public float impactDistance { get; private set; }
        public Vector3 wildPitchStartPos { get; private set; }
        public float wildPitchLHDegeree{ get; private set; }
        public float wildPitchLRDegeree { get; private set; }
        public float wildPitchPower { get; private set; }
        public int formationID { get; private set; }
        public bool StealOrHoldOrWildPitch { get; private set; }
        public int inning { get; private set; }
        public InningType inningType { get; private set; }
        public int outCount { get; private set; }
        public int strikeCount { get; private set; }
        public int ballCount { get; private set; }
        public bool isBuntReady { get; set; }
        public bool isHit { get; private set; }
        public bool isFoul { get; private set; }
        public bool isHitByPitch { get; private set; }

        public void SetHitBallCatchType(HITBALL_CATCH_TYPE type) { hitBallCatchType = type; }
        public void SetSwingType(batter_swing type) { swingType = type; }
        public void SetHitTime(float time) { hitTime = time; }
        public void SetHitResult(HitResult result) { hitResult = result;  }
        public void SetHitCatchPlayer(E_PLAYER_POSITION pos) { hitCatchPlayer = pos; }
        

        public void SetFormationID(int id) { formationID = id; }
        public void SetStealOrHoldOrWildPitch(bool bFlag) { StealOrHoldOrWildPitch = bFlag; }

        public void SetInning(int value) { inning = value; }
        /// <summary>
        /// The int is cast to InningType without any range check.
        /// </summary>
        public void SetInningType(int value) { inningType = (InningType)value; }
        public void SetOutCount(int count) { outCount = count; }
        public void SetStrikeCount(int count) { strikeCount = count; }
        public void SetBallCount(int count) { ballCount = count; }
        public void SetFoul(bool foul) { isFoul = foul; }
        public void SetHitByPitch(bool b) { isHitByPitch = b; }
        public void SetHit(bool hit) { isHit = hit; }
        public void SetBuntReady(bool b) { isBuntReady = b; }
        /// <summary>
        /// Position, the two angle values and force are always stored together; the impact distance
        /// is set separately through SetHitDistance.
        /// </summary>
        public void SetHitInfo(Vector3 pos, float lh, float lr, float force) {
            hitPos = pos;
            LHValue = lh;
            LRValue = lr;
            hitForce = force;
        }
        public void SetHitDistance(float dist) { impactDistance = dist; }
        /// <summary>
        /// Stores the wild pitch start point, its two degree values and its power in one call.
        /// </summary>
        public void SetWildPitchInfo(Vector3 pos, float lh, float lr, float power) {
            wildPitchStartPos = pos;
            wildPitchLHDegeree = lh;
            wildPitchLRDegeree = lr;
            wildPitchPower = power;
        }
        public void SetOffenseControlType(MControlType controlType) { OffenseControlType = controlType; }
        public void SetDefenseControlType(MControlType controlType) { DefenseControlType = controlType; }

        /// <summary>
        /// Both arrays have one slot per StealType value below COUNT, indexed by casting the enum
        /// to int.
        /// </summary>
        float[] StealDelayTime = new float[(int)StealType.COUNT];
        bool[] isSteal = new bool[(int)StealType.COUNT];

        /// <summary>
        /// Clears every steal flag and delay time, so a later GetIsSteal returns false for each
        /// type until it is set again.
        /// </summary>
        public void ResetStealInfo() {
            for (int i = 0; i < isSteal.Length; i++)
            {
                isSteal[i] = false;
            }

            for (int i = 0; i < StealDelayTime.Length; i++)
            {
                StealDelayTime[i] = 0;
            }
        }

        /// <summary>
        /// True when any of the three steals (1B to 2B, 2B to 3B, 3B to home) is flagged.
        /// </summary>
        public bool IsStealState()
        {
            return GetIsSteal(StealType.Base1ToBase2) || GetIsSteal(StealType.Base2ToBase3) || GetIsSteal(StealType.Base3ToBaseH);
        }

        public void SetIsSteal(StealType type, bool flag)
        {
            // Two guards: first the enum range, then the array length. A type outside either one
            // leaves the flags unchanged.
            if (type < StealType.Base1ToBase2 || type >= StealType.COUNT)
                return;

            if ((int)type < 0 || ((int)type >= isSteal.Length))
                return;

            isSteal[(int)type] = flag;
        }

        public bool GetIsSteal(StealType type)
        {
            // Out-of-range types read as not stealing.
            if (type < StealType.Base1ToBase2 || type >= StealType.COUNT)
                return false;

            if ((int)type < 0 || ((int)type >= isSteal.Length))
                return false;

            return isSteal[(int)type];
        }

        public void SetStealDelayTime(StealType type, float time)
        {
            if (type < StealType.Base1ToBase2 || type >= StealType.COUNT)
                return;

            // Checking against isSteal.Length is the same bound as StealDelayTime, because both
            // arrays are sized by StealType.COUNT.
            if ((int)type < 0 || ((int)type >= isSteal.Length))
                return;

            StealDelayTime[(int)type] = time;
        }

        public float GetStealDelayTime(StealType type)
        {
            // Out-of-range types read as a delay of 0.
            if (type < StealType.Base1ToBase2 || type >= StealType.COUNT)
                return 0.0f;

            if ((int)type < 0 || ((int)type >= isSteal.Length))
                return 0.0f;

            return StealDelayTime[(int)type];
        }
    }
}
