/*
 * Groups the hit, pitch, run, defense and stat data a match can override, under one active flag.
 * Start and End only switch that flag, while Reset switches it off and restores the hit, pitch,
 * run and defense data to their defaults.
 */
using UnityEngine;

namespace Match
{
    public class GameForceSystem : IForce
    {
        public HitForceData hitForce = new HitForceData();
        public PitchForceData pitchForce = new PitchForceData();
        public RunForceData runForce = new RunForceData();
        public DefenseForceData defenseForce = new DefenseForceData();
        public StatForceData statForce = new StatForceData();
        /// <summary>
        /// Changed only through Start and End, so Reset clears it by way of End.
        /// </summary>
        public bool isActive { get; private set; }
        
        public void Start()
        {
            this.isActive = true;
            return;
        }

        public void End()
        {
            this.isActive = false;
            return;
        }

        public void Reset()
        {
            this.End();
            this.hitForce.Reset();
            this.pitchForce.Reset();
            this.runForce.Reset();
            this.defenseForce.Reset();
            return;
        }

    }

    public class HitForceData : IForce
    {
        /// <summary>
        /// Reset sets this same Vector3.forward value, so the initializer and Reset must change
        /// together.
        /// </summary>
        public Vector3 hitPosition = Vector3.forward;
        public float LHValue = 0;
        public float LRValue = 0;
        public float hitForce = 0;
        public bool isForceHit = false;
        public bool isHitMiss = false;
        public void Reset()
        {
            hitPosition = Vector3.forward;
            LHValue = 0;
            LRValue = 0;
            hitForce = 0;
            isForceHit = false;
            isHitMiss = false;
        }
    }
    public class PitchForceData : IForce
    {
        /// <summary>
        /// Until the first Reset this holds the enum's zero value, and Reset sets it to Pitch01.
        /// </summary>
        public PitchType pitchType;
        public PitchRelease pitchRelease = PitchRelease.Max;
        public Vector3 pitchPosition = Vector3.zero;
        public bool isForceRelease = false;
        public bool isForcePitch = false;
        public bool isHitByPitch = false;
        public bool isBalls = false;
        public void Reset()
        {
            pitchRelease = PitchRelease.Max;
            pitchType = PitchType.Pitch01;
            pitchPosition = Vector3.zero;
            isForceRelease = false;
            isForcePitch = false;
            isHitByPitch = false;
            isBalls = false;
        }
    }
    public class RunForceData : IForce
    {
        public float StealDelayTime = 0;
        public void Reset()
        {
        }
    }
    public class DefenseForceData : IForce
    {
        /// <summary>
        /// Holds no data, so Reset does nothing, but it still fulfils IForce for
        /// GameForceSystem.Reset.
        /// </summary>
        public void Reset()
        {

        }
    }
}
