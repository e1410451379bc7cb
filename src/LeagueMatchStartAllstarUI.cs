using Unit;

public class LeagueMatchStartAllstarUI : UIBase
{
	/// <summary> The all-star game's start (its day shows this panel in the pennant race panel's place). </summary>
	public System.Action onMatchStart { get; set; }

	/// <summary>
	/// The all-star panel has no data to fill; Apply is kept so the main UI can call it like the
	/// others.
	/// </summary>
	public void Apply()
	{ }

	public void OnClickMatchStart()
	{
		if (null != onMatchStart)
			onMatchStart();
	}
}
