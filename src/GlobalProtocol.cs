/*
 * Forwards each received packet, whichever of the three protocol-type enums tags it, with its
 * reader to OnRecvMessage on the shared DataGlobalProtocol singleton.
 */
using UnityEngine;

public static class GlobalProtocol
{
    public static void OnRecvMessage(Net.PROTOCOL_TYPE type, PacketRead reader)
    {
        Singleton<DataGlobalProtocol>.Inst.OnRecvMessage(type, reader);
    }

    public static void OnRecvMessageAx(Net.PROTOCOL_TYPE_AX type, PacketRead reader)
    {
        Singleton<DataGlobalProtocol>.Inst.OnRecvMessage(type, reader);
    }

    public static void OnRecvMessageChx(Net.PROTOCOL_TYPE_CHX type, PacketRead reader)
    {
        Singleton<DataGlobalProtocol>.Inst.OnRecvMessage(type, reader);
    }
}
