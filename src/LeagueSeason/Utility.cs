using System;

namespace LeagueSeason
{
	/// <summary>
	/// Season rules shared by the league and the my-club season: the qualifying marks for the
	/// player rankings, and the simulated games between the teams.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// Plate appearances per team game a batter needs to qualify.
		/// </summary>
		public const float regulationsBats = 3.1f;
		/// <summary>
		/// Outs per team game (one inning) a pitcher needs to qualify.
		/// </summary>
		public const float regulationsOuts = 3.0f;

		private static Random random = new Random();

		/// <summary>
		/// A batter qualifies with more plate appearances than 3.1 times the team's games.
		/// </summary>
		public static bool IsRegulationsBats(IRecord record, int gameCount)
		{
			var batter = record as BatterRecord;
			return batter != null && gameCount * regulationsBats < batter.GetRecord(BatterRecord.Type.Bat);
		}

		/// <summary>
		/// A pitcher qualifies with more outs than three times the team's games.
		/// </summary>
		public static bool IsRegulationsInning(IRecord record, int gameCount)
		{
			var pitcher = record as PitcherRecord;
			return pitcher != null && gameCount * regulationsOuts < pitcher.GetRecord(PitcherRecord.Type.Outs);
		}

		public static bool IsRegulation(IRecord record, int gameCount)
		{
			return (record is PitcherRecord) ? IsRegulationsInning(record, gameCount) : IsRegulationsBats(record, gameCount);
		}

		/// <summary>
		/// Plays the game set up in dataMgr without showing it and leaves the result in
		/// dataMgr.gameResult. With isRandom only a score is drawn (0 to 9 runs a side), and the
		/// game has no player records.
		/// </summary>
		public static bool ApplySimulationEx(Match.DataManager dataMgr, bool isRandom)
		{
			if (isRandom)
			{
				var score = new Match.GameScoreboard();
				score.Reset(dataMgr.setInfo.startInning, dataMgr.setInfo.endInning);
				score.AddScore(random.Next(10), Match.InningType.Top);
				score.AddScore(random.Next(10), Match.InningType.Bottom);

				dataMgr.gameResult.Clear();
				dataMgr.gameResult.gameScore = score;
				return true;
			}

			if (!Match.Instance.Initialize(dataMgr, null, true))
				return false;

			Match.Instance.Loading();
			Match.Instance.matchSimulator.Play();
			return dataMgr.gameResult.isValid;
		}

		/// <summary>
		/// Puts the two teams of a game into the season's match data: the league's teams from its
		/// lineup table, a my-club season's user team from its lineup and the others from the
		/// season's table, each with its turn's starter.
		/// </summary>
		public static bool BuildMatchTeams(ScheduleManager sMgr, MatchPlay play)
		{
			Match.DataManager dataMgr = sMgr.matchDataMgr;
			dataMgr.Initialize();
			dataMgr.setInfo.gameNo = play.gameNo;
			dataMgr.setInfo.stadiumTID = Manage.Utility.GetStadiumTIDFromTeamTID(play.homeTeamTID);

			return BuildMatchTeam(sMgr, FieldType.Away, play.awayTeamTID)
				&& BuildMatchTeam(sMgr, FieldType.Home, play.homeTeamTID);
		}

		private static bool BuildMatchTeam(ScheduleManager sMgr, FieldType fieldType, int teamTID)
		{
			Team team = sMgr.teamMgr.FindTeam(teamTID);
			int starter = (team == null) ? 0 : team.starter;

			if (sMgr.matchDataMgr.gameMode == Match.GameMode.League)
				return TeamFactory.BuildLeagueTeam(sMgr.matchDataMgr, fieldType, teamTID, starter, sMgr.IsUserTeam(teamTID));

			if (sMgr.IsUserTeam(teamTID) && sMgr.userRoster != null)
			{
				var userInfo = Singleton<UserInfo>.Inst;
				return TeamFactory.BuildMyClubMatchTeam(sMgr.matchDataMgr, sMgr.userRoster.GetPlayers(RosterType.Lineup),
					userInfo.accountID, fieldType, teamTID, userInfo.accountName, starter);
			}

			return TeamFactory.BuildMyClubSeasonMatchTeam(sMgr.matchDataMgr, fieldType, sMgr.level, teamTID, starter);
		}

		/// <summary>
		/// Adds a game's player records to both teams' season (or post-season) records and counts
		/// the game for their starters' turn.
		/// </summary>
		public static void ApplyTeamRecords(TeamManager teamMgr, MatchPlay play, bool isPostSeason)
		{
			ApplyTeamRecord(teamMgr.FindTeam(play.awayTeamTID), play.matchResult.awayTeamRecord, isPostSeason);
			ApplyTeamRecord(teamMgr.FindTeam(play.homeTeamTID), play.matchResult.homeTeamRecord, isPostSeason);
		}

		private static void ApplyTeamRecord(Team team, TeamRecord record, bool isPostSeason)
		{
			if (team == null)
				return;

			(isPostSeason ? team.recordInfoPS : team.recordInfo).ApplyGameRecord(record);
			team.SetGameCount(team.gameCount + 1);
		}
	}
}
