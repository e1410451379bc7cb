/// <summary>
/// The league scene's screen: it holds each page's screen in the slot of its UIType, made from
/// the League prefab of the screen's class name when first shown.
/// </summary>
public class LeagueSceneUI : UIManager
{
	public enum UIType
	{
		Load,
		Lobby,
		MatchMain,
		MatchQuick,
		MatchFinish,
		MatchResult,
		Result,
		Start,
		Max
	}

	public override void Init()
	{
		NewBases((int)UIType.Max);
		base.Init();
	}

	/// <summary>Shows the page's screen (with _make, a new one in place of the old).</summary>
	public T ActiveSubSceneUI<T>(UIType type, bool _make = false) where T : UIBase
	{
		return Active<T>((int)type, new UIResc("League", typeof(T).Name), null, false, _make);
	}

	public T InactiveSubSceneUI<T>(UIType type) where T : UIBase
	{
		return Inactive<T>((int)type);
	}

	/// <summary>Shows or hides every page's screen, then calls onDone.</summary>
	public void SetActiveAll(bool bActive, System.Action onDone = null)
	{
		SetActiveAll(bActive, (UIBase)null);
		if (null != onDone)
			onDone();
	}
}
