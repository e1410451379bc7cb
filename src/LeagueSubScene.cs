using LeagueSeason;

/// <summary>
/// One page of the league scene (LeagueScene): the scene's manager enters, runs and exits it by
/// its type, and keeps it on the back stack when it is a back scene.
/// </summary>
public class LeagueSubScene : TSceneManager<LeagueSubScene.Type>.IScene
{
	/// <summary>The league's pages.</summary>
	public enum Type
	{
		None = -1,
		// a new league (the league ended and the player starts again)
		Start = 0,
		Load,
		Lobby,
		MatchMain,
		MatchQuick,
		MatchSimulate,
		MatchFinish,
		MatchResult,
		Finish,
		Result,
	}

	public LeagueSubScene(LeagueScene root, Type _type, bool bRootScene, bool bBackScene)
	{
		scene = root;
		type = _type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public LeagueScene scene { get; private set; }
	public Type type { get; private set; }
	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }

	public LeagueSceneUI sceneUI { get { return scene.sceneUI; } }
	public LeagueSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
	public LeagueManager leagueMgr { get { return Singleton<LeagueManager>.Inst; } }
	public ScheduleManager scheduleMgr { get { return leagueMgr.scheduleMgr; } }

	public virtual void Enter()
	{
	}

	public virtual void Execute()
	{
	}

	public virtual void Exit()
	{
	}

	/// <summary>Back goes to the last back scene on the stack; false when there is none.</summary>
	public virtual bool Back()
	{
		return scene.sceneMgr.Return();
	}
}
