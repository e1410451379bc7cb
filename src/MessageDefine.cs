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
