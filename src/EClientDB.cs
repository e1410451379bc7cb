using UnityEngine;

/// <summary>
/// total counts the client databases before it, 2.
/// </summary>
public enum EClientDB
{
    /// <summary> - Test로 만들어 놓음 </summary>
    TestDB,
    /// <summary> - 인게임 미션 DB </summary>
    InGameMissionDB,
    /// <summary> - 토탈 카운트 </summary>
    total,
}
