/*
 * Holds one base-running move: the runner, start and end positions, target base, movement mode and
 * timing. The constructor calls Init, so Init's values override the field initializers.
 */
using Gong.Mechanism;
using UnityEngine;

namespace Gong.Mechanism
{
    // @PassbyReference
    public class DRunToBaseInfo
    {
        public float StartTime = 0f;
        public float Time = 0;

        public DPlayer Player = null;       
        public Vector3 Start_Pos = Vector3.zero;             // 走垒的起始位置
        public Vector3 End_Pos = Vector3.zero;               // 走垒的最终位置
        public MBaseType Base = MBaseType.None;              // 走向垒的位置
        public int MoveType = 0;                             // 运动模式

        public DRunToBaseInfo() {
            Init();
        }

        public void Init() {
            // Times reset to -1 rather than 0, which marks them as not yet set; calling Init again
            // lets an instance be reused.
            StartTime = -1f;
            Time = -1f;
            Player = null;

            Base = MBaseType.None;
            Start_Pos = End_Pos = Vector3.zero;            
            MoveType = 0;

        }
    }
}
