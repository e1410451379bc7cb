/// <summary>
/// The app's settings, read at the start (LogoScene's Awake): the app config and the server config.
/// </summary>
public static class AppConfig
{
	public static AppConfigData appConfigData { get; private set; }

	public static void Setting()
	{
		appConfigData = AppConfigUtility.Load();
		Config.LoadServerConfig();
	}
}
