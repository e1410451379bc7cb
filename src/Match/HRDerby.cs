namespace Match
{
	/// <summary>
	/// The home run derby that a season schedule hands to the match (DataManager.ApplyHRDerby);
	/// the match keeps it and reads nothing from it.
	/// </summary>
	public class HRDerby
	{
	}
}
