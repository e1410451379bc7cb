using System.Collections.Generic;

namespace LeagueSeason
{
	/// <summary>
	/// One all-star side: the best season player of each batting position and of the pitching
	/// roles among the teams of one division.
	/// </summary>
	public class AllStarTeam
	{
		public class Player
		{
			/// <summary>
			/// The card's UID for a player of the user's club (taken from its roster), 0 otherwise.
			/// </summary>
			public int cardUID;
			public int cardTID;
			public PlayerPosition position;
			public int lineup;
		}

		public AllStarTeam(int teamID)
		{
			this.teamID = teamID;
			players = new List<Player>();
		}

		public int teamID { get; private set; }
		public List<Player> players { get; private set; }
		public bool hasUserPlayers { get { return players.Exists(p => 0 < p.cardUID); } }
	}

	/// <summary>
	/// Picks the two all-star sides from the season records (teams of the first division make the
	/// scheduler's A side, the others the B side) and puts them into the match data.
	/// </summary>
	public class AllStarFactory
	{
		private static readonly PlayerPosition[] batterPositions =
		{
			PlayerPosition.C, PlayerPosition.FB, PlayerPosition.SB, PlayerPosition.TB, PlayerPosition.SS,
			PlayerPosition.LF, PlayerPosition.CF, PlayerPosition.RF,
		};
		private static readonly PlayerPosition[] pitcherPositions =
		{
			PlayerPosition.SP, PlayerPosition.SP, PlayerPosition.SP, PlayerPosition.SP, PlayerPosition.SP,
			PlayerPosition.RP, PlayerPosition.RP, PlayerPosition.RP, PlayerPosition.RP, PlayerPosition.RP, PlayerPosition.CP,
		};

		private ScheduleManager sMgr;

		public AllStarFactory(ScheduleManager sMgr)
		{
			this.sMgr = sMgr;
		}

		public AllStarTeam aTeam { get; private set; }
		public AllStarTeam bTeam { get; private set; }

		public bool isValidUserPlayers
		{
			get { return (aTeam != null && aTeam.hasUserPlayers) || (bTeam != null && bTeam.hasUserPlayers); }
		}

		public void Clear()
		{
			aTeam = null;
			bTeam = null;
		}

		public bool Apply(Match.DataManager dataMgr)
		{
			var aTeams = new List<Team>();
			var bTeams = new List<Team>();
			int firstDivision = int.MaxValue;
			foreach (Team team in sMgr.teamMgr.teams)
				if (team.division < firstDivision) firstDivision = team.division;
			foreach (Team team in sMgr.teamMgr.teams)
				(team.division == firstDivision ? aTeams : bTeams).Add(team);

			aTeam = Pick(sMgr.scheduleMaker.aAllstarTeamTID, aTeams);
			bTeam = Pick(sMgr.scheduleMaker.bAllstarTeamTID, bTeams);
			sMgr.SetUserAllStarTeamID(aTeam.hasUserPlayers ? aTeam.teamID : bTeam.hasUserPlayers ? bTeam.teamID : 0);

			dataMgr.Initialize();
			dataMgr.isAllStar = true;
			return Build(dataMgr, FieldType.Away, aTeam) && Build(dataMgr, FieldType.Home, bTeam);
		}

		private bool Build(Match.DataManager dataMgr, FieldType fieldType, AllStarTeam team)
		{
			if (dataMgr.gameMode == Match.GameMode.League)
				return TeamFactory.BuildLeagueAllStarTeam(dataMgr, fieldType, sMgr.userRoster, team, sMgr.level, team.hasUserPlayers);
			return TeamFactory.BuildMyClubSeasonAllStarTeam(dataMgr, fieldType, sMgr.userRoster, team, sMgr.level, team.hasUserPlayers);
		}

		/// <summary>
		/// Among the teams' lineup players, each by its season record (an empty one before its first
		/// game), each batting position gets its best fielder, the designated hitter is the best
		/// batter left, and the staff is a team's (every pitcher slot of a match team): the five best
		/// starters, five relievers and a closer.
		/// </summary>
		private AllStarTeam Pick(int teamID, List<Team> teams)
		{
			var team = new AllStarTeam(teamID);
			var batters = new List<PlayerPoint>();
			var pitchers = new List<PlayerPoint>();
			foreach (Team t in teams)
			{
				foreach (PlayerBase player in t.teamRoster.GetPlayers(RosterType.Lineup))
				{
					if (!player.isPitcher)
					{
						BatterRecord batter = t.recordInfo.FindBatterRecord(0, player.cardTID) ?? new BatterRecord(player.cardUID, player.cardTID, t.teamTID);
						batters.Add(PlayerPoint.GetFielderPoint(sMgr.posPointCalculator, batter, t.rankInfo.gameCount, t.isUserTeam));
						continue;
					}
					PitcherRecord record = t.recordInfo.FindPitcherRecord(0, player.cardTID) ?? new PitcherRecord(player.cardUID, player.cardTID, t.teamTID);
					pitchers.Add(Manage.Utility.GetPlayerMainPosition(record.cardTID) == PlayerPosition.SP
						? PlayerPoint.GetStarterPoint(sMgr.posPointCalculator, record, t.rankInfo.gameCount, t.isUserTeam)
						: PlayerPoint.GetRelieferPoint(sMgr.posPointCalculator, record, t.rankInfo.gameCount, t.isUserTeam));
				}
			}
			batters.Sort(PlayerPoint.Compare);
			pitchers.Sort(PlayerPoint.Compare);

			int lineup = 0;
			foreach (PlayerPosition pos in batterPositions)
				Take(team, batters, pos, pos, lineup++);
			Take(team, batters, null, PlayerPosition.DH, lineup);

			lineup = 0;
			foreach (PlayerPosition pos in pitcherPositions)
				Take(team, pitchers, pos, pos, lineup++);
			return team;
		}

		private static void Take(AllStarTeam team, List<PlayerPoint> candidates, PlayerPosition? mainPos, PlayerPosition pos, int lineup)
		{
			PlayerPoint best = candidates.Find(p => mainPos == null || Manage.Utility.GetPlayerMainPosition(p.cardTID) == mainPos);
			if (best == null)
				return;

			candidates.Remove(best);
			team.players.Add(new AllStarTeam.Player
			{
				cardUID = best.userTeam ? best.cardUID : 0,
				cardTID = best.cardTID,
				position = pos,
				lineup = lineup,
			});
		}
	}
}
