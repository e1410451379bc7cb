/*
 * Moves a GameObject in a straight line from startPos to endPos over reachTime, measured on its
 * CustomTimer. SetPath sets the segment and starts a stopped timer. Update lets IsEnableUpdate
 * gate each frame and latch moveEnd past reachTime. UpdateLinearMove then places the object
 * through the setposition delegate.
 */
using UnityEngine;

namespace Gong.Mechanism
{
    public class RunnerAIMove_Linear : RunnerAIMove
    {
        //============================================================
        //	Class Variable
        //============================================================
        public float reachTime;

        public RunnerAIMove_Linear(GameObject _target, CustomTimer _timer = null, SetPositionDelegate del = null)
        {
            target = _target;
            setposition = del;
            startPos = Vector3.zero;
            endPos = Vector3.zero;

            timer = _timer != null ? _timer : new CustomTimer();
            reachTime = 0;

            Reset();
        }

        public override Vector3 GetEndPos()
        {
            return endPos;
        }

        public override float GetReachTime()
        {
            return reachTime;
        }

        public override float GetRemainTime(float fTime)
        {
            return reachTime - fTime;
        }
        //------------------------------------------------------------
        // 변수 초기화
        //------------------------------------------------------------
        public override void Reset()
        {
            base.Reset();
        }

        public override void Update()
        {
            if(!IsEnableUpdate())
                return;
            UpdateLinearMove(timer.Time);
        }

        /// <summary>
        /// Same gate as the curve mover except that there is no path to check; the endpoints are
        /// always set, even if only to zero.
        /// </summary>
        public bool IsEnableUpdate()
        {
            if(!timer.Active) // 타이머가 동작 X
                return false;
            if(moveEnd) // 이동 끝남
                return false;
            if(timer.Time <= 0) // 시작 하지 않음
                return false;
            if(timer.Time > GetReachTime())
            {
                moveEnd = true;
                return false;
            }
            return true;
        }
        private void UpdateLinearMove(float fTime)
        {
            // Plain lerp: start (0,0,0), end (10,0,0), reachTime 2 and fTime 0.5 give (2.5,0,0).
            // Unlike the curve mover there is no transform fallback, so this mover needs a
            // setposition delegate.
            Vector3 position = startPos + (endPos - startPos) * (fTime / reachTime);
            setposition(position, true);
        }

        public override void StopMove()
        {
            base.StopMove();
        }

        /// <summary>
        /// Faces endPos once, at setup, rather than every frame. isForcePlay is not read. A stopped
        /// timer is started from 0; a running one carries its elapsed time into the new segment.
        /// </summary>
        public void SetPath(Vector3 _start, Vector3 _end, float _reachTime, bool isForcePlay = true, bool isLookat = true)
        {
            moveEnd = false;

            startPos = _start;
            endPos = _end;
            reachTime = _reachTime;
            if(isLookat)
                Utility.SetLookAt(target,endPos);

            if(!timer.Active)
                timer.Active = true;
        }

        public override void OnGUI()
        {
        }

        public override void OnGizmos()
        {

        }
    }
}
