/*
 * Lists the game situations a commentator function can be keyed to, numbered from zero in
 * declaration order.
 */
using System;

public enum CommentatorFuncType
{
    Random,
    MatchType,
    PreInningScored,
    OverTime,
    GameResult,
    OutCount,
    Runner,
    BatterAdmission,
    ThreeBA_OrMore,
    HomerunBefore,
    RunnerExist,
    FirstBall,
    BallCount,
    BallJudge,
    HoldBase,
    FoulDirection,
    BuntDirection,
    InFieldHitDirection,
    OutFieldHitDirection,
    DefenderCatch,
    Hit,
    Homerun,
    FoulCall,
    Error,
    HustlePlay,
    DefenderThrow,
    DefenderThrowResult,
    HoldJudge,
    Steal,
    StealSuccess,
    StealFail,
    /// <summary>
    /// Max is 31, one past StealFail, so it equals the number of situation kinds above it.
    /// </summary>
    Max,
}
