/// <summary>
/// Player definitions: pants and part kinds, pitcher equipment, base record and stat columns,
/// equipment slots, throwing and batting hand pairs, pitching forms, positions and resource kinds.
/// Most of these enums end with a member whose value equals the number of members before it.
/// </summary>
public enum PantsType
{
    normal,
    footGuard,
}

public enum PartsType
{
    Common,
    Atk,
    Def,
    Catcher,

    total,
}

/// <summary>
/// 투수 착용 장비
/// </summary>
public enum PitcherEquipType
{
    goggle,
    bubbleGum,
    necklace,
    glove,
    rosinbag,
    spike,

    max,
}

/// <summary>
/// 선수 기본 기록
/// </summary>
public enum PlayerBaseRecord
{
    AB,
    AVG,
    HIT,
    RBI,
    HOMERUN,
    SB,
    Balls,
    Runs,
    OBP,
    SLG,
    ERA,
    OUT,
    WIN,
    LOSE,
    SAVE,
    SO,
    HOLD,
    P_Balls,
    WHIP,
    GAME,
    BSD,
    OBA,

    Max,
}

/// <summary>
/// 선수 세부 능력치
/// </summary>
public enum PlayerDetailStat
{
    B_ContactHit,
    B_BatControl,
    B_Impact,
    B_FollowSwing,
    B_GuessHit,
    B_Acuity,
    R_RunningSense,
    R_StealSense,
    D_STABILITY,
    D_AGILITY,
    D_THROW_POWER,
    D_THROW_BALANCE,
    P_Command_Normal,
    P_Command_Crisis,
    P_BallPower_FastBall,
    P_BallPower_Others,
    P_PitchLimit,
    P_Recovery,
    P_Balance,
    P_PitchControl,
    R_Speed,

    /// <summary>
    /// Max is 21, and Count is an alias for it, so either gives the number of detail stats.
    /// </summary>
    Max,
    Count = Max,
}

/// <summary>
/// 선수 장비 파츠
/// </summary>
public enum PlayerEquipParts
{
    head,
    face,
    glass,
    body,
    pants,
    /// <summary>
    /// UnUsed still holds value 5, which keeps handL and every later part at its value.
    /// </summary>
    UnUsed,
    handL,
    handR,
    batL,
    batR,
    armBandL,
    armBandR,
    elbowGuardL,
    elbowGuardR,
    footGuardL,
    footGuardR,
    spike,
    C_body,
    C_footGuard,
    armL,
    armR,
    underShirtHalf,
    beard,
    hair,
    neckless,

    /// <summary>
    /// total is 25, the slot count including UnUsed, which makes it usable as a per-slot array
    /// size.
    /// </summary>
    total,
}

/// <summary>
/// 투타 방향 (투구 손 / 타격 손)
/// </summary>
public enum PlayerHand
{
    RTRH,
    RTLH,
    LTRH,
    LTLH,
    RTBH,
    LTBH,

    TOTAL,
}

/// <summary>
/// 투수 투구 폼
/// </summary>
public enum PlayerPitcherHand
{
    R_Over,
    R_Side,
    R_Under,
    L_Over,
    L_Side,
    L_Under,

    TOTAL,
}

/// <summary>
/// 선수 포지션
/// </summary>
public enum PlayerPosition
{
    /// <summary>
    /// DH is 0 and P is 1; SP, RP and CP (10 to 12) follow the nine field positions, and Max is 13.
    /// </summary>
    DH,
    P,
    C,
    FB,
    SB,
    TB,
    SS,
    LF,
    CF,
    RF,
    SP,
    RP,
    CP,

    Max,
}

public enum PlayerResourceType
{
    Mesh,
    Material,
    Texture,
}

/// <summary>
/// 선수 능력치
/// </summary>
public enum PlayerStat
{
    B_Contact,
    B_Power,
    B_BattingEye,
    R_Sense,
    D_Defense,
    D_Throw,
    P_Control,
    P_BallPower,
    P_Stamina,
    P_Mental,

    Max,
}
