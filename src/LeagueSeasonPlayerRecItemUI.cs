/*
 * Fills one row of the season record table with a player widget, a team mark and a set of record
 * cells. Apply hands the row data to the three widgets. The static GetRecordType decides which
 * stat each cell shows from the column index, the page and whether the record belongs to a batter
 * or a pitcher. The record screen also uses GetRecordType for its column headers, so cells and
 * headers line up.
 */
using Manage;
using Unit;
using UnityEngine;

public class LeagueSeasonPlayerRecItemUI : UIBase {

    /// <summary>
    /// Row payload built by the record screen: the team id used for the mark, the player, and the
    /// record that the cells read their values from.
    /// </summary>
    public class Data {
        public int      teamTID;
        public PlayerBase pBase;

        public IRecord  record;
    }

    [SerializeField]
    private Unit.UnitPlayerUI unit_Player;
    [SerializeField]
    private Unit.UnitTeamUI unit_Team;
    [SerializeField]
    private Unit.UnitRecordUI unit_Record;

    #region Init

    /// <summary>
    /// Null data returns early and leaves the widgets as they were, which for a row recycled by a
    /// scroll view means the previous entry's values stay on screen.
    /// </summary>
    public void Apply(int index, int page, Data data) {
        if (null == data)
            return;
        
        ApplyPlayer(data.pBase);
        ApplyTeam(data.teamTID);
        ApplyRecord(data.record, page);
    }

    private void ApplyPlayer(PlayerBase pBase) {

        if (null == unit_Player)
            return;

        unit_Player.Apply(pBase);
    }

    private void ApplyTeam(int teamTID) {
        if (null == unit_Team)
            return;

        unit_Team.SetTeamMarkByTeamTID(teamTID);
    }

    /// <summary>
    /// For each record cell, hides it when the page has no stat for that column and otherwise sets
    /// its stat type, then applies the record once so all visible cells read from it. Page 0
    /// defines nine stats and page 1 eight, so with nine cells page 1 hides the last one.
    /// </summary>
    private void ApplyRecord(IRecord record, int page) {
        if (null != unit_Record) {
            for (int i = 0; i < unit_Record.records.Count; i++) {
                var recType = GetRecordType(i, page, record.recordType);

                if (UnitEnum.PlayerRecord.None == recType) {
                    unit_Record.SetActive(i, false);
                }
                else {
                    unit_Record.SetActive(i, true);
                    unit_Record.SetType(recType, i);
                }
            }

            unit_Record.Apply(record);
        }  
    }

    /// <summary>
    /// Any page other than 0 selects the second column set, so page acts as a two-way switch.
    /// Column 0 is the same on both pages: B_AVG for batters and P_ERA for pitchers. Unknown
    /// indexes and record types other than Batter or Pitcher fall through to None, which callers
    /// treat as a hidden column. For example, Pitcher, page 1, index 3 gives P_BallD.
    /// </summary>
    public static UnitEnum.PlayerRecord GetRecordType(int index, int page, RecordType recType) {
        switch (recType) {
            case RecordType.Batter:
                if (page == 0) {
                    switch (index) {
                        case 0:
                            return UnitEnum.PlayerRecord.B_AVG;
                        case 1:
                            return UnitEnum.PlayerRecord.B_Game;
                        case 2:
                            return UnitEnum.PlayerRecord.B_Bat;
                        case 3:
                            return UnitEnum.PlayerRecord.B_HIT;
                        case 4:
                            return UnitEnum.PlayerRecord.B_Hit2;
                        case 5:
                            return UnitEnum.PlayerRecord.B_Hit3;
                        case 6:
                            return UnitEnum.PlayerRecord.B_Homerun;
                        case 7:
                            return UnitEnum.PlayerRecord.B_RBI;
                        case 8:
                            return UnitEnum.PlayerRecord.B_Runs;
                    }
                }
                else {
                    switch (index) {
                        case 0:
                            return UnitEnum.PlayerRecord.B_AVG;
                        case 1:
                            return UnitEnum.PlayerRecord.B_StrikeOut;
                        case 2:
                            return UnitEnum.PlayerRecord.B_Balls;
                        case 3:
                            return UnitEnum.PlayerRecord.B_SB;
                        case 4:
                            return UnitEnum.PlayerRecord.B_Error;
                        case 5:
                            return UnitEnum.PlayerRecord.B_OBP;
                        case 6:
                            return UnitEnum.PlayerRecord.B_SLG;
                        case 7:
                            return UnitEnum.PlayerRecord.B_OPS;
                    }
                }
                break;
            case RecordType.Pitcher:
                if (page == 0) {
                    switch (index) {
                        case 0:
                            return UnitEnum.PlayerRecord.P_ERA;
                        case 1:
                            return UnitEnum.PlayerRecord.P_Game;
                        case 2:
                            return UnitEnum.PlayerRecord.P_Win;
                        case 3:
                            return UnitEnum.PlayerRecord.P_Lose;
                        case 4:
                            return UnitEnum.PlayerRecord.P_Hold;
                        case 5:
                            return UnitEnum.PlayerRecord.P_Save;
                        case 6:
                            return UnitEnum.PlayerRecord.P_Inning;
                        case 7:
                            return UnitEnum.PlayerRecord.P_PHit;
                        case 8:
                            return UnitEnum.PlayerRecord.P_PHomerun;
                    }
                }
                else {
                    switch (index) {
                        case 0:
                            return UnitEnum.PlayerRecord.P_ERA;
                        case 1:
                            return UnitEnum.PlayerRecord.P_PStrikeOut;
                        case 2:
                            return UnitEnum.PlayerRecord.P_Balls;
                        case 3:
                            return UnitEnum.PlayerRecord.P_BallD;
                        case 4:
                            return UnitEnum.PlayerRecord.P_CG;
                        case 5:
                            return UnitEnum.PlayerRecord.P_SHO;
                        case 6:
                            return UnitEnum.PlayerRecord.P_OBA;
                        case 7:
                            return UnitEnum.PlayerRecord.P_WHIP;
                    }
                }

                break;
        }

        return UnitEnum.PlayerRecord.None;
    }
    #endregion Init

}
