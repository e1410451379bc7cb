/*
 * Declares Mode, Achievement and Record, whose trailing Max equals 10, the count of members from
 * None through PStrikeOut.
 */
using UnityEngine;

namespace Challenge
{
    public enum Mode
    {
        None,
        Daily,
        Weekly,
    }

    public enum Record
    {
        None,
        Win,
        Lose,
        Draw,
        Homerun,
        RBI,
        Run,
        Hit,
        Steal,
        PStrikeOut,
        Max
    }

    public enum Achievement
    {
        None,
        My,
        AllUser
    }
    
}
