using UnityEngine;

/// <summary>
/// Logging that only a debug build writes; a release build says nothing.
/// </summary>
public static class DebugBuildOnly
{
    [System.Diagnostics.Conditional("DEBUG")]
    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
