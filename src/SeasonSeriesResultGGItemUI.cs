/*
 * Fills one Golden Glove slot. The serialized awardType picks the position, and Apply reads that
 * award's winner, finds the player and their team, then shows the card and the name, and shows the
 * my-team marker only when the team matches the schedule's user team.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;

public class SeasonSeriesResultGGItemUI : UIBase
{
	[SerializeField]
	private UnitCardUI unit_Card = null;
	[SerializeField]
	private UnitPlayerUI unit_Player = null;

	[SerializeField]
	private GameObject go_MyTeamGroup = null;

	/// <summary>
	/// Must lie between Golden_P and Golden_DH inclusive, or Apply does nothing.
	/// </summary>
	[SerializeField]
	private LeagueSeason.PlayerAwardType awardType;

	// ----------------------------------------------------

	private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }

	// ----------------------------------------------------

	public void Apply()
	{
		// 포지션 체크
		if (awardType < LeagueSeason.PlayerAwardType.Golden_P ||
			awardType > LeagueSeason.PlayerAwardType.Golden_DH)
		{ return; }

		var playerAwardMgr = seasonMgr.scheduleMgr.playerAwardMgr;

		var awardInfo = playerAwardMgr.GetPlayerAwardInfo(awardType, 1);;
		if (null == awardInfo) { return; }

		LeagueSeason.Team tTeam = null;
		var tPlayer = seasonMgr.scheduleMgr.teamMgr.FindPlayerInTeam(awardInfo.cardUID, out tTeam);
		// If the winner is not found in any team, the slot keeps whatever it showed before.
		if (null == tPlayer || null == tTeam) { return; }

		// 카드
		if (null != unit_Card)
		{
			unit_Card.Apply(tPlayer);
		}

		// 이름
		if (null != unit_Player)
		{
			unit_Player.SetPlayerName(tPlayer.name, true, tPlayer.year);
		}

		// 내 팀
		UIUtil.SetActive(go_MyTeamGroup, tTeam.teamTID == seasonMgr.scheduleMgr.userTeamTID);

	}
}
