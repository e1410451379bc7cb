// Starts the game-server stand-in on the port of the client's own server_config.json.
//   dotnet run --project stubs/GameServer [-- path/to/server_config.json [deviceID]]
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        public const int DefaultPort = 20100;

        /// <summary>
        /// The port of the selected server in server_config.json ({"selectedConfig": name,
        /// "servers": [{"name", "host", "port"}]}); DefaultPort when the file or entry is missing.
        /// </summary>
        public static int PortFromConfig(string path)
        {
            if (!File.Exists(path)) return DefaultPort;
            JsonElement root = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
            string selected = root.TryGetProperty("selectedConfig", out JsonElement sel) ? sel.GetString() : null;
            if (!root.TryGetProperty("servers", out JsonElement servers)) return DefaultPort;
            foreach (JsonElement s in servers.EnumerateArray())
                if (s.TryGetProperty("name", out JsonElement n) && n.GetString() == selected && s.TryGetProperty("port", out JsonElement p))
                    return p.GetInt32();
            return DefaultPort;
        }

        static void Main(string[] args)
        {
            string config = args.Length > 0 ? args[0] : Path.Combine("src", "Resources", "server_config.json");
            var server = new Server(State.Seed(args.Length > 1 ? args[1] : null), PortFromConfig(config));
            server.Start();
            Thread.Sleep(Timeout.Infinite);     // until the process is stopped
        }
    }
}
