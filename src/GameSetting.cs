/*
 * Keeps the game's user settings in static members, persists each one in PlayerPrefs under its
 * SettingType name, and applies some of them to Unity: quality level, graphics tier, frame rate,
 * sleep timeout, FPS display and screen resolution. Initialize sets in-memory defaults and then
 * calls LoadSetting. LoadSetting reads every key and, for any key that is absent, writes the
 * current in-memory value as that key's default. Every UpdateSetting call writes one key and then
 * reruns the whole LoadSetting pass, so the persisted members match storage after each write. The
 * GetSetting_* methods only read the static members, and the HitBall methods store one hit event
 * per code prefix on their own.
 */
using System;
using UnityEngine;

public class GameSetting
{
	/// <summary>
	/// Ordered from best to worst, the reverse of QUALITY and GRAPHIC: 0 is High, so the zero
	/// defaults of gStadiumQuality and gPartsQuality read back as High through GetSetting_Quality.
	/// total equals the member count, 3.
	/// </summary>
	public enum GraphicQuality
	{
		High = 0,
		Middle,
		Low,
		total
	}
	/// <summary>
	/// LoadSetting passes the stored number straight to QualitySettings.SetQualityLevel, so each
	/// value is an index into the project's quality levels: LOW is level 0 and HIGH is level 2.
	/// </summary>
	public enum QUALITY
	{
		LOW = 0,//낮음
		MEDIUM,//중간
		HIGH,//높음
	}
	/// <summary>
	/// MAX is 3, one past the last shadow mode.
	/// </summary>
	public enum SHADOW
	{
		REALTIME = 0,
		MESH,
		PLANE,
		MAX
	}
	public enum MIPMAP
	{
		NONE = 0,
		Mipmap_1,
		Mipmap_2,
		Mipmap_3,
		MAX
	}
	/// <summary>
	/// These values are frames per second, not indexes: Initialize stores (int)FRAME.HIGH, that is
	/// 60, in framerate, and LoadSetting hands that number to Application.targetFrameRate.
	/// </summary>
	public enum FRAME
	{
		HIGH = 60,
		MIDDLE = 50,
		LOW = 30
	}
	public enum VOLUME
	{
		BGM = 0,
		EFFECT,
		COMMENTARY,
		CHEERSONG,
		MAX
	}

	/// <summary>
	/// LoadSetting casts the stored value to UnityEngine.Rendering.GraphicsTier, so LOW, MEDIUM and
	/// HIGH map by their numbers 0 to 2 onto Tier1, Tier2 and Tier3.
	/// </summary>
	public enum GRAPHIC
	{
		LOW = 0,
		MEDIUM,
		HIGH
	}
	/// <summary>
	/// Stored as its int value under both the Language and NameLanguage keys. MAX (5) is one past
	/// the last language.
	/// </summary>
	public enum LANGUAGE
	{
		KOR = 0,
		ENG,
		JPN,
		CHI,
		SPA, //스페인
		MAX
	}
	public enum PITCHER_BATTER_CONTROL_TYPE
	{
		Classic,
		New
	}

	/// <summary>
	/// Resets every persisted member to its default before LoadSetting runs. LoadSetting uses the
	/// current member values as defaults for absent keys, so on a first run these values get
	/// written, and otherwise they are replaced by the stored ones. IsAutoPlaying is reset here but
	/// never persisted. Members not assigned here, such as isInGameSpeed3X and
	/// myClub_ConditionClose, keep whatever value they already hold as their default.
	/// </summary>
	public static void Initialize()
	{
		gQuality = GraphicQuality.High;
		
		framerate = (int)FRAME.HIGH;

		Language = LANGUAGE.KOR;
		Name_Language = LANGUAGE.KOR;

		gStadiumQuality = 0;
		gPartsQuality = 0;

		touchSens = 30;

        shadow = SHADOW.MESH;
		mipmap = MIPMAP.NONE;
		quality = QUALITY.HIGH;
        graphic = GRAPHIC.HIGH;

		IsRealTimeShadowDrawing = true;
		IsPlaneShadowDrawing = true;
		IsNameCard = true;
		IsStadiumDisplay = true;
		IsStadiumDayNight = true;
		IsStadiumClock = true;
		IsSkyBox = true;
		IsLensflare = true;
		IsRunnerEffect = true;
		UseGameResolution = true;
		IsFPSDisplay = true;
		IsVibrate = true;
		IsPlayOptionAutoTracking = true;
		IsPlayOptionCatcherLead = true;
		IsPlayOptionAutoDefense = false;
		IsPlayOptionAutoRunning = false;
		IsPlayOptionAutoDefShift = true;
		IsFirstExec = true;
		IsEmoticonOnOff = true;

		IsAutoPlaying = false;

		isBLOOM = false;
		isLUT = false;
		isDOF = false;
		IsLeagueStart = false;
		isUserInfoBoxNoti = false;

		IsPushAll = true;
		IsPushNotify = true;
		IsPushNight = false;
		IsPushGame = false;


		fVolume_BGM = 1.0f;
		fVolume_EFFECT = 1.0f;
		fVolume_COMMENTARY = 1.0f;
		fVolume_CHEERSONG = 1.0f;

		IsBGM = true;
		IsEFFECT = true;
		IsCOMMENTARY = true;
		IsCHEERSONG = true;

		nSkinID = 0;
		nSkinTime = 0;

		isChampUnearnedWin = false;
		isChampRoundUpdate = false;
		isMissionGuideOpen = false;

		pitcherBatterControlType = PITCHER_BATTER_CONTROL_TYPE.Classic;

		// Runs before LoadSetting and only when the GraphicSetting key is missing, so a stored
		// choice is kept. The write itself triggers the first LoadSetting pass.
		if (!PlayerPrefs.HasKey(SettingType.GraphicSetting.ToString()))
			UpdateSetting(SettingType.GraphicSetting, (int)graphic);

		LoadSetting();

        // Each of these two writes reruns LoadSetting. They record the screen size before
        // SetResolution below changes it, and they overwrite the stored size on every launch.
        UpdateSetting(SettingType.OriginalWidth, Screen.width);
		UpdateSetting(SettingType.OriginalHeight, Screen.height);

		int width = Screen.width;
		int height = Screen.height;

		// Scales to a fixed height of 720 and keeps the aspect ratio, with integer division
		// truncating the width. Example: a 2400x1080 screen gives 2400*720/1080 = 1600, so
		// 1600x720, and 2340x1080 gives 1560x720. When the flag is off, the native size is kept.
		if ( UseGameResolution ) {
			width = Screen.width * 720 / Screen.height;
			height = 720;
		}

		// The third argument requests full-screen mode for both the scaled size and the native
		// size.
		Screen.SetResolution( width, height, true);

		//해상도 갱신...
		Canvas.ForceUpdateCanvases();
	}

	/// <summary>
	/// 저장 항목에 따른 유저 세팅 참조
	/// </summary>
	public static GraphicQuality GetSetting_Quality( SettingType t)
	{
		// Accepts only the three quality keys. It reads the int through GetSetting_Int and casts
		// it without a range check, so whatever number was stored comes back as a GraphicQuality
		// value. Any other type logs an error and returns Low.
		switch (t)
		{
			case SettingType.GraphicQuality:
				return (GraphicQuality)GetSetting_Int(t);
			case SettingType.StadiumQuality:
				return (GraphicQuality)GetSetting_Int(t);
			case SettingType.PartsQuality:
				return (GraphicQuality)GetSetting_Int(t);
			default:
				Debug.LogErrorFormat("잘못된 형식으로 참조 : {0}", t);
				return GraphicQuality.Low;
		}
	}
	/// <summary>
	/// Returns the in-memory value, never PlayerPrefs, so it reflects storage as of the last
	/// LoadSetting pass. Enum-backed settings come back as their numbers: FrameRate gives 60 by
	/// default and GraphicSetting HIGH gives 2. An unhandled type logs an error and returns -1.
	/// </summary>
	public static int GetSetting_Int( SettingType t)
	{
		switch (t)
		{
			case SettingType.GraphicQuality:
				return (int)gQuality;
			case SettingType.FrameRate:
				return framerate;
			case SettingType.Language:
				return (int)Language;
			case SettingType.NameLanguage:
				return (int)Name_Language;
			case SettingType.StadiumQuality:
				return gStadiumQuality;
			case SettingType.PartsQuality:
				return gPartsQuality;
			case SettingType.TouchSens:
				return touchSens;
			
			case SettingType.ShadowType:
				return (int)shadow;
			case SettingType.MipMap:
				return (int)mipmap;
			case SettingType.QualitySetting:
				return (int)quality;
            case SettingType.GraphicSetting:
                return (int)graphic;
			case SettingType.SkinID:
				return nSkinID;
			case SettingType.SkinTime:
				return nSkinTime;
			case SettingType.MyClub_ConditionBox:
				return myClub_ConditionClose;
			case SettingType.OriginalWidth:
				return originalWidth;
			case SettingType.OriginalHeight:
				return originalHeight;
			case SettingType.PB_ControlType:
				return (int)pitcherBatterControlType;
			default:
				Debug.LogErrorFormat("잘못된 형식으로 참조 : {0}", t);
				return -1;
		}
     
	}
	/// <summary>
	/// An unhandled type logs an error and returns -1.0f. The four volumes default to 1.0f in
	/// Initialize.
	/// </summary>
	public static float GetSetting_Float( SettingType t)
	{
		switch (t) {
			case SettingType.Volume_BGM:
				return fVolume_BGM;
			case SettingType.Volume_EFFECT:
				return fVolume_EFFECT;
			case SettingType.Volume_COMMENTARY:
				return fVolume_COMMENTARY;
			case SettingType.Volume_CHEERSONG:
				return fVolume_CHEERSONG;
			default:
				Debug.LogErrorFormat("잘못된 형식으로 참조 : {0}", t);
				return -1.0f;
		}
	}
	/// <summary>
	/// An unhandled type logs an error and returns false, which the caller cannot tell apart from a
	/// real false. Only the log shows the difference.
	/// </summary>
	public static bool GetSetting_Bool( SettingType t)
	{
		switch (t) {
			case SettingType.Play_BGM:
				return IsBGM;
			case SettingType.Play_EFFECT:
				return IsEFFECT;
			case SettingType.Play_COMMENTARY:
				return IsCOMMENTARY;
			case SettingType.Play_CHEERSONG:
				return IsCHEERSONG;
			case SettingType.RealTimeShadowDrawing:
				return IsRealTimeShadowDrawing;
			case SettingType.PlaneShadowDrawing:
				return IsPlaneShadowDrawing;
			case SettingType.NameCard:
				return IsNameCard;
			case SettingType.StadiumDisplay:
				return IsStadiumDisplay;
			case SettingType.StadiumDayNight:
				return IsStadiumDayNight;
			case SettingType.StadiumClock:
				return IsStadiumClock;
			case SettingType.SkyBox:
				return IsSkyBox;
			case SettingType.Lensflare:
				return IsLensflare;
			case SettingType.RunnerEffect:
				return IsRunnerEffect;
			case SettingType.GameResolution:
				return UseGameResolution;
			case SettingType.FPS_DISPLAY:
				return IsFPSDisplay;
			case SettingType.Vibrate:
				return IsVibrate;

			case SettingType.PlayOptionAutoTracking:
				return IsPlayOptionAutoTracking;
			case SettingType.PlayOptionCatcherLead:
				return IsPlayOptionCatcherLead;
			case SettingType.PlayOptionAutoDefense:
				return IsPlayOptionAutoDefense;
			case SettingType.PlayOptionAutoRunning:
				return IsPlayOptionAutoRunning;
			case SettingType.PlayOptionAutoDefShift:
				return IsPlayOptionAutoDefShift;

			case SettingType.FirstStart:
				return IsFirstExec;
			case SettingType.EmoticonOnOff:
				return IsEmoticonOnOff;

			case SettingType.PushAll:
				return IsPushAll;
			case SettingType.PushNotify:
				return IsPushNotify;
			case SettingType.PushNight:
				return IsPushNight;
			case SettingType.PushGame:
				return IsPushGame;

			case SettingType.LeagueStart:
				return IsLeagueStart;
			case SettingType.Camera_Bloom:
				return isBLOOM;
			case SettingType.Camera_ColorGrading:
				return isLUT;
			case SettingType.Camera_DOF:
				return isDOF;
			case SettingType.UserInfoBoxNoti:
				return isUserInfoBoxNoti;
			case SettingType.ChampUnearnedWin:
				return isChampUnearnedWin;
			case SettingType.ChampRoundUpdate:
				return isChampRoundUpdate;
			case SettingType.MissionGuideOpen:
				return isMissionGuideOpen;
			case SettingType.Ingame_Speed_3X:
				return isInGameSpeed3X;
			default:
				Debug.LogErrorFormat("잘못된 형식으로 참조 : {0}", t);
				return false;
		}
	}
	public static System.String GetSetting_String( SettingType t)
	{
		return System.String.Empty;
	}

	/// <summary>
	/// 값을 참조하는 Static 구간의 값을 갱신 하고, PlayerPref 갱신 하는 부분
	/// </summary>
	public static void UpdateSetting( SettingType t, int nValue)
	{
		PlayerPrefs.SetInt(t.ToString(), nValue);
		LoadSetting();
	}
	/// <summary>
	/// Follows the same write-then-reload cycle as the int overload, but stores the value with
	/// SetFloat, so it is read back with GetFloat in FindSettingFloat.
	/// </summary>
	public static void UpdateSetting( SettingType t, float fValue)
	{
		PlayerPrefs.SetFloat(t.ToString(), fValue);
		LoadSetting();
	}
	/// <summary>
	/// Booleans are stored as the int 1 or 0. The readers treat any nonzero int as true.
	/// </summary>
	public static void UpdateSetting( SettingType t, bool bActive)
	{
		PlayerPrefs.SetInt(t.ToString(), (bActive) ? 1 : 0);
		LoadSetting();
	}
	/// <summary>
	/// LoadSetting reads no string key, so the reload here only refreshes the other settings.
	/// </summary>
	public static void UpdateSetting( SettingType t, string strValue)
	{
		PlayerPrefs.SetString(t.ToString(), strValue);
		LoadSetting();
	}

	/// <summary>
	/// Each Find*Setting call that takes a default either reads an existing key into its member or,
	/// when the key is absent, writes the default through UpdateSetting. That write calls
	/// LoadSetting again from the top before this pass continues. On a first run with no keys, the
	/// passes nest one level deeper for each missing key. Each nested pass finds the keys written
	/// so far, so the nesting stops once every key exists.
	/// </summary>
	private static void LoadSetting()
	{
		bool bRet = false;

		int nRet = 0;

		#region Special
		if ( FindSettingBool( SettingType.PlayOptionAutoTracking, IsPlayOptionAutoTracking, out bRet))
		{
			IsPlayOptionAutoTracking = bRet;
		}
		// The default written here is the constant true, not the current member, so a missing key
		// is always stored as true. This pass then leaves the member alone, but the nested pass
		// started by the write has already read the stored true back into it.
		if ( FindSettingBool( SettingType.PlayOptionCatcherLead, true, out bRet))
		{
			IsPlayOptionCatcherLead = bRet;
		}
		if ( FindSettingBool( SettingType.PlayOptionAutoDefense, IsPlayOptionAutoDefense, out bRet))
		{
			IsPlayOptionAutoDefense = bRet;
		}
		if ( FindSettingBool( SettingType.PlayOptionAutoRunning, IsPlayOptionAutoRunning, out bRet))
		{
			IsPlayOptionAutoRunning = bRet;
		}
		if ( FindSettingBool( SettingType.PlayOptionAutoDefShift, IsPlayOptionAutoDefShift, out bRet))
		{
			IsPlayOptionAutoDefShift = bRet;
		}

		if ( FindSettingBool( SettingType.RealTimeShadowDrawing, IsRealTimeShadowDrawing, out bRet))
		{
			IsRealTimeShadowDrawing = bRet;
		}
		if ( FindSettingBool( SettingType.PlaneShadowDrawing, IsPlaneShadowDrawing, out bRet))
		{
			IsPlaneShadowDrawing = bRet;
		}
		if ( FindSettingBool( SettingType.NameCard, IsNameCard, out bRet))
		{
			IsNameCard = bRet;
		}
		if ( FindSettingBool( SettingType.StadiumDisplay, IsStadiumDisplay, out bRet))
		{
			IsStadiumDisplay = bRet;
		}
		if ( FindSettingBool( SettingType.StadiumDayNight, IsStadiumDayNight, out bRet))
		{
			IsStadiumDayNight = bRet;
		}
		if ( FindSettingBool( SettingType.StadiumClock, IsStadiumClock, out bRet))
		{
			IsStadiumClock = bRet;
		}
		if ( FindSettingBool( SettingType.SkyBox, IsSkyBox, out bRet))
		{
			IsSkyBox = bRet;
		}
		if ( FindSettingBool( SettingType.Lensflare, IsLensflare, out bRet))
		{
			IsLensflare = bRet;
		}
		if ( FindSettingBool( SettingType.RunnerEffect, IsRunnerEffect, out bRet))
		{
			IsRunnerEffect = bRet;
		}
		if ( FindSettingBool( SettingType.GameResolution, UseGameResolution, out bRet))
		{
			UseGameResolution = bRet;
		}
		if ( FindSettingBool( SettingType.FPS_DISPLAY, IsFPSDisplay, out bRet))
		{
			IsFPSDisplay = bRet;
		}
		if ( FindSettingBool( SettingType.Vibrate, IsVibrate, out bRet))
		{
			IsVibrate = bRet;
		}
		if ( FindSettingBool( SettingType.FirstStart, IsFirstExec, out bRet))
		{
			IsFirstExec = bRet;
		}
		if ( FindSettingBool( SettingType.EmoticonOnOff, IsEmoticonOnOff, out bRet))
		{
			IsEmoticonOnOff = bRet;
		}
		if( FindSettingBool(SettingType.PushAll, IsPushAll, out bRet))
		{
			IsPushAll = bRet;
		}
		if ( FindSettingBool( SettingType.PushGame, IsPushGame, out bRet))
		{
			IsPushGame = bRet;
		}
		if ( FindSettingBool( SettingType.PushNight, IsPushNight, out bRet))
		{
			IsPushNight = bRet;
		}
		if ( FindSettingBool( SettingType.PushNotify, IsPushNotify, out bRet))
		{
			IsPushNotify = bRet;
		}

		if ( FindSettingBool( SettingType.Play_BGM, IsBGM, out bRet))
		{
			IsBGM = bRet;
		}
		if ( FindSettingBool( SettingType.Play_EFFECT, IsEFFECT, out bRet))
		{
			IsEFFECT = bRet;
		}
		if ( FindSettingBool( SettingType.Play_COMMENTARY, IsCOMMENTARY, out bRet))
		{
			IsCOMMENTARY = bRet;
		}
		if ( FindSettingBool( SettingType.Play_CHEERSONG, IsCHEERSONG, out bRet))
		{
			IsCHEERSONG = bRet;
		}

		if ( FindSettingBool( SettingType.Camera_Bloom, isBLOOM, out bRet))
		{
			isBLOOM = bRet;
		}
		if ( FindSettingBool( SettingType.Camera_ColorGrading, isLUT, out bRet))
		{
			isLUT = bRet;
		}
		if ( FindSettingBool( SettingType.Camera_DOF, isDOF, out bRet))
		{
			isDOF = bRet;
		}

		if ( FindSettingBool( SettingType.LeagueStart, IsLeagueStart, out bRet))
		{
			IsLeagueStart = bRet;
		}

		if ( FindSettingBool( SettingType.UserInfoBoxNoti, isUserInfoBoxNoti, out bRet))
		{
			isUserInfoBoxNoti = bRet;
		}

        if (FindSettingBool(SettingType.ChampUnearnedWin, isChampUnearnedWin, out bRet)) {
            isChampUnearnedWin = bRet;
        }
		if ( FindSettingBool( SettingType.ChampRoundUpdate, isChampRoundUpdate, out bRet))
		{
			isChampRoundUpdate = bRet;
		}

        if (FindSettingBool( SettingType.MissionGuideOpen, isMissionGuideOpen, out bRet))
        {
            isMissionGuideOpen = bRet;
        }
        if (FindSettingBool( SettingType.Ingame_Speed_3X, isInGameSpeed3X, out bRet))
        {
            isInGameSpeed3X = bRet;
        }

        #endregion

        #region int
        if (FindSettingInt(SettingType.SkinID, nSkinID, out nRet))
		{
			nSkinID = nRet;
		}
		if (FindSettingInt(SettingType.SkinTime, nSkinTime, out nRet))
		{
			nSkinTime = nRet;
		}

		if (FindSettingInt(SettingType.GraphicQuality, (int)gQuality, out nRet))
		{
			gQuality = (GraphicQuality)nRet;
		}
		if ( FindSettingInt( SettingType.FrameRate, framerate, out nRet))
		{
			framerate = nRet;
		}
		if ( FindSettingInt( SettingType.Language, (int)Language, out nRet))
		{
			Language = (LANGUAGE)nRet;
		}
		if( FindSettingInt(SettingType.NameLanguage, (int)Name_Language, out nRet))
		{
			Name_Language = (LANGUAGE)nRet;
		}
		if ( FindSettingInt( SettingType.StadiumQuality, gStadiumQuality, out nRet))
		{
			gStadiumQuality = nRet;
		}
		if ( FindSettingInt( SettingType.PartsQuality, gPartsQuality, out nRet))
		{
			gPartsQuality = nRet;
		}
		if( FindSettingInt(SettingType.TouchSens, touchSens, out nRet))
		{
			touchSens = nRet;
		}
		if ( FindSettingInt( SettingType.ShadowType, (int)shadow, out nRet))
		{
			shadow = (SHADOW)nRet;
		}
		if ( FindSettingInt( SettingType.MipMap, (int)mipmap, out nRet))
		{
			mipmap = (MIPMAP)nRet;
		}
		if ( FindSettingInt( SettingType.QualitySetting, (int)quality, out nRet))
		{
			quality = (QUALITY)nRet;
			// Runs only when the key already exists. On a first run, the write inside
			// FindSettingInt starts a nested pass that reaches this branch and applies the level
			// there.
			QualitySettings.SetQualityLevel(nRet);
		}
		if (FindSettingInt(SettingType.GraphicSetting, (int)graphic, out nRet))
		{
            graphic = (GRAPHIC)nRet;
			// Like the quality level, the tier is applied only from a stored key, so it is applied
			// again on every pass, including passes caused by unrelated writes.
			Graphics.activeTier = (UnityEngine.Rendering.GraphicsTier)nRet;
		}

		// Initialize does not reset this member, so on a first run the default written is its
		// starting value of 0.
		if( FindSettingInt( SettingType.MyClub_ConditionBox, myClub_ConditionClose, out nRet))
		{
			myClub_ConditionClose = nRet;
		}
		if (FindSettingInt(SettingType.OriginalWidth, originalWidth, out nRet))
		{
			originalWidth = nRet;
		}
		if (FindSettingInt(SettingType.OriginalHeight, originalHeight, out nRet))
		{
			originalHeight = nRet;
		}
		if (FindSettingInt(SettingType.PB_ControlType, (int)pitcherBatterControlType, out nRet))
		{
			pitcherBatterControlType = (PITCHER_BATTER_CONTROL_TYPE)nRet;
		}
		#endregion

		float fRet = 0.0f;
		if ( FindSettingFloat( SettingType.Volume_BGM, fVolume_BGM, out fRet))
		{
			fVolume_BGM = fRet;
		}
		if ( FindSettingFloat( SettingType.Volume_EFFECT, fVolume_EFFECT, out fRet))
		{
			fVolume_EFFECT = fRet;
		}
		if ( FindSettingFloat( SettingType.Volume_COMMENTARY, fVolume_COMMENTARY, out fRet))
		{
			fVolume_COMMENTARY = fRet;
		}
		if ( FindSettingFloat( SettingType.Volume_CHEERSONG, fVolume_CHEERSONG, out fRet))
		{
			fVolume_CHEERSONG = fRet;
		}

		// Placed after all the reads, so every pass pushes the loaded framerate to Unity. A
		// sleepTimeout of -1 is SleepTimeout.NeverSleep, which keeps the screen from dimming.
		Application.targetFrameRate = framerate;
		Screen.sleepTimeout = -1;

		// Refreshed on every pass, so a change to FPS_DISPLAY through UpdateSetting shows up
		// without any further call.
		FPSDisplay.isShow = IsFPSDisplay;
	}

	/// <summary>
	/// Returns true with the stored value when the key exists. Otherwise it persists initValue,
	/// which reruns LoadSetting, and returns false with bRet set to false rather than initValue.
	/// Callers must check the return value before using bRet.
	/// </summary>
	public static bool FindSettingBool( SettingType type, bool initValue, out bool bRet)
	{
		bRet = false;
		if( PlayerPrefs.HasKey( type.ToString()))
		{
			bRet = ( (PlayerPrefs.GetInt( type.ToString()) == 0) ? false : true);
			return true;
		}

		UpdateSetting( type, initValue);
		return false;
	}

	/// <summary>
	/// Has the same contract as the bool form: false means the key was absent and initValue has
	/// just been written, and nRet is then 0 rather than initValue.
	/// </summary>
	public static bool FindSettingInt( SettingType type, int initValue, out int nRet)
	{
		nRet = 0;
		if( PlayerPrefs.HasKey( type.ToString()))
		{
			nRet = PlayerPrefs.GetInt( type.ToString());
			return true;
		}

		UpdateSetting( type, initValue);
		return false;
	}

	/// <summary>
	/// When the key is missing, this writes initValue through the float overload, reruns
	/// LoadSetting and returns false with fRet at 0.0f.
	/// </summary>
	public static bool FindSettingFloat( SettingType type, float initValue, out float fRet)
	{
		fRet = 0.0f;
		if( PlayerPrefs.HasKey( type.ToString()))
		{
			fRet = PlayerPrefs.GetFloat( type.ToString());
			return true;
		}

		UpdateSetting( type, initValue);
		return false;
	}
	/// <summary>
	/// When the key is missing, this writes initValue through the string overload of UpdateSetting,
	/// which reruns LoadSetting, and returns false with strRet left null.
	/// </summary>
	public static bool FindSettingStrong( SettingType type, string initValue, out string strRet)
	{
		strRet = null;
		if( PlayerPrefs.HasKey( type.ToString()))
		{
			strRet = PlayerPrefs.GetString( type.ToString());
			return true;
		}

		UpdateSetting( type, initValue);
		return false;
	}
	/// <summary>
	/// A read-only variant: a missing key returns false without writing anything or reloading.
	/// </summary>
	public static bool FindSettingBool( SettingType type, out bool bRet)
	{
		bRet = false;
		if( PlayerPrefs.HasKey( type.ToString()))
		{
			bRet = ( (PlayerPrefs.GetInt( type.ToString()) == 0) ? false : true);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Read-only. A missing key gives false and nRet 0, and nothing is written.
	/// </summary>
	public static bool FindSettingInt( SettingType type, out int nRet)
	{
		nRet = 0;
		if( PlayerPrefs.HasKey( type.ToString()))
		{
			nRet = PlayerPrefs.GetInt( type.ToString());
			return true;
		}
		return false;
	}

	/// <summary>
	/// Read-only. A missing key gives false and fRet 0.0f, and nothing is written.
	/// </summary>
	public static bool FindSettingFloat( SettingType type, out float fRet)
	{
		fRet = 0.0f;
		if( PlayerPrefs.HasKey( type.ToString()))
		{
			fRet = PlayerPrefs.GetFloat( type.ToString());
			return true;
		}
		return false;
	}
	/// <summary>
	/// Read-only. A missing key gives false and strRet null, and nothing is written.
	/// </summary>
	public static bool FindSettingStrong( SettingType type, out string strRet)
	{
		strRet = null;
		if( PlayerPrefs.HasKey( type.ToString()))
		{
			strRet = PlayerPrefs.GetString( type.ToString());
			return true;
		}
		return false;
	}

    #region hit ball event 시점 저장
    /// <summary>
    /// Stores one hit event under keys built from code plus a fixed suffix, so each code has its
    /// own slot and a later call with the same code overwrites it. Unlike UpdateSetting, this does
    /// not rerun LoadSetting.
    /// </summary>
    public static void UpdateHitBall(string code, int cardTID, Vector3 hitPos, float LHValue, float LRValue, float hitForce )
	{
		PlayerPrefs.SetInt( code + "HitBall_cardTID", cardTID);

		PlayerPrefs.SetFloat( code + "HitBall_hitPosX", hitPos.x);
		PlayerPrefs.SetFloat( code + "HitBall_hitPosY", hitPos.y);
		PlayerPrefs.SetFloat( code + "HitBall_hitPosZ", hitPos.z);

		PlayerPrefs.SetFloat( code + "HitBall_LHValue", LHValue);
		PlayerPrefs.SetFloat( code + "HitBall_LRValue", LRValue);
		PlayerPrefs.SetFloat( code + "HitBall_hitForce", hitForce);
	}

	/// <summary>
	/// Returns 0 when nothing was stored for code, which is the same value a stored card id of 0
	/// would give.
	/// </summary>
	public static int FindBatterCardTID( string code ) 
	{
		if (PlayerPrefs.HasKey(code + "HitBall_cardTID") == false)
		{
			return 0;
		}
		return PlayerPrefs.GetInt( code + "HitBall_cardTID");
	}


	/// <summary>
	/// Checks only the X key and relies on UpdateHitBall having written the other keys together
	/// with it. PlayerPrefs.GetFloat yields 0 for any of them that is missing. On false, the ref
	/// arguments are left untouched.
	/// </summary>
	public static bool FindHitBall(string code, ref Vector3 hitPos, ref float LHValue, ref float LRValue, ref float hitForce )
	{
		if( PlayerPrefs.HasKey( code + "HitBall_hitPosX") == false )
		{
			return false;
		}

		hitPos.x = PlayerPrefs.GetFloat( code + "HitBall_hitPosX");
		hitPos.y = PlayerPrefs.GetFloat( code + "HitBall_hitPosY");
		hitPos.z = PlayerPrefs.GetFloat( code + "HitBall_hitPosZ");

		LHValue = PlayerPrefs.GetFloat( code + "HitBall_LHValue");
		LRValue = PlayerPrefs.GetFloat( code + "HitBall_LRValue");

		hitForce = PlayerPrefs.GetFloat( code + "HitBall_hitForce");

		return true;
	}
	#endregion

	/// <summary>
	/// Reads the cached IsVibrate, so it follows the Vibrate key as of the last LoadSetting pass.
	/// </summary>
	public static void PlayVibrate()
	{
		if(IsVibrate)
		{
			Handheld.Vibrate();
		}
	}

	/// <summary>
	/// The public setters in this class (gQuality, shadow, mipmap, quality, graphic, the camera
	/// flags, isMissionGuideOpen, isInGameSpeed3X and pitcherBatterControlType) change memory only.
	/// The next LoadSetting pass, which any UpdateSetting call runs, replaces them with the stored
	/// values, so a change that must last has to go through UpdateSetting.
	/// </summary>
	public static GraphicQuality gQuality;
	/// <summary>
	/// Only Initialize and LoadSetting assign this, so outside code changes it through
	/// UpdateSetting with SettingType.Language.
	/// </summary>
	public static LANGUAGE Language
	{
		get;
		private set;
	}
	public static LANGUAGE Name_Language
	{
		get;
		private set;
	}
	public static int gStadiumQuality
	{
		get;
		private set;
	}
	public static int gPartsQuality
	{
		get;
		private set;
	}
	public static int framerate
	{
		get;
		private set;
	}
	/// <summary>
	/// A runtime flag with no key: LoadSetting never touches it, and Initialize resets it to false.
	/// </summary>
	public static bool IsAutoPlaying;

	/// <summary>
	/// Private setter, so outside code changes it through UpdateSetting with SettingType.SkinID.
	/// </summary>
	public static int nSkinID
	{
		get;
		private set;
	}
	public static int nSkinTime
	{
		get;
		private set;
	}

	/// <summary>
	/// Outside code reads this only through GetSetting_Int with SettingType.MyClub_ConditionBox.
	/// </summary>
	private static int myClub_ConditionClose
	{
		get;
		set;
	}

	/// <summary>
	/// Defaults to 30 in Initialize. Outside code reads it through GetSetting_Int with
	/// SettingType.TouchSens and changes it only through UpdateSetting.
	/// </summary>
	private static int touchSens
	{
		get;
		set;
	}

	public static SHADOW shadow
	{
		get;
		set;
	}
	public static MIPMAP mipmap
	{
		get;
		set;
	}
	public static QUALITY quality
	{
		get;
		set;
	}
	public static GRAPHIC graphic
	{
		get;
		set;
	}
	/// <summary>
	/// Holds the screen width that Initialize records before it changes the resolution. It is
	/// exposed through GetSetting_Int.
	/// </summary>
	private static int originalWidth
	{
		get;
		set;
	}
	private static int originalHeight
	{
		get;
		set;
	}

	private static bool IsRealTimeShadowDrawing
	{
		get;
		set;
	}
	private static bool IsPlaneShadowDrawing
	{
		get;
		set;
	}
	private static bool IsNameCard
	{
		get;
		set;
	}
	private static bool IsStadiumDisplay
	{
		get;
		set;
	}
	private static bool IsStadiumDayNight
	{
		get;
		set;
	}
	private static bool IsStadiumClock
	{
		get;
		set;
	}
	private static bool IsSkyBox
	{
		get;
		set;
	}
	private static bool IsLensflare
	{
		get;
		set;
	}
	private static bool IsRunnerEffect
	{
		get;
		set;
	}
	/// <summary>
	/// When true, Initialize scales the screen to a height of 720. A change only affects the
	/// resolution the next time Initialize runs.
	/// </summary>
	private static bool UseGameResolution
	{
		get;
		set;
	}
	private static bool IsFPSDisplay
	{
		get;
		set;
	}
	private static bool IsVibrate
	{
		get;
		set;
	}

	private static bool IsPlayOptionAutoTracking
	{
		get;
		set;
	}
	private static bool IsPlayOptionCatcherLead
	{
		get;
		set;
	}
	private static bool IsPlayOptionAutoDefense
	{
		get;
		set;
	}
	private static bool IsPlayOptionAutoRunning
	{
		get;
		set;
	}
	private static bool IsPlayOptionAutoDefShift
	{
		get;
		set;
	}
	private static bool IsFirstExec
	{
		get;
		set;
	}
	private static bool IsEmoticonOnOff
	{
		get;
		set;
	}
	private static bool IsLeagueStart
	{
		get;
		set;
	}

	#region Sound
	private static bool IsBGM
	{
		get;
		set;
	}
	private static bool IsEFFECT
	{
		get;
		set;
	}
	private static bool IsCOMMENTARY
	{
		get;
		set;
	}
	private static bool IsCHEERSONG
	{
		get;
		set;
	}
	#endregion
	#region PUSH
	private static bool IsPushAll
	{
		get;
		set;
	}
	private static bool IsPushNotify
	{
		get;
		set;
	}
	private static bool IsPushNight
	{
		get;
		set;
	}
	private static bool IsPushGame
	{
		get;
		set;
	}
	#endregion
	#region camera
	public static bool isBLOOM
	{
		get;
		set;
	}
	public static bool isLUT
	{
		get;
		set;
	}
	public static bool isDOF
	{
		get;
		set;
	}
	#endregion

	private static bool isUserInfoBoxNoti
	{
		get;
		set;
	}

	#region 챔피언스리그
	/// <summary>
	/// Private setter: only Initialize and LoadSetting assign this, so outside code changes it
	/// through UpdateSetting with SettingType.ChampUnearnedWin.
	/// </summary>
	public static bool isChampUnearnedWin
	{
		get;
		private set;
	}
    #region 라운드 업데이트 정보
	public static bool isChampRoundUpdate
	{
		get;
		private set;
	}
	#endregion
	#endregion


	#region 미션 가이드 오픈
	public static bool isMissionGuideOpen
	{
		get;
		set;
	}
	#endregion


	#region 인게임 3배 빠르게
	public static bool isInGameSpeed3X
	{
		get;
		set;
	}
	#endregion
	private static float fVolume_BGM
	{
		get;
		set;
	}
	private static float fVolume_EFFECT
	{
		get;
		set;
	}
	private static float fVolume_COMMENTARY
	{
		get;
		set;
	}
	private static float fVolume_CHEERSONG
	{
		get;
		set;
	}
	/// <summary>
	/// Has no key of its own and simply returns the EFFECT volume.
	/// </summary>
	private static float fVolume_UI
	{
		get => fVolume_EFFECT;
	}
	public static UnityEngine.Resolution deviceResolution
	{
		get;set;
	}

	/// <summary>
	/// Persisted under the PB_ControlType key as the enum's number: Classic is 0 and New is 1.
	/// </summary>
	public static PITCHER_BATTER_CONTROL_TYPE pitcherBatterControlType
	{
		get;set;
	}
}
