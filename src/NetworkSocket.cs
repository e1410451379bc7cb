/*
 * Wraps one TCP connection to a single server type and frames its packets. Init builds the
 * TcpClient and a fresh AESCipher. OnConnect, once the client is connected, takes the stream and
 * resets both sequence counters. Disconnect tears everything down and drops the cipher, so Init
 * must run again before CipherKey, PacketDecrpt or PacketEncrpt are used. PacketDecrpt and
 * PacketEncrpt share the same header rules: a per-direction sequence counter, a 16-bit sum over
 * the payload as sent on the wire, and an encryption type that chooses AES, XOR or pass-through.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using com.lanralin.crypt;

public class NetworkSocket
{
    TcpClient			mClient;
    NetworkStream		mStream;
    /// <summary>
    /// Per-direction packet sequence counters. They run 1..MAX_PACKET_SEQUENCE and are 0 only
    /// before the first packet after a reset.
    /// </summary>
    int m_SendCount;
    int m_RecvCount;

    AESCipher			m_Cipher;
    CONNECTION_STATUS	m_eConnectStatus;

    /// <summary>
    /// Deadline written by UpdateHeartBeat in the caller's time units; this class never checks it
    /// itself.
    /// </summary>
    float fHeartBeat = 0.0f;
    SERVER_TYPE			ServerType = SERVER_TYPE.SERVER_MAX;
	public bool IsPauseConnectionState = false;
	public float fCheckTime = 0f;

    public NetworkSocket()
    {
    }
    /// <summary>
    /// The finalizer tears the connection down too, so a dropped instance does not leave its socket
    /// open.
    /// </summary>
    ~NetworkSocket()
    {
        this.Disconnect();
    }
    /// <summary>
    /// Any existing client is disconnected first, so Init can be called again to reuse the object
    /// for another server or address family.
    /// </summary>
    public void Init(SERVER_TYPE _type, AddressFamily _af)
    {
        if(mClient != null)
        {
            this.Disconnect();
        }
        if (m_Cipher != null)
        {
            m_Cipher = null;
        }
        m_Cipher = new AESCipher(null, null);

        mClient = new TcpClient(_af);
        this.ServerType = _type;

        m_SendCount = 0;
        m_RecvCount = 0;

    }
    /// <summary>
    /// Must run only after mClient has connected, because TcpClient.GetStream throws on an
    /// unconnected client. The timeouts are in milliseconds and apply to blocking reads and writes
    /// on this socket.
    /// </summary>
    public void OnConnect()
    {
        mStream = mClient.GetStream();
        m_SendCount = 0;
        m_RecvCount = 0;

        mClient.ReceiveTimeout = 1000;
        mClient.SendTimeout = 1000;

        this.ConnectStatus = CONNECTION_STATUS.eCS_CONNECTED;
    }
    /// <summary>
    /// Safe to call more than once. Every branch checks for null, and the status always ends at
    /// eCS_WAIT with both counters at 0.
    /// </summary>
    public void Disconnect()
    {
        if (mClient != null)
        {
            if (mClient.Connected)
            {
                mClient.Client.Disconnect(false);
                mClient.Client.Close();
            }
            mClient.Close();
            mClient = null;
        }

        if (mStream != null)
        {
            mStream = null;
        }


        m_eConnectStatus = CONNECTION_STATUS.eCS_WAIT;
        m_SendCount = 0;
        m_RecvCount = 0;

        m_Cipher = null;
    }

    public SERVER_TYPE ConnectServer { get { return this.ServerType; } }
    public bool    Connected { get { return mClient == null ? false : mClient.Connected; } }
    /// <summary>
    /// Throws instead of returning null, so callers can use the result without a null check.
    /// </summary>
    public TcpClient NetSocket()
    {
        if (mClient == null)
            throw new System.NullReferenceException("#Network : Disconnected Socket");
        return mClient;
    }
    public NetworkStream NetStream()
    {
        if (mStream == null)
            throw new System.NullReferenceException("#Network : Disconnected net stream");
        return mStream;
    }
    public byte[] CipherKey { get { return m_Cipher.GetKey(); } }
    public CONNECTION_STATUS ConnectStatus { set { this.m_eConnectStatus = value; } get { return this.m_eConnectStatus; } }
    /// <summary>
    /// Example: fNow 10 sets the deadline to 190.
    /// </summary>
    public void	UpdateHeartBeat(float fNow) { this.fHeartBeat = fNow + 180.0f; }
    public float HeartBeat() { return this.fHeartBeat; }
    public int	SendCount { get { return m_SendCount; } }
    public int	RecvCount { get { return m_RecvCount; } }
    /// <summary>
    /// The counter wraps to 1, not 0. At MAX_PACKET_SEQUENCE the next value is 1.
    /// </summary>
    public void IncSendCount() { if (m_SendCount < NetworkConstants.MAX_PACKET_SEQUENCE) { ++m_SendCount; } else { this.m_SendCount = 1; } }
    public void IncRecvCount() { if (m_RecvCount < NetworkConstants.MAX_PACKET_SEQUENCE) { ++m_RecvCount; } else { this.m_RecvCount = 1; } }

    /// <summary>
    /// Returns false only when there is no client, the peer has closed, or the peek throws. If Poll
    /// reports nothing readable, the connection is assumed alive.
    /// </summary>
    public bool ConnectCheck()
    {
        if (mClient == null)
            return false;

        // Poll with SelectRead is true when data is waiting or the connection has been closed. A
        // zero-byte Peek tells the two apart and leaves any real data in the socket buffer.
        if( mClient.Client.Poll(0, SelectMode.SelectRead) )
        {
            try
            {
                Byte[] buff = new Byte[1];
                if (mClient.Client.Receive(buff, SocketFlags.Peek ) == 0)
                {
                    buff = null;
                    return false;
                }
                buff = null;
            }
            catch (System.Exception e)
            {
                return false;
            }            
        }
        return true;
    }

    /// <summary>
    /// Returns the decrypted payload, or null when the buffer is shorter than the declared size,
    /// the sequence or checksum does not match, or there is no payload. packetSize is set before
    /// any of these checks, so callers can read it even when null comes back.
    /// </summary>
    public byte[] PacketDecrpt(byte[] _buff, int _recvSize, out ushort usPacketType, out ushort packetSize)
    {
        usPacketType = 0;

        System.IO.MemoryStream  mem = new System.IO.MemoryStream(_buff);
        System.IO.BinaryReader read = new System.IO.BinaryReader(mem);

        // The declared size counts the header, as the payload length below shows.
        packetSize = read.ReadUInt16(); // packetSize
        if (packetSize > _recvSize)
        {
            return null;
        }

        // The counter advances before the sequence check, even when the packet is then rejected.
        // Example: RecvCount 4 and a header sequence of 5 gives 5 == 5, which passes.
        this.IncRecvCount();

        // Header layout after the size: encryption type byte, sequence byte, checksum ushort, then
        // packet type ushort.
        byte encrypt = read.ReadByte();
        byte btSequence = read.ReadByte();
        ushort usCheckSum = read.ReadUInt16();
        usPacketType = read.ReadUInt16();

        if (btSequence != this.RecvCount)
        {
            UnityEngine.Debug.LogError("Network!! Packet sequence error!! btSequence:" + btSequence + ", m_RecvCount:" + m_RecvCount);
            return null;
        }

        if (packetSize <= NetworkConstants.HEADER_SIZE)
        {
            return null;
        }

        // Reads from the current position, just after the header fields. A packetSize of
        // HEADER_SIZE + 12 yields 12 payload bytes.
        Byte[] buff		= read.ReadBytes(packetSize - NetworkConstants.HEADER_SIZE);

		// The ushort sum wraps modulo 65536. Bytes 0xFF and 0x02 give 257. It covers the payload
		// still in its encrypted form.
		ushort packetCheckSum = 0;
        for ( int loop=0; loop < buff.Length; loop++ )
        {
            packetCheckSum += buff[loop];
        }

		if (packetCheckSum != usCheckSum)
        {
			UnityEngine.Debug.LogError("Network!! Packet Check sum error!! usCheckSum:" + packetCheckSum + ", packetCheckSum:" + usCheckSum);
            return null;
        }

        Byte[] returnBuff = null;
        switch ((PACKET_ENCRYPT_TYPE)encrypt)
        {
            case PACKET_ENCRYPT_TYPE.pET_AES:
                {
                    returnBuff = this.m_Cipher.Decrypt(buff);
                }
                break;
            case PACKET_ENCRYPT_TYPE.pET_XOR:
                {
                    // The XOR key is the low byte of the counter already advanced above, so it
                    // equals the packet's sequence byte.
                    returnBuff = this.m_Cipher.DecryptXOR(buff, (byte)(this.m_RecvCount));
                }
                break;
            default:
                {
                    returnBuff = buff;
                }
                break;
        }

        return returnBuff;
    }

    /// <summary>
    /// Writes the encoded payload after a gap of HEADER_SIZE bytes at nStartPos. The caller fills
    /// that header from the returned checksum, size and sequence.
    /// </summary>
    public void PacketEncrpt(NetworkSend send, int nStartPos, out ushort uiCheckSum, out ushort uiSize, out byte btSequence)
    {
		send.SendStream.Seek( nStartPos + NetworkConstants.HEADER_SIZE, SeekOrigin.Begin );
        Byte[] buff = send._buff;
        Byte[] encByte = null;

        switch( send.eENC )
        {
            case PACKET_ENCRYPT_TYPE.pET_AES:
                {
                    encByte = this.m_Cipher.Encrypt(buff);
                    send.SendStream.Write(encByte, 0, encByte.Length);
                }
                break;
            case PACKET_ENCRYPT_TYPE.pET_XOR:
                {
                    // The key is SendCount + 1, the number the counter takes below when it does
                    // not wrap. This mirrors the receive side, which keys on the already advanced
                    // counter.
                    encByte = this.m_Cipher.DecryptXOR(buff, (byte)(SendCount + 1));
					send.SendStream.Write(encByte, 0, encByte.Length);
                }
                break;
            default:
                {
                    encByte = buff;
                    send.SendStream.Write(encByte, 0, encByte.Length);
                }
                break;
        }

        // Summed over the bytes as written, matching the sum PacketDecrpt checks on the other
        // side.
        uiCheckSum = 0;
        for ( int loop = 0; loop < encByte.Length; loop++ )
        {
            uiCheckSum += encByte[loop];
        }
        uiSize = (ushort)(encByte.Length + NetworkConstants.HEADER_SIZE);
        this.IncSendCount();
        // The counter advances only after encoding, so btSequence is the value just used by the
        // encoding step.
        btSequence = (byte)this.SendCount;
    }
}
