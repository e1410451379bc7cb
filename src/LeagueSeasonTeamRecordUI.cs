/*
 * Shows the user team's records on two pages. The regular page uses the rankInfo win/lose/draw
 * counts and the records under recordInfo.totalRecord. The total page uses the totalResult counts
 * and the team-level totalRecord. Load activates the screen through the UI manager and logs an
 * error on failure.
 */
using Manage;
using UnityEngine;

public class LeagueSeasonTeamRecordUI : UIBase
{
    [SerializeField]
    private LeagueSeasonTeamRecPageUI regularRec;
    [SerializeField]
    private LeagueSeasonTeamRecPageUI totalRec;

    public LeagueSeasonTeamRecordUI()
    {
    }

    public static LeagueSeasonTeamRecordUI Load(UIManager uiMgr, int index)
    {
        if(null == uiMgr) return null;

        LeagueSeasonTeamRecordUI ui = uiMgr.Active<LeagueSeasonTeamRecordUI>(index, new UIResc("LeagueSeason", string.Empty, "LeagueSeasonTeamRecordUI"));
        if(null == ui)
        {
            Debug.LogErrorFormat("[LEAGUES || SEASON] {0} active is failed!", typeof(LeagueSeasonTeamRecordUI).Name);
        }
        return ui;
    }

    /// <summary>
    /// userTeam is used without a null check; each page is filled only if it is assigned.
    /// </summary>
    public void Apply(LeagueSeason.Team userTeam)
    {
        if(null != regularRec)
        {
            int win = userTeam.rankInfo.winCount;
            int lose = userTeam.rankInfo.loseCount;
            int draw = userTeam.rankInfo.drawCount;

            // The regular page takes its records from recordInfo.totalRecord, not from the
            // team-level totalRecord that the total page uses.
            regularRec.Apply(win, lose, draw, userTeam.recordInfo.totalRecord.pitcherRecords, userTeam.recordInfo.totalRecord.batterRecords);
        }

        if(null != totalRec)
        {
            int win = userTeam.totalResult.winCount;
            int lose = userTeam.totalResult.loseCount;
            int draw = userTeam.totalResult.drawCount;

            totalRec.Apply(win, lose, draw, userTeam.totalRecord.pitcherRecords, userTeam.totalRecord.batterRecords);
        }
    }
}
