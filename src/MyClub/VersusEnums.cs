/*
 * Enums for versus screen flow, versus modes and recruit trade options.
 */
using System;
using UnityEngine;

namespace MyClub
{
    public enum VersusState
    {
        Main = 0,
        Action,
        Highlight,
        MatchStart,
        MatchFinish,
        MatchResult,
    }

    /// <summary>
    /// Explicit values make Max smaller than Action and Highlight, so it is not a member count.
    /// </summary>
    public enum VersusType
    {
        Action = 3,
        Highlight = 4,
        Max = 2,
    }

    public enum RecruitTradeType
    {
        None = 0,
        Option_1,
        Option_2,
    }
}
