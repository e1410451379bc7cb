using UnityEngine;


/// <summary>
/// 강제진루 타입
/// </summary>
public enum ForcedType
{
    /// <summary>
    /// 히트, 타격 등으로 점유되어 강제진루가 일어나는 타입
    /// </summary>
    Hit = 0,

    /// <summary>
    /// 아웃으로 인해 강제진루하는 타입
    /// </summary>
    Out,

    /// <summary>
    /// 최대
    /// </summary>
    Max,
}
