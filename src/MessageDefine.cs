/// <summary>
/// 메시지 박스 버튼 결과
/// </summary>
public enum MsgID
{
    /// <summary>
    /// None is zero, the default result.
    /// </summary>
    None,
    Ok,
    Cancel,
    Action,
    Location_Back,
    Ingame_IngameAction_State,
    Ingame_Monitoring_InningStart,  //Log MSg_Name - "Ingame_Monitoring"
    Ingame_Monitoring_InningEnd,
    Ingame_Monitoring_InningTableUpdate,
    Ingame_ReplayEnd,
    Ingame_CommentaryPlay,
    Ingame_CommentaryStop,
    Ingame_PitchEnd,
    SeasonHomerun_GameEnd,
    SeasonHomerun_ChangeTarget,
    Ingame_RetiredPitcher,
    Ingame_SimstatUpdate,
    ServerEvent,
}

/// <summary>
/// 메시지 박스 버튼 구성
/// </summary>
public enum MsgType
{
    /// <summary>
    /// Ok is zero.
    /// </summary>
    Ok,
    Cancel,
    OkCancel,
    OkAction,
}
