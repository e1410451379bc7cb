/*
 * Pairs a pitch's hit result with its two-dimensional position.
 */
using UnityEngine;

namespace Match
{
    public class PitchingData
    {
        public HitResult result;
        public Vector2 pitchPos;
    }
}
