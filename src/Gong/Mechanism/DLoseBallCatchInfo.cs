/*
 * Holds one lost-ball catch record (time, player, position, motion data and move type); the
 * constructor resets it through Init.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gong.Mechanism
{
    /// <summary>
    /// ロストボールキャッチ情報
    /// </summary>
    public class DLoseBallCatchInfo
    {
        public float Time;
        public DPlayer Player;
        public Vector3 Position;
        public DHitCatchMotionInfo MotionData;
        public HIT_CATCH_MOVE_TYPE MoveType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DLoseBallCatchInfo()
        {
            this.Init();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            // Init resets only Time and Player; Position, MotionData and MoveType keep their
            // earlier values when it is called again.
            this.Time = -1;
            this.Player = null;
        }
    }
}
