namespace LeagueSeason
{
	/// <summary>
	/// The regular season: the whole schedule the scheduler makes, and the round being played.
	/// </summary>
	public class PennantRace
	{
		public MatchSchedule matchSchedule { get; private set; }
		public MatchPlaying matchPlaying { get; private set; }
		public bool isHomerunDerby { get; private set; }

		public bool isValid { get { return matchSchedule != null && 0 < matchSchedule.matchCount; } }
		public int maxRoundNumber { get { return (matchSchedule == null) ? 0 : matchSchedule.maxRoundNumber; } }

		public bool Initialize(ScheduleManager sMgr)
		{
			matchSchedule = new MatchSchedule();
			matchPlaying = new MatchPlaying(sMgr.teamMgr);

			bool hrDerby = false;
			if (!sMgr.scheduleMaker.ApplyPRSchedule(sMgr, matchSchedule, ref hrDerby))
				return false;

			isHomerunDerby = hrDerby;
			return true;
		}

		public void Destroy()
		{
			matchSchedule = null;
			matchPlaying = null;
			isHomerunDerby = false;
		}

		public int GetMatchPlayNo(int teamTID)
		{
			return (matchPlaying == null) ? 0 : matchPlaying.GetMatchPlayNo(teamTID);
		}

		/// <summary>
		/// Loads the games of the schedule's current round; game numbers count through the season.
		/// </summary>
		public bool ApplyNextRound(ScheduleManager sMgr)
		{
			if (!isValid)
				return false;

			matchPlaying.Clear();
			for (int i = 0; i < matchSchedule.matchCount; ++i)
			{
				MatchInfo info = matchSchedule.matches[i];
				if (info.roundNumber == sMgr.roundNumber)
					matchPlaying.Add(new MatchPlay(info, i + 1));
			}

			return 0 < matchPlaying.roundMatches.Count;
		}

		public bool ApplyMatchStart(ScheduleManager sMgr)
		{
			if (matchPlaying == null)
				return false;

			MatchPlay play = matchPlaying.NextPlay();
			if (play == null)
				return false;

			if (play.isAllStar)
				return sMgr.ApplyAllStarTeams();

			return Utility.BuildMatchTeams(sMgr, play);
		}

		/// <summary>
		/// Keeps the finished game's result, adds it to both teams' season records and, for the
		/// user's game, picks its most valuable player.
		/// </summary>
		public bool ApplyMatchResult(ScheduleManager sMgr)
		{
			MatchPlay play = (matchPlaying == null) ? null : (matchPlaying.currentPlay ?? matchPlaying.NextPlay());
			if (play == null || play.matchResult != null || !sMgr.matchDataMgr.gameResult.isValid)
				return false;

			play.ApplyResult(sMgr.matchDataMgr);
			Utility.ApplyTeamRecords(sMgr.teamMgr, play, false);

			if (play.matchInfo.isUserMatch)
				matchPlaying.SetMVP(PlayerPosRanking.GetMatchMVP(play.matchResult, sMgr.posPointCalculator));

			return true;
		}

		/// <summary>
		/// Counts the round in the standings and builds the player rankings and awards again.
		/// </summary>
		public bool ApplyRoundResult(ScheduleManager sMgr)
		{
			if (matchPlaying == null)
				return false;

			matchPlaying.ApplyRoundRanking(sMgr.teamRanking);
			sMgr.RefreshPlayerRecRanking();
			sMgr.RefreshPlayerPosRanking();
			sMgr.RefreshAwardPlayers(true);
			return true;
		}
	}
}
