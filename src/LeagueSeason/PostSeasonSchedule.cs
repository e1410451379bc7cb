using System;
using System.Collections.Generic;

namespace LeagueSeason
{
	/// <summary>
	/// One post-season series between two teams. The first team (the higher seed) starts with
	/// bonusPoint wins; the first side to reach victoryPoint wins goes on to the series
	/// nextSeriesMatchNo of the next stage, into its slot that has no seed (the first slot when
	/// both are open and nextSeriesSeedNo is 1). A seed number of 0 means a winner fills the slot.
	/// </summary>
	public class PostSeasonSchedule
	{
		/// <summary>
		/// The team key of the schedule table rows that stands for the first team.
		/// </summary>
		public const int firstTeamKey = 1;

		public class TEAM
		{
			public Team team { get; private set; }
			public int teamID { get { return (team == null) ? 0 : team.teamTID; } }
			public bool isValid { get { return team != null; } }

			public void SetTeam(Team team) { this.team = team; }
		}

		public PostSeasonSchedule()
		{
			firstTeam = new TEAM();
			secondTeam = new TEAM();
			matchSchedule = new MatchSchedule();
		}

		public SeriesType seriesType { get; private set; }
		public int seriesMatchNo { get; private set; }
		public int nextSeriesMatchNo { get; private set; }
		public int nextSeriesSeedNo { get; private set; }
		public int victoryPoint { get; private set; }
		public int bonusPoint { get; private set; }
		public int firstTeamSeedNo { get; private set; }
		public int secondTeamSeedNo { get; private set; }

		public TEAM firstTeam { get; private set; }
		public TEAM secondTeam { get; private set; }
		public MatchSchedule matchSchedule { get; private set; }

		public int firstTeamID { get { return firstTeam.teamID; } }
		public bool isEnable { get { return firstTeam.isValid && secondTeam.isValid && 0 < matchSchedule.matchCount; } }
		public bool isUserMatch { get { return IsUserTeam(firstTeam) || IsUserTeam(secondTeam); } }
		public int maxRoundNumber { get { return matchSchedule.maxRoundNumber; } }

		/// <summary>
		/// The most games the series can take: best of (2 x victoryPoint - 1), less the bonus wins.
		/// </summary>
		public int minMatchCount { get { return Math.Max(1, 2 * victoryPoint - 1 - bonusPoint); } }

		public bool isSeriesEnding
		{
			get { return isEnable && (victoryPoint <= GetTeamWinCount(firstTeam.teamID) || victoryPoint <= GetTeamWinCount(secondTeam.teamID)); }
		}

		public void Initialize(SeriesType type, int matchNo, int nextMatchNo, int nextSeedNo, int victory, int firstSeedNo, int secondSeedNo, int bonus)
		{
			seriesType = type;
			seriesMatchNo = matchNo;
			nextSeriesMatchNo = nextMatchNo;
			nextSeriesSeedNo = nextSeedNo;
			victoryPoint = victory;
			firstTeamSeedNo = firstSeedNo;
			secondTeamSeedNo = secondSeedNo;
			bonusPoint = bonus;
		}

		private static bool IsUserTeam(TEAM slot) { return slot.isValid && slot.team.isUserTeam; }

		public bool IsMatchTeam(int teamID) { return 0 < teamID && (firstTeam.teamID == teamID || secondTeam.teamID == teamID); }

		public MatchInfo FindRoundMatch(int round, int awayTeamID, int homeTeamID)
		{
			return matchSchedule.FindRoundMatch(round, awayTeamID, homeTeamID);
		}

		/// <summary>
		/// Series wins, the first team's bonus wins included.
		/// </summary>
		public int GetTeamWinCount(int teamID)
		{
			if (!IsMatchTeam(teamID))
				return 0;

			int count = (teamID == firstTeam.teamID) ? bonusPoint : 0;
			foreach (MatchInfo info in matchSchedule.matches)
				if (info.isMatchEnd && info.winTeamID == teamID)
					++count;
			return count;
		}

		public int GetTeamLoseCount(int teamID)
		{
			if (!IsMatchTeam(teamID))
				return 0;

			int count = 0;
			foreach (MatchInfo info in matchSchedule.matches)
				if (info.isMatchEnd && info.IsMatchTeam(teamID) && info.winTeamID != 0 && info.winTeamID != teamID)
					++count;
			return count;
		}

		public int GetTeamDrawCount(int teamID)
		{
			if (!IsMatchTeam(teamID))
				return 0;

			int count = 0;
			foreach (MatchInfo info in matchSchedule.matches)
				if (info.isMatchEnd && info.winTeamID == 0)
					++count;
			return count;
		}

		/// <summary>
		/// The series' winner (or loser); 0 while it goes on.
		/// </summary>
		public int GetTeamIDByResult(bool isWinner)
		{
			if (!isSeriesEnding)
				return 0;

			bool firstWins = victoryPoint <= GetTeamWinCount(firstTeam.teamID);
			return (firstWins == isWinner) ? firstTeam.teamID : secondTeam.teamID;
		}

		/// <summary>
		/// Once both teams are known, has the scheduler lay out the series' games.
		/// </summary>
		public bool ApplySchedule(ScheduleManager sMgr)
		{
			return sMgr.scheduleMaker.ApplyPSSchedules(sMgr, this, matchSchedule);
		}

		/// <summary>
		/// When every game laid out is played and draws kept the series open, has the scheduler
		/// add games, one more for each draw.
		/// </summary>
		public void RefreshSeries(ScheduleManager sMgr)
		{
			if (!isEnable || isSeriesEnding)
				return;

			if (matchSchedule.matches.TrueForAll(m => m.isMatchEnd))
				sMgr.scheduleMaker.RefreshPSSchedules(this, matchSchedule, GetTeamDrawCount(firstTeam.teamID));
		}

		/// <summary>
		/// The games to show: all laid out while the series goes on, the played ones once it is
		/// decided.
		/// </summary>
		public void GatherDisplayMatches(ref List<MatchInfo> matches)
		{
			if (matches == null)
				matches = new List<MatchInfo>();

			bool isEnding = isSeriesEnding;
			foreach (MatchInfo info in matchSchedule.matches)
				if (!isEnding || info.isMatchEnd)
					matches.Add(info);
		}
	}
}
