/*
 * Fills one row of the versus top-rank list from a MyClub.VersusTopRankInfo and reports when the
 * row is picked. Apply stores the info, clears the row's toggle, then runs helpers that each read
 * the stored info: the alternating background, the rank badge, the team name and logo, the player
 * card with its card kind, and the point. Turning the toggle on passes the stored player to
 * onClickSlot, so Apply has to run before any click.
 */
using Manage;
using System;
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class MyClubVersusRecordTopRankListItemUI : UIBase
{
    [SerializeField]
    private ColorSetter colorSetter_Bg;
    [SerializeField]
    private Text text_Rank;
    [SerializeField]
    private Text text_TeamName;
    [SerializeField]
    private Text text_CardKind;
    [SerializeField]
    private Text text_Point;
    [SerializeField]
    private Image image_Rank;
    [SerializeField]
    private Image image_TeamLogo;

    [SerializeField]
    private Toggle toggle;
    [SerializeField]
    private UnitPlayerUI uiPlayer;

    /// <summary>
    /// Set by Apply; every Set helper and OnClickSlot read the player and record from here.
    /// </summary>
    private MyClub.VersusTopRankInfo info;

    public Action<PlayerBase> onClickSlot;

    public void Apply(int idx, MyClub.VersusTopRankInfo info)
    {
        this.info = info;

        // Clearing the toggle first keeps a row that is refilled with new data from carrying its
        // earlier selection.
        Reset_Toggle();

        SetColorBg(idx);
        SetRank();
        SetTeam();
        SetPlayerInfo();
        SetRecord();
    }

    private void Reset_Toggle()
    {
        if (null != toggle)
        {
            toggle.isOn = false;
        }
    }

    private void SetRank()
    {
        UIUtil.SetActive(image_Rank, true);
        UIUtil.SetText(text_Rank, Utility.GetStringFormat(930295, (object)info.rank));
        // Ranks 1 to 3 tint the badge with Custom0 to Custom2. Any other rank hides the badge but
        // keeps the rank text, so rank 7 shows only text.
        switch (info.rank)
        {
            case 1:
                if (null != image_Rank)
                {
                    ColorSetterUtil.SetColorSetter(image_Rank, ColorSetter.State.Custom0);
                }
                break;
            case 2:
                if (null != image_Rank)
                {
                    ColorSetterUtil.SetColorSetter(image_Rank, ColorSetter.State.Custom1);
                }
                break;
            case 3:
                if (null != image_Rank)
                {
                    ColorSetterUtil.SetColorSetter(image_Rank, ColorSetter.State.Custom2);
                }
                break;
            default:
                UIUtil.SetActive(image_Rank, false);
                break;
        }
    }

    private void SetTeam()
    {
        UIUtil.SetText(text_TeamName, info.name);

        // The info holds a team group id, which is turned into a team id before the resource
        // lookup. If the table has no row for it, the logo is hidden.
        int teamTID = Utility.GetTeamTIDFromTeamGroupTID(info.teamGroupTID);
        TeamResourceData data = TeamResourceTBL.GetData(teamTID);
        if (null == data)
        {
            UIUtil.SetActive(image_TeamLogo, false);
            return;
        }

        UIUtil.SetActive(image_TeamLogo, true);
        UIUtil.SetImage(image_TeamLogo, Utility.GetAtlasTeamMark64(), data.emblem_64);
    }

    private void SetPlayerInfo()
    {
        if (null != uiPlayer)
        {
            uiPlayer.Apply(info.pBase);
        }

        // If the card kind is missing from the table, the card kind text is hidden rather than
        // left showing an earlier value.
        PlayerDefineKindData data = PlayerDefineKindTBL.GetData(info.pBase.cardKindTID);
        if (null == data)
        {
            UIUtil.SetActive(text_CardKind, false);
            return;
        }

        UIUtil.SetActive(text_CardKind, true);
        UIUtil.SetText(text_CardKind, data.name);
    }

    private void SetRecord()
    {
        UIUtil.SetText(text_Point, info.point);
    }

    private void SetColorBg(int idx)
    {
        if (null != colorSetter_Bg)
        {
            // Even indices use Custom0 and odd ones use Custom1, so rows 0, 2 and 4 share one
            // color and rows 1 and 3 the other.
            if (idx % 2 == 0)
            {
                colorSetter_Bg.SetColor(ColorSetter.State.Custom0);
            }
            else
            {
                colorSetter_Bg.SetColor(ColorSetter.State.Custom1);
            }
        }
    }

    public void OnClickSlot(bool isOn)
    {
        // Only the switch to on does anything; switching the toggle off is ignored here.
        if (isOn)
        {
            toggle.isOn = true;
            if (null != onClickSlot)
            {
                onClickSlot(info.pBase);
            }
        }
    }
}
