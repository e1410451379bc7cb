using UnityEngine;
using UserInfo;

namespace MyClub
{
    public enum EquipType
    {
        None = 0,
        Uniform,
        Patch,
    }
}
