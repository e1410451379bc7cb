using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the rosters of the computer's and the tables' teams: every row of a team's lineup table
/// becomes a lineup card at its lineup index and position, numbered 1, 2, ... within the roster (a
/// season's computer team's cards by their player, as its match team's cards and the server's are).
/// </summary>
public static class RosterFactory
{
	public static Roster BuildRoster_MyClubSelectTeam(int teamTID)
	{
		var rows = MyClubCreateTeamLineupTBL.GetData(teamTID);
		if (null == rows) return null;
		Roster roster = new Roster();
		foreach (var row in rows)
			Add(roster, row.cardTID, row.lineupIndex, row.position, 0);
		return roster;
	}

	public static Roster BuildRoster_MyClubSeasonAITeam(int seasonLevel, int teamTID)
	{
		var rows = SeasonLineupTBL.GetLineupList(seasonLevel, teamTID);
		if (null == rows) return null;
		Roster roster = new Roster();
		foreach (var row in rows)
			Add(roster, row.cardTID, row.lineupIndex, row.position, row.conditionTID, row.cardTID);
		return roster;
	}

	public static Roster BuildRoster_LeagueTeam(int teamTID)
	{
		var rows = LeagueLineupTBL.GetData(teamTID);
		if (null == rows) return null;
		Roster roster = new Roster();
		foreach (var row in rows)
			Add(roster, row.cardTID, row.lineupIndex, row.position, 0);
		return roster;
	}

	/// <summary>Fills the given roster (made when null) with the quick match team; false when the team has no lineup.</summary>
	public static bool BuildRoster_QuickMatch(ref Roster roster, int teamTID)
	{
		var rows = QuickMatchTeamLineupTBL.GetData(teamTID);
		if (null == rows || 0 == rows.Count) return false;
		if (null == roster) roster = new Roster();
		else roster.Cleanup();
		foreach (var row in rows)
			Add(roster, row.cardTID, row.lineupIndex, row.position, 0);
		return true;
	}

	public static Roster BuildRoster_ChallengeTieBreakRecommend(Challenge.Mode mode, int lineupTID, out int teamTID)
	{
		return BuildRoster_ChallengeTieBreak(lineupTID, out teamTID);
	}

	/// <summary>A lineup picked at random among the mode's opponents (its tie-break row's opponent type) of the given difficulty.</summary>
	public static Roster BuildRoster_ChallengeTieBreakOpponent(Challenge.Mode mode, int difficult, out int teamTID, out int lineupTID)
	{
		teamTID = lineupTID = 0;
		var tieBreak = ChallengeTieBreakTBL.GetData(mode);
		if (null == tieBreak) return null;
		var rows = ChallengeOpponentTeamTBL.GetData(tieBreak.opponentTeamType);
		if (null == rows) return null;
		var found = rows.FindAll(row => row.difficults == difficult);
		if (0 == found.Count) return null;
		lineupTID = found[Random.Range(0, found.Count)].lineupTID;
		return BuildRoster_ChallengeTieBreak(lineupTID, out teamTID);
	}

	static Roster BuildRoster_ChallengeTieBreak(int lineupTID, out int teamTID)
	{
		teamTID = 0;
		var team = ChallengeTieBreakLineupTBL.GetTeamData(lineupTID);
		if (null == team || null == team.players) return null;
		teamTID = team.teamTID;
		Roster roster = new Roster();
		foreach (var row in team.players)
			Add(roster, row.cardTID, row.lineupIndex, row.position, row.conditionTID);
		return roster;
	}

	static void Add(Roster roster, int cardTID, int lineupIndex, int position, int conditionTID, int cardUID = 0)
	{
		PlayerBase card = roster.BuildToLineup(0 < cardUID ? cardUID : roster.GetPlayers().Count + 1, cardTID, lineupIndex, (PlayerPosition)position);
		if (null != card && 0 < conditionTID)
			Manage.Utility.SetPlayerBaseCondition(ref card, conditionTID);
	}
}
