using System;
using Coffee.UIExtensions;
using Mission;
using MyClub;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Mission
{
    /// <summary>
    /// None is -1 so that Lock takes the value 0; the remaining states count up from there in
    /// order.
    /// </summary>
    public enum GrowthState
    {
        None = -1,

        /// <summary>
        /// 잠금
        /// </summary>
        Lock,

        /// <summary>
        /// 도전 중
        /// </summary>
        Doing,

        /// <summary>
        /// 도전 완료 - 보상 받기
        /// </summary>
        Reward,

        /// <summary>
        /// 완료
        /// </summary>
        Complete,
    }
}
