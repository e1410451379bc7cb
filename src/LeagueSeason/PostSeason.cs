using System.Collections.Generic;

namespace LeagueSeason
{
	/// <summary>
	/// The post season: the series of each stage (C, B, A, then S) and the round being played.
	/// Seeds follow the final standings; each stage's winners fill the next stage's open slots.
	/// </summary>
	public class PostSeason
	{
		public List<PostSeasonSchedule> schedules { get; private set; }
		public MatchPlaying matchPlaying { get; private set; }

		public bool isValid { get { return schedules != null; } }

		public bool Initialize()
		{
			schedules = new List<PostSeasonSchedule>();
			matchPlaying = null;
			return true;
		}

		public void Destroy()
		{
			schedules = null;
			matchPlaying = null;
		}

		/// <summary>
		/// Makes the stage's series. Unless seeds were given (by the server), each team is seeded
		/// by its rank.
		/// </summary>
		public bool ApplySeries(ScheduleManager sMgr)
		{
			if (!isValid)
				Initialize();

			if (sMgr.teamMgr.teams.TrueForAll(t => t.seedNo <= 0))
				foreach (Team team in sMgr.teamMgr.teams)
					team.SetSeedNo(team.ranking);

			schedules.Clear();
			matchPlaying = new MatchPlaying(sMgr.teamMgr);
			return sMgr.scheduleMaker.ApplyPSSeries(sMgr, schedules) && 0 < schedules.Count;
		}

		/// <summary>
		/// Lays out the games of every series whose two teams come from the seeding.
		/// </summary>
		public bool ApplySchedules(ScheduleManager sMgr)
		{
			foreach (PostSeasonSchedule schedule in schedules)
			{
				if (schedule.firstTeamSeedNo <= 0 || schedule.secondTeamSeedNo <= 0)
					continue;
				if (!schedule.ApplySchedule(sMgr))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Moves the winners of the stage before nextSeries into its open slots and lays out the
		/// series that are then complete. Stages after S have nothing to set up.
		/// </summary>
		public bool ApplyNextSeries(ScheduleManager sMgr, SeriesType nextSeries)
		{
			if (!isValid || nextSeries <= SeriesType.PostSeason_C)
				return false;
			if (SeriesType.PostSeason_S < nextSeries)
				return true;

			foreach (PostSeasonSchedule prev in schedules)
			{
				if (prev.seriesType != nextSeries - 1 || !prev.isSeriesEnding)
					continue;

				PostSeasonSchedule next = FindScheduleByMatchNo(nextSeries, prev.nextSeriesMatchNo);
				if (next == null || next.isEnable)
					continue;

				// The winner takes the slot no seed fills; with both open, nextSeriesSeedNo picks it.
				Team winner = sMgr.teamMgr.FindTeam(prev.GetTeamIDByResult(true));
				bool isFirst = (next.firstTeamSeedNo <= 0) && (0 < next.secondTeamSeedNo || prev.nextSeriesSeedNo == 1);
				(isFirst ? next.firstTeam : next.secondTeam).SetTeam(winner);

				// Seeded slots are filled when the games are laid out.
				bool isReady = (0 < next.firstTeamSeedNo || next.firstTeam.isValid) && (0 < next.secondTeamSeedNo || next.secondTeam.isValid);
				if (isReady && !next.ApplySchedule(sMgr))
					return false;
			}

			return IsSeriesEnable(nextSeries);
		}

		/// <summary>
		/// Loads the current round's game of every series of the stage still going on.
		/// </summary>
		public bool ApplyNextRound(ScheduleManager sMgr)
		{
			if (matchPlaying == null)
				return false;

			matchPlaying.Clear();
			foreach (PostSeasonSchedule schedule in schedules)
			{
				if (schedule.seriesType != sMgr.seriesType || !schedule.isEnable || schedule.isSeriesEnding)
					continue;

				MatchInfo info = schedule.matchSchedule.matches.Find(m => m.roundNumber == sMgr.roundNumber);
				if (info != null)
					matchPlaying.Add(new MatchPlay(info, info.roundNumber));
			}

			return 0 < matchPlaying.roundMatches.Count;
		}

		public bool ApplyMatchStart(ScheduleManager sMgr)
		{
			MatchPlay play = (matchPlaying == null) ? null : matchPlaying.NextPlay();
			if (play == null)
				return false;

			return Utility.BuildMatchTeams(sMgr, play);
		}

		/// <summary>
		/// Keeps the finished game's result, adds it to the teams' post-season records and brings
		/// its series up to date.
		/// </summary>
		public bool ApplyMatchResult(ScheduleManager sMgr)
		{
			MatchPlay play = (matchPlaying == null) ? null : (matchPlaying.currentPlay ?? matchPlaying.NextPlay());
			if (play == null || play.matchResult != null || !sMgr.matchDataMgr.gameResult.isValid)
				return false;

			play.ApplyResult(sMgr.matchDataMgr);
			Utility.ApplyTeamRecords(sMgr.teamMgr, play, true);

			if (play.matchInfo.isUserMatch)
				matchPlaying.SetMVP(PlayerPosRanking.GetMatchMVP(play.matchResult, sMgr.posPointCalculator));

			PostSeasonSchedule schedule = FindScheduleByMatchTeam(sMgr.seriesType, play.awayTeamTID, play.homeTeamTID);
			if (schedule != null)
				schedule.RefreshSeries(sMgr);
			return true;
		}

		public bool ApplyRoundResult(ScheduleManager sMgr)
		{
			if (matchPlaying == null)
				return false;

			foreach (PostSeasonSchedule schedule in schedules)
				if (schedule.seriesType == sMgr.seriesType)
					schedule.RefreshSeries(sMgr);
			return true;
		}

		public int GetMatchPlayNo(int teamTID)
		{
			return (matchPlaying == null) ? 0 : matchPlaying.GetMatchPlayNo(teamTID);
		}

		public PostSeasonSchedule FindScheduleByMatchNo(SeriesType type, int matchNo)
		{
			return (schedules == null) ? null : schedules.Find(s => s.seriesType == type && s.seriesMatchNo == matchNo);
		}

		public PostSeasonSchedule FindScheduleByMatchTeam(SeriesType type, int awayTeamID, int homeTeamID)
		{
			return (schedules == null) ? null : schedules.Find(s => s.seriesType == type && s.IsMatchTeam(awayTeamID) && s.IsMatchTeam(homeTeamID));
		}

		public PostSeasonSchedule FindScheduleByUserMatch(SeriesType type)
		{
			return (schedules == null) ? null : schedules.Find(s => s.seriesType == type && s.isUserMatch);
		}

		/// <summary>
		/// A stage is enabled once all its series have both teams and their games.
		/// </summary>
		public bool IsSeriesEnable(SeriesType type)
		{
			var list = (schedules == null) ? null : schedules.FindAll(s => s.seriesType == type);
			return list != null && 0 < list.Count && list.TrueForAll(s => s.isEnable);
		}

		public bool IsSeriesEnding(SeriesType type)
		{
			var list = (schedules == null) ? null : schedules.FindAll(s => s.seriesType == type);
			return list != null && 0 < list.Count && list.TrueForAll(s => s.isSeriesEnding);
		}

		public int GetTeamIDByResult(SeriesType type, int matchNo, bool isWinner = true)
		{
			PostSeasonSchedule schedule = FindScheduleByMatchNo(type, matchNo);
			return (schedule == null) ? 0 : schedule.GetTeamIDByResult(isWinner);
		}

		/// <summary>
		/// The played games of a stage from a round on, for the server.
		/// </summary>
		public bool GatherResultMatches(SeriesType type, int startRound, ref List<MatchInfo> matches)
		{
			if (matches == null)
				matches = new List<MatchInfo>();

			if (schedules != null)
				foreach (PostSeasonSchedule schedule in schedules)
					if (schedule.seriesType == type)
						matches.AddRange(schedule.matchSchedule.matches.FindAll(m => m.isMatchEnd && startRound <= m.roundNumber));

			return 0 < matches.Count;
		}

		public void GatherDisplayMatches(SeriesType type, ref List<MatchInfo> matches)
		{
			PostSeasonSchedule schedule = FindScheduleByMatchNo(type, 1);
			if (schedule != null)
				schedule.GatherDisplayMatches(ref matches);
		}
	}
}
