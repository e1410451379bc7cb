/*
 * Declares the callback signatures the network layer uses: one shape for connect and disconnect
 * results, and one receive handler per protocol family, each taking that family's protocol enum
 * and a PacketRead for the packet.
 */
using UnityEngine;

public class NetworkCallBack
{
    //--------------------------------------------------------------------------------
    //  Delegates
    //--------------------------------------------------------------------------------
    public delegate void OnConnectResult     (NetworkResult result);
    public delegate void OnDisconnectResult  (NetworkResult result);
    
    public delegate void OnRecvMessage(Net.PROTOCOL_TYPE type, PacketRead reader);
    public delegate void OnRecvMessageAx(Net.PROTOCOL_TYPE_AX type, PacketRead reader);
    public delegate void OnRecvMessageCx(Net.PROTOCOL_TYPE_CX type, PacketRead reader);
    public delegate void OnRecvMessageChx(Net.PROTOCOL_TYPE_CHX type, PacketRead reader);
}
