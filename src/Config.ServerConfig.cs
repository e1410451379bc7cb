/*
 * Parses server settings from JSON, either read from the server_config text resource or passed in,
 * and stores the result in the static serverConfig.
 */
using UnityEngine;

public static partial class Config {
	public static ServerConfig serverConfig { get; private set; }
	public static ServerConfig LoadServerConfig() {
		TextAsset jsonFile = Resources.Load<TextAsset>("server_config");
		if (jsonFile == null) {
			Debug.LogErrorFormat("[LOCAL RESOURCE] Error : Failed to server_config.json");
		}
		serverConfig = JsonLoader.Load<ServerConfig>(jsonFile.text);

		return serverConfig;
	}

	/// <summary>
	/// Overwrites any earlier result, then logs the patch-mode flag together with the selected
	/// configuration.
	/// </summary>
	public static ServerConfig LoadServerConfig(string json) {
		serverConfig = JsonLoader.Load<ServerConfig>(json);
		LOG("Server: {0} > {1}", isPatchMode, serverConfig.selectedConfig);
		return serverConfig;
	}
}
