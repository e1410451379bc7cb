/*
 * Static network settings shared by the manager: buffer and header sizes, the handshake identifier
 * and protocol limits.
 */
using UnityEngine;

public class NetworkConstants
{
    /// <summary>
    /// Matches the eight-byte send header: ushort, byte, byte, ushort, ushort.
    /// </summary>
    public static readonly short HEADER_SIZE = 8;
    public static readonly int DEFAULT_BUFFER_SIZE = 1024 * 16;     //16k
    public static readonly int MAX_PACKET_SEQUENCE = 200;
    public static readonly string ConnectUUID = "977B07A9-99C0-47A9-8960-D13BB996A47D";
    public static readonly ushort MAX_SYSTEM_PROTOCOL = 100;

    //--------------------------------------------------------------------------------
    //  Constructor / Destructor
    //--------------------------------------------------------------------------------
    public NetworkConstants()
    {
    }
}
