using System.Collections.Generic;

/// <summary>
/// The game servers the client can connect to (Resources/server_config.json), and which one is in use.
/// </summary>
public class ServerConfig
{
	public class Server
	{
		public string name;
		public string host;
		public int port;
	}

	public string selectedConfig;
	public List<Server> servers = new List<Server>();

	/// <summary>The server named by selectedConfig (null when none has that name).</summary>
	public Server selected
	{
		get { return servers.Find(s => s.name == selectedConfig); }
	}
}
