/// <summary>
/// Tracks connection progress from eCS_WAIT at 0 through eCS_DISCONNECTED, with eCS_INVALID at 5.
/// </summary>
public enum CONNECTION_STATUS
{
    eCS_WAIT = 0,
    eCS_CONNECTING,
    eCS_CONNECTED,
    eCS_AUTH,
    eCS_DISCONNECTED,

    eCS_INVALID,
}
