using System.IO;
using System.Text;

/// <summary>
/// Builds one packet body in the network manager's send stream, from position 0 on. The header
/// (size u16, encrypt type byte, sequence byte, checksum u16, packet type u16) is not written here:
/// the send queue copies the body and NetworkSocket.PacketEncrpt/the send loop frame it.
/// Numbers are little-endian; a string is a u16 count of characters then the characters
/// (UTF-16LE for Serialize, one byte each for SerializeA). PacketRead reads the same layout.
/// </summary>
public class PacketWriter
{
    NetworkManager      m_Manager;
    MemoryStream        m_Stream;
    ushort              m_PacketType;
    PACKET_ENCRYPT_TYPE m_eENC = PACKET_ENCRYPT_TYPE.pET_NONE;

    public BinaryWriter _Body;

    public PacketWriter(NetworkManager manager, MemoryStream stream)
    {
        m_Manager = manager;
        m_Stream = stream;
        _Body = new BinaryWriter(stream);
    }

    public void _HeaderEx(ushort packetType, PACKET_ENCRYPT_TYPE pETType)
    {
        m_PacketType = packetType;
        m_eENC = pETType;
    }

    public void Serialize(byte value) { _Body.Write(value); }
    public void Serialize(bool value) { _Body.Write((byte)(value ? 1 : 0)); }
    public void Serialize(short value) { _Body.Write(value); }
    public void Serialize(ushort value) { _Body.Write(value); }
    public void Serialize(int value) { _Body.Write(value); }
    public void Serialize(uint value) { _Body.Write(value); }
    public void Serialize(long value) { _Body.Write(value); }
    public void Serialize(float value) { _Body.Write(value); }
    public void Serialize(double value) { _Body.Write(value); }

    public void Serialize(string value)
    {
        value = value ?? string.Empty;
        _Body.Write((ushort)value.Length);
        _Body.Write(Encoding.Unicode.GetBytes(value));
    }

    public void SerializeA(string value)
    {
        value = value ?? string.Empty;
        _Body.Write((ushort)value.Length);
        _Body.Write(Encoding.ASCII.GetBytes(value));
    }

    public bool SendPacketBx(bool bSystem = false) { return Send(bSystem, SERVER_TYPE.BSERVER); }
    public bool SendPacketEx(bool bSystem = false) { return Send(bSystem, SERVER_TYPE.GSERVER); }
    public bool SendPacketAx(bool bSystem = false) { return Send(bSystem, SERVER_TYPE.ASERVER); }
    public bool SendPacketCx(bool bSystem = false) { return Send(bSystem, SERVER_TYPE.CSERVER); }
    public bool SendPacketChx(bool bSystem = false) { return Send(bSystem, SERVER_TYPE.CHAMPSERVER); }

    bool Send(bool bSystem, SERVER_TYPE serverType)
    {
        _Body.Flush();
        return m_Manager.AppendNetworkSendQ(m_PacketType, m_eENC, m_Stream, (ushort)m_Stream.Position, bSystem, serverType);
    }
}
