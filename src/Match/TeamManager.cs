/*
 * Holds the two teams of a match and answers lineup questions about them. TeamInfo keeps a team's
 * players in one array. It builds fixed-size batting (15) and pitching (11) lineups by placing
 * each player at its batterIndex or pitcherIndex, and its overall averages come from those
 * lineups. TeamManager keeps a list of TeamInfo and finds teams by userCode, field side or the
 * myTeam flag. Each lookup returns the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	public class TeamInfo
	{
		public TeamInfo()
		{
		}

		public bool myTeam { get; set; }
		public int userCode { get; set; }
		public int userEmblemTID { get; set; }
		public FieldType fieldType { get; set; }
		public string teamName { get; set; }
		public int teamTID { get; set; }
		public int teamGroupTID { get; set; }
		public PlayerBase[] players { get; set; } // 라인업 순으로 기록, 지명타자 타순보존용

		public int batterCount { get { return 15; } }
		public int pitcherCount { get { return 11; } }

        public int starter { get; set; }
		public int teamUniformTID { get; set; }
		public int awayUniformTID{ get; set; }
		public int homeUniformTID { get; set; }
		/// <summary>
		/// Only FieldType.Away selects the away uniform; any other side gets the home uniform.
		/// </summary>
		public int uniformTID { get { return fieldType != FieldType.Away ? homeUniformTID : awayUniformTID; } }
		public int countryCode { get; set; }

		/// <summary>
		/// starter is a pitcherIndex, not a position in players, so the result is null when no
		/// player carries that index.
		/// </summary>
		public PlayerBase startPitcher { get { return GetLineupPitcher(starter); } }
		public int startPitcherUID { get { return startPitcher == null ? 0 : startPitcher.cardUID; } }

		public bool isUserTeam { get { return myTeam; } }

		/// <summary>
		/// Scans players in array order and returns the first non-null player whose pitcherIndex
		/// equals index, so a later player with the same index is never returned.
		/// </summary>
		public PlayerBase GetLineupPitcher(int index)
		{
			for(int i = 0; i < players.Length ; ++i )
			{
				if(players[i]!=null && players[i].pitcherIndex == index)
					return players[i];
			}
			return null;
		}
		public PlayerBase GetLineupBatter(int index)
		{
			for(int i = 0; i < players.Length ; ++i )
			{	
				if(players[i]!=null && players[i].batterIndex == index)
					return players[i];
			}
			return null;
		}

		public PlayerBase[] GetLineupPitchers()
		{
			// Slot i holds the player whose pitcherIndex is i. Indexes outside 0..10 are skipped,
			// unfilled slots stay null, and a later player with the same index overwrites an
			// earlier one.
			PlayerBase[] ret = new PlayerBase[pitcherCount];

			foreach( var p in players )
			{
				if(p==null)
					continue;

				if( 0 <= p.pitcherIndex && p.pitcherIndex < pitcherCount )
					ret[p.pitcherIndex] = p;
			}

			return ret;
		}

		public PlayerBase[] GetLineupBatters()
		{
			PlayerBase[] ret = new PlayerBase[batterCount];

			foreach( var p in players )
			{
				if(p==null)
					continue;

				if( 0 <= p.batterIndex && p.batterIndex < batterCount )
					ret[p.batterIndex] = p;
			}

			return ret;
		}


		public PlayerBase FindPlayer(int cardTID)
		{
			for(int i = 0; i < players.Length ; ++i )
			{
				if( players[i] != null && players[i].cardTID == cardTID)
					return  players[i];
			}
			return null;
		}

		// 라인업에 오른 타자, 투수 중  어느쪽의 평균 오버롤인가.
		public int GetLineupTotalOverall(bool bPitcher)
		{
			// The lineup always has 15 or 11 slots, and null slots are left out of both total and
			// count. Example: overalls 80, 75 and 71 give 226 / 3 = 75.33, floored to 75.
			PlayerBase[] lineup = bPitcher ? GetLineupPitchers() : GetLineupBatters();
			if (0 < lineup.Length)
			{
				int count = 0;
				int total = 0;

				for (int i = 0; i < lineup.Length; ++i)
				{
					PlayerBase player = lineup [i];

					if (player != null)
					{
						total += player.overall;
						count++;
					}
				}

				return UnityEngine.Mathf.FloorToInt((float)total / (float)count);
			}

			// 데이터 이상
			return 0;
		}

		// 라인업에 오른 타자, 투수 평균 오버롤의 평균.
		public int GetLineupTotalOverall()
		{
			int batterOverAll = GetLineupTotalOverall (false);
			int pitcherOverAll = GetLineupTotalOverall (true);
            
            // Integer division truncates, so averages of 75 and 70 give 145 / 2 = 72.
            return (batterOverAll + pitcherOverAll) / 2;
		}

	}

	public class TeamManager
	{
		public TeamManager()
		{
			gameTeams = new List<TeamInfo>();
		}

		public List<TeamInfo> gameTeams { get; private set; }

		public int teamCount { get { return gameTeams.Count; } }

		public TeamInfo awayTeam { get { return GetTeam(FieldType.Away);  } }
		public TeamInfo homeTeam { get { return GetTeam(FieldType.Home); } }

		public int awayTeamTID { get { return awayTeam==null ? 0 : awayTeam.teamTID;	} }
		public int homeTeamTID { get { return homeTeam == null ? 0 : homeTeam.teamTID;	} }

		public bool Initialize()
		{
			gameTeams.Clear ();
			return true;
		}

		public void Destroy()
		{
			gameTeams.Clear ();
		}

		public void Cleanup()
		{
			gameTeams.Clear();
		}

		public void AddTeam(TeamInfo team)
		{
			if (team != null)
			{
				// Removing any team with the same userCode first makes AddTeam a replace, so teams
				// added this way stay one per userCode.
				RemoveTeam(team.userCode);

				gameTeams.Add (team);
			}
		}

		public void RemoveTeam(int userCode)
		{
			var teamInfo = GetTeam (userCode);
			if (teamInfo != null)
			{
				gameTeams.Remove(teamInfo);
			}
		}

		public TeamInfo GetTeam(int userCode)
		{
			foreach(var team in gameTeams)
			{
				if(team.userCode == userCode)
					return team;
			}
			return null;
		}

		public TeamInfo GetTeam(FieldType type)
		{
			foreach(var team in gameTeams)
			{
				// If several teams share a side, the one added first is returned.
				if(team.fieldType == type)
					return team;
			}
			return null;
		}

		public TeamInfo GetAITeam()
		{
			foreach(var team in gameTeams)
			{
				// Returns the first team not flagged myTeam, with no other check on it.
				if(team.myTeam==false)
					return team;
				
			}
			return null;
		} 

		public TeamInfo GetUserTeam()
		{
			foreach(var team in gameTeams)
			{
				if(team.myTeam)
					return team;
			}
			return null;
		}

		public bool IsUserTeam(int teamTID)
		{
			// Only the first team flagged myTeam is compared, so a teamTID belonging to any other
			// team gives false.
			TeamInfo userTeam = GetUserTeam();

			if (userTeam != null && userTeam.teamTID == teamTID)
				return true;

			return false;
		}

	}
}
