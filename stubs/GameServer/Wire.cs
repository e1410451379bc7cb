// The client's packet format, seen from the server's side (the client's own code for it is
// NetworkSocket.PacketEncrpt/PacketDecrpt, NetworkManager's send loops, PacketWriter, PacketRead).
//   header, 8 bytes, little-endian: u16 size (header + body), u8 encrypt type (PACKET_ENCRYPT_TYPE),
//           u8 sequence (1..MAX_PACKET_SEQUENCE, then 1 again; one counter each way),
//           u16 checksum (sum of the body bytes as sent), u16 packet type
//   body:   pET_NONE as is; pET_XOR each byte ^ sequence; pET_AES AES-128 ECB PKCS7 with the key the
//           client sent in its NET_CONNECT packet
//   values: numbers little-endian, bool one byte, string u16 character count + UTF-16LE (Serialize/
//           ReadString) or + one byte a character (SerializeA/ReadStringA)
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    /// <summary> Reads a request body, as PacketRead reads a reply. </summary>
    public class Req
    {
        readonly BinaryReader r;
        public Req(byte[] body) { r = new BinaryReader(new MemoryStream(body)); }
        public byte Byte() => r.ReadByte();
        public bool Bool() => r.ReadByte() != 0;
        public short I16() => r.ReadInt16();
        public int I32() => r.ReadInt32();
        public long I64() => r.ReadInt64();
        public byte[] Bytes(int n) => r.ReadBytes(n);
        public string Str() => Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));
        public string StrA() => Encoding.ASCII.GetString(r.ReadBytes(r.ReadUInt16()));
    }

    /// <summary> Writes a reply body, as PacketWriter writes a request. </summary>
    public class Body
    {
        readonly MemoryStream m = new MemoryStream();
        readonly BinaryWriter w;
        public Body() { w = new BinaryWriter(m); }
        public Body U8(int v) { w.Write((byte)v); return this; }
        public Body Bool(bool v) { w.Write((byte)(v ? 1 : 0)); return this; }
        public Body I16(int v) { w.Write((short)v); return this; }
        public Body I32(int v) { w.Write(v); return this; }
        public Body I64(long v) { w.Write(v); return this; }
        public Body Str(string s) { s ??= ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); return this; }
        public Body StrA(string s) { s ??= ""; w.Write((ushort)s.Length); w.Write(Encoding.ASCII.GetBytes(s)); return this; }
        public byte[] ToArray() { w.Flush(); return m.ToArray(); }
    }

    /// <summary> Frames and unframes packets on one connection, with its sequence counters. </summary>
    public class Framing
    {
        int sendSeq, recvSeq;
        public byte[] aesKey;

        static int Next(int seq) => seq < NetworkConstants.MAX_PACKET_SEQUENCE ? seq + 1 : 1;

        public byte[] Frame(ushort type, byte[] body)
        {
            sendSeq = Next(sendSeq);
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            w.Write((ushort)(body.Length + NetworkConstants.HEADER_SIZE));
            w.Write((byte)PACKET_ENCRYPT_TYPE.pET_NONE);
            w.Write((byte)sendSeq);
            w.Write(Sum(body));
            w.Write(type);
            w.Write(body);
            return m.ToArray();
        }

        /// <summary> Takes one whole packet off the front of buf (length len); null when it isn't all there yet. </summary>
        public byte[] Unframe(byte[] buf, int len, out ushort type, out int used)
        {
            type = 0; used = 0;
            if (len < NetworkConstants.HEADER_SIZE) return null;
            int size = BitConverter.ToUInt16(buf, 0);
            if (size < NetworkConstants.HEADER_SIZE) throw new InvalidDataException("packet size " + size);
            if (len < size) return null;
            var enc = (PACKET_ENCRYPT_TYPE)buf[2];
            byte seq = buf[3];
            ushort sum = BitConverter.ToUInt16(buf, 4);
            type = BitConverter.ToUInt16(buf, 6);
            byte[] body = new byte[size - NetworkConstants.HEADER_SIZE];
            Array.Copy(buf, NetworkConstants.HEADER_SIZE, body, 0, body.Length);
            used = size;
            recvSeq = Next(recvSeq);
            if (seq != recvSeq) throw new InvalidDataException($"sequence {seq}, expected {recvSeq}");
            if (sum != Sum(body)) throw new InvalidDataException("checksum");
            switch (enc)
            {
                case PACKET_ENCRYPT_TYPE.pET_XOR:
                    for (int i = 0; i < body.Length; i++) body[i] ^= seq;
                    return body;
                case PACKET_ENCRYPT_TYPE.pET_AES:
                    using (var aes = Aes.Create()) { aes.Key = aesKey; return aes.DecryptEcb(body, PaddingMode.PKCS7); }
                default:
                    return body;
            }
        }

        static ushort Sum(byte[] b) { ushort s = 0; foreach (byte x in b) s += x; return s; }
    }
}
