namespace League
{
	/// <summary>
	/// The league a season team plays in; the season runs one league, number 1.
	/// </summary>
	public enum Division
	{
		KBO = 1,
	}
}
