using AxisUtility;
using Mission;
using TcpProtocol;
using TcpProtocol.MyClub;
using UnityEngine;

namespace MyClub
{
    public interface ITeamEquipment
    {
        /// <summary>
        /// Only None, Uniform and Patch are defined in EquipType, and None is 0.
        /// </summary>
        EquipType type { get; }
        int uID { get; }
        bool isVaild { get; }

        void SetItem(int uID);
        void Clear();
    }
}
