using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// The home run derby that a season schedule hands to the match (DataManager.ApplyHRDerby):
	/// its bracket, its seeded hitters and the user's team; the match keeps it and reads nothing
	/// from it.
	/// </summary>
	public class HRDerby
	{
		/// <summary>Each entry is { round, index, seed of player01, seed of player02 }.</summary>
		public List<int[]> rounds { get; private set; }
		/// <summary>Seed n is rankers[n - 1], the n-th home run leader.</summary>
		public List<BatterRecord> rankers { get; private set; }
		public int userTeamTID { get; private set; }

		public HRDerby(List<int[]> rounds, List<BatterRecord> rankers, int userTeamTID)
		{
			this.rounds = rounds;
			this.rankers = rankers;
			this.userTeamTID = userTeamTID;
		}
	}
}
