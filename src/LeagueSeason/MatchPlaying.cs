using System.Collections.Generic;

namespace LeagueSeason
{
	/// <summary>
	/// One game of the round being played: its schedule entry and, once played, its result and
	/// the two teams as they took the field.
	/// </summary>
	public class MatchPlay
	{
		public MatchPlay(MatchInfo info, int gameNo)
		{
			this.matchInfo = info;
			this.gameNo = gameNo;
		}

		public MatchInfo matchInfo { get; private set; }
		public int gameNo { get; private set; }
		public Match.GameResult matchResult { get; private set; }
		public Match.TeamInfo awayTeam { get; private set; }
		public Match.TeamInfo homeTeam { get; private set; }
		/// <summary>
		/// Set once the result has been counted in the standings.
		/// </summary>
		public bool isRanked { get; set; }

		public int userMatchNo { get { return matchInfo.matchNumber; } }
		public int awayTeamTID { get { return matchInfo.awayTeamID; } }
		public int homeTeamTID { get { return matchInfo.homeTeamID; } }
		public bool isAllStar { get { return 0 < matchInfo.allStar; } }
		/// <summary>
		/// A game whose score the schedule already holds (as the server reports it) counts as played.
		/// </summary>
		public bool isPlayed { get { return matchInfo.isMatchEnd || (matchResult != null && matchResult.isValid); } }

		/// <summary>
		/// Keeps a copy of the finished game's result and writes the score into the schedule.
		/// </summary>
		public void ApplyResult(Match.DataManager dataMgr)
		{
			matchResult = new Match.GameResult();
			dataMgr.gameResult.CopyTo(matchResult);
			awayTeam = dataMgr.teamMgr.awayTeam;
			homeTeam = dataMgr.teamMgr.homeTeam;

			matchInfo.Result(matchResult.awayScore, matchResult.homeScore);
			matchInfo.ResultEx(matchResult.awayPitcherTID, matchResult.homePitcherTID);
		}
	}

	/// <summary>
	/// The games of the current round. The user's game comes first, so it is the one prepared
	/// when the round starts; the others are simulated after it.
	/// </summary>
	public class MatchPlaying
	{
		public MatchPlaying(TeamManager teamMgr)
		{
			this.teamMgr = teamMgr;
			roundMatches = new List<MatchPlay>();
		}

		private TeamManager teamMgr;

		public List<MatchPlay> roundMatches { get; private set; }
		public MatchPlay currentPlay { get; private set; }
		/// <summary>
		/// The most valuable player of the user's game, once it is played.
		/// </summary>
		public PlayerPoint mvpRecord { get; private set; }

		public void Clear()
		{
			roundMatches.Clear();
			currentPlay = null;
			mvpRecord = null;
		}

		public void Add(MatchPlay play)
		{
			if (play.matchInfo.isUserMatch)
				roundMatches.Insert(0, play);
			else
				roundMatches.Add(play);
		}

		/// <summary>
		/// Makes the first game not yet played the current one; null when the round is done.
		/// </summary>
		public MatchPlay NextPlay()
		{
			currentPlay = roundMatches.Find(mp => !mp.isPlayed);
			return currentPlay;
		}

		public void SetMVP(PlayerPoint mvp) { mvpRecord = mvp; }

		public bool IsRoundEnd()
		{
			return 0 < roundMatches.Count && roundMatches.TrueForAll(mp => mp.isPlayed);
		}

		public MatchPlay FindMatchPlayByTeamID(int teamTID)
		{
			return roundMatches.Find(mp => mp.matchInfo.IsMatchTeam(teamTID));
		}

		public int GetMatchPlayNo(int teamTID)
		{
			return roundMatches.FindIndex(mp => mp.matchInfo.IsMatchTeam(teamTID)) + 1;
		}

		/// <summary>
		/// A derby (or all-star game) is due when a game of the round carries a derby (all-star)
		/// number above the last one held.
		/// </summary>
		public bool IsPlayHRDerby(int hrDerbyIndex)
		{
			return roundMatches.Exists(mp => hrDerbyIndex < mp.matchInfo.hrDerby);
		}

		public bool IsPlayAllStar(int allStarIndex)
		{
			return roundMatches.Exists(mp => allStarIndex < mp.matchInfo.allStar);
		}

		/// <summary>
		/// Counts each played game not yet counted in the teams' standings, then ranks the teams (the
		/// ranking counts the games behind the leader).
		/// </summary>
		public void ApplyRoundRanking(TeamRankingEx teamRanking)
		{
			foreach (MatchPlay mp in roundMatches)
			{
				if (!mp.isPlayed || mp.isRanked)
					continue;

				Team away = teamMgr.FindTeam(mp.awayTeamTID);
				Team home = teamMgr.FindTeam(mp.homeTeamTID);
				int awayDelta = mp.matchInfo.awayTeamScore - mp.matchInfo.homeTeamScore;
				if (away != null) away.rankInfo.ApplyGameResult(awayDelta);
				if (home != null) home.rankInfo.ApplyGameResult(-awayDelta);
				mp.isRanked = true;
			}
			teamRanking.ApplyRanking();
		}

		/// <summary>
		/// The records of the user team's players in the user's game.
		/// </summary>
		public bool GatherPlayerRecords(out List<BatterRecord> batters, out List<PitcherRecord> pitchers, int league)
		{
			batters = new List<BatterRecord>();
			pitchers = new List<PitcherRecord>();
			foreach (MatchPlay mp in roundMatches)
			{
				if (mp.matchResult == null || !mp.matchInfo.isUserMatch)
					continue;
				GatherRecords(mp.matchResult.awayTeamRecord, true, league, batters, pitchers);
				GatherRecords(mp.matchResult.homeTeamRecord, true, league, batters, pitchers);
			}
			return 0 < batters.Count + pitchers.Count;
		}

		/// <summary>
		/// The records of the players of the games between computer teams.
		/// </summary>
		public bool GatherAIPlayerRecords(out List<BatterRecord> batters, out List<PitcherRecord> pitchers, int league)
		{
			batters = new List<BatterRecord>();
			pitchers = new List<PitcherRecord>();
			foreach (MatchPlay mp in roundMatches)
			{
				if (mp.matchResult == null || mp.matchInfo.isUserMatch)
					continue;
				GatherRecords(mp.matchResult.awayTeamRecord, false, league, batters, pitchers);
				GatherRecords(mp.matchResult.homeTeamRecord, false, league, batters, pitchers);
			}
			return 0 < batters.Count + pitchers.Count;
		}

		private void GatherRecords(TeamRecord record, bool isUser, int league, List<BatterRecord> batters, List<PitcherRecord> pitchers)
		{
			if (record == null)
				return;

			Team team = teamMgr.FindTeam(record.teamTID);
			if (team == null || team.isUserTeam != isUser || (0 < league && team.league != league))
				return;

			batters.AddRange(record.batterRecords);
			pitchers.AddRange(record.pitcherRecords);
		}
	}
}
