/*
 * Drives an options popup whose sliders, toggles and dropdowns write straight into GameSetting as
 * the user changes them, so edits take effect live rather than on confirm. Open shows the popup,
 * snapshots the current settings into the backUp fields, pushes the stored settings into the
 * widgets through Apply, and then stores the caller's callback. Init registers every widget
 * listener once. RefreshInterconnect rebuilds the account section from the platform SDK user, both
 * on open and after an account-link login finishes. Apply and Close only hide the popup; Cancel is
 * the one place that writes the snapshot back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class OptionUI : UIBase
{
    /// <summary>
    /// Set by Open after the widgets are filled, invoked once per OnClickApply, and dropped by
    /// Clear.
    /// </summary>
    System.Action onClickApply = null;

    [SerializeField] PopupFrameUI uiFrame;
    [SerializeField] UnitStringUI stringUIs;

    [SerializeField] ToggleEx tg_Sound;
    [SerializeField] ToggleEx tg_ETC;

    // Sound
    [SerializeField] Slider sd_BGM;
    [SerializeField] Slider sd_Effect;
    [SerializeField] Slider sd_Commantary;
    [SerializeField] Slider sd_CheerSong;
    [SerializeField] Toggle tg_BGM;
    [SerializeField] Toggle tg_Effect;
    [SerializeField] Toggle tg_Commantary;
    [SerializeField] Toggle tg_CheerSong;

    // Graphic
    [SerializeField] Toggle tg_GameResolution;
    [SerializeField] Toggle tg_BPUI_V2;
    [SerializeField] Toggle tg_FPS;
    [SerializeField] Toggle tg_camera_bloom;
    [SerializeField] Toggle tg_camera_lut;
    [SerializeField] Toggle tg_camera_dof;
    [SerializeField] Toggle tg_speed3X;

    [SerializeField] Dropdown dd_ShadowQuailty;
    [SerializeField] Dropdown dd_quality;
    [SerializeField] Dropdown dd_graphic;

    // Play
    [SerializeField] Toggle tg_AutoTracking;
    [SerializeField] Toggle tg_AutoDefense;
    [SerializeField] Toggle tg_AutoRun;
    [SerializeField] Toggle tg_CatcherLead;
    [SerializeField] Toggle tg_Vibrate;
    [SerializeField] Slider sd_TouchSens;
    [SerializeField] Text txt_TouchSens;

    // Etc
    [SerializeField] Button btnGoogle;
    [SerializeField] Button btnFacebook;
	[SerializeField] Button btnLogout;
    [SerializeField] Button btnLogViewer;

    [SerializeField] Image imgGoogle;
    [SerializeField] Image imgFacebook;
    [SerializeField] Text txtID;
    [SerializeField] Text txtGoogle;
    [SerializeField] Text txtFacebook;

    [SerializeField] Toggle tg_PushAll;
    [SerializeField] Toggle tg_PushNight;

    [SerializeField] Text txtResolution;

    /// <summary>
    /// Each of these three properties returns false whatever the platform user's state.
    /// </summary>
    public bool IsInterConnectGoogle { get { return false; } }
    public bool IsInterConnectFacebook { get { return false; } }
    public bool IsLogin { get { return false; } }

    /// <summary>
    /// Registers listeners and builds the dropdown entries; widget values are filled later by
    /// Apply. Running it twice would add each listener and dropdown entry again.
    /// </summary>
    public override void Init()
    {
        if (uiFrame != null)
            uiFrame.Init();

        InitSound();
        InitGraphic();
        InitEtc();
        InitStrings();
        // Reads the monitor's reported resolution; OnGameResolution blanks this text after any
        // change.
        this.txtResolution.text = string.Format(@"Current Resolution is {0} * {1}", UnityEngine.Screen.currentResolution.width, UnityEngine.Screen.currentResolution.height);
    }

    /// <summary>
    /// Drops the apply callback so a later OnClickApply cannot invoke a callback from an earlier
    /// Open.
    /// </summary>
    public override void Clear()
    {
        onClickApply = null;
    }

    /// <summary>
    /// Treated like a Close click: the popup hides with the cancel sound, and true is reported to
    /// the caller.
    /// </summary>
    public override bool Shuts()
    {
        OnClickClose();
        return true;
    }

    /// <summary>
    /// Returns null when MainUI produces no instance; the caller's callback is then never stored.
    /// </summary>
    public static OptionUI Open(System.Action callBackApply)
    {
        var optionUI = MainUI.ActiveUI<OptionUI>(UI.OptionUI, new UIResc("In_Common", "BoxUI", "DummyOptionUI"), 950, true, false);
        if (null != optionUI)
        {
            // Must run before Apply, because Apply's writes to the widgets can fire listeners that
            // overwrite GameSetting, and TouchSens can be rewritten as well.
            optionUI.BackUp();

            // Assigning through isOn, value and the dropdown value raises onValueChanged whenever
            // the value differs, so any listeners already registered write the same values back
            // into GameSetting.
            optionUI.Apply();

            // Assigned last, so nothing triggered during Apply can reach the new callback.
            optionUI.onClickApply = callBackApply;
        }
        return optionUI;
    }

    /// <summary>
    /// Snapshot filled by BackUp and written back by Cancel; the values stay stale until the next
    /// Open.
    /// </summary>
    float backUpBGMVolume;
    float backUpEffectVolume;
    float backUpCommantaryVolume;
    float backUpCheerSongVolume;
    bool backUpIsBGM;
    bool backUpIsEffect;
    bool backUpIsCommantary;
    bool backUpIsCheerSong;
    bool backUpRealTimeShadow;
    bool backUpPlaneShadow;
    bool backUpNameCard;
    bool backUpRunnerEffect;
    bool backUpGameResolution;
    int backUpBPUI_V2;
    bool backUpIngameSpeed3X;
    bool backUpStadiumDisplay;
    bool backUpStadiumDayNight;
    bool backUpStadiumClock;
    int backUpShadowQuality;
    int backUpMasterTextureLimit;
    bool backUpAutoTracking;
    bool backUpAutoDefense;
    bool backUpAutoRun;
    bool backUpCatcherLead;
    bool backUpVibrate;

    /// <summary>
    /// Reads each setting through the getter that matches its type, so Cancel can restore the
    /// values with the same types.
    /// </summary>
    void BackUp()
    {
        backUpBGMVolume = GameSetting.GetSetting_Float(SettingType.Volume_BGM);
        backUpEffectVolume = GameSetting.GetSetting_Float(SettingType.Volume_EFFECT);
        backUpCommantaryVolume = GameSetting.GetSetting_Float(SettingType.Volume_COMMENTARY);
        backUpCheerSongVolume = GameSetting.GetSetting_Float(SettingType.Volume_CHEERSONG);
        backUpIsBGM = GameSetting.GetSetting_Bool(SettingType.Play_BGM);
        backUpIsEffect = GameSetting.GetSetting_Bool(SettingType.Play_EFFECT);
        backUpIsCommantary = GameSetting.GetSetting_Bool(SettingType.Play_COMMENTARY);
        backUpIsCheerSong = GameSetting.GetSetting_Bool(SettingType.Play_CHEERSONG);
        backUpNameCard = GameSetting.GetSetting_Bool(SettingType.NameCard);
        backUpRunnerEffect = GameSetting.GetSetting_Bool(SettingType.RunnerEffect);
        backUpGameResolution = GameSetting.GetSetting_Bool(SettingType.GameResolution);
        // Stored as the raw int; the widget shows it as a toggle that is on only when the value is
        // 1.
        backUpBPUI_V2 = GameSetting.GetSetting_Int(SettingType.PB_ControlType);

        backUpIngameSpeed3X = GameSetting.GetSetting_Bool(SettingType.Ingame_Speed_3X);
        backUpStadiumDisplay = GameSetting.GetSetting_Bool(SettingType.StadiumDisplay);
        backUpStadiumDayNight = GameSetting.GetSetting_Bool(SettingType.StadiumDayNight);
        backUpStadiumClock = GameSetting.GetSetting_Bool(SettingType.StadiumClock);
        backUpShadowQuality = GameSetting.GetSetting_Int(SettingType.ShadowType);
        backUpMasterTextureLimit = GameSetting.GetSetting_Int(SettingType.MipMap);
        backUpAutoTracking = GameSetting.GetSetting_Bool(SettingType.PlayOptionAutoTracking);
        backUpAutoDefense = GameSetting.GetSetting_Bool(SettingType.PlayOptionAutoDefense);
        backUpAutoRun = GameSetting.GetSetting_Bool(SettingType.PlayOptionAutoRunning);
        backUpCatcherLead = GameSetting.GetSetting_Bool(SettingType.PlayOptionCatcherLead);
        backUpVibrate = GameSetting.GetSetting_Bool(SettingType.Vibrate);
    }

    Bit32Flag soundFlag = new Bit32Flag();
    /// <summary>
    /// Copies stored settings into the widgets and shows the Sound tab first; it does not read the
    /// backUp fields.
    /// </summary>
    void Apply()
    {
        tg_Sound.isOn = true;

        sd_BGM.value = GameSetting.GetSetting_Float(SettingType.Volume_BGM);
        sd_Effect.value = GameSetting.GetSetting_Float(SettingType.Volume_EFFECT);
        sd_Commantary.value = GameSetting.GetSetting_Float(SettingType.Volume_COMMENTARY);
        sd_CheerSong.value = GameSetting.GetSetting_Float(SettingType.Volume_CHEERSONG);

        tg_BGM.isOn = GameSetting.GetSetting_Bool(SettingType.Play_BGM);
        tg_Effect.isOn = GameSetting.GetSetting_Bool(SettingType.Play_EFFECT);
        tg_Commantary.isOn = GameSetting.GetSetting_Bool(SettingType.Play_COMMENTARY);
        tg_CheerSong.isOn = GameSetting.GetSetting_Bool(SettingType.Play_CHEERSONG);

        tg_GameResolution.isOn = GameSetting.GetSetting_Bool(SettingType.GameResolution);
        // Any stored value other than 1, including 2 or -1, leaves the toggle off.
        tg_BPUI_V2.isOn = (1 == GameSetting.GetSetting_Int(SettingType.PB_ControlType));

        tg_FPS.isOn = GameSetting.GetSetting_Bool(SettingType.FPS_DISPLAY);
        tg_speed3X.isOn = GameSetting.GetSetting_Bool(SettingType.Ingame_Speed_3X);
        tg_camera_bloom.isOn = GameSetting.GetSetting_Bool(SettingType.Camera_Bloom);
        tg_camera_lut.isOn = GameSetting.GetSetting_Bool(SettingType.Camera_ColorGrading);
        tg_camera_dof.isOn = GameSetting.GetSetting_Bool(SettingType.Camera_DOF);
        tg_AutoTracking.isOn = GameSetting.GetSetting_Bool(SettingType.PlayOptionAutoTracking);
        tg_AutoDefense.isOn = GameSetting.GetSetting_Bool(SettingType.PlayOptionAutoDefense);
        tg_AutoRun.isOn = GameSetting.GetSetting_Bool(SettingType.PlayOptionAutoRunning);
        tg_CatcherLead.isOn = GameSetting.GetSetting_Bool(SettingType.PlayOptionCatcherLead);
        tg_Vibrate.isOn = GameSetting.GetSetting_Bool(SettingType.Vibrate);

        dd_ShadowQuailty.value = GameSetting.GetSetting_Int(SettingType.ShadowType);
        dd_quality.value = GameSetting.GetSetting_Int(SettingType.QualitySetting);
        dd_graphic.value = GameSetting.GetSetting_Int(SettingType.GraphicSetting);

        tg_PushAll.isOn = GameSetting.GetSetting_Bool(SettingType.PushAll);
        tg_PushNight.isOn = GameSetting.GetSetting_Bool(SettingType.PushNight);

        // The control-type toggle can be changed only while no match manager exists, so it is
        // locked during a match.
        tg_BPUI_V2.interactable = (null == Match.Instance.gameMgr);

        // Keeps the toggle's colour in step with the interactable state set just above.
        ColorSetterUtil.SetColorSetter(tg_BPUI_V2, tg_BPUI_V2.IsInteractable() ? ColorSetter.State.Normal : ColorSetter.State.Disable);

        // A value of zero or less counts as unset and is replaced by a default of 30, which is
        // then read back so the slider shows what was actually stored.
        float touchSens = GameSetting.GetSetting_Int(SettingType.TouchSens);
        if (0 >= touchSens)
        {
            GameSetting.UpdateSetting(SettingType.TouchSens, 30);
            touchSens = GameSetting.GetSetting_Int(SettingType.TouchSens);
        }

        // Maps the 10..100 sensitivity range onto a 0..1 slider: 30 gives (30-10)/90 ≈ 0.222, 10
        // gives 0 and 100 gives 1. OnSliderTouchSens is the inverse of this formula.
        sd_TouchSens.value = (touchSens - 10) / 90f;
        txt_TouchSens.text = touchSens.ToString("0");

        RefreshInterconnect();
    }

    /// <summary>
    /// Volume and mute changes are saved immediately. Only BGM and effect changes are pushed to
    /// AppSound at once; commentary and cheer song changes are only stored.
    /// </summary>
    void InitSound()
    {
        sd_BGM.onValueChanged.AddListener(OnSlideBGM);
        sd_Effect.onValueChanged.AddListener(OnSlideEffect);
        sd_Commantary.onValueChanged.AddListener(OnSlideCommantary);
        sd_CheerSong.onValueChanged.AddListener(OnSlideCheerSong);

        tg_BGM.onValueChanged.AddListener(OnToggleBGM);
        tg_Effect.onValueChanged.AddListener(OnToggleEffect);
        tg_Commantary.onValueChanged.AddListener(OnToggleCommantary);
        tg_CheerSong.onValueChanged.AddListener(OnToggleCheerSong);
    }


    /// <summary>
    /// Dropdown indices are stored as is, so an entry's position in its list is its stored value:
    /// RealTime 0, Mesh 1, Plane 2.
    /// </summary>
    void InitGraphic()
    {
        List<string> list = new List<string>();
        list.Add("RealTime");
        list.Add("Mesh");
        list.Add("Plane");
        dd_ShadowQuailty.AddOptions(list);
        dd_ShadowQuailty.onValueChanged.AddListener(OnSelectShadowQuality);

        // The list is reused; without Clear, the quality dropdown would also get the shadow
        // entries.
        list.Clear();
        list.Add("LOW");
        list.Add("MEDIUM");
        list.Add("HIGH");
        dd_quality.AddOptions(list);
        dd_quality.onValueChanged.AddListener(OnSelectQuality);

        // The graphic dropdown reuses the same LOW/MEDIUM/HIGH entries, so index 0..2 is what
        // OnSelectGraphic casts to a graphics tier.
        dd_graphic.AddOptions(list);
        dd_graphic.onValueChanged.AddListener(OnSelectGraphic);

        tg_GameResolution.onValueChanged.AddListener(OnGameResolution);

        tg_BPUI_V2.onValueChanged.AddListener(OnBPUI_V2);

        tg_FPS.onValueChanged.AddListener(OnFPSDisplay);
        tg_speed3X.onValueChanged.AddListener(OnInGameSpeed3X);
        // The three camera toggles go to handlers that write the Camera_Bloom, Camera_ColorGrading
        // and Camera_DOF settings, as the handler bodies show.
        tg_camera_bloom.onValueChanged.AddListener(OnToggleStadiumDisplay);
        tg_camera_lut.onValueChanged.AddListener(OnToggleStadiumDayNight);
        tg_camera_dof.onValueChanged.AddListener(OnToggleStadiumClock);

        tg_AutoTracking.onValueChanged.AddListener(OnToggleAutoTracking);
        tg_AutoDefense.onValueChanged.AddListener(OnToggleAutoDefense);
        tg_AutoRun.onValueChanged.AddListener(OnToggleAutoRun);
        tg_CatcherLead.onValueChanged.AddListener(OnToggleCatcherLead);
        tg_Vibrate.onValueChanged.AddListener(OnToggleVibrate);
    }

    /// <summary>
    /// Wires the account, push and log-viewer controls.
    /// </summary>
    void InitEtc()
    {
        btnGoogle.onClick.AddListener(OnClickInterconnectGoogle);
        btnFacebook.onClick.AddListener(OnClickInterconnectFacebook);
        btnLogout.onClick.AddListener(OnClickLogout);
        tg_PushAll.onValueChanged.AddListener(OnTogglePushAll);
        tg_PushNight.onValueChanged.AddListener(OnTogglePushNight);

        // The user fetched here is captured by the tab listener below, so that listener checks the
        // provider as it was when Init ran, not a fresh one.
        var gpUser = Gong.Platform.GPSDK.getUser();
        if (null != gpUser)
        {
            Gong.Platform.GPSDK.PushLog("[ApplyEtc] user.provider : " + gpUser.provider);
        }

        // Fires each time the etc tab's toggle value changes and logs the new value; the message
        // box appears only when the tab turns on.
        tg_ETC.onValueChanged.AddListener(delegate(bool isOn) {
            Gong.Platform.GPSDK.PushLog("[ApplyEtc] tg_ETC is changed value : " + tg_ETC.isOn);
            if (tg_ETC.isOn)
            {
                // Provider "1" is the code that RefreshInterconnect labels Guest, so only guest
                // users see this account-link warning.
                if (gpUser.provider.Equals("1"))
                {
                    MessageBoxUI.Open(MsgType.Ok, "현재 게스트 로그인 상태입니다. 계정 연동을 해 주세요.\\n게스트로 플레이 하시면 구매 기록을 포함한\\n모든 플레이 정보가 유실될 수 있습니다.\\n계정 연동을 꼭 해 주세요.");
                }
            }
        });

        // The comparison ignores case, so "Real" and "REAL" also hide the log viewer; in any other
        // mode the button is shown and wired.
        var serviceMode = Gong.Platform.GPSDK.getServiceMode();
        if (serviceMode.ToLower() == "real")
        {
            UIUtil.SetActive(this.btnLogViewer, false);
        }
        else 
        {
            UIUtil.SetActive(this.btnLogViewer, true);
            this.btnLogViewer.onClick.AddListener(OnClickLogViewer);
        }
    }

    /// <summary>
    /// Sets string slot 0 of stringUIs from text id 910054.
    /// </summary>
    void InitStrings()
    {
        UnitStringUI.Set(stringUIs, 0, 910054);
    }

    /// <summary>
    /// Saves and then applies at once; the AppSound call must follow the update so that it reads
    /// the new volume.
    /// </summary>
    public void OnSlideBGM(float value)
    {
        GameSetting.UpdateSetting(SettingType.Volume_BGM, value);
        AppSound.ApplyBGMVolume();
    }

    public void OnSlideEffect(float value)
    {
        GameSetting.UpdateSetting(SettingType.Volume_EFFECT, value);
        AppSound.ApplyUIVolume();
    }

    /// <summary>
    /// Only stores the value; whatever reads this setting picks it up later.
    /// </summary>
    public void OnSlideCommantary(float value)
    {
        GameSetting.UpdateSetting(SettingType.Volume_COMMENTARY, value);
    }

    public void OnSlideCheerSong(float value)
    {
        GameSetting.UpdateSetting(SettingType.Volume_CHEERSONG, value);
    }

    public void OnToggleBGM(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.Play_BGM, isOn);
        AppSound.ApplyBGMVolume();
    }

    public void OnToggleEffect(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.Play_EFFECT, isOn);
        AppSound.ApplyUIVolume();
    }

    public void OnToggleCommantary(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.Play_COMMENTARY, isOn);
    }

    public void OnToggleCheerSong(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.Play_CHEERSONG, isOn);
    }

    /// <summary>
    /// Stores the dropdown index: 0 RealTime, 1 Mesh, 2 Plane.
    /// </summary>
    public void OnSelectShadowQuality(int value)
    {
        GameSetting.UpdateSetting(SettingType.ShadowType, value);
    }

    /// <summary>
    /// Stores the index and also switches Unity's quality level to the same index; true lets the
    /// switch apply the costly changes too, such as anti-aliasing.
    /// </summary>
    public void OnSelectQuality(int value)
    {
        GameSetting.UpdateSetting(SettingType.QualitySetting, value);
        QualitySettings.SetQualityLevel(value, true);
        Debug.LogFormat("SetQualityLevel - {0}", value);
    }

    /// <summary>
    /// The index is cast to GraphicsTier, so 0, 1 and 2 become Tier1, Tier2 and Tier3.
    /// </summary>
    public void OnSelectGraphic(int value)
    {
        GameSetting.UpdateSetting(SettingType.GraphicSetting, value);
        Graphics.activeTier = (UnityEngine.Rendering.GraphicsTier)value;
    }

    public void OnSelectPartsQuality(int value)
    {
        GameSetting.UpdateSetting(SettingType.PartsQuality, value);
    }

    public void OnToggleNameCard(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.NameCard, isOn);
    }

    public void OnToggleRunnerEffect(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.RunnerEffect, isOn);
    }

    /// <summary>
    /// On, renders at 720 lines with the current aspect ratio kept; off, restores the stored
    /// original size. Both branches record the choice.
    /// </summary>
    public void OnGameResolution(bool isOn)
    {
        if (isOn)
        {
            // Width scales with height: 1920x1080 gives 1920*720/1080 = 1280, and 2340x1080 gives
            // 1560, since integer division truncates any fraction.
            int reSize = (Screen.width * 720) / Screen.height;
            int changeHeight = 720;
            Screen.SetResolution(reSize, changeHeight, true);
            GameSetting.UpdateSetting(SettingType.GameResolution, true);
        }
        else
        {
            // Returns to the OriginalWidth and OriginalHeight values stored in GameSetting, not to
            // the size the screen had before switching on.
            int originalWidth = GameSetting.GetSetting_Int(SettingType.OriginalWidth);
            int originalHeight = GameSetting.GetSetting_Int(SettingType.OriginalHeight);
            Screen.SetResolution(originalWidth, originalHeight, true);
            GameSetting.UpdateSetting(SettingType.GameResolution, false);
        }
        // Forces a canvas layout pass after the change and blanks the resolution text, which Init
        // had filled with the old size.
        Canvas.ForceUpdateCanvases();
        this.txtResolution.text = null;
    }

    /// <summary>
    /// Stored as 1 or 0, which matches Apply's rule that only 1 shows the toggle on.
    /// </summary>
    public void OnBPUI_V2(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.PB_ControlType, isOn ? 1 : 0);
    }

    /// <summary>
    /// Passes 1 or 0 rather than the bool, unlike the other toggle handlers.
    /// </summary>
    public void OnInGameSpeed3X(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.Ingame_Speed_3X, isOn ? 1 : 0);
    }

    public void OnFPSDisplay(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.FPS_DISPLAY, isOn);
    }

    public void OnToggleStadiumDisplay(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.Camera_Bloom, isOn);
    }

    public void OnToggleStadiumDayNight(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.Camera_ColorGrading, isOn);
    }

    public void OnToggleStadiumClock(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.Camera_DOF, isOn);
    }

    public void OnToggleAutoTracking(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, isOn);
    }

    public void OnToggleAutoDefense(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.PlayOptionAutoDefense, isOn);
    }

    public void OnToggleAutoRun(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.PlayOptionAutoRunning, isOn);
    }

    public void OnToggleCatcherLead(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, isOn);
    }

    public void OnToggleVibrate(bool isOn)
    {
        GameSetting.UpdateSetting(SettingType.Vibrate, isOn);
    }

    /// <summary>
    /// Inverse of the mapping in Apply: 0 gives 10, 1 gives 100, and 0.5 gives 55. The int cast
    /// truncates the fraction. The label, the stored setting and MainUI are updated in that order.
    /// </summary>
    public void OnSliderTouchSens(float value)
    {
        // Slider values outside 0..1 would map past the 10..100 range.
        int touchSens = (int)((90f * value) + 10f);
        txt_TouchSens.text = touchSens.ToString("0");
        GameSetting.UpdateSetting(SettingType.TouchSens, touchSens);
        MainUI.UpdateTouchSens();
    }

    /// <summary>
    /// RefreshInterconnect runs as the completion callback, so the account labels show the new link
    /// once the login returns.
    /// </summary>
    public void OnClickInterconnectGoogle()
    {
        Gong.Platform.FieldSDK.LoginForLink(Gong.Platform.GPPlatform.GooglePlus, true, RefreshInterconnect);
    }

    public void OnClickInterconnectFacebook()
    {
        Gong.Platform.FieldSDK.LoginForLink(Gong.Platform.GPPlatform.FaceBook, true, RefreshInterconnect);
    }

    /// <summary>
    /// Tells the platform SDK first and then stores the choice locally, so both hold the same
    /// value.
    /// </summary>
    public void OnTogglePushAll(bool isOn)
    {
        Gong.Platform.GPSDK.AgreePushNotification(isOn);
        GameSetting.UpdateSetting(SettingType.PushAll, isOn);
    }

    public void OnTogglePushNight(bool isOn)
    {
        Gong.Platform.GPSDK.AgreeNightPushNotification(isOn);
        GameSetting.UpdateSetting(SettingType.PushNight, isOn);
    }

    /// <summary>
    /// Builds "gameVersion(storeVersion)". The store version is picked by whether this is a Google
    /// Play build. For example, "1.2.3\n" and "45\r\n" give "1.2.3(45)".
    /// </summary>
    public string getGameVersion()
    {
        string storeVersion = null;
        if (Gong.Platform.GPSDK.isGooglePlayBuild)
            storeVersion = AppConfig.appConfigData.aosVersion;
        else
            storeVersion = AppConfig.appConfigData.oneVersion;

        // Newlines, carriage returns and tabs are stripped from the game version; only newlines
        // and carriage returns are stripped from the store version.
        var gameAllVersoin = AppConfig.appConfigData.gameVersion;
        gameAllVersoin = gameAllVersoin.Replace("\n", string.Empty);
        gameAllVersoin = gameAllVersoin.Replace("\r", string.Empty);
        gameAllVersoin = gameAllVersoin.Replace("\t", string.Empty);
        var storeBuildNo = storeVersion.Replace("\n", string.Empty).Replace("\r", string.Empty);

        return gameAllVersoin + "(" + storeBuildNo + ")";
    }

    /// <summary>
    /// Rebuilds the account section from the current SDK user: the id and version line, the logout
    /// button, and both link buttons.
    /// </summary>
    public void RefreshInterconnect()
    {
        Gong.Platform.GPUser user = Gong.Platform.GPSDK.getUser();
        

        string userSite = string.Empty;
        // Provider codes map to labels; any other code leaves the label empty, which shows as
        // "()".
        if (user.provider.Equals("1"))
        {
            userSite = "Guest";
        }
        else if (user.provider.Equals("3"))
        {
            userSite = "Facebook";
        }
        else if (user.provider.Equals("5"))
        {
            userSite = "Google+";
        }
        else if (user.provider.Equals("4"))
        {
            userSite = "Google Play";
        }

        UIUtil.SetText(txtID, "UserKey : " + user.platformUID + "(" + userSite + ")" + "\nVer." + this.getGameVersion());
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.provider : " + user.provider);
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.email : " + user.email);
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.uid : " + user.uid);
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.provider : " + user.provider);
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.platformUID : " + user.platformUID);
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.googlePlayID : " + user.googlePlayID);
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.facebookID : " + user.facebookID);
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.googlePlusID : " + user.googlePlusID);
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.facebookEmail : " + user.facebookEmail);
        Gong.Platform.GPSDK.PushLog("[RefreshInterconnect] user.googlePlusEmail : " + user.googlePlusEmail);

        // Logout is both hidden and disabled for guests (provider "1").
        UIUtil.SetActive(btnLogout, !user.provider.Equals("1"));
        UIUtil.SetButtonEnabled(btnLogout, !user.provider.Equals("1"));

        // facebook
        UIUtil.SetActive(btnFacebook, true);
        // Both link buttons are first reset to active with the link-account label; the checks
        // below then mark whichever accounts are already linked.
        UIUtil.SetText(txtFacebook, "계정 연동 하기");

        // Google
        UIUtil.SetActive(btnGoogle, true);
        UIUtil.SetText(txtGoogle, "계정 연동 하기");

        // A non-empty email wins over the id; when either is present, the button is disabled and
        // shows that value instead of the link label.
        if (user.facebookEmail != null && user.facebookEmail.Length > 0)
        {
            UIUtil.SetButtonEnabled(btnFacebook, false);
            UIUtil.SetText(txtFacebook, user.facebookEmail);
        }
        else if (user.facebookID != null && user.facebookID.Length > 0)
        {
            UIUtil.SetButtonEnabled(btnFacebook, false);
            UIUtil.SetText(txtFacebook, user.facebookID);
        }

        // Uses the same email-then-id rule for Google as for Facebook, judged by the googlePlus
        // fields.
        if (user.googlePlusEmail != null && user.googlePlusEmail.Length > 0)
        {
            UIUtil.SetButtonEnabled(btnGoogle, false);
            UIUtil.SetText(txtGoogle, user.googlePlusEmail);
        }
        else if (user.googlePlusID != null && user.googlePlusID.Length > 0)
        {
            UIUtil.SetButtonEnabled(btnGoogle, false);
            UIUtil.SetText(txtGoogle, user.googlePlusID);
        }
    }

    /// <summary>
    /// Logs out only after an Ok in the confirmation box; the popup is hidden before the SDK logout
    /// call.
    /// </summary>
    public void OnClickLogout() 
    {
        MessageBoxUI.Open(MsgType.OkCancel, msgID =>
        {
            if (msgID == MsgID.Ok)
            {
                SetActive(false);
                Gong.Platform.FieldSDK.Logout();
            }
        }, "정말로 로그 아웃을 하시겠습니까?");
    }

    public void OnClickLogViewer()
    {
        Gong.Platform.GPSDK.PushLog("OnClickLogViewer");
        Gong.Platform.GPSDK.ShowLogViewer();
    }

    /// <summary>
    /// Writes the snapshot taken by BackUp back into GameSetting. It neither refreshes the widgets
    /// nor calls AppSound, Screen or QualitySettings.
    /// </summary>
    void Cancel()
    {
        GameSetting.UpdateSetting(SettingType.Volume_BGM, backUpBGMVolume);
        GameSetting.UpdateSetting(SettingType.Volume_EFFECT, backUpEffectVolume);
        GameSetting.UpdateSetting(SettingType.Volume_COMMENTARY, backUpCommantaryVolume);
        GameSetting.UpdateSetting(SettingType.Volume_CHEERSONG, backUpCheerSongVolume);
        GameSetting.UpdateSetting(SettingType.Play_BGM, backUpIsBGM);
        GameSetting.UpdateSetting(SettingType.Play_EFFECT, backUpIsEffect);
        GameSetting.UpdateSetting(SettingType.Play_COMMENTARY, backUpIsCommantary);
        GameSetting.UpdateSetting(SettingType.Play_CHEERSONG, backUpIsCheerSong);
        GameSetting.UpdateSetting(SettingType.NameCard, backUpNameCard);
        GameSetting.UpdateSetting(SettingType.RunnerEffect, backUpRunnerEffect);
        GameSetting.UpdateSetting(SettingType.GameResolution, backUpGameResolution);
        GameSetting.UpdateSetting(SettingType.PB_ControlType, backUpBPUI_V2);

        GameSetting.UpdateSetting(SettingType.Ingame_Speed_3X, backUpIngameSpeed3X);
        GameSetting.UpdateSetting(SettingType.StadiumDisplay, backUpStadiumDisplay);
        GameSetting.UpdateSetting(SettingType.StadiumDayNight, backUpStadiumDayNight);
        GameSetting.UpdateSetting(SettingType.StadiumClock, backUpStadiumClock);
        GameSetting.UpdateSetting(SettingType.ShadowType, backUpShadowQuality);
        GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, backUpAutoTracking);
        GameSetting.UpdateSetting(SettingType.PlayOptionAutoDefense, backUpAutoDefense);
        GameSetting.UpdateSetting(SettingType.PlayOptionAutoRunning, backUpAutoRun);
        GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, backUpCatcherLead);
        GameSetting.UpdateSetting(SettingType.Vibrate, backUpVibrate);
    }

    public void OnClickSupport()
    {
        Gong.Platform.GPSDK.ShowSupportView();
    }

    /// <summary>
    /// Settings are already saved by the listeners, so this only runs the caller's callback and
    /// then hides the popup with the ok sound.
    /// </summary>
    public void OnClickApply()
    {
        if (onClickApply != null)
            onClickApply();
        SetActive(false);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    /// <summary>
    /// Hides the popup without touching GameSetting, so changes made through the listeners stay as
    /// they were written.
    /// </summary>
    public void OnClickClose()
    {
        SetActive(false);
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
}
