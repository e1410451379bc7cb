/*
 * Declares CardType, whose trailing Max counts its six other members, plus SelectType.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Card
{
    public enum CardType
    {
        Rookie,
        Veteran,
        Elite,
        Star,
        Legend,
        Event,
        Max
    }

    public enum SelectType
    {
        None,
        Dest,
        Src,
    }
}
