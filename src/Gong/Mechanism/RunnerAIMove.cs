/*
 * Moves a game object along straight accelerating paths in time with a CustomTimer. AccelRunData
 * models speed rising linearly from startSpeed to lastSpeed over AccelDistance.
 * RunnerAIMove_Accel.SetPath computes reach times and the end point, then picks the batter or
 * runner update delegate. Each Update evaluates that delegate at timer.Time and pushes the
 * position out through the setposition delegate until the time passes the total reach time. A
 * batter's path is split into two segments at AIFunc.GetBatterComparePos, and the second is set up
 * once, the first time the timer passes the first segment.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class AccelRunData
    {
        /// <summary>
        /// AccelPower stays zero until SetAccelForce runs, so time and distance queries treat the
        /// motion as constant speed until then.
        /// </summary>
        public AccelRunData(float _startSpeed, float _lastSpeed, float Dist)
        {
            startSpeed = _startSpeed;
            lastSpeed = _lastSpeed;
            AccelDistance = Dist;
            AccelPower = 0;
        }

        // 선수가 최고 sprint 달리기까지
        public float AccelDistance;

        public float startSpeed { get; private set; }
        public float lastSpeed { get; private set; }
        public float AccelPower { get; private set; }

        /// <summary>
        /// Advances startSpeed by the speed gained over fTime. With the default of 0 it changes
        /// nothing, and the result is not capped at lastSpeed.
        /// </summary>
        public void SetStartSpeed(float fTime = 0f)
        {
            startSpeed = startSpeed + fTime * AccelPower;
        }

        /// <summary>
        /// A zero time returns early, so the division cannot be by zero. Otherwise the power is the
        /// constant acceleration from startSpeed to lastSpeed over fTime, for example (8 - 2) / 2 =
        /// 3. With removeForce, the speed reached after fTime becomes both startSpeed and lastSpeed
        /// and the power drops to zero, leaving constant speed.
        /// </summary>
        public void SetAccelForce(float fTime = 1, bool removeForce = false)
        {
            if (fTime == 0) return;

            if (!removeForce)
            {
                AccelPower = (lastSpeed - startSpeed) / fTime;
            }
            else
            {
                startSpeed = startSpeed + AccelPower * fTime;
                lastSpeed = startSpeed;
                AccelPower = 0;
            }
        }

        /// <summary>
        /// Solves d = v0*t + a*t*t/2 for t, which gives (sqrt(v0*v0 + 2*a*d) - v0) / a. For
        /// example, with v0 2, a 3 and d 10, sqrt(64) = 8 and t = 2. The result is only meaningful
        /// within the acceleration, since lastSpeed is not applied.
        /// </summary>
        public float GetTimeByDistance(float dist)
        {
            if (AccelPower == 0)
            {
                return (dist / startSpeed);
            }
            float a = 2f * dist * AccelPower + startSpeed * startSpeed;
            a = Mathf.Sqrt(a);

            return (a - startSpeed) / AccelPower;
        }

        public float GetSpeedAtTime(float fTime)
        {
            float currentSpeed = (startSpeed + fTime * AccelPower);
            return (currentSpeed < lastSpeed) ? currentSpeed : lastSpeed;
        }
        
        /// <summary>
        /// Time to cover AccelDistance at the average of the start and last speeds, for example 2 *
        /// 10 / (2 + 8) = 2 seconds.
        /// </summary>
        public float GetReachTime()
        {
            return 2 * AccelDistance / (startSpeed + lastSpeed);
        }

        /// <summary>
        /// Distance beyond what startSpeed alone covers in arriveTime. A dist of 0 means
        /// AccelDistance, so 10 - 2 * 2 = 6.
        /// </summary>
        public float GetAccelAddedDist(float arriveTime, float dist = 0)
        {
            if (dist == 0) dist = AccelDistance;
            return dist - startSpeed * arriveTime;
        }

        //일단 정속으로 달렸을때를 가정으로 보정치 만큼 더한다.
        public float GetDistanceAtTime(float fTime, float totalTime)
        {
            // With r = fTime / totalTime, this equals v0*fTime + extra*r*r, which reaches exactly
            // AccelDistance at fTime = totalTime. For example, with v0 2, totalTime 2 and fTime 1:
            // 0.5 * (4 + 6 * 0.5) = 3.5, matching 2 + 3/2.
            return fTime / totalTime * (startSpeed * totalTime + GetAccelAddedDist(totalTime) * fTime / totalTime);
        }

    }


    public class RunnerAIMove
    {
        public delegate void SetPositionDelegate(Vector3 pos, bool isForce = false);
        protected SetPositionDelegate setposition = null;

        protected Vector3 startPos = Vector3.zero;
        protected Vector3 endPos = Vector3.zero;
        protected GameObject target = null;
        protected CustomTimer timer = null;
        /// <summary>
        /// Set by StopMove, and by IsEnableUpdate once the timer passes the reach time. Cleared by
        /// Reset and SetPath.
        /// </summary>
        public bool moveEnd = false;

        public bool curveMove = false;

        public RunnerAIMove() { }

        public virtual Vector3 GetEndPos()
        {
            return Vector3.zero;
        }
        public virtual float GetReachTime()
        {
            return 0f;
        }
        public virtual float GetRemainTime(float fTIme)
        {
            return 0f;
        }
        public virtual void Reset()
        {
            moveEnd = false;
        }
        public virtual void Update()
        {

        }
        public virtual void StopMove()
        {
            moveEnd = true;
        }
        public virtual void OnGUI() { }
        public virtual void OnGizmos() { }
        /// <summary>
        /// Only the timer changes. The position follows on the next Update.
        /// </summary>
        public virtual void SetTimeToPosition(float currTime)
        {
            timer.Time = currTime;
        }
    }

    public class RunnerAIMove_Accel : RunnerAIMove
    {
        public delegate void AccelMoveDelegate(float fTime);
        /// <summary>
        /// Null until SetPath picks BatterAccel or RunnerAccel, and IsEnableUpdate refuses to run
        /// while it is null.
        /// </summary>
        AccelMoveDelegate UpdateAccelMove = null;

        AccelRunData accelData { get; set; }

        Vector3 accelDirection = Vector3.zero;

        float totalReachTime = 0;
        /// <summary>
        /// End time of the first segment. For a batter, the second segment runs from here to
        /// totalReachTime.
        /// </summary>
        float path1ReachTime = 0;
        bool nextIsCurve = false;
        /// <summary>
        /// True when the batter's comparison point is closer than the acceleration distance, so
        /// acceleration continues past it.
        /// </summary>
        bool needMoreAccel = false;
        /// <summary>
        /// Makes the batter's second segment get set up only once.
        /// </summary>
        bool isSettingEnd = false;


        public RunnerAIMove_Accel(GameObject _target, CustomTimer _timer = null, SetPositionDelegate del = null)
        {
            target = _target;
            // Without a supplied timer, this mover owns a new CustomTimer.
            timer = (_timer != null) ? _timer : new CustomTimer();
            setposition = del;
            startPos = Vector3.zero;
            endPos = Vector3.zero;
            UpdateAccelMove = null;
            accelDirection = Vector3.zero;
            totalReachTime = 0;
            path1ReachTime = 0;
            needMoreAccel = false;
            isSettingEnd = false;
            Reset();
        }
        public override Vector3 GetEndPos()
        {
            return endPos;
        }
        public override float GetReachTime()
        {
            return totalReachTime;
        }
        public override float GetRemainTime(float fTime)
        {
            return totalReachTime - fTime;
        }
        public override void Reset()
        {
            base.Reset();
        }
        public override void Update()
        {
            if(IsEnableUpdate())
                UpdateAccelMove(timer.Time);
        }

        /// <summary>
        /// Returns false when there is no path, the timer is inactive, the move has ended, or the
        /// time is not positive. The first time the timer passes totalReachTime it also sets
        /// moveEnd, so later calls stop without checking the time again.
        /// </summary>
        public bool IsEnableUpdate()
        {
            if (UpdateAccelMove == null || !timer.Active || moveEnd || timer.Time <= 0)
                return false;

            if (timer.Time > GetReachTime())
            {
                moveEnd = true;
                return false;
            }  

            return true;
        }
        
        public override void StopMove()
        {
            base.StopMove();
        }

        /// <summary>
        /// The passed AccelRunData is changed in place, both here and later in SetBatter2ndPath.
        /// SetAccelForce must run before the batter or runner setup, because GetTimeByDistance
        /// there depends on AccelPower. The timer is activated but its time is not reset.
        /// </summary>
        public void SetPath(Vector3 _start, Vector3 _end, AccelRunData _accelRunData, bool _nextIsCurve = false, bool isBatter = false)
        {
            moveEnd = false;
            isSettingEnd = false;
            startPos = _start;
            accelData = _accelRunData;
            nextIsCurve = _nextIsCurve;



            totalReachTime = accelData.GetReachTime();
            //가속의 평균을 낸다
            accelData.SetAccelForce(totalReachTime, false);

            if (isBatter)
                SetBatterAccel();
            else
                SetRunnerAccel(_end);


            Utility.SetLookAt(target, endPos);

            if (!timer.Active)
                timer.Active = true;
        }

        private void SetBatterAccel()
        {
            accelDirection = Vector3.Normalize(AIFunc.GetBatterComparePos() - startPos);
            var targetDist = Vector3.Distance(startPos, AIFunc.GetBatterComparePos());
            UpdateAccelMove = new AccelMoveDelegate(this.BatterAccel);

            // If the comparison point lies past the acceleration, the remainder is added at
            // lastSpeed. For example, an accel distance of 10 reached in 2 s with a target at 16
            // and lastSpeed 8 gives a total of 2.75.
            needMoreAccel = targetDist < accelData.AccelDistance;
            
            if (!needMoreAccel)
            {
                path1ReachTime = totalReachTime;
                totalReachTime = totalReachTime + ((targetDist - accelData.AccelDistance) / accelData.lastSpeed);
            }
            else
            {
                path1ReachTime = accelData.GetTimeByDistance(targetDist);
            }

            endPos = AIFunc.GetBatterComparePos();
        }

        private void SetRunnerAccel(Vector3 _end)
        {
            UpdateAccelMove = new AccelMoveDelegate(this.RunnerAccel);
            accelDirection = AIFunc.CalcAccelDirection(startPos, _end, nextIsCurve);
            // A target shorter than the acceleration distance ends there at the time solved from
            // the acceleration. Otherwise the path stops where acceleration ends, along
            // accelDirection.
            if ((Vector3.Distance(startPos, _end) < accelData.AccelDistance))
            {
                endPos = _end;
                path1ReachTime = totalReachTime;
                totalReachTime = accelData.GetTimeByDistance(Vector3.Distance(startPos, _end));

            }
            else
            {
                path1ReachTime = totalReachTime;
                endPos = startPos + accelDirection * accelData.AccelDistance;
            }
        }

        void BatterAccel(float fTime)
        {
            Vector3 p;
            if (fTime < path1ReachTime)
            {
                p = startPos + accelDirection * accelData.GetDistanceAtTime(fTime, path1ReachTime);
            }
            else
            {
                // The flag is passed inverted, so the first branch of SetBatter2ndPath handles a
                // comparison point beyond the acceleration.
                if (!isSettingEnd)
                {
                    SetBatter2ndPath(!needMoreAccel, fTime);
                }
                p = startPos + accelDirection * accelData.GetDistanceAtTime(fTime - path1ReachTime, totalReachTime - path1ReachTime);
            }

            setposition(p, true);

        }

        void SetBatter2ndPath(bool isShort, float fTime)
        {

            if (isShort)
            {
                // The first branch continues from the end of the acceleration at the frozen speed,
                // covering the remaining time. The second branch restarts at the comparison point,
                // turns toward first base with the distance left over, raises startSpeed by the
                // speed gained so far, and faces the new end.
                startPos += accelDirection * accelData.AccelDistance;
                accelData.SetAccelForce(fTime, true);
                accelData.AccelDistance = (totalReachTime - fTime) * accelData.startSpeed;
            }
            else
            {
                var currentDist = Vector3.Distance(startPos, AIFunc.GetBatterComparePos());
                startPos = AIFunc.GetBatterComparePos();
                accelDirection = AIFunc.CalcAccelDirection(startPos, Utility.GetBasePos(MBaseType.Base1), nextIsCurve);
                accelData.AccelDistance = accelData.AccelDistance - currentDist;
                endPos = startPos + accelDirection * accelData.AccelDistance;
                accelData.SetStartSpeed(path1ReachTime);
                Utility.SetLookAt(target, endPos);
            }

            isSettingEnd = true;
        }

        void RunnerAccel(float fTime)
        {
            Vector3 p;
            // There is a single segment, always scaled by path1ReachTime, which is the full
            // acceleration time set in SetPath.
            p = startPos + accelDirection * accelData.GetDistanceAtTime(fTime, path1ReachTime);


            setposition(p, true);
        }

        public override void OnGUI()
        {

        }

        public override void OnGizmos()
        {

        }


    }

}
