/*
 * Fills one row of a match result record table, either for a pitcher or for a batter.
 * SetPitcherRecord shows the pitcher objects and the player name, picks a single decision label,
 * and passes the record to unit_PitcherRecord. SetBatterRecord shows the batter objects and fills
 * each text cell from the matching entry of a column type list. GetBatterRecord turns each column
 * type into a string, and the inning columns go through GetSituationRecord, which filters plays
 * with IsViewSituation. SetPage switches between the two pages of both the pitcher and the batter
 * layouts.
 */
using Net;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchResult_RecordItemUI : UIBase
{
    [SerializeField] private Text text_PlayerName;
    [SerializeField] private Text text_PlayerNameB;
    [SerializeField] private Text text_pitcherRec;
    [SerializeField] private Unit.UnitRecordUI unit_PitcherRecord;
    [SerializeField] private List<Text> text_Record;
    [SerializeField] private GameObject go_Pitcher;
    [SerializeField] private GameObject go_Batter;
    [SerializeField] private GameObject go_PitcherPage1;
    [SerializeField] private GameObject go_PitcherPage2;
    [SerializeField] private GameObject go_BatterPage1;
    [SerializeField] private GameObject go_BatterPage2;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Index 0 shows both first pages and index 1 shows both second pages. Any other value hides
    /// all four.
    /// </summary>
    public void SetPage(int index)
    {
        UIUtil.SetActive(go_PitcherPage1, (index == 0));
        UIUtil.SetActive(go_BatterPage1, (index == 0));
        UIUtil.SetActive(go_PitcherPage2, (index == 1));
        UIUtil.SetActive(go_BatterPage2, (index == 1));
    }

    public void SetPitcherRecord(List<MatchResult_RecordUI.RecordType> type, int cardTID, PitcherRecord.Type resultWL, PitcherRecord recP)
    {
        // The pitcher layout is shown and the batter layout hidden, so one row object can be
        // reused for either kind of player.
        UIUtil.SetActive(go_Pitcher, true);
        UIUtil.SetActive(go_Batter, false);
        UIUtil.SetActive(text_pitcherRec, true);

        UIUtil.SetText(text_PlayerName, Manage.Utility.GetPlayerYearNameText(cardTID));

        // The first nonzero record wins, checked in the order win, loss, hold, save. A pitcher
        // with both a win and a save therefore shows only the win label.
        if (0 < recP.GetRecord(PitcherRecord.Type.Win))
        {
            UIUtil.SetText(text_pitcherRec, 900121);
        }
        else if (0 < recP.GetRecord(PitcherRecord.Type.Lose))
        {
            UIUtil.SetText(text_pitcherRec, 900123);
        }
        else if (0 < recP.GetRecord(PitcherRecord.Type.Hold))
        {
            UIUtil.SetText(text_pitcherRec, 900149);
        }
        else if (0 < recP.GetRecord(PitcherRecord.Type.Save))
        {
            UIUtil.SetText(text_pitcherRec, 900125);
        }
        else
        {
            //세이브가 없으면 빈내용으로 한다.
            UIUtil.SetText(text_pitcherRec, 929056);
        }

        // The detailed record widget is optional and is skipped when not assigned.
        if (null != unit_PitcherRecord)
        {
            unit_PitcherRecord.Apply(recP);
        }
    }

    /// <summary>
    /// Only plate appearance outcomes such as hits, walks, sacrifices and outs appear in inning
    /// cells. E, CS, OOB, PKO and any type not listed return false and are skipped.
    /// </summary>
    private bool IsViewSituation(Match.GameSituationType type)
    {
        switch (type)
        {
            case Match.GameSituationType.HIT:
                return true;

            case Match.GameSituationType.HIT_2B:
                return true;

            case Match.GameSituationType.HIT_3B:
                return true;

            case Match.GameSituationType.HR:
                return true;

            case Match.GameSituationType.BB:
                return true;

            case Match.GameSituationType.HBP:
                return true;

            case Match.GameSituationType.SF:
                return true;

            case Match.GameSituationType.SAC:
                return true;

            case Match.GameSituationType.SO:
                return true;

            case Match.GameSituationType.GO:
                return true;

            case Match.GameSituationType.AO:
                return true;

            case Match.GameSituationType.GDP:
                return true;

            case Match.GameSituationType.TP:
                return true;

            case Match.GameSituationType.E:
                return false;

            case Match.GameSituationType.CS:
                return false;

            case Match.GameSituationType.OOB:
                return false;

            case Match.GameSituationType.PKO:
                return false;
        }

        return false;
    }

    /// <summary>
    /// Expects lstRes ordered by ascending inning. Entries from earlier innings are skipped, and
    /// the scan stops at the first shown entry from a later inning. Returns "-" when the inning has
    /// no shown entries.
    /// </summary>
    private string GetSituationRecord(int inning, MatchResult_RecordUI.RecordType type, List<Match.GameSituationInfo> lstRes)
    {
        string strRecord = "-";
        int count = 0;

        for (var i = 0; i < lstRes.Count; ++i)
        {
            if (lstRes[i].inning < inning)
                continue;

            if (!IsViewSituation(lstRes[i].situation))
                continue;

            // At most two results are joined. The first sets the string and raises count to 1. The
            // second appends "\n/ " plus its short string and then breaks. For results A then B
            // the cell reads "A\n/ B", and a third result is never read.
            if (lstRes[i].inning == inning)
            {
                if (0 == count)
                {
                    strRecord = Manage.Utility.GetResultShortString(lstRes[i].situation);
                }
                else
                {
                    string str = Manage.Utility.GetResultShortString(lstRes[i].situation);
                    strRecord = string.Format("{0}\n/ {1}", strRecord, str);
                }

                if (0 == count)
                    count++;
                else
                    break;
            }
            else
            {
                break;
            }
        }

        return strRecord;
    }

    /// <summary>
    /// Maps one column type to its cell text. Position comes from a table lookup, innings 1 to 12
    /// come from the situation list, and AB and H come from properties. RBI and R come from
    /// GetRecord, and any unlisted type gives an empty string.
    /// </summary>
    private string GetBatterRecord(MatchResult_RecordUI.RecordType type, int cardTID, List<Match.GameSituationInfo> lstRes, BatterRecord recB)
    {
        switch (type)
        {
            case MatchResult_RecordUI.RecordType.Position:
                {
                    var po = PlayerDefinePositionIdTBL.GetData((PlayerPosition)recB.position);
                    return AppString.GetString(po.stringTID, 0);
                }
            case MatchResult_RecordUI.RecordType.Inning01:
                return GetSituationRecord(1, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning02:
                return GetSituationRecord(2, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning03:
                return GetSituationRecord(3, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning04:
                return GetSituationRecord(4, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning05:
                return GetSituationRecord(5, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning06:
                return GetSituationRecord(6, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning07:
                return GetSituationRecord(7, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning08:
                return GetSituationRecord(8, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning09:
                return GetSituationRecord(9, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning10:
                return GetSituationRecord(10, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning11:
                return GetSituationRecord(11, type, lstRes);
            case MatchResult_RecordUI.RecordType.Inning12:
                return GetSituationRecord(12, type, lstRes);
            case MatchResult_RecordUI.RecordType.AB:
                {
                    int cnt = recB.AB;
                    return cnt.ToString();
                }
            case MatchResult_RecordUI.RecordType.H:
                {
                    int cnt = recB.HIT;
                    return cnt.ToString();
                }
            case MatchResult_RecordUI.RecordType.RBI:
                {
                    int cnt = recB.GetRecord(BatterRecord.Type.RBI);
                    return cnt.ToString();
                }
            case MatchResult_RecordUI.RecordType.R:
                {
                    int cnt = recB.GetRecord(BatterRecord.Type.Runs);
                    return cnt.ToString();
                }
            case MatchResult_RecordUI.RecordType.BA:
                {
                    // The batting average is always shown with three decimals, so 0.25 becomes
                    // "0.250".
                    return recB.AVG.ToString("0.000");
                }
        }

        return string.Empty;
    }

    public void SetBatterRecord(List<MatchResult_RecordUI.RecordType> type, int cardTID,
        List<Match.GameSituationInfo> lstRes, BatterRecord recB)
    {
        UIUtil.SetActive(go_Pitcher, false);
        UIUtil.SetActive(go_Batter, true);
        // The decision label is hidden because batter rows have no win, loss, hold or save entry.
        UIUtil.SetActive(text_pitcherRec, false);

        UIUtil.SetText(text_PlayerNameB, Manage.Utility.GetPlayerYearNameText(cardTID));

        // Cells beyond the number of column types are blanked, and column types beyond the number
        // of cells are ignored. With 5 cells and 3 types, cells 3 and 4 are empty.
        for (var i = 0; i < text_Record.Count; ++i)
        {
            if (i < type.Count)
            {
                UIUtil.SetText(text_Record[i], GetBatterRecord(type[i], cardTID, lstRes, recB));
            }
            else
            {
                UIUtil.SetText(text_Record[i], string.Empty);
            }
        }
    }
}
