/*
 * Holds tie-break challenge state as one Daily and one Weekly object, each tracking a difficulty
 * choice, the player's team and an opponent team. Only the constructors copy up to three
 * difficulty values from the opponent team table. Callers pick a side with SetMyClubTeam or
 * SetRecommendTeam and an opponent with SetOpponenetTeam, and both of these fill rosters through
 * RosterFactory. TieBreak owns a Challenge-mode match data manager, and Reset destroys that
 * manager and clears both mode objects.
 */
namespace Challenge
{
	public class TieBreak
	{
		#region Class
		public class MatchRecord
		{
			public Record record;
			public int value;
			public int point;
			public MatchRecord(Record record, int value, int point)
			{
				this.record = record;
				this.value = value;
				this.point = point;
			}
		}
		public class MatchReward
		{
			public MatchRecord[] records;
			public ItemUnitEx reward;
			public int totalPoint;

			public Record achieveType;
			public int achieveValue;
			public bool isRecvReward;
		}
		/// <summary>
		/// Daily tie-break state. A value of -1 in the id, overall and difficulty fields means
		/// nothing has been chosen yet, while 0 comes from the paths where no club or roster
		/// exists.
		/// </summary>
		public class Daily
		{
			public Daily()
			{
				mode = Mode.Daily;


				// Init may replace this with the first loaded difficulty. It stays -1 only when
				// the mode row or the team list is missing.
				curDifficult = -1;
				teamType = TeamType.None;
				myTeamTID = -1;
                myLineupTID = -1;
				myTeamOverall = -1;
				opponentTeamTID = -1;
				// Has exactly three slots. Init fills at most this many and leaves the rest at 0.
				difficults = new int[3];

				myRoster = null;
				opponenetRoster = null;
				matchReward = null;

				Init();
			}
			public Mode mode { get; private set; }
			public int curDifficult;

			public TeamType teamType;
			public int myTeamTID;
            public int myLineupTID;
			public int myTeamOverall;
			public Roster myRoster { get; private set; }

			public int opponentTeamTID;
			public Roster opponenetRoster { get; private set; }

			public int[] difficults;
			public MatchReward matchReward;
			/// <summary>
			/// Looked up from ChallengeTieBreakTBL on every access, not cached. It can be null when
			/// the table has no row for the mode, and the two properties below then return 0.
			/// </summary>
			public ChallengeTieBreakData dailyData { get { return ChallengeTieBreakTBL.GetData(mode); } }
			public int opponenetType
			{
				get
				{
					return dailyData == null ? 0 : dailyData.opponentTeamType;
				}
			}
			public int recommendType
			{
				get
				{
					return dailyData == null ? 0 : dailyData.recommendTeamType;
				}
			}

			/// <summary>
			/// Restores the values fields had before Init ran. difficults is zeroed in place, not
			/// reloaded, because only the constructor calls Init.
			/// </summary>
			public void Clear()
			{
				mode = Mode.Daily;

				curDifficult = -1;
				teamType = TeamType.None;
				myTeamTID = -1;
				myLineupTID = -1;
				myTeamOverall = -1;
				opponentTeamTID = -1;

				myRoster = null;
				opponenetRoster = null;

				matchReward = null;

				for (int i = 0; i < difficults.Length; i++)
				{
					difficults[i] = 0;
				}
			}
			/// <summary>
			/// Unlike Clear, keeps the mode, curDifficult, difficults and matchReward, so only the
			/// team choice is undone.
			/// </summary>
			public void ClearTeam()
			{
				teamType = TeamType.None;
				myTeamTID = -1;
				myLineupTID = -1;
				myTeamOverall = -1;
				opponentTeamTID = -1;
				myRoster = null;
				opponenetRoster = null;
			}
			private void Init()
			{
				if (null == dailyData)
					return;

				System.Collections.Generic.List<ChallengeOpponentTeamData> teams = ChallengeOpponentTeamTBL.GetData(dailyData.opponentTeamType);
				if (null == teams)
					return;

				// Copies difficulties in table order. For example, two teams with difficulties 1
				// and 2 give {1, 2, 0}, and any teams beyond the third are ignored.
				for (int i = 0; i < teams.Count && i < difficults.Length; i++)
					difficults[i] = teams[i].difficults;

				// An empty but non-null list still reaches this line and gives curDifficult 0.
				curDifficult = difficults[0];
			}

			#region Team
			public void SetMyClubTeam()
			{
				teamType = TeamType.MyClub;

				// With no club, the team id and overall become 0 and the roster null, while
				// teamType still reads MyClub.
				if (Singleton<MyClubManager>.Inst.isCreate)
				{
					myTeamTID = Singleton<MyClubManager>.Inst.teamTID;
					myRoster = Singleton<MyClubManager>.Inst.roster;
					myTeamOverall = Singleton<MyClubManager>.Inst.mainRosterOverall;
				}
				else
				{
					myTeamTID = 0;
					myRoster = null;
					myTeamOverall = 0;
				}
			}
			public void SetRecommendTeam(int lineupTID)
			{
				myLineupTID = lineupTID;
				teamType = TeamType.Recommend;

				// The factory also writes myTeamTID through the out parameter. The overall is the
				// average of the main roster players, or 0 when no roster was built.
				myRoster = RosterFactory.BuildRoster_ChallengeTieBreakRecommend(mode, lineupTID, out myTeamTID);
				myTeamOverall = null == myRoster ? 0 : Manage.Utility.GetAVGOverall(myRoster.GetMainRosterPlayers());
			}

			public void SetOpponenetTeam(int difficult)
			{
				int opponentLineupTID;
				// The opponent lineup id goes into a local and is dropped. Unlike Weekly, this
				// does not update curDifficult.
				opponenetRoster = RosterFactory.BuildRoster_ChallengeTieBreakOpponent(mode, difficult, out opponentTeamTID, out opponentLineupTID);
			}
			#endregion Team
		}
		/// <summary>
		/// Same shape as Daily, plus maxDifficult and a stored opponentLineupTID. The constructor
		/// starts curDifficult at 1, and Init leaves it unchanged.
		/// </summary>
		public class Weekly
		{
			public Weekly()
			{
				mode = Mode.Weekly;

				curDifficult = 1;
				teamType = TeamType.None;
				myTeamTID = -1;
                myLineupTID = -1;
				myTeamOverall = -1;
				opponentTeamTID = -1;
				maxDifficult = -1;

				difficults = new int[3];

				myRoster = null;
				opponenetRoster = null;
				matchReward = null;
                opponentLineupTID = 0;

                Init();
			}
			public Mode mode { get; private set; }
			public int curDifficult;

			public TeamType teamType;
			public int myTeamTID;
            public int myLineupTID;
			public int myTeamOverall;
			public Roster myRoster { get; private set; }

			public int opponentTeamTID;
            public int opponentLineupTID;
            public Roster opponenetRoster { get; private set; }

			public int maxDifficult;
			public int[] difficults;
			public MatchReward matchReward;
			public ChallengeTieBreakData weeklyData { get { return ChallengeTieBreakTBL.GetData(mode); } }
			public int opponenetType
			{
				get
				{
					return weeklyData == null ? 0 : weeklyData.opponentTeamType;
				}
			}
			public int recommendType
			{
				get
				{
					return weeklyData == null ? 0 : weeklyData.recommendTeamType;
				}
			}

			public void Clear()
			{
				mode = Mode.Weekly;

				curDifficult = -1;
				teamType = TeamType.None;
				myTeamTID = -1;
				myLineupTID = -1;
				myTeamOverall = -1;
				opponentTeamTID = -1;
				maxDifficult = -1;

				myRoster = null;
				opponenetRoster = null;

                matchReward = null;
                opponentLineupTID = 0;

                for (int i = 0; i < difficults.Length; i++)
				{
					difficults[i] = 0;
				}
			}
			public void ClearTeam()
			{
				teamType = TeamType.None;
				myTeamTID = -1;
				myLineupTID = -1;
				myTeamOverall = -1;
                
                opponentTeamTID = -1;
                // ClearTeam sets this to -1, while the constructor and Clear use 0.
                opponentLineupTID = -1;

                myRoster = null;
				opponenetRoster = null;
			}
			private void Init()
			{
				if (null == weeklyData)
					return;

                System.Collections.Generic.List<ChallengeOpponentTeamData> teams = ChallengeOpponentTeamTBL.GetData(weeklyData.opponentTeamType);
				if (null == teams)
					return;

                for (int i = 0; i < teams.Count; i++)
                {
                    if (difficults.Length <= i)
                        break;
                    difficults[i] = teams[i].difficults;
                }
            }

			#region Team
			public void SetMyClubTeam()
			{
				teamType = TeamType.MyClub;

				if (Singleton<MyClubManager>.Inst.isCreate)
				{
					myTeamTID = Singleton<MyClubManager>.Inst.teamTID;
					myRoster = Singleton<MyClubManager>.Inst.roster;
					myTeamOverall = Singleton<MyClubManager>.Inst.mainRosterOverall;
				}
				else
				{
					myTeamTID = 0;
					myRoster = null;
					myTeamOverall = 0;
				}
			}
			public void SetRecommendTeam(int lineupTID)
			{
				myLineupTID = lineupTID;
				teamType = TeamType.Recommend;

				myRoster = RosterFactory.BuildRoster_ChallengeTieBreakRecommend(mode, lineupTID, out myTeamTID);
				myTeamOverall = null == myRoster ? 0 : Manage.Utility.GetAVGOverall(myRoster.GetMainRosterPlayers());
			}
			public void SetOpponenetTeam(int difficult)
			{
                // Stores the requested difficulty, so curDifficult always matches the last
                // opponent built.
                curDifficult = difficult;
				opponenetRoster = RosterFactory.BuildRoster_ChallengeTieBreakOpponent(mode, difficult, out opponentTeamTID, out opponentLineupTID);
			}
			#endregion Team
		}

        #endregion Class

        #region Field
        public enum TeamType
		{
			None = 0,
			MyClub,
			Recommend,
		}

		public Match.DataManager matchDataMgr;

		public Daily daily;
		public Weekly weekly;
		#endregion Field

		#region Method
		/// <summary>
		/// Initialize must follow construction of the manager. Daily and Weekly load their
		/// difficulties from the tables at this point.
		/// </summary>
		public TieBreak()
		{
			matchDataMgr = new Match.DataManager(Match.GameMode.Challenge);
			matchDataMgr.Initialize();

			daily = new Daily();
			weekly = new Weekly();
		}
		/// <summary>
		/// Calls Destroy without calling Initialize again, and clears both mode objects in place
		/// rather than recreating them.
		/// </summary>
		public void Reset()
		{
			matchDataMgr.Destroy();

			daily.Clear();
			weekly.Clear();
		}
		#endregion Method
	}
}
