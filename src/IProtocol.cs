/// <summary>
/// Contract for a protocol handler set up against a scene and given typed packets.
/// </summary>
public interface IProtocol
{
    bool Initialize(IScene obj);
    void Destroy();
    void OnRecvMessage(Net.PROTOCOL_TYPE type, PacketRead reader);
}
