using System.Collections.Generic;

namespace LeagueSeason
{
	/// <summary>
	/// A team's season record: one batter and one pitcher record per player (read from the server
	/// or summed from the games played), the team totals, and the user team's streak records.
	/// </summary>
	public class TeamRecordInfo : TeamRecord
	{
		public TeamRecordInfo(int teamTID, bool isUserTeam) : base(0, teamTID, isUserTeam)
		{
			totalRecord = new TeamTotalRecord(teamTID);
		}

		public TeamTotalRecord totalRecord { get; private set; }

		/// <summary>
		/// Adds one game's records of this team. Players are matched by card, so a card built
		/// anew for each game still adds to one season record; streaks are replaced by the game's.
		/// </summary>
		public void ApplyGameRecord(TeamRecord gameRecord)
		{
			if (gameRecord == null)
				return;

			foreach (BatterRecord game in gameRecord.batterRecords)
			{
				BatterRecord season = FindBatterRecord(0, game.cardTID);
				if (season == null)
				{
					season = MakeBatterRecord(game.uniqueID, game.cardTID, teamTID);
					season.SetBaseInfo(game.position);
				}
				season.Add(game);
			}

			foreach (PitcherRecord game in gameRecord.pitcherRecords)
			{
				PitcherRecord season = FindPitcherRecord(0, game.cardTID);
				if (season == null)
				{
					season = MakePitcherRecord(game.uniqueID, game.cardTID, teamTID);
					season.SetBaseInfo(game.position);
				}
				season.Add(game);
			}

			if (gameRecord.streakRecords != null)
				foreach (StreakRecord streak in gameRecord.streakRecords)
					InsertStreakRecord(streak, true);

			totalRecord.Add(gameRecord);
		}

		public bool GatherBatterLineupRecord(out List<IRecord> records)
		{
			records = new List<IRecord>(batterRecords);
			return 0 < records.Count;
		}

		public bool GatherPitcherLineupRecord(out List<IRecord> records)
		{
			records = new List<IRecord>(pitcherRecords);
			return 0 < records.Count;
		}
	}
}
