/// <summary>
/// 투구 코스 (스트라이크 존 9분할)
/// </summary>
public enum PitchCourse
{
    /// <summary>
    /// The nine cells in row order, top row first; Center is four.
    /// </summary>
    LeftUp,
    Up,
    RightUp,
    Left,
    Center,
    Right,
    LeftDown,
    Down,
    RightDown,

    /// <summary>
    /// Max is nine.
    /// </summary>
    Max,
}

public enum PitchStatType
{
    /// <summary>
    /// Max is two.
    /// </summary>
    Movement,
    Velocity,

    Max,
}

public enum PitchType
{
    /// <summary>
    /// Max is eight.
    /// </summary>
    Pitch01,
    Pitch02,
    Pitch03,
    Pitch04,
    Pitch05,
    Pitch06,
    Pitch07,
    Pitch08,

    Max,
}

/// <summary>
/// 투수 보직
/// </summary>
public enum PitcherType
{
    /// <summary>
    /// Five starters, five relievers, then the closer; there is no Max member.
    /// </summary>
    SP1ST,
    SP2ND,
    SP3RD,
    SP4TH,
    SP5TH,
    RP1ST,
    RP2ND,
    RP3RD,
    RP4TH,
    RP5TH,
    CP,
}

/// <summary>
/// 투수 UI 구성 요소
/// </summary>
public enum PitcherUI_Type
{
    /// <summary>
    /// Max is thirteen.
    /// </summary>
    Joystick,
    StrikeZone,
    Competence,
    ControlButton,
    PitchSelecter,
    PitchingPoint,
    BallPicker,
    FormShift,
    HotColdZone,
    PitchLocation,
    FailTutorial,
    MissionGamePlay,
    PitchAim,

    Max,
}
