using TcpProtocol;
using TcpProtocol.MyClub;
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
