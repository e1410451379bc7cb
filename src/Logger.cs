/// <summary>
/// Logs of the match's parts, tagged with the part they come from.
/// </summary>
public static class Logger
{
	public static void LogError(logType type, string message)
	{
		Debug.LogErrorFormat("[{0}] {1}", type, message);
	}
}
