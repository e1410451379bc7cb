namespace Net
{
    /// <summary>
    /// Outcome of a request: the server's return code (an Int32 at the head of each reply body,
    /// read by Result(PacketRead)) and a client code set by the protocol code itself (1001.. for a
    /// reply it could not parse, Failed and Locked for a request that was not sent).
    /// </summary>
    public class Result
    {
        /// <summary> Server codes from this value on are failures (see ReturnCode). </summary>
        public const int FAIL_BEGIN = 10000;

        public ushort server;
        public int client;
        string name;

        public static Result OK { get { return new Result(0, 0); } }
        public static Result Failed { get { return new Result(0, -1); } }
        public static Result Locked { get { return new Result(0, -2); } }

        public Result(int server, int client)
        {
            this.server = (ushort)server;
            this.client = client;
        }

        public Result(string name, int client) : this(0, client)
        {
            this.name = name;
        }

        public Result(PacketRead reader) : this(reader.ReadInt32(), 0)
        {
        }

        /// <summary> Marks a reply that read OK as failed on the client's side (a ClientCode). </summary>
        public void SetClientResult(int client)
        {
            this.client = client;
        }

        public ReturnCode returnCode { get { return (ReturnCode)server; } }
        public bool isClientOK { get { return client == 0; } }
        public bool isOK { get { return isClientOK && server < FAIL_BEGIN; } }

        public string GetMessage()
        {
            if (!isClientOK)
                return string.Format("{0} client error {1}", name, client);
            return string.Format("{0} ({1})", returnCode, server);
        }
    }
}
