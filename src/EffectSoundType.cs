/*
 * Sound effect IDs with explicit values in two ranges, so each ID stays the same even if entries
 * are reordered. Match-level sounds take 1010 to 1014, and umpire calls and play sounds take 1 to
 * 42.
 */
using UnityEngine;

/// <summary>
/// 효과음 타입
/// </summary>
public enum EffectSoundType
{
    /// <summary>
    /// This block is declared first, but its values start at 1010 and do not overlap the 1 to 42
    /// range below.
    /// </summary>
    InGameStart = 1010,
    InGameInning = 1011,
    InGameWin = 1012,
    InGameLose = 1013,
    InGamePlayerChange = 1014,
    /// <summary>
    /// Max_InGame is 1015, one past InGamePlayerChange, and closes only the 1010 range.
    /// </summary>
    Max_InGame = 1015,

    CallBall = 1,
    CallBall2 = 2,
    CallBall3 = 3,
    CallBaseOnBalls = 4,
    CallFair = 5,
    CallFoul = 6,
    CallHitByPitch = 7,
    CallHomeRun = 8,
    CallOut = 9,
    CallHomeOut = 10,
    CallSafe = 11,
    CallHomeSafe = 12,
    CallStrike = 13,
    CallStrike2 = 14,
    CallStrikeOut = 15,
    CallTime = 16,
    CatcherCatch = 17,
    DefenseCatch = 18,
    CatchMiss = 19,
    Hit1 = 20,
    Hit2 = 21,
    Hit3 = 22,
    Bunt = 23,
    FenceHit = 24,
    HitMiss1 = 25,
    Score = 26,
    CrowdCheerHit_Home = 27,
    CrowdCheerHomerun_Home = 28,
    CrowdIdle = 29,
    CrowdIdleFullcount = 30,
    CrowdJeer_Home = 31,
    DefenseThrow = 32,
    RunnerSliding = 33,
    DefenderSliding = 34,
    PitchBall = 35,
    HitByPitch = 36,
    HitBump = 37,
    BallAppear = 38,
    BurningCrowd = 39,
    CrowdCheerHit_Away = 40,
    CrowdCheerHomerun_Away = 41,
    CrowdJeer_Away = 42,

    /// <summary>
    /// Max is 43, one past CrowdJeer_Away, and does not cover the 1010 range.
    /// </summary>
    Max = 43,
}
