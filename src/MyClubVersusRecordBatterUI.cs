/*
 * Shows a club's versus-match batter records as a sortable table. Apply takes the team's batter
 * list, sets the column headers and sort keys, and lists the rows. When a sort is chosen,
 * SortRecordList orders the list in place with the matching comparer and RefreshRecordList can
 * reverse it. Rows then get 1-based positions and are handed to the base class's ApplyRecord, and
 * the base class's RefreshUI runs at the end.
 */
using Manage;
using System.Collections.Generic;
using UnitEnum;

public class MyClubVersusRecordBatterUI : MyClubVersusRecordSortUI
{
    /// <summary>
    /// Holds the same list object as the TeamRecord passed to Apply, so sorting here also reorders
    /// that TeamRecord's batterRecords.
    /// </summary>
    public List<BatterRecord> records { get; private set; }

    public override void Init()
    {
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(TeamRecord teamRecord)
    {
        SetTitle(900063);
        OnClickPrev();

        // A missing team record or batter list leaves the rows cleared but still sets the headers.
        // The early return also skips the second OnClickPrev call below.
        if(teamRecord == null || teamRecord.batterRecords == null)
        {
            ClearRecords();
            RefreshRecordTitle();
            return;
        }
        else
        {
            this.records = teamRecord.batterRecords;
            RefreshRecordTitle();
            RefreshRecordList();
        }
        OnClickPrev();
    }

    /// <summary>
    /// Registers 16 header columns, indices 0 to 15, each paired with a sort key and a string-table
    /// label. With no sort chosen yet, the table falls back to batting average with sortLesser
    /// false before SortList runs.
    /// </summary>
    protected override void RefreshRecordTitle()
    {
        SetSortTag(0, PlayerRecord.B_AVG, Utility.GetString(900115));
        SetSortTag(1, PlayerRecord.B_Game, Utility.GetString(900148));
        SetSortTag(2, PlayerRecord.B_Bat, Utility.GetString(900101));
        SetSortTag(3, PlayerRecord.B_HIT, Utility.GetString(900114));
        SetSortTag(4, PlayerRecord.B_Hit2, Utility.GetString(900104));
        SetSortTag(5, PlayerRecord.B_Hit3, Utility.GetString(900105));
        SetSortTag(6, PlayerRecord.B_Homerun, Utility.GetString(900106));
        SetSortTag(7, PlayerRecord.B_RBI, Utility.GetString(900107));
        SetSortTag(8, PlayerRecord.B_Runs, Utility.GetString(900108));
        SetSortTag(9, PlayerRecord.B_StrikeOut, Utility.GetString(900109));
        SetSortTag(10, PlayerRecord.B_Balls, Utility.GetString(900110));
        SetSortTag(11, PlayerRecord.B_StealSuccess, Utility.GetString(900359));
        SetSortTag(12, PlayerRecord.B_Error, Utility.GetString(900368));
        SetSortTag(13, PlayerRecord.B_OBP, Utility.GetString(900116));
        SetSortTag(14, PlayerRecord.B_SLG, Utility.GetString(900117));
        SetSortTag(15, PlayerRecord.B_OPS, Utility.GetString(900118));

        if(sortType == PlayerRecord.None)
        {
            sortType = PlayerRecord.B_AVG;
            sortLesser = false;
        }
        SortList(sortType, sortLesser);
    }

    protected override void RefreshRecordList()
    {
        // Rows are cleared first, so a null list shows an empty table rather than stale rows.
        ClearRecords();

        if (records == null)
            return;

        SortRecordList();

        // The comparer sets the base order and a true sortLesser flips it. For example, three rows
        // sorted as A, B, C become C, B, A and get positions 1, 2 and 3 in that order.
        if (sortLesser)
            records.Reverse();

        int order = 0;
        foreach (var record in records)
            ApplyRecord(++order, record, false);

        RefreshUI();
    }

    /// <summary>
    /// List.Sort is not stable, so rows with equal values may swap places between refreshes. A
    /// sortType with no case here leaves the list in its current order.
    /// </summary>
    void SortRecordList()
    {
        switch (sortType)
        {
            case PlayerRecord.B_Game: records.Sort(BatterRecord.CompareByGame); break;
            case PlayerRecord.B_Bat: records.Sort(BatterRecord.CompareByBat); break;
            case PlayerRecord.B_SacrificeHit: records.Sort(BatterRecord.CompareBySacrificeHit); break;
            case PlayerRecord.B_Hit1: records.Sort(BatterRecord.CompareByHit1); break;
            case PlayerRecord.B_Hit2: records.Sort(BatterRecord.CompareByHit2); break;
            case PlayerRecord.B_Hit3: records.Sort(BatterRecord.CompareByHit3); break;
            case PlayerRecord.B_Homerun: records.Sort(BatterRecord.CompareByHomerun); break;
            case PlayerRecord.B_RBI: records.Sort(BatterRecord.CompareByRBI); break;
            case PlayerRecord.B_Runs: records.Sort(BatterRecord.CompareByRuns); break;
            case PlayerRecord.B_StrikeOut: records.Sort(BatterRecord.CompareByStrikeOut); break;
            case PlayerRecord.B_Balls: records.Sort(BatterRecord.CompareByBalls); break;
            case PlayerRecord.B_BallD: records.Sort(BatterRecord.CompareByBallD); break;
            case PlayerRecord.B_StealTry: records.Sort(BatterRecord.CompareByStealTry); break;
            // The title column for steals uses B_StealSuccess, which shares this comparer with B_SB.
            case PlayerRecord.B_SB: records.Sort(BatterRecord.CompareByStealSuccess); break;
            case PlayerRecord.B_StealSuccess: records.Sort(BatterRecord.CompareByStealSuccess); break;
            // The error column compares right to left, so higher BError values come first. This is
            // the same base direction that Reverse then flips.
            case PlayerRecord.B_Error: records.Sort((l, r) => r.GetRecord(BatterRecord.Type.BError).CompareTo(l.GetRecord(BatterRecord.Type.BError))); break;
            case PlayerRecord.B_AB: records.Sort(BatterRecord.CompareByAB); break;
            case PlayerRecord.B_HIT: records.Sort(BatterRecord.CompareByHIT); break;
            case PlayerRecord.B_AVG: records.Sort(BatterRecord.CompareByAVG); break;
            case PlayerRecord.B_OBP: records.Sort(BatterRecord.CompareByOBP); break;
            case PlayerRecord.B_SLG: records.Sort(BatterRecord.CompareBySLG); break;
            case PlayerRecord.B_OPS: records.Sort(BatterRecord.CompareByOPS); break;
        }
    }
}
