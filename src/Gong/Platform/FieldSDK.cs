/*
 * Connects the game to the GPSDK platform layer. InitSDK registers static handlers on GPListener,
 * and the public Login, Logout and LoginForLink calls start platform operations whose results come
 * back through those handlers. A successful login shows the "login" banner, and the caller's
 * finished-login callback runs only when finishedBanner later reports that banner, once per
 * InitSDK. Link results open an OK/Cancel box: OK logs in again with the stored platformType and
 * reloads the login scene, and Cancel restores the previous login. All state is static and shared:
 * caller callbacks, platformType, the first-banner flag and cached delegates.
 */
using System;
using UnityEngine;

namespace Gong.Platform
{
	internal class FieldSDK
	{
		/// <summary>
		/// Stored as object and cast to OnFinishedLogin when invoked. It is set only by Login and
		/// is kept across later calls that pass null.
		/// </summary>
		private static object funcFinishedLogin;

		private static object funcFailedLogin;

		/// <summary>
		/// Last provider type passed to Login or LoginForLink, and -1 before either is called. The
		/// link dialogs read it on OK and overwrite it with the SDK's return value.
		/// </summary>
		public static int platformType = -1;

		private static object funcFinishedLoginForLink;

		/// <summary>
		/// Lets funcFinishedLogin run only for the first "login" banner after InitSDK.
		/// </summary>
		private static bool isFirstBanner = true;

		/// <summary>
		/// Handler delegates are created once, so repeated InitListeners calls assign the same
		/// instances to GPListener.
		/// </summary>
		private static GPListener.FinishedLogin xl;

		private static GPListener.FailedLogin xm;

		private static GPListener.FinishedLogout xn;

		private static GPListener.FailedLogout xo;

		private static GPListener.FinishedLoginForLink xp;

		private static GPListener.FinishedGetAccountLinkStatus xq;

		private static GPListener.FinishedBanner xr;

		/// <summary>
		/// Cached message box callbacks for the unlinked-account dialog, the already-linked dialog
		/// and the logout dialog.
		/// </summary>
		private static dgMsgInvoke xs;

		private static dgMsgInvoke xt;

		private static dgMsgInvoke xu;

		public delegate void OnFinishedLogin();

		public delegate void OnFailedLogin();

		public delegate void OnFinishedLoginForLink();

		public static void InitSDK()
		{
			GPSDK.InitSDK();
			Gong.Platform.Log.LogSDK.InitSDK(1);
			InitAgreement();
			InitListeners();
			// Resetting the flag here lets the next "login" banner fire funcFinishedLogin again
			// after re-initialization.
			isFirstBanner = true;
		}

		private static void InitAgreement()
		{
			// Builds the agreement text from the local date, using unpadded year, month and day
			// numbers, and passes it to the SDK's agreement view.
			DateTime now = DateTime.Now;
			string dateText = now.Year + "년 " + now.Month + "월 " + now.Day + "일";
			string agreementViewText = "[이사만루3] " + dateText + " 에 게임 이용 약관(광고성 알림 수신 동의 포함)에 동의 하셨습니다.";
			GPSDK.ShowAgreementView(agreementViewText);
		}

		private static void InitListeners()
		{
			// Each handler is assigned to GPListener on every call, replacing whatever was
			// registered there before.
			if (xl == null)
			{
				xl = finishedLogin;
			}
			GPListener.onFinishedLogin = xl;
			if (xm == null)
			{
				xm = failedLogin;
			}
			GPListener.onFailedLogin = xm;
			if (xn == null)
			{
				xn = finishedLogout;
			}
			GPListener.onFinishedLogout = xn;
			if (xo == null)
			{
				xo = failedLogout;
			}
			GPListener.onFailedLogout = xo;
			if (xp == null)
			{
				xp = finishedLoginForLink;
			}
			GPListener.onFinishedLoginForLink = xp;
			if (xq == null)
			{
				xq = finishedGetAccountLinkStatus;
			}
			GPListener.onFinishedGetAccountLinkStatus = xq;
			if (xr == null)
			{
				xr = finishedBanner;
			}
			GPListener.onFinishedBanner = xr;
		}

		private static void finishedLogin()
		{
			// Keeps the waiting UI up. finishedGetAccountLinkStatus, which follows the
			// GetAccountLinkStatus call below, turns it off.
			WaitingUI.Active(true);
			// finishedBanner waits for this banner name before it runs the caller's login
			// callback.
			BannerSystem.Set(new string[1]
			{
				"login"
			});
			BannerSystem.ShowBanner();
			GPSDK.PushLog("[FieldSDK] finishedLogin");
			GPSDK.GetAccountLinkStatus();
			GPUser user = GPSDK.getUser();
			UserhabitUnity.Userhabit.SetUserInfo(user.platformUID);
			// The push and night-push settings follow the platform user's consent flags.
			GameSetting.UpdateSetting(SettingType.PushAll, user.isAgreedPush);
			GameSetting.UpdateSetting(SettingType.PushNight, user.isAgreedNightPush);
			Gong.Platform.Log.LogSDK.LogForLogin("kbo3");
		}

		private static void finishedLoginForLink()
		{
			GPSDK.PushLog("[FieldSDK] finishedLoginForLink");
			GPSDK.GetAccountLinkStatus();
			GPUser user = GPSDK.getUser();
			string valueText = string.Empty;
			string platformName = string.Empty;
			// Maps provider codes to display names. Any other code leaves platformName empty.
			if (user.provider.Equals("1"))
			{
				platformName = "Guest";
			}
			else if (user.provider.Equals("3"))
			{
				platformName = "Facebook";
			}
			else if (user.provider.Equals("5"))
			{
				platformName = "Google+";
			}
			else if (user.provider.Equals("4"))
			{
				platformName = "Google Play";
			}
			GPSDK.PushLog("[finishedLoginForLink] platformName : " + platformName);
			GPSDK.PushLog("[finishedLoginForLink] user.isLinked : " + user.isLinked);
			GPSDK.PushLog("[finishedLoginForLink] user.email : " + user.email);
			GPSDK.PushLog("[finishedLoginForLink] user.uid : " + user.uid);
			GPSDK.PushLog("[finishedLoginForLink] user.provider : " + user.provider);
			GPSDK.PushLog("[finishedLoginForLink] user.platformUID : " + user.platformUID);
			// An unlinked account is offered a link. An already-linked account cannot be linked
			// and is instead offered a switch to that account.
			if (!user.isLinked)
			{
				if (user.provider.Equals("1"))
				{
					valueText = string.Format("게스트 로그인의 게임 닉네임 게임데이터를 선택한 계정으로 계정연동 합니다.\n확인을 선택하시면 모든 창을 닫고 로그인 화면으로 이동 합니다.\n\n선택 된 계정 : " + platformName + "(" + user.uid + ")");
				}
				else if (user.provider.Equals("4"))
				{
					valueText = string.Format(platformName + "(" + user.uid + ") 을 추가 연동하여\n게임데이터를 동일하게 사용할 수 있습니다.\n연동 계정으로 추가하시겠습니까?\n확인을 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다.");
				}
				else if (user.email != null && user.email.Length > 0)
				{
					valueText = string.Format(platformName + "(" + user.email + ") 을 추가 연동하여\n게임데이터를 동일하게 사용할 수 있습니다.\n연동 계정으로 추가하시겠습니까?\n확인을 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다.");
				}
				else
				{
					valueText = string.Format(platformName + "(" + user.uid + ") 을 추가 연동하여\n게임데이터를 동일하게 사용할 수 있습니다.\n연동 계정으로 추가하시겠습니까?\n확인을 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다.");
				}
				GPSDK.PushLog("message : " + valueText);
				MsgType type = MsgType.OkCancel;
				// The delegate is created once and then reused. It reads platformType when the
				// user answers, not when the box opens.
				if (xs == null)
				{
					xs = delegate(MsgID msgID)
					{
						if (msgID == MsgID.Ok)
						{
							GPSDK.PushLog("Selected OK");
							GPSDK.PushLog("platformType : " + platformType);
							// OK links with isLinked false, stores the type the SDK returns, and
							// returns to the login scene.
							platformType = GPSDK.LoginForLink(platformType, false);
							AppScene.Load(SceneType.LoginScene, true);
						}
						else
						{
							GPSDK.PushLog("Selected Cancel");
							GPSDK.RestoreLogin();
						}
					};
				}
				MessageBoxUI.Open(type, xs, valueText);
			}
			else
			{
				if (user.email != null && user.email.Length > 0)
				{
					valueText = string.Format(platformName + "(" + user.email + ") 계정은\n" + user.platformUID + " 유저키의 게임 데이터를 사용 중인 \n계정이어서 연동이 불가합니다.\n\n" + platformName + "(" + user.email + ")계정으로\n 게임을 이어서 플레이 하시겠습니까?\n확인을 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다.");
				}
				else
				{
					valueText = string.Format(platformName + "(" + user.uid + ") 계정은\n" + user.platformUID + " 유저키의 게임 데이터를 사용 중인 \n계정이어서 연동이 불가합니다.\n\n" + platformName + "(" + user.uid + ")계정으로\n 게임을 이어서 플레이 하시겠습니까?\n확인을 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다.");
				}
				GPSDK.PushLog("message : " + valueText);
				MsgType msgType = MsgType.OkCancel;
				if (xt == null)
				{
					xt = delegate(MsgID msgID)
					{
						if (msgID == MsgID.Ok)
						{
							GPSDK.PushLog("Selected OK");
							GPSDK.PushLog("platformType : " + platformType);
							// OK here does a plain Login with the stored type instead of linking.
							platformType = GPSDK.Login(platformType);
							AppScene.Load(SceneType.LoginScene, true);
						}
						else
						{
							GPSDK.PushLog("Selected Cancel");
							GPSDK.RestoreLogin();
						}
					};
				}
				MessageBoxUI.Open(msgType, xt, valueText);
			}
			// Runs right after the box opens, before the user has answered.
			if (funcFinishedLoginForLink != null)
			{
				GPSDK.PushLog("[FieldSDK] funcFinishedLoginForLink");
				((OnFinishedLoginForLink)funcFinishedLoginForLink)();
			}
		}

		private static void failedLogin(string code)
		{
			WaitingUI.Active(false);
			GPSDK.PushLog("[FieldSDK] failedLogin - code : " + code);
			// Code "100" gets the blocked-account message, and every other code gets the generic
			// failure message. Both show the code.
			if (code.Equals("100"))
			{
				MessageBoxUI.Open(MsgType.Ok, "해당 계정은 접속이 차단된 유저입니다. \n다른 계정으로 로그인 하시기 바랍니다.(Code : " + code + ")");
			}
			else
			{
				MessageBoxUI.Open(MsgType.Ok, "로그인을 실패하였습니다.(Code : " + code + ")");
			}
			if (funcFailedLogin != null)
			{
				GPSDK.PushLog("[FieldSDK] funcFailedLogin");
				((OnFailedLogin)funcFailedLogin)();
			}
		}

		private static void finishedLogout()
		{
			WaitingUI.Active(false);
			GPSDK.PushLog("[FieldSDK] finishedLogout");
			MsgType type = MsgType.Ok;
			if (xu == null)
			{
				xu = delegate(MsgID msgID)
				{
					if (msgID == MsgID.Ok)
					{
						AppScene.Load(SceneType.LoginScene, true);
					}
				};
			}
			MessageBoxUI.Open(type, xu, "로그 아웃을 성공하였습니다. \n확인을 누르시면 초기 화면으로 이동합니다.");
		}

		private static void failedLogout()
		{
			WaitingUI.Active(false);
			GPSDK.PushLog("[FieldSDK] failedLogout");
			MessageBoxUI.Open(MsgType.Ok, "로그 아웃 실패");
		}

		private static void finishedGetAccountLinkStatus()
		{
			GPSDK.PushLog("[FieldSDK] finishedGetAccountLinkStatus");
			WaitingUI.Active(false);
		}

		private static void finishedBanner(string name)
		{
			GPSDK.PushLog("[Authentication] finishedBanner - name : " + name);
			// Only the first "login" banner since InitSDK fires the callback. The "end" banner
			// force-quits the app, and other names are only logged.
			if (isFirstBanner && name.Equals("login"))
			{
				isFirstBanner = false;
				if (funcFinishedLogin != null)
				{
					GPSDK.PushLog("[FieldSDK] funcFinishedLogin");
					((OnFinishedLogin)funcFinishedLogin)();
				}
			}
			else if (name.Equals("end"))
			{
				AppMaster.ForceQuit();
			}
		}

		/// <summary>
		/// Shows the waiting UI and returns GPSDK.Login's result. Null arguments keep the
		/// previously stored callbacks, so a caller cannot clear them here.
		/// </summary>
		public static int Login(int type, OnFinishedLogin func1 = null, OnFailedLogin func2 = null)
		{
			WaitingUI.Active(true);
			if (func1 != null)
			{
				funcFinishedLogin = func1;
			}
			if (func2 != null)
			{
				funcFailedLogin = func2;
			}
			platformType = type;
			return GPSDK.Login(type);
		}

		public static void Logout()
		{
			WaitingUI.Active(true);
			GPSDK.Logout();
		}

		public static void LoginForLink(int type, bool isLinked, OnFinishedLoginForLink func1 = null)
		{
			platformType = type;
			// Unlike Login, this discards the SDK's return value and stores the callback only
			// after the call starts. A null callback keeps the earlier one.
			GPSDK.LoginForLink(type, isLinked);
			if (func1 != null)
			{
				funcFinishedLoginForLink = func1;
			}
		}
	}
}
