/*
 * Slot for one recent versus match. When the record has team info, Apply shows the opponent's
 * emblem, the result image, the team name and the score. Otherwise it shows the default emblem and
 * the empty group. The match and empty groups are always toggled opposite each other.
 */
using UnityEngine;
using UnityEngine.UI;

using Manage;

public class MyClubVersusRecentMatchSlotUI : UIBase
{
    [SerializeField] private Image image_Emblem = null;
    [SerializeField] private Text text_Name = null;
    [SerializeField] private Text text_Score = null;
    [SerializeField] private Image image_Result = null;
    [SerializeField] private GameObject go_Match = null;
    [SerializeField] private Text text_Desc = null;
    [SerializeField] private GameObject go_Empty = null;

    public override void Init()
    {
        base.Init();

        UIUtil.SetText(text_Desc, 930254);
    }

    /// <summary>
    /// A null record and a record without teamInfo both fall back to the empty state.
    /// </summary>
    public void Apply(MyClub.VersusRecentRecord record)
    {
        if (record == null)
        {
            SetEmpty();
            return;
        }

        if (record.teamInfo == null)
        {
            SetEmpty();
            return;
        }

        SetActiveMatch(true);
        SetResult(record);
    }

    void SetEmpty()
    {
        SetEmblem(0);
        SetActiveMatch(false);
    }

    void SetResult(MyClub.VersusRecentRecord record)
    {
        SetEmblem(record.teamInfo.team.teamTID);
        SetResultImage(record.teamInfo.result);
        UIUtil.SetText(this.text_Name, record.teamInfo.team.name);
        // Score is shown as away then home, for example "3 : 5".
        UIUtil.SetText(this.text_Score, string.Format("{0} : {1}", record.teamInfo.awayScore, record.teamInfo.homeScore));
    }

    /// <summary>
    /// Results 0, 1 and 2 each map to a sprite in the image's own atlas; any other value passes an
    /// empty sprite name.
    /// </summary>
    void SetResultImage(int result)
    {
        string name = string.Empty;
        switch (result)
        {
            case 0:
                name = "S_IMG_010";
                break;
            case 1:
                name = "S_IMG_011";
                break;
            case 2:
                name = "S_IMG_025";
                break;
        }

        UIUtil.SetImage(image_Result, UIUtil.GetAtlas(image_Result), name);
    }

    /// <summary>
    /// A teamTID below 1, such as the 0 from SetEmpty, or a TID with no resource row shows the
    /// default emblem from the team-mark atlas.
    /// </summary>
    void SetEmblem(int teamTID)
    {
        if(teamTID < 1)
        {
            UIUtil.SetImage(image_Emblem, Manage.Utility.GetAtlasTeamMark340(), "S_T_001");
            return;
        }

        TeamResourceData teamResData = TeamResourceTBL.GetData(teamTID);
        if (teamResData == null)
        {
            UIUtil.SetImage(image_Emblem, Manage.Utility.GetAtlasTeamMark340(), "S_T_001");
            return;
        }

        UIUtil.SetImage(image_Emblem, Manage.Utility.GetAtlasTeamMark340(), teamResData.emblem_340);
    }

    void SetActiveMatch(bool isMatch)
    {
        UIUtil.SetActive(go_Match, isMatch);
        UIUtil.SetActive(go_Empty, !isMatch);
    }
}
