/*
 * Builds and holds the runners' path table: for each runPathType and stdBase key, a list of
 * RunPathData segments whose curve and straight-leg points are derived from angle and distance
 * ranges. Initialize copies RunPathTBL once through Build_Path. Build_Path blends each min–max
 * range by curveBlend or linearBlend, turns the result into a point via
 * CalcBetweenTwoPointPosition, samples the Bézier to measure its length, and divides by runSpeed
 * for the times. The setters, SetStartPos and ApplyAccelDist change the inputs, then Refresh
 * rebuilds every stored segment so the derived values stay in step. GetPath and GetPathList hand
 * out the stored objects themselves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gong.Mechanism
{
    public class RunnerAIRunPath
    {
        public float runSpeed;
        public float runningTime;
        public float curveBlend;
        public float linearBlend;

        public RunnerAIRunPath()
        {

        }

        /// <summary>
        /// Keyed first by path type, then by stdBase; each list holds segments told apart by
        /// sectionStartBase.
        /// </summary>
        public Dictionary<
            runPathType,
            Dictionary<int,
                List<RunPathData>>> pathHash { get; set; }
                
        /// <summary>
        /// The blends and speed are updated on every call, but the table is built only on the
        /// first; later calls change no built path until Refresh runs. If RunPathTBL returns null,
        /// pathHash stays empty but non-null, so no later call retries the build.
        /// </summary>
        public void Initialize(float curve, float line, float speed)
        {
            curveBlend = curve;
            linearBlend = line;
            runSpeed = speed;

            if(pathHash != null)
                return;
            pathHash = new Dictionary<runPathType, Dictionary<int, List<RunPathData>>>();

            Dictionary<runPathType,Dictionary<int,List<RunPathData>>> runPath = RunPathTBL.GetHashData();
            if(runPath == null)
                return;

            foreach(KeyValuePair<runPathType, Dictionary<int, List<RunPathData>>> type in runPath)
            {
                Dictionary<int, List<RunPathData>> tempBaseDic = new Dictionary<int, List<RunPathData>>();

                foreach(KeyValuePair<int, List<RunPathData>> kvp in type.Value)
                {
                    List<RunPathData> tempList = new List<RunPathData>();

                    foreach(var path in kvp.Value)
                    {
                        // Build_Path returns a new RunPathData, so later edits to these entries do
                        // not touch the objects RunPathTBL returned.
                        tempList.Add(Build_Path(path));
                    }

                    tempBaseDic.Add(kvp.Key, tempList);
                }

                pathHash.Add(type.Key, tempBaseDic);
            }
        }

        public RunPathData GetPath(runPathType type, int stdBase, int sectionStartBase)
        {
            Dictionary<int,List<RunPathData>> pathsByBase;
            List<RunPathData> paths;
            // pathHash must already exist, which means Initialize has run. The first segment with
            // a matching sectionStartBase wins, and no match gives null.
            if(pathHash.TryGetValue(type,out pathsByBase))
            {
                if(pathsByBase.TryGetValue(stdBase,out paths))
                {
                    foreach(var path in paths)
                    {
                        if(path.sectionStartBase == sectionStartBase)
                            return path;
                    }
                }
            }
            
            return null;
        }
        
        public List<RunPathData> GetPathList(runPathType type, int stdBase)
        {
            Dictionary<int,List<RunPathData>> pathsByBase;
            List<RunPathData> paths;
            if(pathHash.TryGetValue(type,out pathsByBase))
            {
                // Returns the stored list itself, so both the caller's changes and Refresh's
                // replacements show through in both places.
                if(pathsByBase.TryGetValue(stdBase,out paths))
                    return paths;
            }

            
            return null;
        }
        
        //===============================================
        // 노드(point) 와 멀티 스케일(curve, line)
        // 이동거리, 각도, 커브 포지션 계산
        //===============================================
        public RunPathData Build_Path(RunPathData pathData, float forceScale = -1)
        {
            // Saved so a forceScale override applies to this one build only; both fields are
            // restored before returning.
            float curveBlend = this.curveBlend;
            float linearBlend = this.linearBlend;

            // -1 means no override. Any other value forces both blends to it; for example, 0
            // places both points at the Min ends of their ranges.
            if(forceScale != -1)
            {
                this.linearBlend = forceScale;
                this.curveBlend = forceScale;
            }

            RunPathData data = new RunPathData();
            data.type = pathData.type;
            data.stdBase = pathData.stdBase;
            data.sectionStartBase = pathData.sectionStartBase;
            data.startPos = pathData.startPos;
            data.endPos = pathData.endPos;
            data.curveAngleMin = pathData.curveAngleMin;
            data.curveDistMin = pathData.curveDistMin;
            data.linearAngleMin = pathData.linearAngleMin;
            data.linearDistMin = pathData.linearDistMin;
            data.curveAngleMax = pathData.curveAngleMax;
            data.curveDistMax = pathData.curveDistMax;
            data.linearAngleMax = pathData.linearAngleMax;
            data.linearDistMax = pathData.linearDistMax;


            //------------------------------------------------------------
            // Curve 포지션 계산
            //------------------------------------------------------------
            data.bazierCurvePos = GetScalingPosition(data, true);

            // Both linear distances being zero means there is no straight leg: the curve starts at
            // startPos and totalDist begins at 0.
            if(data.linearDistMin != 0 || data.linearDistMax != 0) // linear 값이 존재 하는가?
            {
                //------------------------------------------------------------
                // Linear 포지션 계산
                //------------------------------------------------------------
                data.startCurvePos = GetScalingPosition(data, false);
                data.totalDist = Vector3.Distance(data.startPos, data.startCurvePos);
                // A runSpeed of 0 makes this and reachTime infinite, or NaN when the distance is
                // also 0.
                data.linearMoveTime = data.totalDist / runSpeed; //----- 이동 시간
            }
            else // linear에 값이 없을 경우
            {
                data.startCurvePos = pathData.startPos;
                data.totalDist = 0;
                data.linearMoveTime = 0;
            }


            data.curveSectionList = new List<float>();
            // Samples the Bézier at N equal parameter steps, i = 1..N, starting from t = 0 at
            // startCurvePos, and stores each chord length. curveSectionList therefore has one
            // entry per step, which UpdateCurveMove indexes, and their sum added to totalDist
            // approximates the curve length. For example, N = 4 samples t = 0.25, 0.5, 0.75 and 1.
            Vector3 vecFirst = data.startCurvePos;
            //-------------------------------------------
            // 전체 커브 거리를 구한 다음
            // 그 거리 / 이동시간 (커브 거리를 계산한다음에)
            for(float i = 1; i <= RunnerMotionConstTBL.GetData(RunnerMotionConstType.defaultBazierSectionCount); ++i)
            {
                float percent = i / RunnerMotionConstTBL.GetData(RunnerMotionConstType.defaultBazierSectionCount);

                Vector3 start = (data.startCurvePos * (1.0f - percent) * (1.0f - percent));
                Vector3 middle = (data.bazierCurvePos * 2 * percent * (1.0f - percent));
                Vector3 end = (data.endPos * percent * percent);

                Vector3 result = start + middle + end;
                float distBetweenSection = Vector3.Distance(vecFirst, result);
                vecFirst = result;

                data.curveSectionList.Add(distBetweenSection);
                data.totalDist += distBetweenSection;
            }
                    
            //-------------------------------------------
            data.reachTime = data.totalDist / runSpeed;
            //-------------------------------------------

            this.curveBlend = curveBlend;
            this.linearBlend = linearBlend;
            return data;
        }

        /// <summary>
        /// Changes one blend and rebuilds every segment of every type and base, not only the
        /// affected ones.
        /// </summary>
        public void SetScale(float scale, bool isCurve)
        {
            if(isCurve)
                curveBlend = scale;
            else linearBlend = scale;

            Refresh();
        }

        public void SetRunSpeed(float speed)
        {
            runSpeed = speed;
            Refresh();
        }

        /// <summary>
        /// Rebuilds every segment with the current blends and speed.
        /// </summary>
        public void SetRunningTime(float standardTime)
        {

            
            Refresh();
        }

        /// <summary>
        /// For each path type, moves the start of the first segment under stdBase whose
        /// sectionStartBase matches. The rebuild runs only if at least one segment was found.
        /// </summary>
        public void SetStartPos(Vector3 newPos, int stdBase, int startBase)
        {
            bool isFlag = false;
            foreach(KeyValuePair<runPathType, Dictionary<int, List<RunPathData>>> type in pathHash)
            {
                List<RunPathData> temp;
                // 포지션이 바뀌더라도 방향은 바뀌지 않는다. !!
                if(type.Value.TryGetValue(stdBase, out temp))
                {
                    for(int i = 0; i < temp.Count;++i)
                    {
                        if(temp[i] != null && startBase == temp[i].sectionStartBase)
                        {
                            temp[i].startPos = newPos;
                            isFlag = true;
                            break;
                        }
                    }

                }
            }
            //------------------------------------------------------------
            // 바뀌었을 경우 
            //------------------------------------------------------------
            if(isFlag == true)
            {
                Refresh();
            }
        }

        //===============================================
        // 근접 pos 울때 거리 조절
        //===============================================
        public void ApplyAccelDist(Vector3 newPos, float distance, int stdBase, int startBase, bool isCurve)
        {
            bool isFlag = false;
            foreach(KeyValuePair<runPathType, Dictionary<int, List<RunPathData>>> type in pathHash)
            {
                List<RunPathData> temp;
                // 포지션이 바뀌더라도 방향은 바뀌지 않는다. !!
                if(type.Value.TryGetValue(stdBase, out temp))
                {
                    for(int i = 0; i < temp.Count;++i)
                    {
                        if(temp[i] != null && startBase == temp[i].sectionStartBase)
                        {
                             
                            
                            if(isCurve)
                            {
                                // Pulls each distance down by distance when positive and up by it
                                // otherwise. With distance 3, max 12 and min −5 become 9 and −2,
                                // and a 0 becomes 3.
                                temp[i].curveDistMax -= (temp[i].curveDistMax > 0) ? distance : -distance;
                                temp[i].curveDistMin -= (temp[i].curveDistMin > 0) ? distance : -distance;
                                // In curve mode the straight leg is removed, so the rebuild makes
                                // the curve start right at newPos.
                                if(temp[i].linearDistMax != 0)
                                    temp[i].linearDistMax = 0;
                                if(temp[i].linearDistMin != 0)
                                    temp[i].linearDistMin = 0;
                            }    
                            else
                            {
                                temp[i].linearDistMax -= (temp[i].linearDistMax > 0) ? distance : -distance;
                                temp[i].linearDistMin -= (temp[i].linearDistMin > 0) ? distance : -distance;
                            }
                              
                            temp[i].startPos = newPos;
                            
                            isFlag = true;
                            break;
                        }
                    }

                }
            }
            //------------------------------------------------------------
            // 바뀌었을 경우 
            //------------------------------------------------------------
            if(isFlag == true)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Each segment is rebuilt from its own stored ranges and startPos, and its list slot is
        /// replaced by a new object. Anything still holding the old RunPathData, such as a mover's
        /// currPath, keeps the old values.
        /// </summary>
        public void Refresh()
        {
            foreach(var type in pathHash)
            {
                foreach(var baseTemp in type.Value)
                {
                    for(int i = 0; i < baseTemp.Value.Count; ++i)
                    {
                        if(baseTemp.Value == null || baseTemp.Value.Count == 0)
                            continue;
                        var path = baseTemp.Value[i];
                        baseTemp.Value[i] = Build_Path(path);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the point dist away from startPos, at the bearing of endPos (degrees from +z
        /// toward +x) minus angle, with y forced to 0. Example: start (0,0,0), end (0,0,10), angle
        /// 30 and dist 10 give bearing 0, heading −30°, and result (−5, 0, 8.66).
        /// </summary>
        public Vector3 CalcBetweenTwoPointPosition(Vector3 startPos, Vector3 endPos,  float angle, float dist)
        {
            ///--------------
            /// 퍼스트 베이스를 향해서 각도가 매겨진다( z값을 기준으로 )
            //---------------

            float reverse = -angle; // 원점 기준으로 반대로 각도가 매겨진다.(180도가 left 이기 때문에 - 각도를 해서 다시 외각으로 나가게 )


            
            float temp = GetAngle(startPos, endPos);

            float z = temp + reverse;
            float radian = z * Mathf.PI / 180.0f;

            Vector3 newPos = new Vector3(startPos.x + dist * Mathf.Sin(radian), 0.0f, startPos.z + dist * Mathf.Cos(radian));

            return newPos;
        }

        public Vector3 GetScalingPosition(RunPathData data, bool isCurve)
        {
            //---------------------------------
            float angle, dist;
            if(isCurve == true)
            {
                // Blend 0 picks the Min value and 1 the Max; curveAngleMin 20, curveAngleMax 40
                // and curveBlend 0.5 give 30.
                angle = data.curveAngleMin + ((data.curveAngleMax - data.curveAngleMin) * curveBlend);
                dist = data.curveDistMin + ((data.curveDistMax - data.curveDistMin) * curveBlend);
            }
            else
            {
                angle = data.linearAngleMin + ((data.linearAngleMax - data.linearAngleMin) * linearBlend);
                dist = data.linearDistMin + ((data.linearDistMax - data.linearDistMin) * linearBlend);
            }

            //---------------------------------
            return CalcBetweenTwoPointPosition(data.startPos, data.endPos, angle, dist);
        }

        public float GetAngle(Vector3 vSrc, Vector3 vDst)
        {
            // Atan2(dx, dz) measures from +z toward +x, so a target along +x gives 90 and one
            // along −z gives 180.
            float angle = Mathf.Atan2(vDst.x - vSrc.x, vDst.z - vSrc.z);
            float result = angle * 180.0f / Mathf.PI;

            return result;
        }

        
        /// <summary>
        /// The same linear blend GetScalingPosition uses: start 2, end 6 and scale 0.25 give 3.
        /// </summary>
        public float GetScale(float start, float end, float scale)
        {
            return start + ((end - start) * scale);
        }
    }
}
