/*
 * Enumerates catch-movement modes for fielders, with None as value 0.
 */
using UnityEngine;

public enum HIT_CATCH_MOVE_TYPE
{
    None,

    AT_BALL_REACH_TIME,
    GROUND_ARRIVE_AND_WAIT,
    NO_MOVE,
    FLY_ARRIVE_AND_WAIT,
    FLY_ARRIVE_AND_WAIT_TYPE2,
    AT_BALL_REACH_TIME_2STEP,
    FENCE_PLAY_MOVE,
}
