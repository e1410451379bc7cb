/*
 * Draws one row of a player ranking: the rank number, player name, team name and mark, either a
 * record value or a golden glove point total, and a marker when the row's team is the user's club
 * team. One Apply overload takes a top-ranker entry and the other takes a position point entry
 * with an explicit ranking. Both store the player first, so cardUID, cardTID and OnClickItem still
 * work when the entry is null and nothing else is drawn. SetValue switches the selection color,
 * and OnClickItem passes the stored player to onSelectItem.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 순위
/// 팀 정보, 타율 or 이닝,...
/// </summary>
public class LeagueSeasonPlayerRankItemUI : UIBase
{
    [SerializeField]
    private ColorSetter cs_Select = null;
    [SerializeField]
    private Unit.UnitTeamUI unit_Team = null;
    [SerializeField]
    private Unit.UnitPlayerUI unit_Player = null;
    [SerializeField]
    private Unit.UnitRecordUI unit_Record = null;
    [SerializeField]
    private Text text_Rank = null;
    [SerializeField]
    private GameObject go_MyPlayer = null;

    public System.Action<PlayerBase> onSelectItem { get; set; }

    private MyClub.Season seasonMgr { get { return Singleton<MyClubManager>.Inst.season; } }

    public PlayerBase playerBase { get; private set; }
    /// <summary>
    /// Returns 0 when no player is stored; cardTID below follows the same rule.
    /// </summary>
    public int cardUID
    {
        get { return playerBase == null ? 0 : playerBase.cardUID; }
    }
    public int cardTID
    {
        get { return playerBase == null ? 0 : playerBase.cardTID; }
    }

    // Random 투타 리더
    public void Apply(LeagueSeason.TopRankerInfo rankInfo, PlayerBase playerBase)
    {
        this.playerBase = playerBase;

        if (rankInfo == null)
            return;
                
        ApplyRank(rankInfo.ranking);
        ApplyPlayer(playerBase);
        ApplyTeam(rankInfo.teamTID);
        ApplyRecord(rankInfo.recType, rankInfo.record);
    }

    // 명예의 골든글러브
    public void Apply(LeagueSeason.PlayerPoint playerPoint, PlayerBase playerBase, int ranking)
    {
        this.playerBase = playerBase;

        if (playerPoint == null)
            return;

        ApplyRank(ranking);
        ApplyPlayer(playerBase);
        ApplyTeam(playerPoint.teamTID);
        ApplyPosPoint(playerPoint.point);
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

        // The marker shows only when MyClubManager's teamTID equals this row's team TID.
        if (null != go_MyPlayer)
        {
            UIUtil.SetActive(go_MyPlayer, Singleton<MyClubManager>.Inst.teamTID == teamTID ? true : false);
        }
    }

    private void ApplyRecord(UnitEnum.PlayerRecord recordType, IRecord rec)
    {
        if (null != unit_Record)
        {
            // The first record slot is given its record type before the record is passed to Apply.
            unit_Record.records[0].recordType = recordType;
            unit_Record.Apply(rec);
        }
    }

    /// <summary>
    /// Writes the point total straight into the first record slot's text and leaves its record type
    /// alone.
    /// </summary>
    private void ApplyPosPoint(int point)
    {
        UIUtil.SetText(unit_Record.records[0].txtRecord, point.ToString());
    }

    /// <summary>
    /// Custom1 marks the row as selected and Custom0 clears it; without a ColorSetter it does
    /// nothing.
    /// </summary>
    public void SetValue(bool bOn)
    {
        if (null == cs_Select)
            return;

        cs_Select.SetColor(bOn ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
    }

    /// <summary>
    /// Does nothing when no handler is set.
    /// </summary>
    public void OnClickItem()
    {
        if (onSelectItem != null)
            onSelectItem(playerBase);
    }
}
