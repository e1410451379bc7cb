/*
 * Moves a runner's GameObject along one precomputed RunPathData at constant speed. The path is a
 * straight leg from startPos to startCurvePos, then a quadratic Bézier from startCurvePos through
 * the bazierCurvePos control point to endPos. Each frame, Update reads the CustomTimer,
 * IsEnableUpdate gates the move and latches moveEnd once the time passes reachTime, and
 * UpdateCurveMove turns elapsed time into a position. SetPath installs the current path and starts
 * a stopped timer, while SetTimeToPosition2AllSection treats forecastPath as consecutive segments
 * and jumps to an absolute time. OnGUI and OnGizmos draw debug readouts and the path shapes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gong.Mechanism
{
    public class RunnerAIMove_Curve : RunnerAIMove
    {
        //============================================================
        //	Class Variable
        //============================================================
        private Vector3 lookPos = Vector3.zero;
        public RunnerAIMove_Curve(GameObject _target, CustomTimer _timer = null, SetPositionDelegate del = null)
        {
            target = _target;
            setposition = del;
            forecastPath = new List<RunPathData>();
            // Without a supplied timer the mover owns a private CustomTimer; passing one in shares
            // that timer's time and Active state with whoever else holds it.
            timer = _timer != null ? _timer : new CustomTimer();
            lookPos = Vector3.zero;

            Reset();
        }

        /// <summary>
        /// forecastPath holds the queued segments used by SetTimeToPosition2AllSection; currPath is
        /// the segment being played, and null means there is nothing to move.
        /// </summary>
        public List<RunPathData> forecastPath { get; private set; }
        public RunPathData currPath { get; private set; }

        public override Vector3 GetEndPos()
        {
            if(null == currPath)
                return base.GetEndPos();
            return currPath.endPos;
        }
        public override void Reset()
        {
            // Clears forecastPath but leaves currPath in place; ResetAll is the variant that also
            // drops currPath.
            base.Reset();
            forecastPath.Clear();
        }
        //------------------------------------------------------------
        // 모든 변수 초기화
        //------------------------------------------------------------
        public void ResetAll()
        {
            // Unlike Reset, this does not call base.Reset, so any state the base class resets is
            // kept.
            moveEnd = false;
            currPath = null;
            forecastPath.Clear();
        }

        public override float GetReachTime()
        {
            if(null == currPath)
                return 0;
            return currPath.reachTime;
        }

        public override float GetRemainTime(float fTime = -1)
        {
            if(null == currPath)
                return 0;
            // fTime is on the same scale as reachTime; for example, reachTime 4 and fTime 1.5
            // leave 2.5.
            return currPath.reachTime - fTime;
        }

        public override void Update()
        {
            if(!IsEnableUpdate())
                return;
            UpdateCurveMove(timer.Time);
        }

        public bool IsEnableUpdate()
        {
            if(null == currPath) // 모션이 없음
                return false;
            if(!timer.Active) // 타이머가 동작 X
                return false;
            if(moveEnd) // 이동 끝남
                return false;
            if(timer.Time <= 0) // 시작 하지 않음
                return false;
            // The first frame past reachTime sets moveEnd, so later frames stop at the moveEnd
            // check until SetPath or Active(true) clears it.
            if(timer.Time > GetReachTime())
            {
                moveEnd = true;
                return false;
            }
            return true;
        }
        private void UpdateCurveMove(float fTime)
        {
            // Straight leg: lerp by the fraction of linearMoveTime elapsed. When linearMoveTime is
            // 0 this branch is skipped and movement starts directly on the curve.
            if(fTime < currPath.linearMoveTime)
            {
                Vector3 position = currPath.startPos + (currPath.startCurvePos - currPath.startPos) * (fTime / currPath.linearMoveTime);
                Utility.SetLookAt(target,currPath.startCurvePos);
                if(null == setposition)
                    target.transform.position = position;
                else setposition(position, true);
            }
            else
            {
                //-------------------------------------------
                // 라인 타임 + 커브 라인 포지션 = sectionTotalPos
                // 선형 거리 + 커브 라인 거리 = sectionTotalDist
                // sectionTotalPos에서  sectionTotalDist로 나눈 비율 계산
                var percent = (fTime - currPath.linearMoveTime) / (currPath.reachTime - currPath.linearMoveTime);

                // totalDist minus the straight leg's length leaves the curve's arc length; scaled
                // by percent, it becomes the distance travelled along the curve.
                float value = currPath.totalDist - Vector3.Distance(currPath.startPos, currPath.startCurvePos);
                

                value = value * percent;
                bool isFlag = false;

                float t = 1.0f;
                float totalTemp= 0;
                float distTemp= 0;
                // This N must match the section count Build_Path used to fill curveSectionList,
                // because the loop indexes that list from 0 to N-1.
                float divideValue = (int)RunnerMotionConstTBL.GetData(RunnerMotionConstType.defaultBazierSectionCount);
                // Walks the cumulative section lengths to find the section holding the travelled
                // distance, then interpolates within it, mapping arc length to the Bézier
                // parameter t. Example with N = 10, every section 2 long and value 9: the running
                // total first reaches 10 ≥ 9 at i = 4, distTemp is 8, so t = 0.4 + ((9 − 8) / 2) /
                // 10 = 0.45. If no section is reached, t stays 1 and the runner sits at endPos.
                for(int i = 0; i < (int)divideValue; ++i)
                {
                    if(isFlag == false)
                    {
                        totalTemp += currPath.curveSectionList[i];
                        if(value <= totalTemp)
                        {
                            t = (i / divideValue) + (((value - distTemp)/currPath.curveSectionList[i]) / divideValue);
                            isFlag = true;
                        }
                        distTemp += currPath.curveSectionList[i];
                    }
                }

                // Quadratic Bézier: (1−t)²·startCurvePos + 2t(1−t)·bazierCurvePos + t²·endPos. At
                // t = 0.5 the three weights are 0.25, 0.5 and 0.25.
                Vector3 start = (currPath.startCurvePos * (1.0f - t) * (1.0f - t));
                Vector3 middle = (currPath.bazierCurvePos * 2 * t * (1.0f - t));
                Vector3 end = (currPath.endPos * t * t);

                // The target is turned toward the new point before being moved onto it.
                Utility.SetLookAt(target,(start + middle + end));
                if(null == setposition)
                    target.transform.position = start + middle + end;
                else setposition(start + middle + end, true);
            }
        }

        public override void StopMove()
        {
            base.StopMove();
        }

        /// <summary>
        /// Passing false also calls Reset, which clears forecastPath. Passing true re-enables the
        /// timer and clears moveEnd but keeps currPath as it is.
        /// </summary>
        public void Active(bool _isActive)
        {
            if(_isActive)
            {
                moveEnd = false;
                timer.Active = true;
            }
            else
            {
                Reset();
                timer.Active = false;
            }
        }

        public void SetForecastPath(List<RunPathData> list)
        {
            // Keeps a reference to the caller's list rather than a copy, so Reset and ResetAll
            // clear that same list.
            forecastPath = list;
        }

        /// <summary>
        /// isForcePlay is not read here. A stopped timer is started from 0; a running one is left
        /// running, so the new path continues from the timer's current time.
        /// </summary>
        public void SetPath(RunPathData path, bool isForcePlay = true)
        {
            currPath = path;
            moveEnd = false;

            if(!timer.Active)
                timer.Active = true;
        }

        /// <summary>
        /// Treats forecastPath as back-to-back segments on one timeline and places the runner at
        /// currTime2All. With reachTimes 2 and 3, a time of 3.5 passes the first segment (sum
        /// becomes 2), lands in [2, 5) of the second, and is drawn at local time 1.5. Times at or
        /// past the total match nothing and leave the runner where it is. The position comes from
        /// the argument, not the timer, although SetPath may start the timer.
        /// </summary>
        public void SetTimeToPosition2AllSection(float currTime2All)
        {
            float sum = 0;
            for(int i = 0; i < forecastPath.Count; ++i)
            {
                if(sum <= currTime2All && currTime2All < sum+forecastPath[i].reachTime)
                {
                    SetPath(forecastPath[i]);
                    UpdateCurveMove(currTime2All-sum);
                    return;
                }
                sum += forecastPath[i].reachTime;
            }

        }

        public override void OnGUI()
        {
            if(null == currPath)
                return;
            GUI.Label(new Rect(Screen.width - 300, Screen.height - 200, 300, 25), "totalDist\t\t: " + currPath.totalDist.ToString());
            // Labels the section by its start base and the next one, for example 1 - 2.
            GUI.Label(new Rect(Screen.width - 300, Screen.height - 175, 300, 25), "direction\t\t: " + currPath.sectionStartBase + " - " + (currPath.sectionStartBase + 1));
            GUI.Label(new Rect(Screen.width - 300, Screen.height - 150, 300, 25), "tick\t\t\t: " + timer.Time.ToString());
            GUI.Label(new Rect(Screen.width - 300, Screen.height - 125, 300, 25), "reachTime\t\t: " + currPath.reachTime.ToString());
            GUI.Label(new Rect(Screen.width - 300, Screen.height - 100, 300, 25), "linear_moveTime\t: " + currPath.linearMoveTime.ToString());
        }

        public override void OnGizmos()
        {
            // Forecast paths are drawn first, so the current path's yellow curve lands over them.
            DrawForecastPath();
            DrawCurrentPath();
        }
        private void DrawCurrentPath()
        {
            if(null == currPath)
            {
                return;
            }

            Vector3 startPos = currPath.startPos;
            Vector3 endPos = currPath.endPos;
            Vector3 postion = currPath.startCurvePos;
            Vector3 bazierPos = currPath.bazierCurvePos;

            float linearDist = Vector3.Distance(startPos, postion);
            // Sample span is 10% of the start-to-end distance, stepped by 0.01, so a 50-unit path
            // gives a span of 5 and about 500 line segments.
            float bazierSectionCount = Vector3.Distance(startPos, endPos) * 10f / 100f;

           
            Gizmos.color = Color.white;
            if(linearDist != 0)
                Gizmos.DrawLine(startPos, postion);
            
            //------------------------------------------------------------
            //	그리기
            //------------------------------------------------------------
            Gizmos.color = Color.yellow;

            Vector3 outPos = postion, newPos = Vector3.zero;
            float memoryT_Linear = 0.0f;
            for(float t = 0f; t < bazierSectionCount; t += 0.01f)
            {
                float dist = Vector3.Distance(startPos, postion);
                //-------------------------------------------
                // 선형구간을 지나면
                if(linearDist != 0 && linearDist < dist)
                {
                    memoryT_Linear = t;
                    newPos = startPos + (postion - startPos) * (t / bazierSectionCount);
                }
                else
                {
                    // Maps t over the span after memoryT_Linear onto 0–1 for the Bézier weights.
                    var percent = (t - memoryT_Linear) / (bazierSectionCount - memoryT_Linear);
                    
                    Vector3 start = (postion * (1.0f - percent) * (1.0f - percent));
                    Vector3 middle = (bazierPos * 2 * percent * (1.0f - percent));
                    Vector3 end = (endPos * percent * percent);

                    newPos = start + middle + end;
                }
                Gizmos.DrawLine(outPos, newPos);
                outPos = newPos;
            }
        }
        private void DrawForecastPath()
        {
            if(null == forecastPath)
            {
                return;
            }

            // Colour encodes the current path's stdBase, 0 to 3. With no current path or any other
            // value, the previous Gizmos.color stays in effect.
            int stdBase = null != currPath ? currPath.stdBase : -1;

            switch(stdBase)
            {
            case 0: Gizmos.color = Color.black; break;
            case 1: Gizmos.color = Color.blue; break;
            case 2: Gizmos.color = Color.red; break;
            case 3: Gizmos.color = Color.cyan; break;
            default: break;
            }

            // Each forecast path is drawn the same way as in DrawCurrentPath, all in the single
            // colour chosen above.
            foreach(var data in forecastPath)
            {
                Vector3 startPos = data.startPos;
                Vector3 endPos = data.endPos;
                Vector3 postion = data.startCurvePos;
                Vector3 bazierPos = data.bazierCurvePos;

                float linearDist = Vector3.Distance(startPos, postion);
                float bazierSectionCount = Vector3.Distance(startPos, endPos) * 10f / 100f;

                if(linearDist != 0)
                    Gizmos.DrawLine(startPos, postion);

                Vector3 outPos = postion, newPos = Vector3.zero;
                float memoryT_Linear = 0.0f;
                for(float t = 0f; t < bazierSectionCount; t += 0.01f)
                {
                    float dist = Vector3.Distance(startPos, postion);

                    //-------------------------------------------
                    // 선형구간을 지나면
                    if(linearDist != 0 && linearDist < dist)
                    {
                        memoryT_Linear = t;
                        newPos = startPos + (postion - startPos) * (t / bazierSectionCount);
                    }
                    else
                    {
                        var percent = (t - memoryT_Linear) / (bazierSectionCount - memoryT_Linear);
                    
                        Vector3 start = (postion * (1.0f - percent) * (1.0f - percent));
                        Vector3 middle = (bazierPos * 2 * percent * (1.0f - percent));
                        Vector3 end = (endPos * percent * percent);

                        newPos = start + middle + end;
                    }


                    Gizmos.DrawLine(outPos, newPos);
                    outPos = newPos;
                }
            }
        }
    }
}
