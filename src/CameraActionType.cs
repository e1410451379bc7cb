/// <summary>
/// Selects a camera behaviour, from None at 0 through StealDefense at 6, with Max at 7.
/// </summary>
public enum CameraActionType
{
    None,
    TraceTarget,
    TraceHit,
    TraceHomerun,
    BatterLink,
    WildPitch,
    StealDefense,

    Max,
}
