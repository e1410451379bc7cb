using UnityEngine;

namespace Gong
{
    /// <summary>
    /// Tagged log lines: "tag message", with the message formatted from format and args.
    /// </summary>
    public static class Log
    {
        public static void Output(string tag, string format, params object[] args)
        {
            Debug.Log(tag + " " + string.Format(format, args));
        }

        public static void Warning(string tag, string format, params object[] args)
        {
            Debug.LogWarning(tag + " " + string.Format(format, args));
        }

        public static void Error(string tag, string format, params object[] args)
        {
            Debug.LogError(tag + " " + string.Format(format, args));
        }
    }
}
