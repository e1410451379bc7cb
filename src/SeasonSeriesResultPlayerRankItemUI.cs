/*
 * One row of a ranking list. Apply stores the player and then fills the rank number, the name, the
 * team name and mark, the my-team marker and one record column. SetValue switches the selected
 * colour, and a click passes the stored player to onSelectItem.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit;
using System;

public class SeasonSeriesResultPlayerRankItemUI : UIBase
{
	[SerializeField]
	private ColorSetter cs_Select = null;

	[Space]
	[SerializeField]
	private UnitTeamUI unit_Team = null;
	[SerializeField]
	private UnitPlayerUI unit_Player = null;
	[SerializeField]
	private UnitRecordUI unit_Record = null;

	[SerializeField]
	private Text text_Rank = null;

	[SerializeField]
	private GameObject go_MyPlayer = null;


	// ----------------------------------------------------

	/// <summary>
	/// 현재 선수 클릭
	/// </summary>
	public Action <PlayerBase> onSelectItem { get; set; }


	// ----------------------------------------------------

	public PlayerBase playerBase { get; private set; }

	private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }

	// ----------------------------------------------------

	public void Apply(int rank, PlayerBase pBase, int teamTID, UnitEnum.PlayerRecord recordType, IRecord rec)
	{
		// Assigned before the null check, so a null player clears playerBase and leaves the
		// visuals from the previous Apply.
		playerBase = pBase;
		if (null == playerBase) { return; }

		ApplyRank(rank);
		ApplyPlayer(pBase);
		ApplyTeam(teamTID);
		ApplyRecord(recordType, rec);
	}

	private void ApplyRank(int rank)
	{
		UIUtil.SetText(text_Rank, rank.ToString());
	}

	private void ApplyPlayer(PlayerBase pBase)
	{
		if (null != unit_Player)
		{
			unit_Player.SetPlayerName(pBase.name);
		}
	}

	private void ApplyTeam(int teamTID)
	{
		if (null != unit_Team)
		{
			unit_Team.SetTeamNameByTeamTID(teamTID);
			unit_Team.SetTeamMarkByTeamTID(teamTID);
		}

		// 소속팀
		if (null != go_MyPlayer)
		{
			// Compares against MyClubManager's teamTID, not the schedule's user team used by the
			// award pages.
			UIUtil.SetActive(go_MyPlayer, (Singleton<MyClubManager>.Inst.teamTID == teamTID) ? true : false);
		}
	}

	private void ApplyRecord(UnitEnum.PlayerRecord recordType, IRecord rec)
	{
		if (null != unit_Record)
		{
			// Only the first record slot is changed, so records must hold at least one entry.
			unit_Record.records[0].recordType = recordType;
			unit_Record.Apply(rec);
		}
	}

	public void SetValue(bool bOn)
	{
		if (null == cs_Select) { return; }
		// Selected rows use Active and all others use Idle.
		cs_Select.SetColor(bOn ? ColorSetter.State.Active : ColorSetter.State.Idle);
	}

	public void OnClickItem()
	{
		if (null != onSelectItem)
		{
			onSelectItem(playerBase);
		}
	}
}
