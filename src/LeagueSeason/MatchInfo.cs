using System.Collections.Generic;

namespace LeagueSeason
{
	/// <summary>
	/// One scheduled game: its round, its number within the round, the two teams, and once played
	/// the score and the pitchers of record.
	/// </summary>
	public class MatchInfo
	{
		public MatchInfo(int round, int matchNo, int awayTeamID, int homeTeamID, bool isUserMatch, int hrDerby, int allStar, int stadiumID)
		{
			this.roundNumber = round;
			this.matchNumber = matchNo;
			this.awayTeamID = awayTeamID;
			this.homeTeamID = homeTeamID;
			this.isUserMatch = isUserMatch;
			this.hrDerby = hrDerby;
			this.allStar = allStar;
			this.stadiumID = stadiumID;
		}

		public int roundNumber { get; private set; }
		public int matchNumber { get; private set; }
		public int awayTeamID { get; private set; }
		public int homeTeamID { get; private set; }
		public bool isUserMatch { get; private set; }
		public int hrDerby { get; private set; }
		public int allStar { get; private set; }
		public int stadiumID { get; private set; }

		public bool isMatchEnd { get; private set; }
		public int awayTeamScore { get; private set; }
		public int homeTeamScore { get; private set; }
		public int awayPitcherUID { get; private set; }
		public int homePitcherUID { get; private set; }

		/// <summary>
		/// The winner's team ID, or 0 for a draw or a game not played yet.
		/// </summary>
		public int winTeamID
		{
			get
			{
				if (!isMatchEnd || awayTeamScore == homeTeamScore) return 0;
				return (awayTeamScore > homeTeamScore) ? awayTeamID : homeTeamID;
			}
		}

		public bool IsMatchTeam(int teamID) { return (awayTeamID == teamID || homeTeamID == teamID); }

		public void Result(int awayScore, int homeScore)
		{
			awayTeamScore = awayScore;
			homeTeamScore = homeScore;
			isMatchEnd = true;
		}

		public void ResultEx(int awayPitcher, int homePitcher)
		{
			awayPitcherUID = awayPitcher;
			homePitcherUID = homePitcher;
		}

		/// <summary>
		/// Puts another team in a side, as the all-star game does with the user's all-star team.
		/// </summary>
		public void ResetAwayTeamID(int teamID, bool isUser)
		{
			awayTeamID = teamID;
			isUserMatch |= isUser;
		}

		public void ResetHomeTeamID(int teamID, bool isUser)
		{
			homeTeamID = teamID;
			isUserMatch |= isUser;
		}

		public int GetTeamScoreByTeamTID(int teamID)
		{
			if (teamID == awayTeamID) return awayTeamScore;
			if (teamID == homeTeamID) return homeTeamScore;
			return 0;
		}
	}

	/// <summary>
	/// A game result as the server reports it for the post season.
	/// </summary>
	public class MatchInfoEx
	{
		public SeriesType seriesType;
		public int roundNumber;
		public int homeTeamID;
		public int awayTeamID;
		public int homeTeamScore;
		public int awayTeamScore;
		public int homePitcherID;
		public int awayPitcherID;
	}

	/// <summary>
	/// The games of a season stage in schedule order.
	/// </summary>
	public class MatchSchedule
	{
		public MatchSchedule()
		{
			matches = new List<MatchInfo>();
		}

		public List<MatchInfo> matches { get; private set; }
		public int matchCount { get { return matches.Count; } }
		public int maxRoundNumber
		{
			get
			{
				int round = 0;
				foreach (MatchInfo info in matches)
					if (round < info.roundNumber) round = info.roundNumber;
				return round;
			}
		}

		/// <summary>
		/// Starts the schedule over, empty, with room for count games.
		/// </summary>
		public void Set(int count)
		{
			matches = new List<MatchInfo>(count);
		}

		public void Add(MatchInfo info)
		{
			matches.Add(info);
		}

		public bool GatherRoundMatches(int round, ref List<MatchInfo> infos)
		{
			if (infos == null)
				infos = new List<MatchInfo>();

			foreach (MatchInfo info in matches)
				if (info.roundNumber == round)
					infos.Add(info);

			return 0 < infos.Count;
		}

		public bool GetRoundUserMatch(int round, out MatchInfo info)
		{
			info = matches.Find(m => m.roundNumber == round && m.isUserMatch);
			return info != null;
		}

		public MatchInfo FindRoundMatch(int round, int awayTeamID, int homeTeamID)
		{
			return matches.Find(m => m.roundNumber == round && m.awayTeamID == awayTeamID && m.homeTeamID == homeTeamID);
		}

		/// <summary>
		/// A schedule holds the games of one series, so the series number selects nothing within it.
		/// </summary>
		public MatchInfo Find(int series, int round, int awayTeamID)
		{
			return matches.Find(m => m.roundNumber == round && m.awayTeamID == awayTeamID);
		}

		public bool GetRoundMatch(int round, int teamID, out MatchInfo info)
		{
			info = matches.Find(m => m.roundNumber == round && m.IsMatchTeam(teamID));
			return info != null;
		}
	}
}
