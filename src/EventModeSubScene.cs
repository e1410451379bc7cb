/// <summary>
/// A part of the event mode scene (lobby, room, match start, match result, end result), switched by
/// EventModeScene.ChangeSubScene. A root part clears the back stack; a back part can be returned to.
/// </summary>
public class EventModeSubScene : TSceneManager<EventModeSubScene.Type>.IScene
{
    /// <summary>A sub-scene number is also what AppScene.Load gives the event mode scene to open.</summary>
    public enum Type
    {
        /// <summary>Not a part of this scene: changing to it goes back to the main menu scene.</summary>
        MainMenu                = 0,
        ChampCustomLobby        = 1,
        ChampCustomMatchStart   = 2,
        ChampCustompRoom        = 3,
        ChampCustomMatchResult  = 4,
        ChampCustomResult       = 5,
    }

    public EventModeScene scene { get; private set; }
    public Type type { get; private set; }
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    protected EventModeSceneUI sceneUI { get { return scene.sceneUI; } }
    protected EventModeSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    protected EventModeSceneManager sceneMgr { get { return scene.sceneMgr; } }
    protected EventMode.ChampionshipManager champMgr { get { return Singleton<EventModeManager>.Inst.champMgr; } }

    public EventModeSubScene(EventModeScene _scene, Type _type, bool bRootScene, bool bBackScene)
    {
        scene = _scene;
        type = _type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public virtual void Enter() { }
    public virtual void Execute() { }
    public virtual void Exit() { }
    /// <summary>The back key in this part; true when it was handled.</summary>
    public virtual bool Back() { return false; }
    public virtual void Adjust() { }
}
