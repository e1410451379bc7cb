// Stand-in for the publisher's sign-in SDK (GPSDK, GPListener, GPUser, GPPlatform in
// Gong.Platform). The sign-in services are not rebuilt: every sign-in succeeds at once as this
// machine's own account (its user key is made once and kept in PlayerPrefs, with its push consents), and the SDK's answers
// come through the GPListener callbacks on the next frame, as from a real SDK.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gong.Platform
{
    public static class GPPlatform
    {
        public const int FaceBook = 3;
        public const int GooglePlus = 5;
    }

    public class GPUser
    {
        /// <summary>The sign-in service: "1" guest, "3" Facebook, "4" Google Play, "5" Google+.</summary>
        public string provider = "1";
        public bool isLinked;
        public string uid = "";
        public string email = "";
        public string platformUID = "";
        public bool isAgreedPush = true;
        public bool isAgreedNightPush;
        public string googlePlayID = "";
        public string facebookID = "";
        public string googlePlusID = "";
        public string facebookEmail = "";
        public string googlePlusEmail = "";
    }

    public static class GPListener
    {
        public delegate void FinishedLogin();
        public delegate void FailedLogin(string code);
        public delegate void FinishedLogout();
        public delegate void FailedLogout();
        public delegate void FinishedLoginForLink();
        public delegate void FinishedGetAccountLinkStatus();
        public delegate void FinishedBanner(string name);

        public static FinishedLogin onFinishedLogin;
        public static FailedLogin onFailedLogin;
        public static FinishedLogout onFinishedLogout;
        public static FailedLogout onFailedLogout;
        public static FinishedLoginForLink onFinishedLoginForLink;
        public static FinishedGetAccountLinkStatus onFinishedGetAccountLinkStatus;
        public static FinishedBanner onFinishedBanner;
    }

    public static class GPSDK
    {
        static GPUser user;
        static string previousProvider;
        static readonly List<string> log = new List<string>();

        public static bool isGooglePlayBuild => true;

        public static void InitSDK() => getUser();

        public static GPUser getUser()
        {
            if (user == null)
            {
                string key = PlayerPrefs.GetString("GPSDK.platformUID", "");
                if (key.Length == 0)
                {
                    key = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString("GPSDK.platformUID", key);
                }
                user = new GPUser { platformUID = key, uid = key, isAgreedPush = PlayerPrefs.GetInt("GPSDK.isAgreedPush", 1) == 1,
                                    isAgreedNightPush = PlayerPrefs.GetInt("GPSDK.isAgreedNightPush", 0) == 1 };
            }
            return user;
        }

        public static string getServiceMode() => "real";

        /// <summary>Signs in with the given service (any other type, such as the last-used one, signs in the guest); returns the type used.</summary>
        public static int Login(int type)
        {
            string asked = type.ToString();
            getUser().provider = asked == "3" || asked == "4" || asked == "5" ? asked : "1";
            SdkRunner.Post(() => GPListener.onFinishedLogin?.Invoke());
            return int.Parse(user.provider);
        }

        public static void Logout() => SdkRunner.Post(() => GPListener.onFinishedLogout?.Invoke());

        /// <summary>
        /// isLinked true asks for the other service's account, answering through onFinishedLoginForLink
        /// (the account found holds no other game data); false links the account chosen, with no answer.
        /// </summary>
        public static int LoginForLink(int type, bool isLinked)
        {
            if (isLinked)
            {
                previousProvider = getUser().provider;
                user.provider = type.ToString();
                user.isLinked = false;
                SdkRunner.Post(() => GPListener.onFinishedLoginForLink?.Invoke());
            }
            else getUser().isLinked = true;
            return type;
        }

        public static void RestoreLogin()
        {
            if (previousProvider != null) getUser().provider = previousProvider;
            previousProvider = null;
        }

        public static void GetAccountLinkStatus() => SdkRunner.Post(() => GPListener.onFinishedGetAccountLinkStatus?.Invoke());

        public static void AgreePushNotification(bool agree) => PlayerPrefs.SetInt("GPSDK.isAgreedPush", (getUser().isAgreedPush = agree) ? 1 : 0);
        public static void AgreeNightPushNotification(bool agree) => PlayerPrefs.SetInt("GPSDK.isAgreedNightPush", (getUser().isAgreedNightPush = agree) ? 1 : 0);

        public static void ShowAgreementView(string text) => Debug.Log(text);

        public static void PushLog(string message) => log.Add(message);

        public static void ShowLogViewer()
        {
            foreach (string line in log) Debug.Log(line);
        }

        /// <summary>The support page is on the internet, which this machine does not reach: nothing opens.</summary>
        public static void ShowSupportView() { }
    }

    // Runs the SDK's answers on the next frame; it lives on one hidden object kept across scenes.
    internal sealed class SdkRunner : MonoBehaviour
    {
        static SdkRunner runner;
        static readonly List<Action> queue = new List<Action>();

        internal static void Post(Action answer)
        {
            if (runner == null)
            {
                var go = new GameObject("[GPSDK]") { hideFlags = HideFlags.HideAndDontSave };
                DontDestroyOnLoad(go);
                runner = go.AddComponent<SdkRunner>();
            }
            queue.Add(answer);
        }

        void Update()
        {
            Action[] now = queue.ToArray();
            queue.Clear();
            foreach (Action a in now) a();
        }
    }
}
