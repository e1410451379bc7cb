/*
 * Runs the main menu scene. On start it registers with AppScene, starts music, initializes AppData
 * if needed, keeps the screen awake, builds the scene UI and its network protocol, and shows the
 * main banner after a one-second delay. The UI calls OnViewContents to open a mode's info page,
 * usually after requesting that mode's data, and OnEnterContents to load the mode's scene. Back
 * handling goes through OnBack, which can be locked while a request is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MainMenuScene : MonoBehaviour, IScene
{
    public MainMenuSceneUI          sceneUI         { get; private set; }    
    public MainMenuSceneProtocol    sceneProtocol   { get; private set; }

    /// <summary>
    /// Static, so it persists across loads of this scene, and the main banner opens only on the
    /// first visit in a run of the app.
    /// </summary>
    static bool isShowMainBanner = false;

    // Use this for initialization
    void Start ()
    {
        AppScene.Push(this);
        AppSound.PlayRandomBGM();

        //AppData 초기화
        if (false == AppData.isValid)
        {
            // Runs only when AppData is not yet valid, for example on the first scene of a run.
            AppData.Initialize();
            MainUI.SettingUI();
        }

        // Keeps the device screen from dimming while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        this.Initialize();

        StartCoroutine(OpenBanners());
    }

    IEnumerator OpenBanners()
    {
        Gong.Platform.GPSDK.PushLog("[MainMenuScene] OpenBanners start");
        // Banners open one second after Start.
        yield return new WaitForSeconds(1.0f);
        
        if(isShowMainBanner == false)
        {
            string[] banners = new string[] { "main" };

            BannerSystem.Set(banners);
            BannerSystem.ShowBanner();
        }
        isShowMainBanner = true;

        Gong.Platform.GPSDK.PushLog("[MainMenuScene] OpenBanners end");
    }

    bool Initialize()
    {
        this.sceneUI = MainUI.ActiveUI<MainMenuSceneUI>(UI.MainMenuScene, new UIResc("MainMenu", "MainMenuSceneUI"), 1, true, false);
        if (null != this.sceneUI)
        {
            // The callbacks are wired before Init and Apply, so they are in place when the UI
            // first reacts.
            this.sceneUI.onViewContents     = OnViewContents;
            this.sceneUI.onEnterContents    = OnEnterContents;
            this.sceneUI.onLockBackKey      = SetLockBackKey;

            this.sceneUI.Init();

            this.sceneUI.Apply();
        }

        ////////////////////////////////////////////////////////////////////
        this.sceneProtocol = new MainMenuSceneProtocol();
        // Initialize logs and returns false when the cast to MainMenuScene fails; the scene
        // carries on either way.
        if (false == this.sceneProtocol.Initialize(this))
        {
        }

        //Common UIs
        MainTopUI.Active(929003, null, null);
        MainTopUI.HideBackButton();
        MainTopUI.DisableHome();
        BroadcastUI.Active(true);
        MissionGuideUI.Active();
        GameSetting.UpdateSetting(SettingType.Ingame_Speed_3X, false);

        //튜토리얼 미션
        if (Singleton<UserInfo>.Inst.isCreate)
        {
            // Cleared before the tutorial starts, so the tutorial runs only once for a newly
            // created user.
            Singleton<UserInfo>.Inst.isCreate = false;
            MissionGuideUI.Tutorial();
        }

        //가장 최근 미션(밸트 or 챌린지)
        MissionGuideUI.Action();

        return true;
    }

    /// <summary>
    /// Drops the UI reference and clears MainUI only when a UI was built; the protocol gets Destroy
    /// before its reference is dropped.
    /// </summary>
    void OnDestroy()
    {
	    if (null != this.sceneUI)
	    {
            this.sceneUI = null;
            MainUI.CleanUIs();
        }

        if(null != this.sceneProtocol)
        {
            this.sceneProtocol.Destroy();
            this.sceneProtocol = null;
        }
    }

	// Update is called once per frame
	void Update ()
    {
		
	}

    void FixedUpdate()
    {
    }


    void OnDrawGizmos()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
    }
    
    #region IScene

    void OnPauseEvent(bool isPause)
    {
    }


    bool isBackLock { get; set; }
    /// <summary>
    /// Always returns true, so the back key counts as handled. A locked key only logs, an open page
    /// steps back, and on the root page an exit prompt appears.
    /// </summary>
    public bool OnBack()
    {
        if(true == this.isBackLock)
        {
            Debug.LogError("[TEST] Back Key is Locked.");
            return true;
        }

        if(null != this.sceneUI && this.sceneUI.PrevPage() == true)
            return true;

        //종료 확인창 
        AppMaster.ShowGameExit();
        return true;
    }

    public bool OnMove(int subScene, int subTab)
    {
        return (true);
    }

    public void SetLockBackKey(bool bLock)
    {
        this.isBackLock = bLock;
    }

    void OnViewContents(MainMenuSceneUI.Contents type)
    {
        // Locks the back key first, so it cannot leave the page while a request is out. Only
        // EventMatch unlocks at once; other modes stay locked until SetLockBackKey(false) is
        // called, for instance through the UI's onLockBackKey.
        SetLockBackKey(true);

        switch (type)
        {
            case MainMenuSceneUI.Contents.QuickMatch:
                {
                    // QuickMatch and MyClub open the page at once and apply it again when the
                    // reply arrives, because the protocol calls ApplyPageInfo on success.
                    this.sceneProtocol.OnSend_R_QUICKMATCH_MAININFO();
                    this.sceneUI.NextPage(type);
                    this.sceneUI.ApplyPageInfo();
                }
                break;
            case MainMenuSceneUI.Contents.MyClub:
                {
                    this.sceneProtocol.OnSend_R_MYCLUB_MAININFO();
                    this.sceneUI.NextPage(type);
                    this.sceneUI.ApplyPageInfo();
                }
                break;
			case MainMenuSceneUI.Contents.EventMatch:
                {
                    SetLockBackKey(false);
                    this.sceneUI.NextPage(type);
                    this.sceneUI.ApplyPageInfo();                    
                }
				break;

            case MainMenuSceneUI.Contents.Challenge:
                {
                    // Challenge does not open the page here; MainMenuSceneProtocol opens it only
                    // after a successful reply.
                    this.sceneProtocol.OnSend_R_CHALLENGE_MAIN_ENTER();
                }
                break;

            // Other modes, League included, open the page without a request and without
            // ApplyPageInfo.
            default:
                {
                    this.sceneUI.NextPage(type);
                }
				break;
        }
    }

    void OnEnterContents(MainMenuSceneUI.Contents type)
    {
        switch (type)
        {
            
            case MainMenuSceneUI.Contents.QuickMatch:
                {
                    // The QuickMatch manager's state is reset before its scene loads.
                    Singleton<QuickMatchManager>.Inst.Clear();
                    Singleton<QuickMatchManager>.Inst.OnStatus(QuickMatchScene.Status.None);
                    AppScene.Load(SceneType.QuickMatchScene, 1, false);
                }
                break;
            case MainMenuSceneUI.Contents.MyClub:
                {
                    AppScene.Load(SceneType.MyClubScene, false);
                }
                break;
            case MainMenuSceneUI.Contents.League:
                {
                    AppScene.Load(SceneType.LeagueScene, false);
                }
                break;
            // ClubUnion is accepted but loads nothing.
            case MainMenuSceneUI.Contents.ClubUnion:
                {

                }
                break;
			case MainMenuSceneUI.Contents.EventMatch:   
				{
                    AppScene.Load(SceneType.EventModeScene, 1, false);
				}
				break;

            case MainMenuSceneUI.Contents.Challenge:
                {
                    AppScene.Load(SceneType.ChallengeScene, 0, false);
                }
                break;
        }
    }

    public static void RefreshMoney()
    {
        if (AppScene.sceneType != SceneType.MainMenuScene)
            return;
    }

    #endregion
}
