using Unit;

public class LeagueMatchStartAllstarUI : UIBase
{
	/// <summary>
	/// The all-star panel has no data to fill; Apply is kept so the main UI can call it like the
	/// others.
	/// </summary>
	public void Apply()
	{ }
}
