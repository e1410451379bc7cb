/*
 * Carries one game entry: the away and home team IDs, which side is home, a date, the two scores,
 * a state, the winning and losing pitcher IDs, and a name.
 */
namespace QuickMatch
{
	public class RecordData
	{
		//------------------------------------------------
		// UI Member
		public int		awayTeamTID;
		public int		homeTeamTID;
		public bool		isHome;

		public int		year;
		public int		month;
		public int		day;

		public int		awayScore;
		public int		homeScore;

		public int		state;
		public int		pitcherID_W;
		public int		pitcherID_L;

		public string	name;

		public RecordData()
		{
			awayTeamTID = 0;
			homeTeamTID = 0;
			isHome = false;

			year = 9999;
			month = 9;
			day = 9;

			awayScore = 0;
			homeScore = 0;

			state = 0;
			pitcherID_W = 0;
			pitcherID_L = 0;

			name = string.Empty;
		}
    }
}
