/*
 * Holds one match's setup and both teams' load data, then pushes them into a DataManager through
 * ApplyMatchData, and can turn a built TeamInfo back into load data through MakeTeamLoadData.
 * ApplyMatchData first resets the manager and copies the match settings into its SetInfo. It then
 * feeds each side's recent records, and builds and adds the away team before the home team. Each
 * team is resolved against the team list, uniform and team group tables, and its player list
 * becomes PlayerBase objects. A team reaches the manager's TeamManager only if its start pitcher
 * is found.
 */
namespace Match
{
	using System.Collections.Generic;
	using UnityEngine;

	public class DataLoader
	{
		public int gameNo = 0;

		public int seasonNo = 0;

		public int startInning = 1;

		public int endInning = 12;

		public BallCountRule gameRule = BallCountRule.Normal;

		public GameLevel gameLevel = GameLevel.Normal;

		public PlayStyle playStyle = PlayStyle.All;

		public bool isWithDH = true;

		/// <summary>
		/// Copied straight into SetInfo by ApplyMatchData, without the 0 to 9 clamp that
		/// DataManager.SetPassInning applies.
		/// </summary>
		public int passInning = 0;

		public int stadiumTID;

		public int weatherTID;

		public int timeTID;

		public float temperature;

		public bool isTieBreaking = false;

		public bool isAllStar = false;

		public bool isPlacementMatch = false;

		public xTeamLoadData awayTeamData = new xTeamLoadData();

		public xTeamLoadData homeTeamData = new xTeamLoadData();

		/// <summary>
		/// Recent records per side; ApplyRecord sorts these lists in place before copying them into
		/// the manager.
		/// </summary>
		public List<xTeamRecentRecord> awayRecord = new List<xTeamRecentRecord>();

		public List<xTeamRecentRecord> homeRecord = new List<xTeamRecentRecord>();

		public bool ApplyMatchData(DataManager dataMgr)
		{
			// Initialize clears the settings, teams, results and recent records first, so every
			// value below lands on a fresh state instead of the previous match's data.
			dataMgr.Initialize();
			SetInfo setInfo = dataMgr.setInfo;
			setInfo.gameNo = this.gameNo;
			setInfo.seasonNo = this.seasonNo;
			setInfo.gameRule = this.gameRule;
			setInfo.gameLevel = this.gameLevel;
			setInfo.startInning = this.startInning;
			setInfo.endInning = this.endInning;
			setInfo.playStyle = this.playStyle;
			setInfo.passInning = this.passInning;
			setInfo.stadiumTID = this.stadiumTID;
			// The stadium id that reaches SetInfo is StadiumManager.jBuildStadiumTID, which
			// replaces the loader's own stadiumTID assigned just above.
			setInfo.stadiumTID = StadiumManager.jBuildStadiumTID;
			setInfo.weatherTID = this.weatherTID;
			setInfo.timeTID = this.timeTID;
			setInfo.temperature = this.temperature;
			setInfo.isWithDH = this.isWithDH;
			setInfo.isTieBreaking = this.isTieBreaking;
			setInfo.isPlacementMatch = this.isPlacementMatch;
			// The all-star flag lives on DataManager itself rather than on SetInfo.
			dataMgr.isAllStar = this.isAllStar;
			this.ApplyRecord(dataMgr, this.awayRecord, true);
			this.ApplyRecord(dataMgr, this.homeRecord, false);
			// If the away team fails, the home team is still tried so that its failure is logged
			// too. The method returns false either way, but a home team that succeeds is still
			// added to teamMgr in that case.
			if (!this.ApplyTeamData(dataMgr, this.awayTeamData, FieldType.Away))
			{
				Debug.LogErrorFormat("[LOADER] Away team({0}) loading failed!", new object[] { this.awayTeamData.userID });
				if (!this.ApplyTeamData(dataMgr, this.homeTeamData, FieldType.Home))
				{
					Debug.LogErrorFormat("[LOADER] Home team({0}) loading failed!", new object[] { this.homeTeamData.userID });
					return false;
				}
				return false;
			}
			if (!this.ApplyTeamData(dataMgr, this.homeTeamData, FieldType.Home))
			{
				Debug.LogErrorFormat("[LOADER] Home team({0}) loading failed!", new object[] { this.homeTeamData.userID });
				return false;
			}
			Debug.LogFormat("[LOADER] Match({0}) data loading success!", new object[] { this.gameNo });
			return true;
		}

		/// <summary>
		/// Resolves the team's table rows and builds a TeamInfo. Returns false without adding
		/// anything when the manager is null, when the team id or its group is missing from the
		/// tables, or when no start pitcher is found.
		/// </summary>
		private bool ApplyTeamData(DataManager dataMgr, xTeamLoadData teamData, FieldType fieldType)
		{
			if (dataMgr == null)
			{
				return false;
			}
			TeamListData data = TeamListTBL.GetData(teamData.teamTID);
			if (data == null)
			{
				Debug.LogErrorFormat("[LOADER] team({0}) list table find failed!", new object[] { teamData.teamTID });
				return false;
			}
			// When the requested uniform id is not in the table, the row falls back to the team
			// list's default uniform. It can still be null, and then the away and home uniforms
			// below become 0.
			UniformListData uniformData = UniformListTBL.GetData(teamData.teamUniformTID);
			if (uniformData == null)
			{
				uniformData = UniformListTBL.GetData(data.teamUniform);
			}
			TeamGroupData groupData = TeamGroupTBL.GetData(data.teamGroupTID);
			if (groupData == null)
			{
				Debug.LogErrorFormat("[LOADER] team({0}) group({1}) table find failed!", new object[] { teamData.teamTID, data.teamGroupTID });
				return false;
			}
			TeamInfo teamInfo = new TeamInfo();
			teamInfo.myTeam = teamData.isUserTeam;
			teamInfo.userCode = teamData.userID;
			teamInfo.userEmblemTID = teamData.emblemTID;
			// A null or empty team name falls back to the group's full name from the string table.
			teamInfo.teamName = !string.IsNullOrEmpty(teamData.teamName) ? teamData.teamName : StringTBL.GetString(groupData.teamNameFullNo, 0);
			teamInfo.fieldType = fieldType;
			teamInfo.teamTID = teamData.teamTID;
			teamInfo.teamGroupTID = groupData.teamGroupNo;
			teamInfo.players = this.BuildLineup(teamData.players);
			teamInfo.starter = teamData.starter;
			// A team uniform id of 0 means the team list default. Away and home ids of 0 or less
			// take the uniform row's ids: awayUniformTID -1 with a row whose awayTID is 5 gives 5.
			teamInfo.teamUniformTID = (teamData.teamUniformTID == 0) ? data.teamUniform : teamData.teamUniformTID;
			teamInfo.awayUniformTID = (0 >= teamData.awayUniformTID) ? ((uniformData != null) ? uniformData.awayTID : 0) : teamData.awayUniformTID;
			teamInfo.homeUniformTID = (0 >= teamData.homeUniformTID) ? ((uniformData != null) ? uniformData.homeTID : 0) : teamData.homeUniformTID;
			teamInfo.countryCode = teamData.countryCode;
			// The start pitcher check runs after players and starter are assigned, and a team that
			// fails it is never added to teamMgr.
			if (teamInfo.startPitcher == null)
			{
				Debug.LogErrorFormat("[LOADER] {0} team({1}) starter({2}) isn't exists!", new object[]
				{
					fieldType.ToString(),
					teamData.teamTID,
					teamInfo.starter
				});
				return false;
			}
			dataMgr.teamMgr.AddTeam(teamInfo);
			Debug.LogFormat("[LOADER] Team build success! : {0}, {1}, {2}, {3}", new object[]
			{
				dataMgr.gameMode,
				teamInfo.fieldType,
				teamInfo.teamTID,
				teamInfo.userCode
			});
			return true;
		}

		/// <summary>
		/// Builds one PlayerBase per entry in list order, so lineup indices match positions in the
		/// load data; the list must not be null.
		/// </summary>
		private PlayerBase[] BuildLineup(List<xPlayerData> players)
		{
			PlayerBase[] lineup = new PlayerBase[players.Count];
			for (int i = 0; i < lineup.Length; i++)
			{
				lineup[i] = players[i].BuildPlayer();
			}
			return lineup;
		}

		/// <summary>
		/// Reverses ApplyTeamData: copies TeamInfo fields into the given load data and converts its
		/// players. Returns false and leaves teamLoadData untouched when the team id is not in the
		/// team list table.
		/// </summary>
		public bool MakeTeamLoadData(ref TeamInfo teamInfo, ref xTeamLoadData teamLoadData, FieldType fieldType)
		{
			TeamListData data = TeamListTBL.GetData(teamInfo.teamTID);
			if (data == null)
			{
				return false;
			}
			teamLoadData.isUserTeam = teamInfo.myTeam;
			teamLoadData.userID = teamInfo.userCode;
			teamLoadData.emblemTID = teamInfo.userEmblemTID;
			teamLoadData.teamName = teamInfo.teamName;
			teamLoadData.teamTID = teamInfo.teamTID;
			data.teamGroupTID = teamInfo.teamGroupTID;
			this.MakePlayerData(teamInfo.players, ref teamLoadData.players);
			teamLoadData.starter = teamInfo.starter;
			teamLoadData.teamUniformTID = teamInfo.teamUniformTID;
			teamLoadData.awayUniformTID = teamInfo.awayUniformTID;
			teamLoadData.homeUniformTID = teamInfo.homeUniformTID;
			teamLoadData.countryCode = teamInfo.countryCode;
			return true;
		}

		/// <summary>
		/// Converts each non-null PlayerBase into xPlayerData and appends it. Entries already in
		/// outPlayers are kept, so a list reused between calls grows.
		/// </summary>
		private void MakePlayerData(PlayerBase[] players, ref List<xPlayerData> outPlayers)
		{
			if (outPlayers == null)
			{
				outPlayers = new List<xPlayerData>();
			}
			for (int i = 0; i < players.Length; i++)
			{
				// A built team's array has empty slots past its players.
				if (null == players[i]) continue;
				xPlayerData xPlayerData = new xPlayerData();
				xPlayerData.uniqueID = players[i].cardUID;
				xPlayerData.cardTID = players[i].cardTID;
				xPlayerData.condition = (int)players[i].conditionState;
				xPlayerData.batter_pos = (int)players[i].batterPosition;
				xPlayerData.batter_idx = players[i].batterIndex;
				xPlayerData.pitcher_pos = (int)players[i].pitcherPosition;
				xPlayerData.pitcher_idx = players[i].pitcherIndex;
				xPlayerData.useStamina = players[i].useStamina;
				xPlayerData.fatigue = players[i].fatigue;
				// Club training values are copied only when present, one per PlayerDetailStat
				// index from 0 to 20, through SetAddStat with first argument 3.
				if (players[i].myClubTrainingStatus != null)
				{
					for (int j = 0; j < 21; j++)
					{
						xPlayerData.SetAddStat(3, j, players[i].myClubTrainingStatus.Get((PlayerDetailStat)j));
					}
				}
				outPlayers.Add(xPlayerData);
			}
		}

		public void LOG_GameInfo()
		{
		}

		public void LOG_TeamInfo()
		{
		}

		/// <summary>
		/// Sorts the given list in place with xTeamRecentRecord.CompareByDate, then appends one
		/// RecentRecordData per entry to the away or home list in DataManager, which keeps that
		/// sorted order. A null manager or list does nothing.
		/// </summary>
		private void ApplyRecord(DataManager dataMgr, List<xTeamRecentRecord> records, bool isAway)
		{
			if (dataMgr == null || records == null)
			{
				return;
			}
			records.Sort(new System.Comparison<xTeamRecentRecord>(xTeamRecentRecord.CompareByDate));
			for (int i = 0; i < records.Count; i++)
			{
				DataManager.RecentRecordData recentRecordData = new DataManager.RecentRecordData();
				recentRecordData.awayTeamTID = records[i].awayTeamTID;
				recentRecordData.homeTeamTID = records[i].homeTeamTID;
				recentRecordData.awayScore = records[i].awayScore;
				recentRecordData.homeScore = records[i].homeScore;
				recentRecordData.state = records[i].state;
				dataMgr.SetRecentRecords(isAway, recentRecordData);
			}
		}
	}
}
