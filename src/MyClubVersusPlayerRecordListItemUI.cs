/*
 * One row in a player record list, filled in one of two ways. The first Apply finds the pitcher or
 * batter record for a PlayerBase in a TeamRecord by card UID and TID. The second takes a record
 * directly, names the GameObject after its index or lineup slot, and reads the player name from a
 * card built from the record's TID. Pitchers show ERA to two decimals and batters show AVG to
 * three, each with a position name.
 */
using UnityEngine;
using UnityEngine.UI;

using Manage;
using Unit;

public class MyClubVersusPlayerRecordListItemUI : UIBase
{
    [SerializeField] private Text text_Name = null;
    [SerializeField] private Text text_Position = null;
    [SerializeField] private Text text_PositionRecord = null;
    [SerializeField] private UnitRecordUI uiRecord = null;

    [SerializeField] private GameObject go_Prev = null;
    [SerializeField] private GameObject go_Next = null;

    /// <summary>
    /// The name is set before the record lookup, so it shows even when no record is found and the
    /// stat fields keep their old text.
    /// </summary>
    public void Apply(PlayerBase pBase, TeamRecord teamRec)
    {
        UIUtil.SetText(this.text_Name, pBase.name);

        SetRecord(pBase, teamRec);
    }

    void SetRecord(PlayerBase pBase, TeamRecord teamRec)
    {
        // With no record widget assigned, nothing besides the name is filled.
        if (null != this.uiRecord)
        {
            if (pBase.isPitcher)
            {
                PitcherRecord rec = teamRec.FindPitcherRecord(pBase.cardUID, pBase.cardTID);
                if (null != rec)
                {
                    this.uiRecord.Apply(rec);
                    UIUtil.SetText(this.text_PositionRecord, rec.ERA.ToString("0.00"));
                    UIUtil.SetText(this.text_Position, Manage.Utility.GetPositionName((PlayerPosition)rec.position));
                }
            }
            else
            {
                BatterRecord rec = teamRec.FindBatterRecord(pBase.cardUID, pBase.cardTID);
                if (null != rec)
                {
                    this.uiRecord.Apply(rec);
                    UIUtil.SetText(this.text_PositionRecord, rec.AVG.ToString("0.000"));
                    UIUtil.SetText(this.text_Position, Manage.Utility.GetPositionName((PlayerPosition)rec.position));
                }
            }
        }
    }

    public void Apply(int index, IRecord record, bool isPitcher, bool isMyTeamMark = false)
    {
        if(isPitcher)
        {
            PitcherRecord rec = record as PitcherRecord;
            if (null != rec)
            {
                if (null != this.uiRecord)
                {
                    // Example: index 7 gives the object name "P[000.007]".
                    name = string.Format("P[000.{0}]", index.ToString("000"));
                    this.uiRecord.Apply(rec);
                    UIUtil.SetText(this.text_PositionRecord, rec.ERA.ToString("0.00"));
                    UIUtil.SetText(this.text_Position, Manage.Utility.GetPositionName((PlayerPosition)rec.position));

                    SetPlayerInfo(rec.TID);
                }
            }
        }
        else
        {
            BatterRecord rec = record as BatterRecord;
            if (null != rec)
            {
                // Example: lineup 1 and order 3 give the object name "B[001.03]".
                name = string.Format("B[{0}.{1}]", rec.lineup.ToString("000"), rec.order.ToString("00"));
                this.uiRecord.Apply(rec);
                UIUtil.SetText(this.text_PositionRecord, rec.AVG.ToString("0.000"));
                UIUtil.SetText(this.text_Position, Manage.Utility.GetPositionName((PlayerPosition)rec.position));
                // Batters build the name from cardTID, while pitchers use TID.
                SetPlayerInfo(rec.cardTID);
            }
        }
    }

    /// <summary>
    /// Shows exactly one of the previous and next markers.
    /// </summary>
    public void Adjust(bool isNext)
    {
        UIUtil.SetActive(this.go_Prev, !isNext);
        UIUtil.SetActive(this.go_Next, isNext);
    }

    /// <summary>
    /// Builds a new card from the template TID only to read its name; a null card leaves the name
    /// unchanged.
    /// </summary>
    protected void SetPlayerInfo(int tID)
    {
        PlayerBase pBase = PlayerFactory.BuildNewCard(tID);
        if (null != pBase)
        {
            UIUtil.SetText(text_Name, pBase.name);
        }
    }
}
