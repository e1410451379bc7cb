/*
 * Sets up the challenge scene when its object starts: it registers the scene with AppScene, shows
 * the screen and starts the packet handler. It then adds one sub-scene per Type to a TSceneManager
 * and opens the one AppScene asked for. Update drives the manager each frame, and OnDestroy tears
 * down the manager, the screen and the handler in that order. Back goes to the open sub-scene, and
 * OnMove always returns false.
 */
using UnityEngine;

/// <summary>
/// The challenge scene's root: the challenge's parts under one screen, opened at the part that
/// AppScene.Load asked for.
/// </summary>
public class ChallengeScene : MonoBehaviour, IScene
{
    public ChallengeSceneUI         sceneUI         { get; private set; }
    public ChallengeSceneProtocol   sceneProtocol   { get; private set; }
    public TSceneManager<ChallengeSubScene.Type> sceneMgr { get; private set; }

    void Start()
    {
        AppScene.Push(this);

        sceneUI = MainUI.ActiveUI<ChallengeSceneUI>(UI.ChallengeScene, new UIResc("Challenge", "ChallengeSceneUI"), 1, true, false);

        sceneProtocol = new ChallengeSceneProtocol();
        // The protocol is made before any sub-scene is entered, so an Enter that sends a request
        // (the lobby's does) finds sceneProtocol set.
        sceneProtocol.Initialize(this);

        sceneMgr = new TSceneManager<ChallengeSubScene.Type>();
        // Only the lobby is marked root, and the two match-result parts are the only ones with the
        // back flag off.
        sceneMgr.Add(ChallengeSubScene.Type.Lobby, new ChallengeLobbyScene(this, ChallengeSubScene.Type.Lobby, true, true));
        sceneMgr.Add(ChallengeSubScene.Type.TieBreakDaily, new ChallengeTieBreakDailyScene(this, ChallengeSubScene.Type.TieBreakDaily, false, true));
        sceneMgr.Add(ChallengeSubScene.Type.TieBreakDailyMatchResult, new ChallengeTieBreakDailyMatchResultScene(this, ChallengeSubScene.Type.TieBreakDailyMatchResult, false, false));
        sceneMgr.Add(ChallengeSubScene.Type.TieBreakWeekly, new ChallengeTieBreakWeeklyScene(this, ChallengeSubScene.Type.TieBreakWeekly, false, true));
        sceneMgr.Add(ChallengeSubScene.Type.TieBreakWeeklyMatchResult, new ChallengeTieBreakWeeklyMatchResultScene(this, ChallengeSubScene.Type.TieBreakWeeklyMatchResult, false, false));
        sceneMgr.Add(ChallengeSubScene.Type.HomerunRace, new ChallengeHomerunRaceScene(this, ChallengeSubScene.Type.HomerunRace, false, true));

        // The number is cast straight to Type, so a subSceneType of 3 opens TieBreakWeekly and 0
        // opens the lobby.
        ChangeSubScene((ChallengeSubScene.Type)Singleton<AppScene>.Inst.subSceneType, true);
    }

    void Update()
    {
        if (null != sceneMgr)
            sceneMgr.Update();
    }

    void OnDestroy()
    {
        if (null != sceneMgr)
        {
            // The manager goes first, while sceneUI and sceneProtocol are still set, since the
            // parts reach both through scene.
            sceneMgr.Destroy();
            sceneMgr = null;
        }
        if (null != sceneUI)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
        if (null != sceneProtocol)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }
    }

    /// <summary>Leaves the current part for type; with force the current part is entered again.</summary>
    public void ChangeSubScene(ChallengeSubScene.Type type, bool force = false)
    {
        sceneMgr.Change(type, force);
    }

    /// <summary>The current part of type T, or null when another part is open.</summary>
    public T GetCurrentScene<T>() where T : ChallengeSubScene
    {
        // This stays null-safe after OnDestroy, and the as cast gives null when the open part is
        // not a T.
        return null == sceneMgr ? null : sceneMgr.currentObject as T;
    }

    public bool OnBack()
    {
        ChallengeSubScene current = GetCurrentScene<ChallengeSubScene>();
        // Returns false when no part is open; otherwise the open part's Back decides.
        return null != current && current.Back();
    }

    public bool OnMove(int subScene, int subTab = 0)
    {
        return false;
    }
}
