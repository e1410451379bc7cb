namespace MyClub
{
	/// <summary>
	/// Rank type of R_VERSUS_USER_TOP_RANK; MyClubVersusRecordUserRankUI's filter offers types 2 to
	/// 4, season first.
	/// </summary>
	public enum VersusRankingType
	{
		Season = 2,
	}
}
