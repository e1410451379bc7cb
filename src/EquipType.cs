/*
 * Equipment types use explicit values grouped by tens: uniform is 1, batter gear is 11 to 19,
 * pitcher gear is 21 to 26, and Max is 27.
 */
using UnityEngine;

/// <summary>
/// 장비 타입
/// </summary>
public enum EquipType
{
    Uniform = 1,

    Bat = 11,
    BatterGlove = 12,
    ElbowGuard = 13,
    AnkleGuard = 14,
    BatterGoggles = 15,
    BatterDefGlove = 16,
    BatterSpikes = 17,
    BatterNecklace = 18,
    BatterGuard = 19,

    PitcherGoggles = 21,
    PitcherGlove = 22,
    PitcherSpikes = 23,
    PitcherNecklace = 24,
    PitcherRosinbag = 25,
    PitcherBubblegum = 26,

    Max = 27,
}
