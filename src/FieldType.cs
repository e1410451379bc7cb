using UnityEngine;

/// <summary>
/// 공수구분
/// </summary>
public enum FieldType
{
    /// <summary>
    /// 원정팀
    /// </summary>
    Away = 0,

    /// <summary>
    /// 홈팀
    /// </summary>
    Home,

    /// <summary>
    /// 최대 인덱스
    /// </summary>
    Max
}
