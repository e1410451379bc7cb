/*
 * Holds one team's win, draw and loss counts and its pitcher and batter records. It derives the
 * game count and the win percentage from those counts.
 */
namespace QuickMatch
{
	public class QuickMatchStatistic
	{
		//********************************************
		// SendStatistic에서 받아오는 구단 정보들.
		//********************************************
		public int	index;
		public int	teamTID;

		//------------------------------------------------
		// 승리, 무, 패 정보
		public int	win;
		public int	draw;
		public int	lose;

		public PitcherRecord pitcherRec;
		public BatterRecord batterRec;

		//------------------------------------------------
		public QuickMatchStatistic()
		{
			pitcherRec = new PitcherRecord();
			batterRec = new BatterRecord();
		}

		//------------------------------------------------
		public int gameCount { get { return win + lose + draw; } }
		/// <summary>
		/// The win check also keeps this from dividing by a zero game count. For example, 3 wins, 1
		/// draw and 2 losses give 3 / 6 * 100 = 50.
		/// </summary>
		public float winRate { get { return (0 >= win) ? 0f : (float)win / (float)gameCount * 100f; } }
	}
}
