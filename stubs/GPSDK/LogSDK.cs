// Stand-in for the publisher's analytics log SDK (Gong.Platform.Log.LogSDK): its events would be
// sent to the publisher's servers, which this machine does not reach, so they go nowhere.
namespace Gong.Platform.Log
{
    public static class LogSDK
    {
        public static void InitSDK(int mode) { }
        public static void LogForLogin(string gameCode) { }
    }
}
