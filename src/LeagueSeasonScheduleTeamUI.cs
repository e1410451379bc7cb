/*
 * Fills the panel for one side of a scheduled match: the team mark and tinted team colour, the
 * user-team marker, the win/draw/loss and rank text, and the starting pitcher's card, name and
 * pitcher record. Apply does nothing unless both the team and the pitcher are given. The large
 * player card is created on the first Apply, parented under go_CardRoot, and reused by later
 * calls.
 */
using System;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class LeagueSeasonScheduleTeamUI : UIBase
{
    [SerializeField]
    private UnitTeamUI unit_Team;
    [SerializeField]
    private UnitRecordUI unit_Record;
    [SerializeField]
    private Image image_UserTeam;
    [SerializeField]
    private Text text_WLD;
    [SerializeField]
    private Text text_Rank;
    [SerializeField]
    private Text text_PitcherName;
    [SerializeField]
    private GameObject go_CardRoot;

    private PlayerCard_Large uiCard = null;

    public LeagueSeasonScheduleTeamUI()
    {
    }

    public void Apply(LeagueSeason.Team team, PlayerBase pitcher)
    {
        if(null == team || null == pitcher) return;

        ApplyTeam(team);
        ApplyWLD(team.rankInfo.winCount, team.rankInfo.loseCount, team.rankInfo.drawCount, team.rankInfo.ranking);
        ApplyStarter(pitcher, team.recordInfo);
    }

    private void ApplyTeam(LeagueSeason.Team team)
    {
        if(null != unit_Team)
        {
            unit_Team.SetTeamMarkByTeamTID(team.teamTID);
           
            TeamListData data = TeamListTBL.GetData(team.teamTID);
            if(null == data)
            {
                // If the team has no table entry, this return also skips the image_UserTeam update
                // below, so that marker keeps its earlier state.
                return;
            }

            // Team groups 1, 3, 7, 9 and 10 use the team's sub colour and every other group uses
            // the main colour; both are passed 0.235.
            switch (data.teamGroupTID)
            {
                case 1:
                case 3:
                case 7:
                case 9:
                case 10:
                    unit_Team.SetTeamSubColorByTeamTID(team.teamTID, 0.235f);
                    break;

                default:
                    unit_Team.SetTeamColorByTeamTID(team.teamTID, 0.235f);
                    break;
            }
        }
        UIUtil.SetActive(image_UserTeam, team.isUserTeam);
    }

    private void ApplyWLD(int win, int lose, int draw, int rank)
    {
        if(null == text_WLD || null == text_Rank)
        {
            return;
        }

        // The arguments go win, draw, lose, which is a different order from this method's
        // parameters.
        UIUtil.SetText(text_WLD, StringTBL.ID.UI_LEAGUESEASON__대전일정_02_정규리그_순위_수치, win, draw, lose);
        // A negative rank shows "-"; a rank of 0 is still shown as a number.
        UIUtil.SetText(text_Rank, StringTBL.ID.UI_LEAGUESEASON__대전일정_02_정규리그_순위, rank >= 0 ? rank.ToString() : "-");
    }

    private void ApplyStarter(PlayerBase pitcher, TeamRecord teamRec)
    {
        if(pitcher == null)
        {
            return;
        }

        // The card is created only once; without go_CardRoot no card is made, and only the name
        // and the record are filled.
        if(null == uiCard && null != go_CardRoot)
        {
            uiCard = UnityEngine.Object.Instantiate<PlayerCard_Large>(AppResc.playerCard_Large);
            // Scale and anchored position are reset after reparenting, so the card sits at the
            // root's origin at unit scale.
            uiCard.rectTransform.SetParent(go_CardRoot.transform);
            uiCard.rectTransform.localScale = Vector3.one;
            uiCard.rectTransform.anchoredPosition = Vector3.zero;
        }

        if(null != uiCard)
        {
            uiCard.SetPlayer(pitcher);
        }

        UIUtil.SetText(text_PitcherName, pitcher.name);

        if(null != unit_Record)
        {
            // The record is looked up by both card UID and card TID in the team's record; teamRec
            // is used without a null check.
            PitcherRecord pitcherRec = teamRec.FindPitcherRecord(pitcher.cardUID, pitcher.cardTID);
            unit_Record.Apply(pitcherRec);
        }
    }
}
