/*
 * Six forward-axis choices: positive X, Y and Z are 0 to 2, and their negatives are 3 to 5.
 */
using UnityEngine;


public enum FwdDirection
{
    X_AXIS,
    Y_AXIS,
    Z_AXIS,

    MINUS_X_AXIS,
    MINUS_Y_AXIS,
    MINUS_Z_AXIS
}
