/// <summary>
/// A part of the challenge scene (lobby, tie-break daily and weekly with their match results,
/// homerun race), switched by ChallengeScene.ChangeSubScene.
/// </summary>
public class ChallengeSubScene : TSceneManager<ChallengeSubScene.Type>.IScene
{
    /// <summary>A sub-scene number is also what AppScene.Load gives the challenge scene to open.</summary>
    public enum Type
    {
        Lobby = 0,
        TieBreakDaily,
        TieBreakDailyMatchResult,
        TieBreakWeekly,
        TieBreakWeeklyMatchResult,
        HomerunRace,
    }

    public ChallengeScene scene { get; private set; }
    public Type type { get; private set; }
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }

    protected ChallengeSceneUI sceneUI { get { return scene.sceneUI; } }
    protected ChallengeSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    public ChallengeSubScene(ChallengeScene _scene, Type _type, bool bRootScene, bool bBackScene)
    {
        scene = _scene;
        type = _type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public virtual void Enter() { }
    public virtual void Execute() { }
    public virtual void Exit() { }
    /// <summary>The back key in this part; true when it was handled. A part that adds none goes back to the part it came from (the lobby).</summary>
    public virtual bool Back() { return scene.sceneMgr.Return(); }
    /// <summary>Refreshes what changed while the part was open (play counts, points).</summary>
    public virtual void Adjust() { }

    // For a part that doesn't answer these itself (the homerun race): back goes through Back.
    public bool OnBack() { return Back(); }
    public bool OnMove(int subScene, int subTab = 0) { return false; }
}
