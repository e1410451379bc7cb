/*
 * Holds where a league season stands: the current series type and round, the series and round
 * queued next, the match and progress states, the user's team and level, end-of-series ranks, and
 * post-season, home run derby and all-star values. Start begins a season, Next queues the
 * following series, Reset makes current and queued identical, and Clear moves both to SeasonEnd.
 * Every property has a private setter, so only these methods change the state.
 */
using UnityEngine;

namespace LeagueSeason
{
	public class ScheduleInfo
	{
		public ScheduleInfo()
		{
			
		}

		public ProgressState progressState { get; private set; }
		public MatchState matchState { get; private set; }

		public SeriesType seriesType { get; private set; }
		public int roundNumber { get; private set; }
		public int userTeamTID { get; private set; }
		/// <summary>
		/// Written by both Set and Start.
		/// </summary>
		public int level { get; private set; }

		/// <summary>
		/// Queued by Next while the match waits; isSeasonResult reads this value, not seriesType.
		/// </summary>
		public SeriesType nextSeriesType { get; private set; }
		public int nextRoundNumber { get; private set; }

		public int seriesRank { get; private set; }
		public int pennatRaceRank { get; private set; }

		public int postSeasonCase { get; private set; } // postSeason 이전에는 1, postSeason 참여자가 확정되면 확정된 참여자 수

		public bool isHasPostSeason { get; private set; }

		public int hrDerbyIndex { get; private set; }
		public int allStarIndex { get; private set; }

		/// <summary>
		/// Fixed true; this type has no invalid state.
		/// </summary>
		public bool isValid { get { return true; } }
		public bool isMatchPlaying { get { return (MatchState.Playing == this.matchState); } }
		public bool isMatchWaiting { get { return (MatchState.Waiting == this.matchState); } }
		/// <summary>
		/// This relies on the declaration order of SeriesType: every value up to and including
		/// PennantResult counts as pennant race.
		/// </summary>
		public bool isPennantRace { get { return  (this.seriesType <= SeriesType.PennantResult); } }
		public bool isPennantRaceResult { get { return (this.seriesType == SeriesType.PennantResult); } }
		public bool isSeasonResult { get { return (this.nextSeriesType == SeriesType.SeriesResult); } }

		//////////////////////////////////////////////////////////////////////////
		// Schedule state.

		public void Set(SeriesType type, int level, int round)
		{
			this.level = level;
			this.seriesType = type;
			this.roundNumber = round;
		}

		public void Start(int userTeamTID, int difficult)
		{
			// Sets the user team and level, resets the current and next series to None, and sets
			// postSeasonCase to 1. roundNumber, seriesRank, pennatRaceRank, isHasPostSeason and
			// progressState keep their previous values.
			this.userTeamTID = userTeamTID;
			this.level = difficult;
			this.seriesType = SeriesType.None;
			this.matchState = MatchState.Waiting;
			this.nextSeriesType = SeriesType.None;
			this.nextRoundNumber = 0;
			this.postSeasonCase = 1;
			this.hrDerbyIndex = 0;
			this.allStarIndex = 0;
		}

		public void Next(SeriesType type, int round)
		{
			// Only the queued series changes here; the current seriesType and roundNumber stay
			// until Set or Reset moves them.
			this.nextSeriesType = type;
			this.nextRoundNumber = round;
			this.matchState = MatchState.Waiting;
		}

		public void Reset(SeriesType type, int round, MatchState status)
		{
			// Unlike Next, this also moves the current series and round and applies the given
			// match state, so current and next agree afterwards.
			this.seriesType = type;
			this.roundNumber = round;
			this.matchState = status;

			this.nextSeriesType = type;
			this.nextRoundNumber = round;
		}

		public void Result(int sRank, int prRank, bool bPostSeason)
		{
			// Ranks of zero or below are ignored and keep the previous value, while the
			// post-season flag is always overwritten. Example: Result(0, 3, true) leaves
			// seriesRank unchanged, sets pennatRaceRank to 3 and sets isHasPostSeason.
			if (0 < sRank) { this.seriesRank = sRank; }
			if (0 < prRank) { this.pennatRaceRank = prRank; }

			this.isHasPostSeason = bPostSeason;
		}

		public void Result(int sRank)
		{
			if (0 < sRank) { this.seriesRank = sRank; }
		}

		public void SetPSCase(int psCase)
		{
			this.postSeasonCase = psCase;
		}

		public void SetHRDerby(int hrDerby)
		{
			this.hrDerbyIndex = hrDerby;
		}

		public void SetAllStar(int allStar)
		{
			this.allStarIndex = allStar;
		}

		//////////////////////////////////////////////////////////////////////////
		// Clear

		public void Clear()
		{
			// Moves the season to SeasonEnd rather than zeroing everything: userTeamTID, level,
			// roundNumber, postSeasonCase and progressState are left unchanged.
			this.seriesType = SeriesType.SeasonEnd;
			this.matchState = MatchState.Waiting;
			this.nextSeriesType = SeriesType.SeasonEnd;
			this.nextRoundNumber = 0;
			this.seriesRank = 0;
			this.pennatRaceRank = 0;
			this.isHasPostSeason = false;
			this.hrDerbyIndex = 0;
			this.allStarIndex = 0;
		}

		//////////////////////////////////////////////////////////////////////////
		// State

		public void OnProgressState(ProgressState state)
		{
			// Logs before assigning, so the message shows both the old and the new state.
			Debug.Log($"[LeagueSeason] Change progress state. = {this.progressState} -> {state}");

			this.progressState = state;
		}

		public void OnMatchState(MatchState state)
		{
			Debug.Log($"[LeagueSeason] Change match state. = {this.matchState} -> {state}");

			this.matchState = state;
		}

		public bool IsUserTeam(int teamTID)
		{
			return (teamTID == this.userTeamTID);
		}

		private void Log(string logMsg)
		{
			// Writes to the Unity log with a fixed league prefix; the two helpers below do the
			// same at warning and error level.
			Debug.Log($"[LEAGUE >> INFO] {logMsg}");
		}

		private void LogWarning(string logMsg)
		{
			Debug.LogWarning($"[LEAGUE >> INFO] {logMsg}");
		}

		private void LogError(string logMsg)
		{
			Debug.LogError($"[LEAGUE >> INFO] {logMsg}");
		}
	}
}
