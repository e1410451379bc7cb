using System.IO;
using System.Text;

/// <summary>
/// Reads one received packet body (already unframed and decrypted by NetworkSocket.PacketDecrpt)
/// in the layout PacketWriter writes: little-endian numbers, a bool as one byte, a string as a
/// u16 character count then UTF-16LE (ReadString) or one byte a character (ReadStringA).
/// </summary>
public class PacketRead
{
    readonly BinaryReader m_Reader;
    readonly int m_Size;

    public PacketRead(byte[] buff)
    {
        buff = buff ?? new byte[0];
        m_Size = buff.Length;
        m_Reader = new BinaryReader(new MemoryStream(buff, false));
    }

    public PacketRead(NetworkAction action) : this(action._buff)
    {
    }

    public byte ReadByte() { return m_Reader.ReadByte(); }
    public bool ReadBoolean() { return m_Reader.ReadByte() != 0; }
    public short ReadInt16() { return m_Reader.ReadInt16(); }
    public ushort ReadUInt16() { return m_Reader.ReadUInt16(); }
    public int ReadInt32() { return m_Reader.ReadInt32(); }
    public uint ReadUInt32() { return m_Reader.ReadUInt32(); }
    public long ReadInt64() { return m_Reader.ReadInt64(); }
    public float ReadFloat() { return m_Reader.ReadSingle(); }
    public double ReadDouble() { return m_Reader.ReadDouble(); }

    public string ReadString()
    {
        int count = m_Reader.ReadUInt16();
        return Encoding.Unicode.GetString(ReadExactly(count * 2));
    }

    public string ReadStringA()
    {
        int count = m_Reader.ReadUInt16();
        return Encoding.ASCII.GetString(ReadExactly(count));
    }

    byte[] ReadExactly(int count)
    {
        byte[] bytes = m_Reader.ReadBytes(count);
        if (bytes.Length != count)
            throw new EndOfStreamException("PacketRead: string runs past the end of the packet");
        return bytes;
    }

    public bool isRecvEnd() { return ReadSize() >= m_Size; }
    public int RecvSize() { return m_Size; }
    public int ReadSize() { return (int)m_Reader.BaseStream.Position; }
}
