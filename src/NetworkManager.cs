/*
 * Runs client TCP traffic to several servers, with one NetworkSocket slot per SERVER_TYPE, and is
 * driven by frameUpdate once per frame. Initialize must run before any other call, since it
 * allocates the slots, streams and queues. Outgoing packets are built on a shared stream through
 * PacketEx, copied into a user queue or a system queue by AppendNetworkSendQ, and flushed each
 * frame as framed batches passed through PacketEncrpt. Incoming bytes are buffered per server,
 * split into packets by PacketDecrpt, and turned into NetworkAction items together with connect
 * and disconnect events, which frameUpdate hands out one per call. Connecting is asynchronous:
 * handleConnect queues a handshake from the thread pool, and a type 2 reply marks the socket
 * authenticated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System;

/// <summary>
/// One event handed to the frame loop: a connect or disconnect result, or a received packet;
/// bResult defaults to true, which receive events keep, and ServerType stays SERVER_MAX until set.
/// </summary>
public class NetworkAction
{
    public NETWORK_ACTION eAction;
    public bool bResult = true;
    public SERVER_TYPE ServerType = SERVER_TYPE.SERVER_MAX;

    //only recv..
    public ushort packetType;
    /// <summary>
    /// Packet body returned by PacketDecrpt, set only for receive events.
    /// </summary>
    public byte[] _buff;
};

/// <summary>
/// One queued outgoing packet with its own copy of the body, its encryption type and target server;
/// SendStream is pointed at the shared send buffer only while a batch is assembled.
/// </summary>
public class NetworkSend
{
    public MemoryStream SendStream = null;
    public PACKET_ENCRYPT_TYPE eENC = PACKET_ENCRYPT_TYPE.pET_NONE;
    public SERVER_TYPE serverType = SERVER_TYPE.SERVER_MAX;

    //for packet
    public ushort packetType;
    public byte[] _buff = null;

    /// <summary>
    /// bufferSize is the packet size given to AppendNetworkSendQ, so the buffer holds exactly one
    /// packet.
    /// </summary>
    public NetworkSend(ushort bufferSize)
    {
        _buff = new byte[bufferSize];
    }
};

/// <summary>
/// Per-server pair stored by UpdateTicket; the code here only stores and looks it up.
/// </summary>
public class ReconnectTicket
{
    public int GameToken;
    public int TokenKey;
};

/// <summary>
/// Host and port used by ConnectToServerEx; IPAddress may be a domain name, since it is resolved
/// through DNS before connecting.
/// </summary>
public class ConnectAddress
{
    public string IPAddress;
    public ushort Port;
}

public class NetworkManager : Singleton<NetworkManager>
{
    /// <summary>
    /// Indexed by (int)SERVER_TYPE; a null slot means no connection, and a queued disconnect action
    /// clears the slot.
    /// </summary>
    private NetworkSocket[] m_NetworkSocket = null;
    private AsyncCallback m_fnConnectHandler = null;


    //--------------------------------------------------------------------------------
    //  Send Queue
    //--------------------------------------------------------------------------------
    private MemoryStream SendStream = null;
    //--------------------------------------------------------------------------------
    //  Recv Queue
    //--------------------------------------------------------------------------------
    private MemoryStream[] RecvStream = null;
    /// <summary>
    /// Count of buffered bytes for the server being read; _ReadPacket recomputes it from the stream
    /// position on each call, so it carries nothing from one server to the next.
    /// </summary>
    private int nRecvStreamPos = 0;

    //--------------------------------------------------------------------------------
    //  - Human Send Queue
    private Queue<NetworkSend> NetworkSendQ = null;
    //--------------------------------------------------------------------------------

    //--------------------------------------------------------------------------------
    //  - System Send Queue
    private Queue<NetworkSend> NetworkSystemQ = null;
    //--------------------------------------------------------------------------------

    //--------------------------------------------------------------------------------
    //  - Action Queue
    private Queue<NetworkAction> NetworkActionQ = null;
    /// <summary>
    /// Guards NetworkActionQ and the enqueue side of both send queues, because handleConnect runs
    /// on a thread-pool thread while frameUpdate runs on the caller's thread.
    /// </summary>
    private readonly object m_QueueLock = new object();
    //--------------------------------------------------------------------------------

    //--------------------------------------------------------------------------------
    //  Callback
    //--------------------------------------------------------------------------------
    private object _callback_connect = null;

    //--------------------------------------------------------------------------------
    //  Network Instance
    private g_NetManager g_Network = null;

    //--------------------------------------------------------------------------------
    //  문제의 변수들
    //-
    private bool[] bReconnecting;
    /// <summary>
    /// Token from a successful type 2 reply, per server; zero until one arrives.
    /// </summary>
    private int[] m_GameToken;

    //
    private Dictionary<SERVER_TYPE, ReconnectTicket> dicTicket;
    /// <summary>
    /// Kept across Initialize calls, unlike dicTicket, so registered addresses survive a
    /// re-initialize.
    /// </summary>
    private Dictionary<SERVER_TYPE, ConnectAddress> dicAdress;

    //
    //--------------------------------------------------------------------------------
    //  Initialize
    //--------------------------------------------------------------------------------
    public void Initialize(INetworkAction networkAction = null)
    {
        // Disconnects and drops any sockets from an earlier run before the arrays are rebuilt.
        Release();

        m_NetworkSocket = new NetworkSocket[(int)SERVER_TYPE.SERVER_MAX];
        bReconnecting = new bool[(int)SERVER_TYPE.SERVER_MAX];
        m_GameToken = new int[(int)SERVER_TYPE.SERVER_MAX];

        dicTicket = new Dictionary<SERVER_TYPE, ReconnectTicket>();
        if (dicAdress == null) dicAdress = new Dictionary<SERVER_TYPE, ConnectAddress>();

        {
            bReconnecting[(int)SERVER_TYPE.BSERVER] = false;
            bReconnecting[(int)SERVER_TYPE.GSERVER] = false;
            bReconnecting[(int)SERVER_TYPE.ASERVER] = false;
        }

        // The action queue is replaced below, so events still pending from before are dropped.
        if (NetworkActionQ != null) NetworkActionQ = null;

        // Reuses a g_NetManager already in the scene; only a newly created one receives
        // Initialize(this, networkAction), so networkAction is ignored when one already exists.
        g_Network = (g_NetManager)UnityEngine.Object.FindObjectOfType(typeof(g_NetManager));
        if (g_Network == null)
        {
            g_Network = new GameObject("[Network]").AddComponent<g_NetManager>();
            UnityEngine.Object.DontDestroyOnLoad(g_Network);
            g_Network.Initialize(this, networkAction);
        }

        nRecvStreamPos = 0;
        SendStream = new MemoryStream(NetworkConstants.DEFAULT_BUFFER_SIZE);
        // No stream is made for BSERVER; frameUpdate never reads from it, so that slot stays null.
        RecvStream = new MemoryStream[(int)SERVER_TYPE.SERVER_MAX];
        RecvStream[(int)SERVER_TYPE.GSERVER] = new MemoryStream(NetworkConstants.DEFAULT_BUFFER_SIZE);
        RecvStream[(int)SERVER_TYPE.ASERVER] = new MemoryStream(NetworkConstants.DEFAULT_BUFFER_SIZE);
        RecvStream[(int)SERVER_TYPE.CSERVER] = new MemoryStream(NetworkConstants.DEFAULT_BUFFER_SIZE);
        RecvStream[(int)SERVER_TYPE.CHAMPSERVER] = new MemoryStream(NetworkConstants.DEFAULT_BUFFER_SIZE);
        // nRecvStreamPos is 0 here, so each stream starts at position 0.
        RecvStream[(int)SERVER_TYPE.GSERVER].Seek(nRecvStreamPos, 0);
        RecvStream[(int)SERVER_TYPE.ASERVER].Seek(nRecvStreamPos, 0);
        RecvStream[(int)SERVER_TYPE.CSERVER].Seek(nRecvStreamPos, 0);
        RecvStream[(int)SERVER_TYPE.CHAMPSERVER].Seek(nRecvStreamPos, 0);

        m_fnConnectHandler = new AsyncCallback(handleConnect);

        // The user send queue survives a re-initialize so packets queued earlier still go out; the
        // system and action queues start empty.
        if (NetworkSendQ == null)
            NetworkSendQ = new Queue<NetworkSend>();
        NetworkSystemQ = new Queue<NetworkSend>();
        NetworkActionQ = new Queue<NetworkAction>();
    }

    ~NetworkManager()
    {
        Release();
    }

    /// <summary>
    /// Drops pending user packets only; system packets such as handshakes and heartbeats stay
    /// queued.
    /// </summary>
    public void ResetSendQ()
    {
        if (NetworkSendQ != null)
            NetworkSendQ.Clear();
    }

    /// <summary>
    /// Marks a connected socket as paused; does nothing if the slot is empty or the socket is not
    /// connected.
    /// </summary>
    public void OnPauseConnectionState(SERVER_TYPE _ServerType)
    {
        if (m_NetworkSocket[(int)_ServerType] != null && m_NetworkSocket[(int)_ServerType].Connected)
        {
            if (m_NetworkSocket[(int)_ServerType].IsPauseConnectionState == false)
            {
                m_NetworkSocket[(int)_ServerType].IsPauseConnectionState = true;
            }
        }
    }

    /// <summary>
    /// Acts only on a connected socket that was paused: stores fTime in fCheckTime and queues a
    /// NET_RESUME_CHECK_CONNECTION carrying the server type byte through that server's own send
    /// method. BSERVER has no case, so it records the time but sends nothing.
    /// </summary>
    public void OnResumeConnectionState(SERVER_TYPE _ServerType, float fTime)
    {
        if (m_NetworkSocket[(int)_ServerType] != null && m_NetworkSocket[(int)_ServerType].Connected)
        {
            if (m_NetworkSocket[(int)_ServerType].IsPauseConnectionState == true)
            {
                m_NetworkSocket[(int)_ServerType].fCheckTime = fTime;

                switch (_ServerType)
                {
                    case SERVER_TYPE.GSERVER:
                        {
                            // PacketEx resets the shared send stream, so this writer must be sent
                            // before any other PacketEx call.
                            PacketWriter wtResumeConnectCheck = PacketEx(PROTOCOL_SYSTEM.NET_RESUME_CHECK_CONNECTION, PACKET_ENCRYPT_TYPE.pET_NONE);
                            wtResumeConnectCheck.Serialize((byte)_ServerType);
                            wtResumeConnectCheck.SendPacketEx(true);
                        }
                        break;

                    case SERVER_TYPE.ASERVER:
                        {
                            PacketWriter wtResumeConnectCheck = PacketEx(PROTOCOL_SYSTEM.NET_RESUME_CHECK_CONNECTION, PACKET_ENCRYPT_TYPE.pET_NONE);
                            wtResumeConnectCheck.Serialize((byte)_ServerType);
                            wtResumeConnectCheck.SendPacketAx(true);
                        }
                        break;

                    case SERVER_TYPE.CSERVER:
                        {
                            PacketWriter wtResumeConnectCheck = PacketEx(PROTOCOL_SYSTEM.NET_RESUME_CHECK_CONNECTION, PACKET_ENCRYPT_TYPE.pET_NONE);
                            wtResumeConnectCheck.Serialize((byte)_ServerType);
                            wtResumeConnectCheck.SendPacketCx(true);
                        }
                        break;

                    case SERVER_TYPE.CHAMPSERVER:
                        {
                            PacketWriter wtResumeConnectCheck = PacketEx(PROTOCOL_SYSTEM.NET_RESUME_CHECK_CONNECTION, PACKET_ENCRYPT_TYPE.pET_NONE);
                            wtResumeConnectCheck.Serialize((byte)_ServerType);
                            wtResumeConnectCheck.SendPacketChx(true);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// True while a paused socket waits for OnResumeConnectionStateSuccess; false when the slot is
    /// empty or not connected.
    /// </summary>
    public bool GetResumeConnectionState(SERVER_TYPE _ServerType)
    {
        if (m_NetworkSocket[(int)_ServerType] != null && m_NetworkSocket[(int)_ServerType].Connected)
        {
            return m_NetworkSocket[(int)_ServerType].IsPauseConnectionState;
        }

        return false;
    }

    /// <summary>
    /// Returns the fTime stored by OnResumeConnectionState, or 0 when the slot is empty, not
    /// connected, or already confirmed.
    /// </summary>
    public float GetResumeConnectionStateTime(SERVER_TYPE _ServerType)
    {
        if (m_NetworkSocket[(int)_ServerType] != null && m_NetworkSocket[(int)_ServerType].Connected)
        {
            return m_NetworkSocket[(int)_ServerType].fCheckTime;
        }

        return 0.0f;
    }

    /// <summary>
    /// Clears the pause flag and time so GetResumeConnectionState returns false again.
    /// </summary>
    public void OnResumeConnectionStateSuccess(SERVER_TYPE _ServerType)
    {
        if (m_NetworkSocket[(int)_ServerType] != null && m_NetworkSocket[(int)_ServerType].Connected)
        {
            m_NetworkSocket[(int)_ServerType].IsPauseConnectionState = false;
            m_NetworkSocket[(int)_ServerType].fCheckTime = 0.0f;
        }
    }

    /// <summary>
    /// While true, _SendPacket holds back this server's user packets and _HeartBeat skips it; the
    /// system queue still sends.
    /// </summary>
    public bool IsReconnect(SERVER_TYPE _ServerType)
    {
        return bReconnecting[(int)_ServerType];
    }

    public void Reconnect(SERVER_TYPE _ServerType, bool bReconnect)
    {
        bReconnecting[(int)_ServerType] = bReconnect;
    }

    /// <summary>
    /// Upserts: an existing ticket is changed in place, so references obtained from FindTicket see
    /// the new values.
    /// </summary>
    public void UpdateTicket(SERVER_TYPE _ServerType, int GameToken, int TokenKey)
    {
        ReconnectTicket _ticket = null;

        if (FindTicket(_ServerType, out _ticket))
        {
            _ticket.GameToken = GameToken;
            _ticket.TokenKey = TokenKey;
        }
        else
        {
            _ticket = new ReconnectTicket();

            _ticket.GameToken = GameToken;
            _ticket.TokenKey = TokenKey;
            
            dicTicket.Add(_ServerType, _ticket);
        }
    }

    public bool FindTicket(SERVER_TYPE _ServerType, out ReconnectTicket ticket)
    {
        if (dicTicket.TryGetValue(_ServerType, out ticket) == false)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Returns 0 until a type 2 reply with a true result has stored a token for this server.
    /// </summary>
    public int FindToken(SERVER_TYPE _ServerType)
    {
        return m_GameToken[(int)_ServerType];
    }




    /// <summary>
    /// Upserts the address; the change takes effect on the next ConnectToServerEx, not on an open
    /// socket.
    /// </summary>
    public void UpdateAddress(SERVER_TYPE _ServerType, string _IPAdress, ushort _Port)
    {
        ConnectAddress _adress = null;

        if( FindAddress(_ServerType, out _adress) )
        {
            _adress.IPAddress = _IPAdress;
            _adress.Port = _Port;
            UnityEngine.Debug.Log(string.Format("#Network Update Address {0} {1} {2}", _ServerType, _IPAdress, _Port));
        }
        else
        {
            _adress = new ConnectAddress();

            _adress.IPAddress = _IPAdress;
            _adress.Port = _Port;

            dicAdress.Add(_ServerType, _adress);
            UnityEngine.Debug.Log(string.Format("#Network New Address {0} {1} {2}", _ServerType, _IPAdress, _Port));
        }
    }

    public bool FindAddress(SERVER_TYPE _ServerType, out ConnectAddress _adress)
    {
        if (dicAdress.TryGetValue(_ServerType, out _adress) == false)
        {
            return false;
        }

        return true;
    }

    public void UpdateServerInfo(SERVER_TYPE _ServerType, string ip, ushort port)
    {
        UpdateAddress(_ServerType, ip, port);
    }

    /// <summary>
    /// Converts a numeric IPv4 address through IPAddress(long), where the lowest byte is the first
    /// octet: 0x0100007F becomes 127.0.0.1.
    /// </summary>
    public void UpdateServerInfo(SERVER_TYPE _ServerType, uint ip, ushort port)
    {
        string _ip = BinaryToIP(ip);

        UpdateAddress(_ServerType, _ip, port);
    }

    /// <summary>
    /// Resolves a host name and returns its first address as text, or an empty string when
    /// resolution throws or yields no addresses; the loop returns on its first pass.
    /// </summary>
    public string DomainToIP(string strDomain)
    {
        IPHostEntry oHostEntry = new IPHostEntry();

        try
        {
            oHostEntry = Dns.GetHostEntry(strDomain);
        }
        catch (Exception exp)
        {
            UnityEngine.Debug.LogError("Unable to resolve host: " + exp.Message);
            return string.Empty;
        }
        for (int i = 0; i < oHostEntry.AddressList.Length; ++i)
        {
            IPAddress oAddress = oHostEntry.AddressList[i];

            return oAddress.ToString();
        }
        return string.Empty;
    }

    private string BinaryToIP(long lBinaryAddress)
    {
        IPAddress oAddress = new IPAddress(lBinaryAddress);
        return oAddress.ToString();
    }

    /// <summary>
    /// Counts user packets only, not system packets.
    /// </summary>
    public int SendQCount()
    {
        if (NetworkSendQ == null)
            return 0;
        return NetworkSendQ.Count;
    }

    //--------------------------------------------------------------------------------
    //  Update
    //--------------------------------------------------------------------------------
    public NetworkAction frameUpdate(float fNow)
    {
        //read..
        _ReadPacket(SERVER_TYPE.GSERVER);
        // BSERVER is never read here, so no packets from it reach the action queue.
        _ReadPacket(SERVER_TYPE.ASERVER);
        _ReadPacket(SERVER_TYPE.CSERVER);
        _ReadPacket(SERVER_TYPE.CHAMPSERVER);
        //send..
        // The connect callback queues its handshake from a thread-pool thread.
        lock (m_QueueLock)
        {
            _SendPacketSystem();
        }
        // Runs after the system flush; both reuse SendStream from offset 0, so they must not
        // overlap.
        _SendPacket();
        //heartbeat..
        _HeartBeat(fNow);

        if (NetworkActionQ == null)
            return null;

        // At most one action is dequeued per call, so a burst of received packets is handed out
        // over several frames; null means nothing is pending.
        NetworkAction action;
        lock (m_QueueLock)
        {
            if (NetworkActionQ.Count <= 0)
                return null;

            action = NetworkActionQ.Dequeue();
        }
        if (null != action)
        {
            return action;
        }
        return null;
    }

    //--------------------------------------------------------------------------------
    //  Release / Disconnect
    //--------------------------------------------------------------------------------
    public void Release()
    {
        // Closes every open socket and then drops the array; Initialize must run again before
        // anything indexes m_NetworkSocket.
        if (null != m_NetworkSocket)
        {
            for (int i = 0; i < m_NetworkSocket.Length; i++)
            {
                if (m_NetworkSocket[i] != null)
                {
                    m_NetworkSocket[i].Disconnect();
                    m_NetworkSocket[i] = null;
                }
            }

            m_NetworkSocket = null;
        }
    }

    /// <summary>
    /// Closes one server's socket and empties its slot; queues no action, so callers that need an
    /// eNET_ONDISCONNECT event append it themselves.
    /// </summary>
    public void Disconnect(SERVER_TYPE ServerType)
    {
        UnityEngine.Debug.Log(string.Format("#Network Disconnect! {0}", ServerType));
        if (null != m_NetworkSocket)
        {
            if (null != m_NetworkSocket[(int)ServerType])
            {
                m_NetworkSocket[(int)ServerType].Disconnect();
                m_NetworkSocket[(int)ServerType] = null;
            }
        }
    }

    //--------------------------------------------------------------------------------
    //  Packet Send
    //--------------------------------------------------------------------------------
    private PacketWriter PacketEx(ushort packetType, PACKET_ENCRYPT_TYPE pETType = PACKET_ENCRYPT_TYPE.pET_NONE)
    {
        // Every writer shares SendStream from offset 0, so a new PacketEx call or a frameUpdate
        // flush overwrites a writer that has not been sent yet.
        SendStream.Seek(0, SeekOrigin.Begin);
        PacketWriter writer = new PacketWriter(this, SendStream);
        writer._HeaderEx(packetType, pETType);
        return writer;
    }

    /// <summary>
    /// Each protocol enum overload casts to the shared ushort form.
    /// </summary>
    public PacketWriter PacketEx(Net.PROTOCOL_TYPE_AX packetType, PACKET_ENCRYPT_TYPE pETType = PACKET_ENCRYPT_TYPE.pET_NONE)
    {
        return PacketEx((ushort)packetType, pETType);
    }

    public PacketWriter PacketEx(Net.PROTOCOL_TYPE packetType, PACKET_ENCRYPT_TYPE pETType = PACKET_ENCRYPT_TYPE.pET_NONE)
    {
        return PacketEx((ushort)packetType, pETType);
    }

    public PacketWriter PacketEx(Net.PROTOCOL_TYPE_CX packetType, PACKET_ENCRYPT_TYPE pETType = PACKET_ENCRYPT_TYPE.pET_NONE)
    {
        return PacketEx((ushort)packetType, pETType);
    }

    public PacketWriter PacketEx(Net.PROTOCOL_TYPE_CHX packetType, PACKET_ENCRYPT_TYPE pETType = PACKET_ENCRYPT_TYPE.pET_NONE)
    {
        return PacketEx((ushort)packetType, pETType);
    }

    public PacketWriter PacketEx(PROTOCOL_SYSTEM packetType, PACKET_ENCRYPT_TYPE pETType = PACKET_ENCRYPT_TYPE.pET_NONE)
    {
        return PacketEx((ushort)packetType, pETType);
    }

    //--------------------------------------------------------------------------------
    //  TcpCLient / NetworkStream
    //--------------------------------------------------------------------------------
    private NetworkSocket SocketNetwork(SERVER_TYPE _ServerType)
    {
        return m_NetworkSocket[(int)_ServerType];
    }

    private TcpClient NetClient(SERVER_TYPE _ServerType)
    {
        // Assumes the slot is filled; callers check SocketNetwork first.
        return m_NetworkSocket[(int)_ServerType].NetSocket();
    }

    private NetworkStream NetStream(SERVER_TYPE _ServerType)
    {
        return m_NetworkSocket[(int)_ServerType].NetStream();
    }

    //--------------------------------------------------------------------------------
    //  Recive Packet 
    //--------------------------------------------------------------------------------
    private bool _SendPacketSystem()
    {
        // Sends queued system packets for one server per call as a single write; returns false
        // when nothing was sent or the write failed.
        if (NetworkSystemQ == null)
            return false;

        if (NetworkSystemQ.Count <= 0)
            return false;

        //-	한프레임에 큐에 쌓인 패킷들을 모두 전송...
        int nOffset = 0;
        ushort usLength = 0;
        ushort usCheckSum = 0;
        byte ucCryptType = 0;

        SendStream.Seek(0, SeekOrigin.Begin);
        BinaryWriter sendWriter = new BinaryWriter(SendStream);

        SERVER_TYPE serverType = SERVER_TYPE.SERVER_MAX;

        // Stops at the first packet whose server is missing, waiting, or differs from the first
        // packet's server; that packet goes to the back of the queue, behind any still waiting,
        // and is retried on a later call.
        while (NetworkSystemQ.Count > 0)
        {
            NetworkSend _send = NetworkSystemQ.Dequeue();
            if (null != _send)
            {
                // Unlike the user queue, this only needs a socket that is not eCS_WAIT. That lets
                // the handshake and heartbeats go out before auth and during a reconnect.
                if (SocketNetwork(_send.serverType) == null || SocketNetwork(_send.serverType).ConnectStatus == CONNECTION_STATUS.eCS_WAIT)
                {
                    NetworkSystemQ.Enqueue(_send);
                    break;
                }

                if (serverType == SERVER_TYPE.SERVER_MAX)
                {
                    serverType = _send.serverType;
                }
                else
                {
                    if (serverType != _send.serverType)
                    {
                        NetworkSystemQ.Enqueue(_send);
                        break;
                    }
                }

                _send.SendStream = SendStream;

                // PacketEncrpt places the packet at nOffset in SendStream and reports its length,
                // the crypt type and the value in usCheckSum.
                SocketNetwork(serverType).PacketEncrpt(_send, nOffset, out usLength, out usCheckSum, out ucCryptType);

                // Header written over the frame start: usCheckSum, the requested encryption, the
                // crypt type used, usLength and packetType, eight bytes in all.
                sendWriter.Seek(nOffset, SeekOrigin.Begin);
                sendWriter.Write(usCheckSum);
                sendWriter.Write((byte)_send.eENC);
                sendWriter.Write((byte)ucCryptType);
                sendWriter.Write(usLength);
                sendWriter.Write(_send.packetType);
                // The offset advances by usCheckSum, so that first header field acts as the
                // frame's full size: frames of 40 and 24 leave nOffset at 64, the byte count
                // written below.
                nOffset += usCheckSum;
            }
        }

        if (serverType == SERVER_TYPE.SERVER_MAX)
        {
            return false;
        }

        //-	패킷을 전송...
        try
        {
            NetworkStream ns = NetStream(serverType);
            // GetBuffer gives the underlying array without copying; only its first nOffset bytes
            // belong to this batch.
            ns.Write(SendStream.GetBuffer(), 0, nOffset);
            ns.Flush();
        }
        catch (System.Exception e)
        {
            // Queues the disconnect event for the frame loop; AppendNetworkQ empties the slot for
            // this event.
            AppendNetworkQ(NETWORK_ACTION.eNET_ONDISCONNECT, false, serverType);

            Disconnect(serverType);
            UnityEngine.Debug.LogException(e);
            return false;
        }

        return true;
    }

    private void _HeartBeat(float fNow)
    {
        // Walks every slot except BSERVER; sockets still waiting to connect or marked reconnecting
        // get no heartbeat.
        for (int i=0; i<m_NetworkSocket.Length; i++)
        {
            SERVER_TYPE _type = (SERVER_TYPE)i;

            if (_type == SERVER_TYPE.BSERVER)
                continue;

            if (SocketNetwork(_type) != null && SocketNetwork(_type).ConnectStatus != CONNECTION_STATUS.eCS_WAIT)
            {
                if (IsReconnect(_type) == false)
                {
                    // A HeartBeat value of zero or less is first seeded from fNow; after that,
                    // once it is below fNow a HEART_BEAT is queued and UpdateHeartBeat(fNow) is
                    // called again.
                    if (SocketNetwork(_type).HeartBeat() <= 0.0f)
                    {
                        SocketNetwork(_type).UpdateHeartBeat(fNow);
                    }
                    else
                    {
                        if (SocketNetwork(_type).HeartBeat() < fNow)
                        {
                            UnityEngine.Debug.Log("#Network Heart Beat !! " + _type);

                            // Built after both flushes in frameUpdate, so the shared SendStream is
                            // free to reuse here.
                            PacketWriter wtHeartBeat = PacketEx(PROTOCOL_SYSTEM.HEART_BEAT, PACKET_ENCRYPT_TYPE.pET_NONE);
                            switch( _type )
                            {
                                case SERVER_TYPE.GSERVER: wtHeartBeat.SendPacketEx(true); break;
                                case SERVER_TYPE.ASERVER: wtHeartBeat.SendPacketAx(true); break;
                                case SERVER_TYPE.CSERVER: wtHeartBeat.SendPacketCx(true); break;
                                case SERVER_TYPE.CHAMPSERVER: wtHeartBeat.SendPacketChx(true); break;
                            }
                            
                            SocketNetwork(_type).UpdateHeartBeat(fNow);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same batching as _SendPacketSystem, for user packets, but it also holds packets while the
    /// target server is marked reconnecting.
    /// </summary>
    private bool _SendPacket()
    {
        if (NetworkSendQ == null)
            return false;

        if (NetworkSendQ.Count <= 0)
            return false;

        //-	한프레임에 큐에 쌓인 패킷들을 모두 전송...
        int nOffset = 0;
        ushort usLength = 0;
        ushort usCheckSum = 0;
        byte ucCryptType = 0;

        SendStream.Seek(0, SeekOrigin.Begin);
        BinaryWriter sendWriter = new BinaryWriter(SendStream);

        SERVER_TYPE serverType = SERVER_TYPE.SERVER_MAX;
        while (NetworkSendQ.Count > 0)
        {
            NetworkSend _send = NetworkSendQ.Dequeue();
            if (null != _send)
            {
                if (SocketNetwork(_send.serverType) == null || SocketNetwork(_send.serverType).ConnectStatus == CONNECTION_STATUS.eCS_WAIT || IsReconnect(_send.serverType) == true)
                {
                    NetworkSendQ.Enqueue(_send);
                    break;
                }
                    
                if (serverType == SERVER_TYPE.SERVER_MAX)
                    serverType = _send.serverType;
                else
                {
                    if (serverType != _send.serverType)
                    {
                        NetworkSendQ.Enqueue(_send);
                        break;
                    }
                }

                _send.SendStream = SendStream;

                SocketNetwork(serverType).PacketEncrpt(_send, nOffset, out usLength, out usCheckSum, out ucCryptType);
                
                sendWriter.Seek(nOffset, SeekOrigin.Begin);
                sendWriter.Write(usCheckSum);
                sendWriter.Write((byte)_send.eENC);
                sendWriter.Write((byte)ucCryptType);
                sendWriter.Write(usLength);
                sendWriter.Write(_send.packetType);
                nOffset += usCheckSum;
            }
        }

        if (serverType == SERVER_TYPE.SERVER_MAX)
        {
            return false;
        }

        //-	패킷을 전송...
        try
        {
            NetworkStream ns = NetStream(serverType);
            ns.Write(SendStream.GetBuffer(), 0, nOffset);
            ns.Flush();
        }
        catch (System.Exception e)
        {
            AppendNetworkQ(NETWORK_ACTION.eNET_ONDISCONNECT, false, serverType);
            Disconnect(serverType);
            UnityEngine.Debug.LogException(e);
            return false;
        }

        return true;
    }
    /// <summary>
    /// Appends whatever the socket has to this server's receive stream, then cuts out every
    /// complete packet and queues it as an action; a partial tail is kept at the front of the
    /// stream for the next call.
    /// </summary>
    private void _ReadPacket(SERVER_TYPE _svr)
    {
        if (SocketNetwork(_svr) == null)
        {
            return;
        }
        if (SocketNetwork(_svr).Connected == false)
        {
            return;
        }
        // Only sockets in eCS_CONNECTED or eCS_AUTH are read; any other status is skipped.
        if (SocketNetwork(_svr).ConnectStatus != CONNECTION_STATUS.eCS_CONNECTED && SocketNetwork(_svr).ConnectStatus != CONNECTION_STATUS.eCS_AUTH)
        {
            return;
        }
        // A failed ConnectCheck closes the socket and queues a disconnect, which also empties the
        // slot.
        if (SocketNetwork(_svr).ConnectCheck() == false)
        {
            SocketNetwork(_svr).Disconnect();
            
            AppendNetworkQ(NETWORK_ACTION.eNET_ONDISCONNECT, false, SocketNetwork(_svr).ConnectServer);
            return;
        }
        if (NetStream(_svr).DataAvailable == false)
        {
            return;
        }

        // Asks for exactly the bytes the client reports as available; Read may return fewer, and
        // cnt is updated to the real count.
        int cnt = NetClient(_svr).Available;
        byte[] recvBuffer = new byte[cnt];
        cnt = NetStream(_svr).Read(recvBuffer, 0, recvBuffer.Length);

        if (cnt <= 0)
        {
            return;
        }

        RecvStream[(int)_svr].Write(recvBuffer, 0, cnt);
        // The stream position is the total buffered so far: 10 leftover bytes plus 30 new gives
        // 40.
        nRecvStreamPos = (int)RecvStream[(int)_svr].Position;

        ushort pType = 0;
        ushort pLength = 0;
        int nOffset = 0;
        int nReadCount = 0;
        // recvData is refilled on each pass with the unread bytes starting at nOffset, so
        // PacketDecrpt always sees the next packet at index 0.
        byte[] recvData = new byte[nRecvStreamPos];

        while (true)
        {
            RecvStream[(int)_svr].Seek(nOffset, SeekOrigin.Begin);
            int nLeft = RecvStream[(int)_svr].Read(recvData, 0, nRecvStreamPos - nOffset);
            // PacketDecrpt returns null when the remaining bytes do not hold a whole packet;
            // otherwise pLength is that packet's full length in the buffer.
            byte[] dataBuffer = SocketNetwork(_svr).PacketDecrpt(recvData, nRecvStreamPos - nOffset, out pType, out pLength);
            if (dataBuffer != null)
            {
                nOffset += pLength;
                nReadCount++;

                // Type 2 is the server's reply to the handshake: an Int32 token and a result flag.
                // Success stores the token, moves the socket to eCS_AUTH and queues a successful
                // connect; failure closes the socket and queues a disconnect.
                if (pType == 2)
                {
                    PacketRead tempKey = new PacketRead(dataBuffer);
                    int GameToken = tempKey.ReadInt32();
                    bool reuslt = tempKey.ReadBoolean();

                    if (reuslt)
                    {
                        m_GameToken[(int)SocketNetwork(_svr).ConnectServer] = GameToken;
                        SocketNetwork(_svr).ConnectStatus = CONNECTION_STATUS.eCS_AUTH;
                        AppendNetworkQ(NETWORK_ACTION.eNET_ONCONNECT, true, SocketNetwork(_svr).ConnectServer);
                    }
                    else
                    {
                        SocketNetwork(_svr).Disconnect();
                        AppendNetworkQ(NETWORK_ACTION.eNET_ONDISCONNECT, false, SocketNetwork(_svr).ConnectServer);
                    }
                }
                else
                {
                    // push..
                    AppendNetworkQ(NETWORK_ACTION.eNET_RECV_TCP, SocketNetwork(_svr).ConnectServer, dataBuffer, pType);
                }

                // Everything consumed: the stream is rewound so the next read starts at 0; the
                // Write copies zero bytes here.
                if (nRecvStreamPos == nOffset)
                {
                    RecvStream[(int)_svr].Seek(0, SeekOrigin.Begin);
                    RecvStream[(int)_svr].Write(recvData, nOffset, nRecvStreamPos - nOffset);
                    nRecvStreamPos = 0;
                    break;
                }
            }
            else
            {
                // Partial packet after at least one full one: recvData still holds the unread tail
                // from this pass, so it is copied to the front. Example: 40 buffered and a 30-byte
                // packet consumed, so the last 10 move to 0 and the next read appends after them.
                // With no packet read, the stream is left as is and its position already marks the
                // end.
                if (nReadCount > 0)
                {
                    RecvStream[(int)_svr].Seek(0, SeekOrigin.Begin);
                    RecvStream[(int)_svr].Write(recvData, 0, nRecvStreamPos - nOffset);
                    nRecvStreamPos = 0;
                }
                // Logged on every incomplete tail, including a packet merely split across reads.
                UnityEngine.Debug.LogError("##Network : Packet yet =>" + nRecvStreamPos + ", " + nOffset + "," + nReadCount);
                break;
            }
        }
    }

    /// <summary>
    /// Replaces any existing socket for this server, resolves the stored address and starts an
    /// asynchronous connect whose result arrives in handleConnect. Failures here queue a failed
    /// eNET_ONCONNECT, but a missing address only logs and returns.
    /// </summary>
    public void ConnectToServerEx(NetworkCallBack.OnConnectResult callback, SERVER_TYPE ServerType)
    {
        if (SocketNetwork(ServerType) != null)
        {
            Disconnect(ServerType);
            UnityEngine.Debug.LogError(string.Format("#Network Connected {0} Force Disconnect!!!", ServerType));
        }

        ConnectAddress _adress = null;

        if (FindAddress(ServerType, out _adress) == false)
        {
            UnityEngine.Debug.LogError(string.Format("#Network Connect Info Not Found {0}", ServerType));
            return;
        }

        UnityEngine.Debug.Log(string.Format("#Network Connect Try {0}", ServerType));

        // Cleared so a failure before the new socket is stored leaves the slot empty.
        m_NetworkSocket[(int)ServerType] = null;
        // A null callback keeps the one already set on g_Network.
        if (null != callback)
            g_Network.Callback_connect = callback;

        //IP Domain
        try
        {
            // Only the first resolved address picks the socket's address family; BeginConnect
            // still gets the whole list. An empty list throws and lands in the catch.
            IPAddress[] destAddress = Dns.GetHostAddresses(_adress.IPAddress);
            IPEndPoint ipEnd = new IPEndPoint(destAddress[0], _adress.Port);
            System.Net.Sockets.AddressFamily AddressFamily = ipEnd.AddressFamily;

            NetworkSocket _Socket = new NetworkSocket();
            _Socket.Init(ServerType, AddressFamily);

            // Stored before BeginConnect so NetClient can find the new client in the slot.
            m_NetworkSocket[(int)ServerType] = _Socket;
            IAsyncResult ar = NetClient(ServerType).BeginConnect(destAddress, _adress.Port, m_fnConnectHandler, _Socket);
            _callback_connect = callback;
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogException(e);
            Disconnect(ServerType);
            AppendNetworkQ(NETWORK_ACTION.eNET_ONCONNECT, false, ServerType);
        }
    }

    /// <summary>
    /// The int port is cast to ushort, so values above 65535 wrap: 70000 becomes 4464.
    /// </summary>
    public void ConnectedToServer(string host, int port, NetworkCallBack.OnConnectResult callback, SERVER_TYPE ServerType)
    {
        UpdateAddress(ServerType, host, (ushort)port);

        ConnectToServerEx(callback, ServerType);
    }

    /// <summary>
    /// Each protocol family holds one handler; a new registration replaces the old one.
    /// </summary>
    public void RegistRecvCallback(NetworkCallBack.OnRecvMessage callback)
    {
        g_Network.Callback_recv = callback;
    }

    public void RegistRecvCallback(NetworkCallBack.OnRecvMessageAx callback)
    {
        g_Network.Callback_recv_Ax = callback;
    }

    public void RegistRecvCallback(NetworkCallBack.OnRecvMessageCx callback)
    {
        g_Network.Callback_recv_Cx = callback;
    }

    public void RegistRecvCallback(NetworkCallBack.OnRecvMessageChx callback)
    {
        g_Network.Callback_recv_Chx = callback;
    }

    public void OnRecvMessage(ushort pType, SERVER_TYPE _ServerType, PacketRead reader)
    {
        g_Network.OnRecvMessage(pType, _ServerType, reader);
    }

    /// <summary>
    /// Queues a connect or disconnect result; a disconnect also empties the server's slot so later
    /// calls treat it as unconnected.
    /// </summary>
    private void AppendNetworkQ(NETWORK_ACTION eAction, bool bResult, SERVER_TYPE _ServerType)
    {
        NetworkAction action = new NetworkAction();
        action.eAction = eAction;
        action.bResult = bResult;
        action.ServerType = _ServerType;
        lock (m_QueueLock)
        {
            NetworkActionQ.Enqueue(action);
        }

        if (eAction == NETWORK_ACTION.eNET_ONDISCONNECT)
        {
            m_NetworkSocket[(int)_ServerType] = null;
        }
    }

    /// <summary>
    /// Queues a received packet; bResult stays at its default of true.
    /// </summary>
    private void AppendNetworkQ(NETWORK_ACTION eAction, SERVER_TYPE _ServerType, byte[] _buff = null, ushort packetType = 0)
    {
        NetworkAction action = new NetworkAction();
        action.eAction = eAction;
        action.ServerType = _ServerType;
        action._buff = _buff;
        action.packetType = packetType;
        lock (m_QueueLock)
        {
            NetworkActionQ.Enqueue(action);
        }
    }

    /// <summary>
    /// Copies packetSize bytes from the start of the writer's stream into a new NetworkSend, so the
    /// shared stream can be reused at once; bSystem picks the system queue, which also sends before
    /// auth and during reconnects. Always returns true.
    /// </summary>
    public bool AppendNetworkSendQ(ushort packetType, PACKET_ENCRYPT_TYPE eNC, MemoryStream stream, ushort packetSize, bool bSystem, SERVER_TYPE ServerType)
    {
        NetworkSend send = new NetworkSend(packetSize);
        send.eENC = eNC;
        send.serverType = ServerType;
        send.packetType = packetType;
        stream.Seek(0, SeekOrigin.Begin);
        stream.Read(send._buff, 0, packetSize);

        lock (m_QueueLock)
        {
            if (!bSystem)
            {
                NetworkSendQ.Enqueue(send);
            }
            else
            {
                NetworkSystemQ.Enqueue(send);
            }
        }
        return true;
    }

    /// <summary>
    /// Runs on a thread-pool thread when BeginConnect completes. On success it queues the
    /// NET_CONNECT handshake, and the server's type 2 reply, read in _ReadPacket, finishes
    /// authentication. On failure or exception it closes the socket and queues a failed
    /// eNET_ONCONNECT.
    /// </summary>
    private void handleConnect(IAsyncResult ar)
    {
        try
        {
            NetworkSocket svr = ar.AsyncState as NetworkSocket;
            if (svr.Connected)
            {
                svr.NetSocket().EndConnect(ar);
                
                UnityEngine.Debug.Log(string.Format("#Network Connected {0}", svr.ConnectServer));
                svr.OnConnect();
                // Uses its own MemoryStream rather than PacketEx, because the shared SendStream
                // may be in use by frameUpdate on the other thread.
                PacketWriter wtConnect = new PacketWriter(this, new MemoryStream(NetworkConstants.DEFAULT_BUFFER_SIZE));
                wtConnect._HeaderEx((ushort)PROTOCOL_SYSTEM.NET_CONNECT, PACKET_ENCRYPT_TYPE.pET_NONE);
                byte[] key = svr.CipherKey;
                Guid guidUuid = new Guid(NetworkConstants.ConnectUUID);
                // Body: the 16-byte GUID parsed from ConnectUUID, a zero byte, then the socket's
                // cipher key.
                wtConnect._Body.Write(guidUuid.ToByteArray(), 0, guidUuid.ToByteArray().Length);
                wtConnect._Body.Write((byte)0);
                wtConnect._Body.Write(key, 0, key.Length);

                // Each server type has its own send method; a type without a case sends nothing.
                switch (svr.ConnectServer)
                {
                    case SERVER_TYPE.BSERVER: wtConnect.SendPacketBx(true); break;
                    case SERVER_TYPE.GSERVER: wtConnect.SendPacketEx(true); break;
                    case SERVER_TYPE.ASERVER: wtConnect.SendPacketAx(true); break;
                    case SERVER_TYPE.CSERVER: wtConnect.SendPacketCx(true); break;
                    case SERVER_TYPE.CHAMPSERVER: wtConnect.SendPacketChx(true); break;
                }
            }
            else
            {
                svr.Disconnect();
                AppendNetworkQ(NETWORK_ACTION.eNET_ONCONNECT, false, svr.ConnectServer);
            }
        }
        catch(System.Exception e)
        {
            NetworkSocket svr = ar.AsyncState as NetworkSocket;
            svr.Disconnect();
            AppendNetworkQ(NETWORK_ACTION.eNET_ONCONNECT, false, svr.ConnectServer);
            UnityEngine.Debug.LogException(e);
        }
    }

    public void SendMessage(dgMessage _arg, float fDelay)
    {
        // Does nothing until Initialize has found or created g_Network.
        if( g_Network != null )
            g_Network.SendMessage(_arg, fDelay);
    }

    public bool IsConnected( SERVER_TYPE type )
    {
        // False when no slot array exists, as after Release, or when the server has no socket.
        if (m_NetworkSocket == null) return false;
        if (m_NetworkSocket[(int)type] == null) return false;
        return m_NetworkSocket[(int)type].Connected;
    }
}
