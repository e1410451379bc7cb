/*
 * Runs one league season: it owns the schedule state, the team list, the team and player rankings,
 * the awards and the pennant race and post-season objects, and it sends most calls to the pennant
 * race or the post-season object by the current series type. Initialize must run first, because
 * nearly every member reads the objects it creates. OnNextRound moves the schedule to the next
 * series or round through Reset and tells the caller which screen comes next. ApplyRoundFinish
 * plays out a round's remaining matches through the shared match data manager, and
 * ApplyRoundResult then folds the round into the rankings. The all-star and home-run derby flags
 * come from the current MatchPlaying, checked at indexes held in scheduleInfo.
 */
using Match;
using UnityEngine;

namespace LeagueSeason
{
	public class ScheduleManager
	{
		#region Schedule Data
		public ScheduleInfo scheduleInfo { get; private set; }

		public TeamManager teamMgr { get; private set; }
		public DataManager matchDataMgr { get; private set; }

		public int uniformTID { get; private set; }

		/// <summary>
		/// These three pass through to matchDataMgr, so reading them before Initialize or after
		/// Destroy throws a NullReferenceException.
		/// </summary>
		public PlayType playType { get { return matchDataMgr.playType; } }
		public PlayType playTypeBegin { get { return matchDataMgr.playTypeBegin; } }
		public PlayStyle playStyle { get { return matchDataMgr.playStyle; } }

		public int playCount { get; private set; }
		public PlayRuleType playInning { get; private set; }
		public int passInning { get; private set; }
		public int autoCount { get; private set; }

		/// <summary>
		/// These are fixed limits; maxRankGroup and maxLeagueCount size the team and player ranking
		/// objects that Initialize builds.
		/// </summary>
		public int maxTeamCount { get { return 10; } }
		public int maxRankCount { get { return 10; } }
		public int maxRankGroup { get { return 1; } }
		public int maxLeagueCount { get { return 1; } }
		public bool isDivisionRank { get { return false; } }

		public int level { get { return scheduleInfo.level; } }

		public SeriesType seriesType { get { return scheduleInfo.seriesType; } }
		public SeriesType nextSeries { get { return scheduleInfo.nextSeriesType; } }

		public ProgressState progressState { get { return scheduleInfo.progressState; } }
		public MatchState matchState { get { return scheduleInfo.matchState; } }

		public int roundNumber { get { return scheduleInfo.roundNumber; } }
		private int nextRoundNo { get { return scheduleInfo.nextRoundNumber; } }

		public int userTeamTID { get { return scheduleInfo.userTeamTID; } }

		public bool isValid { get { return scheduleInfo.isValid; } }
		public bool isPennantRace { get { return scheduleInfo.isPennantRace; } }
		public bool isSeasonResult { get { return scheduleInfo.isSeasonResult; } }

		/// <summary>
		/// TeamManager.FindTeam returns null for a TID of zero or less or for an unknown team, so
		/// both properties can be null before a user team is started.
		/// </summary>
		public Team userTeam { get { return teamMgr.FindTeam(userTeamTID); } }
		public Roster userRoster { get { return ((userTeam == null) ? null : userTeam.teamRoster); } }

		/// <summary>
		/// Example: autoCount 5 gives 5 under Quick or Highlight play, but 0 under View, the type
		/// Initialize sets.
		/// </summary>
		public int autoPlayCount { get { return ((isAutoPlay) ? autoCount : 0); } }
		public bool isQuickPlay { get { return (playType == PlayType.Quick); } }
		public bool isAutoPlay
		{
			get
			{
				switch(playType)
				{
					case PlayType.Quick:
					case PlayType.Highlight:
						return true;
				}

				return false;
			}
		}
		/// <summary>
		/// A pending home-run derby comes first, so this is false while the derby waits, even if
		/// the current MatchPlaying marks the all-star index.
		/// </summary>
		public bool isPlayAllStar
		{
			get
			{
				if (isPlayHRDerby)
					return false;

				var matchPlaying = GetMatchPlaying();
				if (matchPlaying != null && matchPlaying.IsPlayAllStar(scheduleInfo.allStarIndex))
					return true;

				return false;
			}
		}

		/// <summary>
		/// ApplyAllStarTeams sets this: true when it builds new all-star teams, false when it
		/// reuses a factory that still holds valid user players.
		/// </summary>
		public bool isPlayAllStarFX { get; private set; }
		public int userAllStarTeamTID { get; private set; }
		#endregion Schedule Data

		#region member variables
		public IScheduler scheduleMaker { get; private set; }
		public IPosPointCalculator posPointCalculator { get; private set; }

		public TeamRankingEx teamRanking { get; private set; }

		public PennantRace pennantRace { get; private set; }
		public PostSeason postSeason { get; private set; }

		public PlayerRecRankingEx playerRecRankingEx { get; private set; }
		public PlayerPosRankingEx playerPosRankingEx { get; private set; }
		public PlayerAwardManager playerAwardMgr { get; private set; }

		public HomerunRankers homerunRankers { get; private set; }
		public HRDerbyManager hrDerbyMgr { get; private set; }
		public AllStarFactory asFactory { get; private set; }

		/// <summary>
		/// Initialize fixes this at 1; it picks which league's record and position rankings the two
		/// properties below return.
		/// </summary>
		public int userTeamLeague { get; private set; }
		public PlayerRecRanking playerRecRanking { get { return playerRecRankingEx.GetRecRanking(userTeamLeague); } }
		public PlayerPosRanking playerPosRanking { get { return playerPosRankingEx.GetPosRanking(userTeamLeague); } }
		#endregion member variables

		#region method : Initialize/Destroy
		public void Initialize(GameMode gameMode, IScheduler scheduler, IPosPointCalculator calculator)
		{
			Initialize(gameMode, GameSubMode.None, scheduler, calculator);
		}

		/// <summary>
		/// Every call makes all sub-objects and counters anew. The derby, home-run ranker and
		/// all-star objects are left out here and are built later on demand. The match data manager
		/// starts with View play, all play styles and a pass inning of 0.
		/// </summary>
		public void Initialize(GameMode gameMode, GameSubMode subMode, IScheduler scheduler, IPosPointCalculator calculator)
		{
			scheduleMaker = scheduler;
			posPointCalculator = calculator;

			scheduleInfo = new ScheduleInfo();

			teamMgr = new TeamManager();
			teamMgr.Initialize();

			teamRanking = new TeamRankingEx(maxRankGroup);

			pennantRace = new PennantRace();
			postSeason = new PostSeason();

			playerRecRankingEx = new PlayerRecRankingEx(maxLeagueCount);
			playerPosRankingEx = new PlayerPosRankingEx(maxLeagueCount);
			playerAwardMgr = new PlayerAwardManager(posPointCalculator);

			userTeamLeague = 1;
			uniformTID = 0;
			playCount = 0;
			passInning = 0;
			autoCount = 0;

			matchDataMgr = new DataManager(gameMode, subMode);
			matchDataMgr.SetPlayType(PlayType.View);
			matchDataMgr.SetPlayTypeBegin(PlayType.View);
			matchDataMgr.SetPlayStyle(PlayStyle.All);
			matchDataMgr.SetPassInning(passInning);
		}

		/// <summary>
		/// CleanUp runs first so the sub-objects are emptied before their owners are destroyed.
		/// Every reference is then nulled, so the manager needs Initialize again before any
		/// property that reads these fields.
		/// </summary>
		public void Destroy()
		{
			CleanUp();

			if (teamMgr != null)
				teamMgr.Destory();

			if (pennantRace != null)
				pennantRace.Destroy();
			if (postSeason != null)
				postSeason.Destroy();

			if (matchDataMgr != null)
				matchDataMgr.Destroy();

			scheduleInfo = null;
			teamMgr = null;
			teamRanking = null;
			pennantRace = null;
			postSeason = null;
			playerRecRankingEx = null;
			playerPosRankingEx = null;
			playerAwardMgr = null;
			scheduleMaker = null;
			posPointCalculator = null;
			homerunRankers = null;
			hrDerbyMgr = null;
			asFactory = null;
			matchDataMgr = null;
		}

		/// <summary>
		/// The null checks let this run before Initialize or after Destroy. Data is cleared but the
		/// objects stay. The pennant race and post-season get Destroy, not Clear, and Reset sets
		/// them up again when the series type changes.
		/// </summary>
		public void CleanUp()
		{
			if (scheduleInfo != null)
				scheduleInfo.Clear();

			if (teamMgr != null)
				teamMgr.Clear();

			if (teamRanking != null)
				teamRanking.Clear();

			if (pennantRace != null)
				pennantRace.Destroy();

			if (postSeason != null)
				postSeason.Destroy();

			if (playerRecRankingEx != null)
				playerRecRankingEx.Clear();

			if (playerPosRankingEx != null)
				playerPosRankingEx.Clear();

			if (playerAwardMgr != null)
				playerAwardMgr.Clear();

			if (asFactory != null)
				asFactory.Clear();
		}

		public bool IsUserTeam(int teamTID)
		{
			return scheduleInfo.IsUserTeam(teamTID);
		}
		#endregion method : Initialize/Destroy

		#region methods : state / set
		public void OnProgressState(ProgressState state)
		{
			if (scheduleInfo == null)
				return;

			scheduleInfo.OnProgressState(state);
		}

		public void OnMatchState(MatchState state)
		{
			if (scheduleInfo == null)
				return;

			scheduleInfo.OnMatchState(state);
		}

		public bool Set(SeriesType type, int level, int round)
		{
			scheduleInfo.Set(type, level, round);
			return true;
		}

		/// <summary>
		/// The play count rises only when isCount is set; the team and difficulty go to
		/// scheduleInfo.
		/// </summary>
		public bool Start(int teamTID, int difficult, bool isCount)
		{
			if(isCount)
				playCount += 1;

			scheduleInfo.Start(teamTID, difficult);
			return true;
		}

		public bool Next(SeriesType type, int round = 0, bool isCount = false)
		{
			// Counting continues only after a counted Start: with playCount 0, isCount has no
			// effect here.
			if (isCount && 0 < playCount)
				playCount += 1;

			scheduleInfo.Next(type, round);
			return true;
		}

		/// <summary>
		/// seriesType is read before scheduleInfo.Reset, so the test compares the old type. When
		/// the type is unchanged, only the schedule is reset. Example: from PennantResult,
		/// Reset(PostSeason_C) sets up the pennant race again and sets up the post-season only if
		/// it is not yet valid, so an existing bracket is kept. A failed setup is logged, but true
		/// is still returned.
		/// </summary>
		public bool Reset(SeriesType type, int round = 0, MatchState status = MatchState.Waiting)
		{
			if (seriesType == type)
			{
				scheduleInfo.Reset(type, round, status);
			}
			else
			{
				scheduleInfo.Reset(type, round, status);

				switch(type)
				{
					case SeriesType.PennantRace:
					case SeriesType.PennantResult:
					{
						InitPennantRace();
					}
					break;

					case SeriesType.PostSeason_C:
					case SeriesType.PostSeason_B:
					case SeriesType.PostSeason_A:
					case SeriesType.PostSeason_S:
					case SeriesType.SeriesResult:
					{
						InitPennantRace();
						if (!postSeason.isValid)
							InitPostSeason();
					}
					break;
				}
			}

			return true;
		}

		public bool Result(int seriesRank, int pennantRaceRank, bool isPostSeason)
		{
			scheduleInfo.Result(seriesRank, pennantRaceRank, isPostSeason);
			return true;
		}

		public bool Result(int seriesRank)
		{
			scheduleInfo.Result(seriesRank);
			return true;
		}

		/// <summary>
		/// Teams must already be in teamMgr: each team's rankInfo enters the ranking with 0, and
		/// the order is computed once all are added. The player record and position rankings are
		/// then built from the same team list.
		/// </summary>
		public bool InitSeasonTeamRecords()
		{
			if(teamMgr.teamCount <= 0)
			{
				LogError("TeamManager에 팀이 존재하지 않습니다.");
				return false;
			}

			foreach(Team team in teamMgr.teams)
				teamRanking.Add(team.rankInfo, 0, false);

			teamRanking.ApplyRanking();

			playerRecRankingEx.Init(teamMgr, 5);
			playerPosRankingEx.Init(teamMgr, posPointCalculator);

			return true;
		}

		private bool InitPennantRace()
		{
			if(!pennantRace.Initialize(this))
			{
				LogError("PennantRace 객체의 초기화 실패 !!");
				return false;
			}

			return true;
		}

		private bool InitPostSeason()
		{
			if(!postSeason.Initialize())
			{
				LogError("PostSeason 객체의 초기화 실패 !!");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Invalid post-season data pauses the Unity editor through Debug.Break, but execution goes
		/// on. The series are applied before the schedules, and the first failure returns false.
		/// </summary>
		public bool ApplyPostSeason()
		{
			if (!postSeason.isValid)
			{
				LogError("PostSeason의 데이터가 비정상 입니다.");
				Debug.Break();
			}

			if(!postSeason.ApplySeries(this))
			{
				LogError("PostSeason 의 시리즈 셋팅 실패 !!");
				return false;
			}

			if (!postSeason.ApplySchedules(this))
			{
				LogError("PostSeason 의 스케쥴 셋팅 실패 !!");
				return false;
			}

			return true;
		}

		public bool ApplyNextSeries(SeriesType nextSeries)
		{
			if (!postSeason.isValid)
			{
				LogError("PostSeason의 데이터가 비정상 입니다.");
				Debug.Break();
			}

			if(!postSeason.ApplyNextSeries(this, nextSeries))
			{
				LogError(string.Format("PostSeason 의 다음 시리즈 ({0}) 셋팅 실패 !!", nextSeries));
				return false;
			}

			return true;
		}

		/// <summary>
		/// For the pennant race, all-star teams are dropped and the current round's standings go
		/// into teamRanking before the race advances. Result series and unknown types return false.
		/// </summary>
		public bool ApplyNextRound()
		{
			switch(seriesType)
			{
				case SeriesType.PennantRace:
				{
					ClearAllStarTeams();
					pennantRace.matchPlaying.ApplyRoundRanking(teamRanking);
					return pennantRace.ApplyNextRound(this);
				}

				case SeriesType.PostSeason_C:
				case SeriesType.PostSeason_B:
				case SeriesType.PostSeason_A:
				case SeriesType.PostSeason_S:
				{
					return postSeason.ApplyNextRound(this);
				}
			}

			return false;
		}

		/// <summary>
		/// The user's own result is applied first. Each true from ApplyMatchStart prepares one
		/// match, which Utility.ApplySimulationEx simulates on matchDataMgr before its result is
		/// applied. The loop ends when no match is left to start. Any failure returns false and
		/// leaves the later matches unplayed.
		/// </summary>
		public bool ApplyRoundFinish(bool isUserMatch, bool isRandom = false)
		{
			if (isUserMatch && false == ApplyMatchResult())
			{
				Debug.LogErrorFormat("[LEAGUE] match({0}) result failed!", matchDataMgr.setInfo.gameNo);
				return false;
			}

			while(ApplyMatchStart())
			{
				if (!Utility.ApplySimulationEx(matchDataMgr, isRandom))
				{
					Debug.LogErrorFormat("[LEAGUE] match({0}) simulation error!", matchDataMgr.setInfo.gameNo);
					return false;
				}

				if (!ApplyMatchResult())
				{
					Debug.LogErrorFormat("[LEAGUE] match({0}) simulation result failed!", matchDataMgr.setInfo.gameNo);
					return false;
				}
			}

			return true;
		}

		public bool ApplyRoundResult()
		{
			switch (seriesType)
			{
				case SeriesType.PennantRace:
				{
					// Player rankings and awards are cleared before the pennant race computes the
					// round, so they are rebuilt from its new data; post-season rounds keep them.
					playerRecRankingEx.ClearPlayerRecRanking();
					playerPosRankingEx.ClearPlayerPosList();
					playerAwardMgr.ClearPlayerAwards();
					return pennantRace.ApplyRoundResult(this);
				}

				case SeriesType.PostSeason_C:
				case SeriesType.PostSeason_B:
				case SeriesType.PostSeason_A:
				case SeriesType.PostSeason_S:
				{
					return postSeason.ApplyRoundResult(this);
				}
			}

			return false;
		}

		/// <summary>
		/// Chooses the next screen. Without isReset, only the result series return early. With
		/// isReset, the schedule is first moved on by Reset(nextSeries). Whatever path does not
		/// return early falls through to the post-season simulation check and then to
		/// ApplyNextRound.
		/// </summary>
		public NextRound OnNextRound(bool isReset = false)
		{
			if (seriesType == SeriesType.SeriesResult)
				return NextRound.GoToFinish;

			// Series types ordered after SeriesResult are logged and pause the editor, but the
			// method goes on.
			if(SeriesType.SeriesResult < seriesType)
			{
				Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", seriesType);
				Debug.Break();
			}

			// Passing false rebuilds awards only when the award manager is not valid.
			RefreshAwardPlayers(false);

			if (!isReset)
			{
				if(seriesType == SeriesType.PennantResult)
				{
					OnProgressState(ProgressState.Ing);
					return NextRound.GoToMain;
				}
			}
			else
			{
				// The last pennant round moves to PennantResult and goes back to the main screen
				// without starting a new round.
				if(seriesType == SeriesType.PennantRace && scheduleInfo.nextSeriesType == SeriesType.PennantResult)
				{
					Reset(nextSeries, nextRoundNo, MatchState.Waiting);

					OnProgressState(ProgressState.Ing);
					return NextRound.GoToMain;
				}
				else if(seriesType == SeriesType.PennantResult)
				{
					// After Reset, seriesType holds the new type: with a post-season the caller
					// goes there; otherwise the season is expected to have reached SeasonResult.
					Reset(nextSeries, nextRoundNo, MatchState.Waiting);

					if (scheduleInfo.isHasPostSeason)
						return NextRound.GoToPostSeason;

					if (seriesType != SeriesType.SeasonResult)
					{
						Debug.LogErrorFormat("!!!--ERROR--!!! : {0}", seriesType);
						Debug.Break();
					}

					return NextRound.GoToFinish;
				}
				else if(nextSeries == SeriesType.SeriesResult)
				{
					Reset(nextSeries, nextRoundNo, MatchState.Waiting);

					return NextRound.GoToFinish;
				}

				// Each post-season step resets into the next bracket and applies that series'
				// setup; a missing post-season flag is logged and pauses the editor first.
				if(seriesType == SeriesType.PostSeason_C && nextSeries == SeriesType.PostSeason_B)
				{
					Reset(nextSeries, nextRoundNo, MatchState.Waiting);

					if (!scheduleInfo.isHasPostSeason)
					{
						Debug.LogError("!!!--ERROR--!!!");
						Debug.Break();
					}

					ApplyNextSeries(SeriesType.PostSeason_B);
				}

				if (seriesType == SeriesType.PostSeason_B && nextSeries == SeriesType.PostSeason_A)
				{
					Reset(nextSeries, nextRoundNo, MatchState.Waiting);

					if (!scheduleInfo.isHasPostSeason)
					{
						Debug.LogError("!!!--ERROR--!!!");
						Debug.Break();
					}

					ApplyNextSeries(SeriesType.PostSeason_A);
				}

				if (seriesType == SeriesType.PostSeason_A && nextSeries == SeriesType.PostSeason_S)
				{
					Reset(nextSeries, nextRoundNo, MatchState.Waiting);

					if (!scheduleInfo.isHasPostSeason)
					{
						Debug.LogError("!!!--ERROR--!!!");
						Debug.Break();
					}

					ApplyNextSeries(SeriesType.PostSeason_S);
				}
				else
				{
					Reset(nextSeries, nextRoundNo, MatchState.Waiting);
				}
			}

			if (!isPennantRace)
			{
				// The && binds tighter than ||, so the round is simulated when the user has no
				// schedule in this series, is not in this match, or their schedule has ended while
				// the whole series has not.
				var postSeasonSchedule = postSeason.FindScheduleByUserMatch(seriesType);
				if (postSeasonSchedule == null || !postSeasonSchedule.isUserMatch
					|| postSeasonSchedule.isSeriesEnding && false == postSeason.IsSeriesEnding(seriesType))
				{
					return NextRound.GoToSimulation;
				}
			}

			// Any other case starts the next round; if that fails, the error is logged, the editor
			// pauses and None is returned.
			if (ApplyNextRound())
			{
				OnProgressState(ProgressState.Ing);
				return NextRound.GoToMain;
			}

			Debug.LogError("!!!--ERROR--!!!");
			Debug.Break();
			return NextRound.None;
		}

		/// <summary>
		/// selType becomes the play type and beginType the starting play type, in the reverse order
		/// of the parameters.
		/// </summary>
		public void ApplyPlayType(PlayType beginType, PlayType selType, PlayStyle selStyle = PlayStyle.All)
		{
			if (matchDataMgr != null)
			{
				matchDataMgr.SetPlayType(selType);
				matchDataMgr.SetPlayTypeBegin(beginType);
				matchDataMgr.SetPlayStyle(selStyle);
			}
		}

		public void ApplyPlayInning(PlayRuleType selInning)
		{
			playInning = selInning;
		}

		public void ApplyPassInning(int selPassInning)
		{
			passInning = selPassInning;
		}

		public void ApplyAutoCount(int selAutoCount)
		{
			// Zero or negative values are ignored and the last auto count stays.
			if(0 < selAutoCount)
				autoCount = selAutoCount;
		}
		#endregion methods : state

		#region methods : behavior
		/// <summary>
		/// Result series and any other types return false, which also ends the simulation loop in
		/// ApplyRoundFinish.
		/// </summary>
		public bool ApplyMatchStart()
		{
			switch(seriesType)
			{
				case SeriesType.PennantRace:
					return pennantRace.ApplyMatchStart(this);

				case SeriesType.PostSeason_C:
				case SeriesType.PostSeason_B:
				case SeriesType.PostSeason_A:
				case SeriesType.PostSeason_S:
					return postSeason.ApplyMatchStart(this);
			}

			return false;
		}

		public bool ApplyMatchResult()
		{
			switch(seriesType)
			{
				case SeriesType.PennantRace:
					return pennantRace.ApplyMatchResult(this);

				case SeriesType.PostSeason_C:
				case SeriesType.PostSeason_B:
				case SeriesType.PostSeason_A:
				case SeriesType.PostSeason_S:
					return postSeason.ApplyMatchResult(this);
			}

			return false;
		}

		public void RefreshPlayerRecRanking()
		{
			playerRecRankingEx.RefreshPlayerRecRanking(userTeamTID, false);
		}

		public void RefreshPlayerPosRanking()
		{
			playerPosRankingEx.RefreshPlayerPosRanking(false);
		}

		/// <summary>
		/// The awards are rebuilt when forced or not valid: position awards first, then record
		/// awards, both from the user league's rankings. A failure only logs a warning, and the
		/// result reports validity after the attempt.
		/// </summary>
		public bool RefreshAwardPlayers(bool forced)
		{
			if(forced || !playerAwardMgr.isValid)
			{
				playerAwardMgr.ClearPlayerAwards();
				if (!playerAwardMgr.ApplyPlayerPosAwards(playerPosRanking, userTeamTID))
					LogWarning("ApplyPlayerPosAwards is failed!");

				if (!playerAwardMgr.ApplyPlayerRecAwards(playerRecRanking, userTeamTID))
					LogWarning("ApplyPlayerRecAwards is failed!");

				Debug.Log(">>>>>>>>>>>>>>>>>>> RefreshAwardPlayers <<<<<<<<<<<<<<<<<<<");
			}

			return playerAwardMgr.isValid;
		}

		/// <summary>
		/// For the pennant race during an all-star game, the user all-star team's play number is
		/// used when it is positive; otherwise the user team's is used. Other series types give 0.
		/// </summary>
		public int GetMatchPlayNo()
		{
			switch(seriesType)
			{
				case SeriesType.PennantRace:
				{
					// Play 시작일 때 Inactive 상태이면 올스타 게임이기 때문에 올스타 게임의 MatchPlayNo 반환 필요
					if(isPlayAllStar && 0 < userAllStarTeamTID)
					{
						var matchPlayNo = pennantRace.GetMatchPlayNo(userAllStarTeamTID);
						if (0 < matchPlayNo) return matchPlayNo;
					}

					return pennantRace.GetMatchPlayNo(userTeamTID);
				}

				case SeriesType.PostSeason_C:
				case SeriesType.PostSeason_B:
				case SeriesType.PostSeason_A:
				case SeriesType.PostSeason_S:
				{
					return postSeason.GetMatchPlayNo(userTeamTID);
				}

				default:
					return 0;
			}
		}

		/// <summary>
		/// The pennant race has one schedule, so matchNo is ignored there; post-season schedules
		/// are found by match number. Result series give null.
		/// </summary>
		public MatchSchedule GetMatchSchedule(SeriesType type, int matchNo = 1)
		{
			switch(type)
			{
				case SeriesType.PennantRace:
					return pennantRace.matchSchedule;

				case SeriesType.PostSeason_C:
				case SeriesType.PostSeason_B:
				case SeriesType.PostSeason_A:
				case SeriesType.PostSeason_S:
					var poseSeasonSchedule = postSeason.FindScheduleByMatchNo(type, matchNo);
					if (poseSeasonSchedule != null)
						return poseSeasonSchedule.matchSchedule;
					break;
			}

			return null;
		}

		public MatchSchedule GetMatchSchedule(int matchNo = 1)
		{
			return GetMatchSchedule(seriesType, matchNo);
		}

		/// <summary>
		/// Unlike match start and result, PennantResult is included here, so the all-star and derby
		/// flags still read the pennant race data on the result step.
		/// </summary>
		public MatchPlaying GetMatchPlaying()
		{
			switch(seriesType)
			{
				case SeriesType.PennantRace:
				case SeriesType.PennantResult:
					return pennantRace.matchPlaying;

				case SeriesType.PostSeason_C:
				case SeriesType.PostSeason_B:
				case SeriesType.PostSeason_A:
				case SeriesType.PostSeason_S:
					return postSeason.matchPlaying;
			}

			return null;
		}

		/// <summary>
		/// The user's all-star team is tried first when one is set; without a match for it, the
		/// user's own team is used.
		/// </summary>
		public MatchPlay GetUserMatchPlay()
		{
			var matchPlaying = GetMatchPlaying();
			if (matchPlaying == null)
				return null;

			if(0 < userAllStarTeamTID)
			{
				var mp = matchPlaying.FindMatchPlayByTeamID(userAllStarTeamTID);
				if (mp != null)
					return mp;
			}

			return matchPlaying.FindMatchPlayByTeamID(userTeamTID);
		}

		public int GetUserMatchNo()
		{
			var matchPlay = GetUserMatchPlay();
			return ((matchPlay == null) ? 0 : matchPlay.userMatchNo);
		}

		public int GetMatchNo()
		{
			var matchPlay = GetUserMatchPlay();
			return ((matchPlay == null) ? 0 : matchPlay.gameNo);
		}
		#endregion methods : behavior

		#region method : break time
		public bool isPlayBreakTime { get; private set; }

		public void OnPlayBreakTime(bool value)
		{
			isPlayBreakTime = value;
			Debug.LogFormat("[SEASON] PLAY BREAK TIME {0}", value);
		}
		#endregion methods : break time

		#region method : HRDerby
		public bool isPlayHRDerby
		{
			get
			{
				var matchPlaying = GetMatchPlaying();
				// Both conditions must hold: the current MatchPlaying marks the derby index, and
				// the schedule is waiting for a match.
				if (matchPlaying != null && matchPlaying.IsPlayHRDerby(scheduleInfo.hrDerbyIndex) && scheduleInfo.isMatchWaiting)
					return true;

				return false;
			}
		}

		public bool isQuickHRDerby { get; private set; }

		public bool isValidHRDerby { get { return (hrDerbyMgr != null); } }

		public void SetHRDerby(int hrDerby) { scheduleInfo.SetHRDerby(hrDerby); }
		public void SetQuickHRDerby(bool isQuick) { isQuickHRDerby = isQuick; }

		/// <summary>
		/// The ranker list is built once with room for 8 and then reused; ApplyHomerunDerby drops
		/// it after using it.
		/// </summary>
		public bool ApplyHomerunRankers()
		{
			if (homerunRankers == null)
				homerunRankers = new HomerunRankers(8);

			return homerunRankers.Apply(playerRecRankingEx, userTeamTID, userTeamLeague);
		}

		/// <summary>
		/// A new derby manager is made on every call. If rankers were gathered, they are applied
		/// and then dropped; without them the derby still goes ahead. A failure returns false
		/// before the derby reaches matchDataMgr.
		/// </summary>
		public bool ApplyHomerunDerby()
		{
			hrDerbyMgr = new HRDerbyManager();
			if (!hrDerbyMgr.ApplyRounds())
				return false;

			if(homerunRankers != null)
			{
				if (!hrDerbyMgr.ApplyRankers(homerunRankers, userTeamTID))
					return false;
				else
					homerunRankers = null;
			}

			matchDataMgr.ApplyHRDerby(hrDerbyMgr.hrDerby);
			return true;
		}

		/// <summary>
		/// The derby is detached from matchDataMgr first, and then both objects are dropped, so
		/// isValidHRDerby becomes false.
		/// </summary>
		public bool ClearHomerunDerby()
		{
			matchDataMgr.ApplyHRDerby(null);

			homerunRankers = null;
			hrDerbyMgr = null;
			return true;
		}
		#endregion method : HRDerby

		#region method : AllStar
		public void SetAllStar(int allStar) { scheduleInfo.SetAllStar(allStar); }

		public void SetUserAllStarTeamID(int teamID) { userAllStarTeamTID = teamID; }

		/// <summary>
		/// A factory that still holds valid user players is reused without calling Apply again, and
		/// the effect flag is cleared. Otherwise it is cleared or created, the flag is set and the
		/// teams are applied to matchDataMgr.
		/// </summary>
		public bool ApplyAllStarTeams()
		{
			if(asFactory != null)
			{
				if(asFactory.isValidUserPlayers)
				{
					isPlayAllStarFX = false;
					return true;
				}
				else
					asFactory.Clear();
			}

			isPlayAllStarFX = true;
			if (asFactory == null)
				asFactory = new AllStarFactory(this);

			return asFactory.Apply(matchDataMgr);
		}

		/// <summary>
		/// With no all-star team TID, GetUserMatchPlay and GetMatchPlayNo go back to the user team;
		/// ApplyNextRound calls this at the start of each pennant round.
		/// </summary>
		public void ClearAllStarTeams()
		{
			asFactory = null;
			userAllStarTeamTID = 0;
		}
		#endregion method : AllStar

		#region log helper
		/// <summary>
		/// logMsg always goes through string.Format, even with no args, so any literal braces in a
		/// message must be doubled.
		/// </summary>
		private void Log(string logMsg, params object[] args) { Debug.LogFormat("[LeagueSeason::ScheduleManager] {0}", string.Format(logMsg, args)); }
		private void LogWarning(string logMsg, params object[] args) { Debug.LogWarningFormat("[LeagueSeason::ScheduleManager] {0}", string.Format(logMsg, args)); }
		private void LogError(string logMsg, params object[] args) { Debug.LogErrorFormat("[LeagueSeason::ScheduleManager] {0}", string.Format(logMsg, args)); }
		#endregion log helper
	}
}
