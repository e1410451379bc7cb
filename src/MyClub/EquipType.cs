/*
 * Kinds of team equipment: none, uniform or patch, with None as zero.
 */
using UnityEngine;

namespace MyClub
{
    public enum EquipType
    {
        None = 0,
        Uniform,
        Patch,
    }
}
