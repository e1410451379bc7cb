/*
 * Packets the client writes through NetworkManager travel to a loopback peer that echoes every
 * byte back, and are then read again with PacketRead. The helpers pump net.frameUpdate until an
 * action arrives, giving up after 10 seconds. The test connects, waits for the connect action, and
 * sends one packet with AES and one with XOR. It then checks that each value reads back in the
 * order it was written.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Net;
using Xunit;

public class NetTests
{
    /// <summary>
    /// NetworkManager is a shared singleton, so each test resets the world before it uses the
    /// manager.
    /// </summary>
    public NetTests() { TestWorld.Reset(); }

    static NetworkManager net { get { return Singleton<NetworkManager>.Inst; } }

    /// <summary> Runs the manager's frame, as g_NetManager.FixedUpdate does, until an action comes. </summary>
    static NetworkAction NextAction()
    {
        DateTime until = DateTime.Now.AddSeconds(10);
        while (DateTime.Now < until)
        {
            // A null result means no action is ready this frame, so the loop sleeps 5 ms and polls
            // again.
            NetworkAction action = net.frameUpdate(UnityEngine.Time.realtimeSinceStartup);
            if (action != null) return action;
            Thread.Sleep(5);
        }
        throw new TimeoutException("no network action");
    }

    static NetworkAction NextPacket(ushort type)
    {
        NetworkAction action;
        // Actions of any other packet type are dropped, and each wait for an action has its own
        // 10-second limit.
        while ((action = NextAction()).packetType != type) { }
        Assert.Equal(NETWORK_ACTION.eNET_RECV_TCP, action.eAction);
        return action;
    }

    [Fact]
    public void WrittenPacketsComeBackReadAsWrittenThroughFramingAndCipher()
    {
        // A peer that sends back what it gets: the client's own framing, sequence, checksum
        // and cipher undo what they did on the way out.
        var echo = new TcpListener(IPAddress.Loopback, 0);
        echo.Start();
        // The peer serves one client and copies its stream back until the client closes it.
        Task.Run(() => { using (TcpClient c = echo.AcceptTcpClient()) c.GetStream().CopyTo(c.GetStream()); });

        net.Initialize();
        // Listening on port 0 takes a free port, which is read back here.
        net.ConnectedToServer("127.0.0.1", ((IPEndPoint)echo.LocalEndpoint).Port, null, SERVER_TYPE.GSERVER);
        // Writing starts only after the connect action.
        NextPacket((ushort)PROTOCOL_SYSTEM.NET_CONNECT);

        foreach (PACKET_ENCRYPT_TYPE enc in new[] { PACKET_ENCRYPT_TYPE.pET_AES, PACKET_ENCRYPT_TYPE.pET_XOR })
        {
            PacketWriter writer = net.PacketEx(PROTOCOL_TYPE.R_ACCOUNT_NAMECHECK, enc);
            writer.Serialize((byte)200);
            writer.Serialize(true);
            writer.Serialize((short)-12345);
            writer.Serialize((ushort)54321);
            writer.Serialize(-123456789);
            writer.Serialize(4000000000u);
            writer.Serialize(-9876543210123L);
            writer.Serialize(1.5f);
            writer.Serialize(-2.25);
            writer.Serialize("슬러거 Slugger");
            writer.SerializeA("127.0.0.1");
            Assert.True(writer.SendPacketEx());
        }

        for (int i = 0; i < 2; i++)
        {
            PacketRead reader = new PacketRead(NextPacket((ushort)PROTOCOL_TYPE.R_ACCOUNT_NAMECHECK));
            Assert.Equal(200, reader.ReadByte());
            Assert.True(reader.ReadBoolean());
            Assert.Equal(-12345, reader.ReadInt16());
            Assert.Equal(54321, reader.ReadUInt16());
            Assert.Equal(-123456789, reader.ReadInt32());
            Assert.Equal(4000000000u, reader.ReadUInt32());
            Assert.Equal(-9876543210123L, reader.ReadInt64());
            Assert.Equal(1.5f, reader.ReadFloat());
            Assert.Equal(-2.25, reader.ReadDouble());
            Assert.Equal("슬러거 Slugger", reader.ReadString());
            Assert.Equal("127.0.0.1", reader.ReadStringA());
            // Fails if the reader consumed fewer bytes than the packet holds.
            Assert.True(reader.isRecvEnd());
        }
        net.Disconnect(SERVER_TYPE.GSERVER);
        echo.Stop();
    }
}
