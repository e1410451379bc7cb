using System.Collections.Generic;

namespace LeagueSeason
{
	/// <summary>
	/// The season's home run leaders who enter the home run derby, seeded by home runs.
	/// </summary>
	public class HomerunRankers
	{
		public HomerunRankers(int count)
		{
			this.count = count;
			rankers = new List<BatterRecord>(count);
		}

		public int count { get; private set; }
		public List<BatterRecord> rankers { get; private set; }

		public bool Apply(PlayerRecRankingEx recRankingEx, int userTeamTID, int league)
		{
			rankers.Clear();

			PlayerRecRanking recRanking = recRankingEx.GetRecRanking(league);
			if (recRanking == null)
				return false;

			recRanking.RefreshPlayerRecRanking(userTeamTID);
			List<BatterRecord> records = recRanking.GetBatterRecordRanking(UnitEnum.PlayerRecord.B_Homerun, false, true);
			for (int i = 0; i < records.Count && rankers.Count < count; ++i)
				rankers.Add(records[i]);

			return 0 < rankers.Count;
		}
	}

	/// <summary>
	/// The home run derby's bracket, from the mode's tournament table (each row pairs two seeds in
	/// a round), with the seeded home run leaders in it.
	/// </summary>
	public class HRDerbyManager
	{
		public List<int[]> rounds { get; private set; }
		public List<BatterRecord> rankers { get; private set; }
		public Match.HRDerby hrDerby { get; private set; }

		/// <summary>
		/// Reads the bracket as { round, index, seed of player01, seed of player02 }.
		/// </summary>
		public bool ApplyRounds()
		{
			rounds = new List<int[]>();
			if (GameData.matchMode == Match.GameMode.League)
			{
				foreach (LeagueHomerunTournament row in League.Utility.GetHomerunTournamentList())
					rounds.Add(new[] { row.round, row.index, row.player01, row.player02 });
			}
			else
			{
				foreach (SeasonHomerunTournament row in MyClub.Utility.GetHomerunTournamentList())
					rounds.Add(new[] { row.round, row.index, row.player01, row.player02 });
			}
			return 0 < rounds.Count;
		}

		/// <summary>
		/// Seed n is the n-th home run leader; the derby's match data is made from the bracket and
		/// the seeds.
		/// </summary>
		public bool ApplyRankers(HomerunRankers homerunRankers, int userTeamTID)
		{
			if (rounds == null || homerunRankers.rankers.Count <= 0)
				return false;

			rankers = new List<BatterRecord>(homerunRankers.rankers);
			hrDerby = new Match.HRDerby(rounds, rankers, userTeamTID);
			return true;
		}
	}
}
