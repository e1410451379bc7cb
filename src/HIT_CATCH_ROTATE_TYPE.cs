/*
 * Enumerates catch-rotation modes for fielders, with None as value 0.
 */
using UnityEngine;

public enum HIT_CATCH_ROTATE_TYPE
{
    None,

    TO_ZERO,
    TO_ZERO_DURING_CATCH_MOTION,
    TO_TARGET_90DEGREE,
    TO_TARGET_MINUS90DEGREE,
}
