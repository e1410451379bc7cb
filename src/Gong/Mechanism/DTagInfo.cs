/*
 * Holds one tag play: the fielder, start and end positions, a point to look at, the base and
 * target runner, tag type, height, motion data and flags for rotation and out. The constructor
 * calls Init.
 */
using Gong.Mechanism;
using UnityEngine;

namespace Gong.Mechanism
{
    public class DTagInfo
    {
        public float StartTime = 0f;
        public float Time = 0;


        public DPlayer Player = null;          // 参与触杀的球员
        public Vector3 Start_Pos;              // 起始位置
        public Vector3 End_Pos;                // 终点位置
        public Vector3 tagLookPos;
        public MBaseType Base;
        public TAG_TYPE Dir;

        public float Height = 0;
        public RunnerAI TargetRunner;
        public DTagCastMotionInfo motionInfo;

        public bool NeedRotate = false;
        public bool TagOut = false;
        public float TagAngle = 0;

        public DTagInfo()
        {
            Init();
        }

        /// <summary>
        /// Init DTagInfo
        /// </summary>
        public void Init()
        {
            // As in the run-to-base data, -1 marks the times as unset and overrides the 0
            // initializers.
            StartTime = -1f;
            Time = -1f;
            TagAngle = 0f;
            Player = null;

            Base = MBaseType.None;
            Start_Pos = End_Pos = tagLookPos = Vector3.zero;
            // Init leaves motionInfo unchanged, so a reused instance keeps its earlier motion
            // data.
            TargetRunner = null;

            Dir = TAG_TYPE.NONE;
            Height = 0;
            NeedRotate = false;
            TagOut = false;
        }
    }
}
