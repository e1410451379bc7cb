// Stand-in for the Userhabit analytics plug-in (namespace UserhabitUnityPlugin) that
// src/UserhabitUnity/Userhabit.cs wraps. It would record the player's screens and send them to the
// maker's servers, which this machine does not reach: it keeps only whether it was started, and
// sends nothing.
using UnityEngine;

namespace UserhabitUnityPlugin
{
    public enum UIType { UnitySet, Canvas }

    public class UHConfig
    {
        public UIType ui_type = UIType.Canvas;
    }

    public class UHScreenManager : MonoBehaviour { }

    public class UHCanvasEnableChecker : MonoBehaviour
    {
        public UHScreenManager GetScreenManager() => GetComponent<UHScreenManager>() ?? gameObject.AddComponent<UHScreenManager>();
    }

    public class UHMainManager
    {
        public static UHMainManager Get { get; } = new UHMainManager();

        public bool isStarted { get; private set; }

        public void init() => isStarted = true;
        public void Quit() => isStarted = false;
        public void SetScreen(UHScreenManager screenManager, string screenName) { }
    }

    public class UHDataManager
    {
        public static UHDataManager Get { get; } = new UHDataManager();

        public UHConfig configSO = new UHConfig();
        public bool Use_TelephoneInfo;

        public void SetUserInfo(string userId, int userType, int gender, int age) { }
        public void SetContent(string actionName, string content) { }
    }

    public static class UHLog
    {
        public static void SetDebugMode(bool flag) { }
    }
}
