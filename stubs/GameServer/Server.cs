// Stand-in for the game's server: listens on 127.0.0.1, speaks the client's packet format (Wire.cs),
// answers the system packets itself and every other request through the replies that the files
// under Replies/ register with [Handles] (one file a game part), from the in-memory State.
global using static GameServer.Codes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Net;

namespace GameServer
{
    /// <summary> A reply's code that Net.ReturnCode has no name for, and the client's values that several reply files write (the server does not share those enums); every file reads them by name: the global using above. </summary>
    static class Codes
    {
        /// <summary> A failure with no code of its own (Net.Result.FAIL_BEGIN, the first failure): a wrong PIN, too little money. </summary>
        public const int Refused = 10000;
        /// <summary> LeagueSeason.SeriesType (Final: PostSeason_S). </summary>
        public const int PennantRace = 1, PennantResult = 2, PostSeasonC = 3, Final = 6, SeriesResult = 7, SeasonResult = 8;
        /// <summary> PlayerPosition: SP, the first pitching slot (RP, CP follow); PositionMax and NoSlot, a player's other position and order (past the team's arrays). </summary>
        public const int SP = 10, PositionMax = 13, NoSlot = 255;
        /// <summary> BatterRecord.Type.RecordMax, PitcherRecord.Type.RecordMax: a batter's and a pitcher's record values. </summary>
        public const int BatterValues = 15, PitcherValues = 18;
    }

    /// <summary> Marks a static method (Session, Req) as the reply to one request of the game server. </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class HandlesAttribute : Attribute
    {
        public readonly PROTOCOL_TYPE type;
        public HandlesAttribute(PROTOCOL_TYPE type) { this.type = type; }
    }

    /// <summary> One client connection. </summary>
    public class Session
    {
        public readonly State state;
        public readonly int token;
        public Account account;
        /// <summary> A device with no account yet, and the name it last checked, until it creates one. </summary>
        public string newDeviceID, checkedName;
        /// <summary> Where the requests go when this session's server speaks another protocol (the championship server's). </summary>
        public Action<Session, ushort, Req> protocol;
        /// <summary> Whether the client has gone. </summary>
        public bool closed;

        readonly Stream stream;
        readonly Framing framing = new Framing();

        public Session(State state, Stream stream, int token) { this.state = state; this.stream = stream; this.token = token; }

        public void Send(PROTOCOL_TYPE type, Body body) => Send((ushort)type, body.ToArray());

        /// <summary> Sends a packet to the client; to a client that has gone, nothing. </summary>
        public void Send(ushort type, byte[] body)
        {
            if (closed) return;
            byte[] packet = framing.Frame(type, body);
            stream.Write(packet, 0, packet.Length);
        }

        /// <summary> Reads and answers packets until the client goes. </summary>
        public void Run(Action<string> log)
        {
            byte[] buf = new byte[1 << 16];
            int len = 0, n;
            while ((n = stream.Read(buf, len, buf.Length - len)) > 0)
            {
                len += n;
                byte[] body;
                while ((body = framing.Unframe(buf, len, out ushort type, out int used)) != null)
                {
                    Array.Copy(buf, used, buf, 0, len - used);
                    len -= used;
                    lock (state) Dispatch(type, body, log);
                }
            }
        }

        void Dispatch(ushort type, byte[] body, Action<string> log)
        {
            var req = new Req(body);
            switch ((PROTOCOL_SYSTEM)type)
            {
                case PROTOCOL_SYSTEM.NET_CONNECT:
                    {
                        // 16 bytes of NetworkConstants.ConnectUUID, a zero byte, the client's AES key.
                        bool ok = new Guid(req.Bytes(16)) == new Guid(NetworkConstants.ConnectUUID) && req.Byte() == 0;
                        framing.aesKey = req.Bytes(16);
                        Send((ushort)PROTOCOL_SYSTEM.NETCONNECT_RESULT, new Body().I32(token).Bool(ok).ToArray());
                        log($"connect {(ok ? "accepted" : "refused")}, token {token}");
                    }
                    return;
                case PROTOCOL_SYSTEM.HEART_BEAT:
                    return;
                case PROTOCOL_SYSTEM.NET_RESUME_CHECK_CONNECTION:
                    Send((ushort)PROTOCOL_SYSTEM.NET_RESUME_CHECK_CONNECTION_RESULT, new Body().U8(req.Byte()).ToArray());
                    return;
                case PROTOCOL_SYSTEM.NET_USER_RECONNECT:
                    {
                        // The token of an earlier connection gets its account back.
                        int oldToken = req.I32(), tokenKey = req.I32();
                        bool known = state.accountsByToken.TryGetValue(oldToken, out Account a);
                        if (known) { account = a; a.session = this; state.accountsByToken[token] = a; }
                        Send((ushort)PROTOCOL_SYSTEM.NET_USER_RECONNECT_RESULT, new Body().U8(known ? 0 : 1).I32(token).I32(tokenKey).ToArray());
                    }
                    return;
            }
            if (protocol != null) { protocol(this, type, req); return; }
            if (Server.replies.TryGetValue((PROTOCOL_TYPE)type, out Action<Session, Req> reply))
            {
                log($"{(PROTOCOL_TYPE)type} from {account?.name ?? "(no account)"}");
                reply(this, req);
            }
            else
                log($"no reply for {(PROTOCOL_TYPE)type} ({type})");
        }
    }

    public class Server
    {
        /// <summary> Every [Handles] method of this program, by request. </summary>
        public static readonly Dictionary<PROTOCOL_TYPE, Action<Session, Req>> replies =
            typeof(Server).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.GetCustomAttribute<HandlesAttribute>() != null)
                .ToDictionary(m => m.GetCustomAttribute<HandlesAttribute>().type,
                              m => (Action<Session, Req>)m.CreateDelegate(typeof(Action<Session, Req>)));

        public readonly State state;
        public Action<string> log = Console.WriteLine;
        public Action<Session, ushort, Req> protocol;
        readonly TcpListener listener;
        int nextToken = 1000;

        public Server(State state, int port)
        {
            this.state = state;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            log($"game server stand-in on 127.0.0.1:{Port}");
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Stop();

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    var session = new Session(state, client.GetStream(), Interlocked.Increment(ref nextToken)) { protocol = protocol };
                    Task.Run(() =>
                    {
                        try { session.Run(log); }
                        catch (Exception e) when (e is IOException || e is InvalidDataException) { log("connection dropped: " + e.Message); }
                        finally { session.closed = true; client.Close(); }
                    });
                }
            }
            catch (SocketException) { }     // Stop() ends the loop
            catch (ObjectDisposedException) { }
        }
    }
}
