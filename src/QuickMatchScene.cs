using UnityEngine;

/// <summary>
/// The quick match scene's root: its protocol takes the quick match packets, and its screen
/// (QuickMatchSceneUI) shows the mode select, the prepare screen or the result, as the quick
/// match manager stands.
/// </summary>
public class QuickMatchScene : MonoBehaviour, IScene
{
    /// <summary>How far the quick match has gone: Result when a played match comes back to show its result.</summary>
    public enum Status
    {
        None,
        Result,
    }

    public QuickMatchSceneUI        sceneUI         { get; private set; }
    public QuickMatchSceneProtocol  sceneProtocol   { get; private set; }
    public QuickMatchSceneManager   sceneMgr        { get; private set; }

    void Start()
    {
        // Pushed first: the screen reads this scene through AppScene.scene while it is built.
        AppScene.Push(this);
        // The quick match manager is built once; a match that comes back for its result keeps it.
        if (null == Singleton<QuickMatchManager>.Inst.matchDataMgr)
            Singleton<QuickMatchManager>.Inst.Initialize();
        sceneMgr = new QuickMatchSceneManager();

        // The protocol comes before the screen, which may send requests as it opens.
        sceneProtocol = new QuickMatchSceneProtocol();
        sceneProtocol.Initialize(this);

        sceneUI = MainUI.ActiveUI<QuickMatchSceneUI>(UI.QuickMatchScene, new UIResc("QuickMatch", "QuickMatchSceneUI"), 1, true, false);
        sceneUI.onStartMatch = OnStartMatch;

        // A match against the computer that came back with its result reports it to the server.
        if (Status.Result == Singleton<QuickMatchManager>.Inst.status && QuickMatchMode.VS_AI == Singleton<QuickMatchManager>.Inst.PlayMode)
            sceneProtocol.OnSend_R_QUICKMATCH_AI_MATCH_END();
    }

    /// <summary>The prepared match is played in the match scene, on the quick match's data and teams.</summary>
    void OnStartMatch()
    {
        // The match's two teams, as prepared: my team under my account, the opponent under its team.
        QuickMatchManager mgr = Singleton<QuickMatchManager>.Inst;
        mgr.matchDataMgr.teamMgr.Cleanup();
        foreach (QuickMatch.Team team in new[] { mgr.myTeam, mgr.opTeam })
            TeamFactory.BuildQuickMatchTeam(mgr.matchDataMgr, team.roster.GetMainRosterPlayers(), team.isMyTeam ? Singleton<UserInfo>.Inst.accountID : team.teamTID, team.fieldType,
                team.teamTID, team.emblemTID, team.uniformTID, team.starter, 0, team.isMyTeam ? Singleton<UserInfo>.Inst.accountName : mgr.opPlayerName, team.isMyTeam);
        // A fresh game starts from the loader's state, as the other modes' starts hand one in.
        if (null == mgr.matchDataMgr.gameLoader)
            mgr.matchDataMgr.ApplyGameLoader(new Match.GameLoader { playTypeBegin = mgr.matchDataMgr.playTypeBegin, playType = mgr.matchDataMgr.playType, playInning = mgr.matchDataMgr.setInfo.startInning });
        GameData.OnMatchMode(Match.GameMode.QuickMatch, Match.GameSubMode.None);
        GameLoadingPageUI.Open();
        AppScene.Load(SceneType.GamePlayScene, false);
    }

    void OnDestroy()
    {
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

    public bool OnBack()
    {
        if (null == sceneUI)
            return false;
        sceneUI.OnBack();
        return true;
    }

    /// <summary>subScene is a QuickMatchSubScene.Type: the prepare screen opens for that mode.</summary>
    public bool OnMove(int subScene, int subTab = 0)
    {
        if (null == sceneUI)
            return false;
        sceneUI.SetupPrepareUI((QuickMatchMode)subScene);
        return true;
    }
}
