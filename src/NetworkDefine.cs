/// <summary>
/// Network definitions: the four network event kinds, a result struct holding a success flag, error
/// text and server type, packet encryption codes, system protocol IDs kept below 100, and server
/// kinds.
/// </summary>
public enum NETWORK_ACTION
{
    eNET_ONCONNECT,
    eNET_RECV_TCP,
    eNET_RECV_UDP,
    eNET_ONDISCONNECT,

    eNET_MAX,
}

/// <summary>
/// 네트워크 처리 결과
/// </summary>
public struct NetworkResult
{
    public bool bResult;
    public string strErrorMessage;
    public SERVER_TYPE ServerType;
}

/// <summary>
/// 패킷 암호화 방식
/// </summary>
public enum PACKET_ENCRYPT_TYPE
{
    /// <summary>
    /// The codes are explicit and out of order (14, 25, 13), so they are neither a range nor an
    /// index.
    /// </summary>
    pET_NONE    = 14,
    pET_XOR     = 25,
    pET_AES     = 13,
}

public enum PROTOCOL_SYSTEM
{
    PROTOCOL_SYSTEM_BEGIN = 0,

    NET_CONNECT,
    NETCONNECT_RESULT,
    NET_USER_RECONNECT,
    NET_USER_RECONNECT_RESULT,
    HEART_BEAT,
    NET_SERVER_CONNECT,
    NET_SERVER_CONNECT_RESULT,
    NET_RESUME_CHECK_CONNECTION,
    NET_RESUME_CHECK_CONNECTION_RESULT,
    PTEST,

    /// <summary>
    /// END is pinned at 100, well above PTEST at 10, which leaves room for more system IDs.
    /// </summary>
    PROTOCOL_SYSTEM_END = 100,
}

public enum SERVER_TYPE
{
    BSERVER,
    GSERVER,
    ASERVER,
    CSERVER,
    CHAMPSERVER,

    SERVER_MAX,
}
