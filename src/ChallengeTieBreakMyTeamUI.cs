/*
 * Drives the user's team side of the tie-break lobby. Apply sets the mode, loads that mode's
 * recommended lineup IDs and shows one button per ID, then clears the choice. Refresh records the
 * team the scene picked. The buttons bound in Init read mode, teamType, teamTID and recommendTIDs
 * when clicked, so they act on the latest Apply and Refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The user's side of the tie-break lobby: the user's club or one of the mode's recommended
/// lineups (from the recommend table), the chosen team's name and overall, and its lineup button.
/// </summary>
public class ChallengeTieBreakMyTeamUI : UIBase
{
    [SerializeField] Button button_MyClub = null;
    [SerializeField] Button button_RecommendTab = null;
    [SerializeField] Button[] button_Recommends = null;
    [SerializeField] Button button_Lineup = null;
    [SerializeField] Text text_TeamName = null;
    [SerializeField] Text text_Overall = null;

    public Action<Challenge.Mode, Challenge.TieBreak.TeamType> onClickMyClub;
    public Action onClickRecommendTab;
    public Action<Challenge.Mode, Challenge.TieBreak.TeamType, int> onClickRecommend;
    public Action<Challenge.Mode, Challenge.TieBreak.TeamType, int> onClickLineupMyTeam;

    Challenge.Mode mode = Challenge.Mode.None;
    Challenge.TieBreak.TeamType teamType = Challenge.TieBreak.TeamType.None;
    int teamTID;
    List<int> recommendTIDs = new List<int>();

    public override void Init()
    {
        base.Init();
        UIUtil.SetButtonAction(button_MyClub, () => { if (null != onClickMyClub) onClickMyClub(mode, Challenge.TieBreak.TeamType.MyClub); });
        UIUtil.SetButtonAction(button_RecommendTab, () => { if (null != onClickRecommendTab) onClickRecommendTab(); });
        // The lineup button does nothing until Refresh has set a team type other than None.
        UIUtil.SetButtonAction(button_Lineup, () => { if (null != onClickLineupMyTeam && Challenge.TieBreak.TeamType.None != teamType) onClickLineupMyTeam(mode, teamType, teamTID); });
        for (int i = 0; i < button_Recommends.Length; i++)
        {
            // Each loop pass makes its own copy, so each button's closure keeps its own index
            // instead of the loop's final value.
            int index = i;
            // The count check covers buttons past the end of the list: with 3 buttons and 2 IDs, a
            // click on the third is ignored.
            UIUtil.SetButtonAction(button_Recommends[i], () => { if (null != onClickRecommend && index < recommendTIDs.Count) onClickRecommend(mode, Challenge.TieBreak.TeamType.Recommend, recommendTIDs[index]); });
        }
    }

    /// <summary>No team chosen yet; the recommend buttons take the mode's recommended lineups.</summary>
    public void Apply(Challenge.Mode mode)
    {
        this.mode = mode;
        Challenge.TieBreak tieBreak = Singleton<ChallengeManager>.Inst.exInningMgr;
        // Only Weekly picks the weekly type; Daily and any other mode, None included, use the
        // daily one.
        int recommendType = Challenge.Mode.Weekly == mode ? tieBreak.weekly.recommendType : tieBreak.daily.recommendType;
        // A missing table entry gives an empty list, which hides every recommend button.
        recommendTIDs = ChallengeRecommendTeamTBL.GetLineupTIDs(recommendType) ?? new List<int>();
        for (int i = 0; i < button_Recommends.Length; i++)
            UIUtil.SetActive(button_Recommends[i], i < recommendTIDs.Count);
        Refresh(Challenge.TieBreak.TeamType.None, 0, 0);
    }

    public void Refresh(Challenge.TieBreak.TeamType type, int teamTID, int overall)
    {
        teamType = type;
        this.teamTID = teamTID;
        // Whether a team is chosen depends on the type alone, so a MyClub choice counts even with
        // a teamTID of 0.
        bool chosen = Challenge.TieBreak.TeamType.None != type;
        UIUtil.SetText(text_TeamName, chosen ? Manage.Utility.GetTeamNameFromTeamTID(teamTID) : string.Empty);
        UIUtil.SetText(text_Overall, chosen ? overall.ToString() : string.Empty);
        UIUtil.SetButtonEnabled(button_Lineup, chosen);
    }
}
