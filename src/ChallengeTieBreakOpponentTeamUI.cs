using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The opponent's side of the tie-break lobby: a button per difficulty of the mode, the chosen
/// difficulty's team with its name and overall, and its lineup button.
/// </summary>
public class ChallengeTieBreakOpponentTeamUI : UIBase
{
    [SerializeField] Button[] button_Difficults = null;
    [SerializeField] Button button_Lineup = null;
    [SerializeField] Text text_TeamName = null;
    [SerializeField] Text text_Overall = null;

    public Action<Challenge.Mode, int> onClickDifficult;
    public Action<Challenge.Mode, int, int> onClickLineupOpponent;

    Challenge.Mode mode = Challenge.Mode.None;
    int[] difficults = new int[0];
    int difficult = -1;
    int teamTID;

    public override void Init()
    {
        base.Init();
        UIUtil.SetButtonAction(button_Lineup, () => { if (null != onClickLineupOpponent && 0 < teamTID) onClickLineupOpponent(mode, difficult, teamTID); });
        for (int i = 0; i < button_Difficults.Length; i++)
        {
            int index = i;
            UIUtil.SetButtonAction(button_Difficults[i], () => { if (null != onClickDifficult && index < difficults.Length) onClickDifficult(mode, difficults[index]); });
        }
    }

    /// <summary>A button per difficulty, its number on it; no team is chosen until one is clicked.</summary>
    public void Apply(Challenge.Mode mode, int curDifficult, int[] difficults)
    {
        this.mode = mode;
        this.difficults = difficults ?? new int[0];
        for (int i = 0; i < button_Difficults.Length; i++)
        {
            bool shown = i < this.difficults.Length;
            UIUtil.SetActive(button_Difficults[i], shown);
            if (shown)
                UIUtil.SetButtonName(button_Difficults[i], this.difficults[i].ToString());
        }
        Refresh(-1, 0, 0);
    }

    public void Refresh(int difficult, int teamTID, int overall)
    {
        this.difficult = difficult;
        this.teamTID = teamTID;
        bool chosen = 0 < teamTID;
        UIUtil.SetText(text_TeamName, chosen ? Manage.Utility.GetTeamNameFromTeamTID(teamTID) : string.Empty);
        UIUtil.SetText(text_Overall, chosen ? overall.ToString() : string.Empty);
        UIUtil.SetButtonEnabled(button_Lineup, chosen);
    }
}
