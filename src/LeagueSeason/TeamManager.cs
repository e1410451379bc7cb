/*
 * Team holds one club's IDs, roster, league and division, seed and game count, and its ranking and
 * record objects. TeamManager keeps these in one list and finds them by team ID, rank, seed number
 * or index, or by the card of a player on a roster. TeamManager.Initialize must run before
 * AddTeam, FindTeam, GetUserTeam or the player lookups, because those use the list without a null
 * check.
 */
using System.Collections.Generic;
using Manage;
using UnityEngine;

namespace LeagueSeason
{
	public class Team
	{
		private enum Value
		{
			MaxStarter = 5,
		}

		/// <summary>
		/// The sort value a team is made with: the user's club before the computer's teams.
		/// </summary>
		public enum State
		{
			MyClub = 0,
			AI = 1,
		}

		#region property
		public int			teamTID			{ get; private set; }
		public int			teamGroupTID	{ get; private set; }
		public Roster		teamRoster		{ get; private set; }
		public bool			isUserTeam		{ get; private set; }
		/// <summary>
		/// Starters rotate with games played: gameCount 12 gives 12 % 5 = 2.
		/// </summary>
		public int			starter			{ get { return gameCount % (int)Value.MaxStarter; } }
		public int			seedNo			{ get; private set; }
		public int			gameCount		{ get; private set; }
		public int			ranking			{ get { return rankInfo.ranking; } }
		public int			league			{ get; private set; }
		public int			division		{ get; private set; }

		public TeamRankInfo	rankInfo		{ get; private set; }
		public TeamRecordInfo recordInfo	{ get; private set; }
		public TeamRecordInfo recordInfoPS	{ get; private set; }
		public TeamTotalRecord totalRecord	{ get; private set; }
		public OtherRecord totalResult { get; private set; }
		#endregion property

		#region constructor
		/// <summary>
		/// The sort value goes only to the rank info. The post-season record is never marked as the
		/// user's, and the total record and result stay null until their setters are called.
		/// </summary>
		public Team(int _TID, int _sort, Roster _roster, int _league, int _division, bool _bUserTeam)
		{
			teamTID					= _TID;
			teamGroupTID			= Manage.Utility.GetTeamGroupTIDFromTeamTID(_TID);
			teamRoster				= _roster;
			isUserTeam				= _bUserTeam;
			league					= _league;
			division				= _division;

			seedNo					= 0;
			gameCount				= 0;

			rankInfo				= new TeamRankInfo(_TID, _sort, _league, _division);
			recordInfo				= new TeamRecordInfo(_TID, _bUserTeam);
			recordInfoPS			= new TeamRecordInfo(_TID, false);
			totalRecord				= null;
			totalResult				= null;
		}
		#endregion constructor

		#region set/get method
		public void SetSeedNo(int no) { seedNo = no; }
		public void SetGameCount(int count) { gameCount = count; }
		/// <summary>
		/// The game count is copied from the ranking data, so the starter rotation follows the
		/// games recorded there.
		/// </summary>
		public void SetGameCountFromRankInfo() { gameCount = rankInfo.gameCount; }

		public void SetTotalSeasonRecord(TeamTotalRecord rec) { totalRecord = rec; }
		public void SetTotalSeasonResult(OtherRecord rec) { totalResult = rec; }
		public void SetTeamRoster(Roster roster) { teamRoster = roster; }
		#endregion set/get methid
	}

	public class TeamManager
	{
		#region property
		public List<Team> teams { get; private set; }
		public int teamCount { get { return (teams == null)?0:teams.Count; } }
		#endregion property

		#region constructor
		public TeamManager()
		{
		}
		#endregion constructor

		#region control method

		/// <summary>
		/// The list is created only once; later calls only empty it.
		/// </summary>
		public void Initialize()
		{
			if(teams == null)
				teams = new List<Team>();

			Clear();
		}

		public void Clear()
		{
			if (teams == null)
				return;

			teams.Clear();
		}

		public void Destory()
		{
			if(teams != null)
			{
				teams.Clear();
				teams = null;
			}
		}

		/// <summary>
		/// A null team is ignored, and so is a team whose TID is already listed, so the first team
		/// added is kept.
		/// </summary>
		public void AddTeam(Team team)
		{
			if (team == null)
				return;

			Team findTeam = FindTeam(team.teamTID);
			if (findTeam != null)
				return;

			teams.Add(team);
		}

		public Team DelTeam(int teamTID)
		{
			if (teamTID <= 0) return null;

			Team returnValue = null;
			foreach (var team in teams)
			{
				if (team.teamTID == teamTID)
				{
					returnValue = team;
					// The break right after Remove ends the loop before the enumerator sees the
					// changed list.
					teams.Remove(team);
					break;
				}
			}

			return returnValue;
		}

		public Team FindTeam(int teamTID)
		{
			if (teamTID <= 0)
				return null;

			foreach(var team in teams)
				if (team.teamTID == teamTID)
					return team;

			return null;
		}

		public Team FindTeamByRank(int rank)
		{
			if (teams == null) return null;

			// When ranks tie, the team added earliest is returned.
			foreach (var team in teams)
				if (team.rankInfo.ranking == rank)
					return team;
			return null;
		}

		public Team FindTeamBySeedNo(int seedNo)
		{
			if (teams == null) return null;

			foreach (var team in teams)
				if (team.seedNo == seedNo)
					return team;

			return null;
		}

		public Team GetTeamByIndex(int index)
		{
			// Only the upper bound is checked: an index at or past the count gives null.
			if(teamCount <= index)
				return null;

			return teams[index];
		}

		public Team GetUserTeam()
		{
			foreach (var team in teams)
				if (team.isUserTeam)
					return team;

			return null;
		}

		public PlayerBase FindPlayer(int teamTID, int cardUID)
		{
			Team team = FindTeam(teamTID);
			if (team == null)
				return null;

			return team.teamRoster.FindCard(cardUID);
		}

		public PlayerBase FindPlayerInTeam(int cardUID)
		{
			foreach(var team in teams)
			{
				PlayerBase player = team.teamRoster.FindCard(cardUID);
				if (player != null)
					return player;
			}

			return null;
		}

		/// <summary>
		/// Same search as above; team is null when no roster holds the card.
		/// </summary>
		public PlayerBase FindPlayerInTeam(int cardUID, out Team team)
		{
			team = null;
			foreach (var tm in teams)
			{
				PlayerBase player = tm.teamRoster.FindCard(cardUID);
				if (player != null)
				{
					team = tm;
					return player;
				}
			}

			return null;
		}
		#endregion control method
	}
}
