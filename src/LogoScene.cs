/*
 * Logo scene entry component. Awake applies the app config and game settings. Start registers the
 * scene with AppScene and opens LogoSceneUI, whose onNextScene callback shows the waiting
 * indicator and loads LoginScene. OnDestroy drops the UI reference and cleans up MainUI's UIs.
 */
using Gong.Platform;
using UnityEngine;

/// <summary>
/// 
/// Logo 씬 생성
/// </summary>
public class LogoScene : MonoBehaviour, IScene
{
    public LogoSceneUI sceneUI { get; private set; }

    // ------------------------------------------------------------------------
    // Unity-Function
    // ------------------------------------------------------------------------
    void Awake()
    {
        // Config and the device's settings are applied in Awake so they are ready before any Start runs.
        AppConfig.Setting();  
        GameSetting.Initialize();
    }

    void Start()
    {
        // The scene is pushed before Initialize, so it is registered before its UI opens.
        AppScene.Push(this);
        Initialize();
    }

	void Update()
	{
	}
	
    void OnDestroy()
    {
        Destroy();
    }

    //////////////////////////////////////////////////////////////////////////
    // interface IScene
    //////////////////////////////////////////////////////////////////////////
    public bool OnBack()
    {
        // Returns true for every back request without changing any state.
        return true;
    }

    public bool OnMove(int subScene, int subTab)
    {
        return true;
    }

    // ------------------------------------------------------------------------
    bool Initialize()
    {
        GPSDK.PushLog("[LogoScene] Initialize");

        sceneUI = MainUI.ActiveUI<LogoSceneUI>(UI.LogoScene, new UIResc("Logo", "LogoSceneUI"), 1, true, false);
        // If ActiveUI returns null, no callback is wired, and nothing moves on to LoginScene from
        // here.
        if (null != sceneUI)
        {
            sceneUI.onNextScene = OnNextEndScene;
        }
        return true;
    }

    void Destroy()
    {
        // CleanUIs runs only when the UI was created, so a failed Initialize skips the cleanup.
        if (null != sceneUI)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    void OnNextEndScene()
    {
        WaitingUI.Active();
        AppScene.Load(SceneType.LoginScene, false);
    }
}
