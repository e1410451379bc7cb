/*
 * Shows one round of the user's season schedule as a list row. Apply stores the match, works out
 * whether the user plays away and what the user's result was, then shows the opposing team's mark,
 * the field colour, the win/lose/draw marker and the round number, and clears the selection
 * toggle. For a match that is not the user's, the match is stored but none of the visuals are
 * redrawn. Clicking the row passes the stored match to the callback set through onAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Unit;

public class LeagueSeasonScheduleItemUI : UIBase
{
    /// <summary>
    /// The result from the user's side; None means the match has not ended yet.
    /// </summary>
    private enum Result
    {
        None,
        Win,
        Lose,
        Draw,
    }

    [SerializeField]
    private ToggleEx toggle_Current;
    [SerializeField]
    private UnitTeamUI unit_Team;
    [SerializeField]
    private Text text_Round;
    [SerializeField]
    private GameObject go_Win;
    [SerializeField]
    private GameObject go_Lose;
    [SerializeField]
    private GameObject go_Draw;
    [SerializeField]
    private Image image_Field;

    LeagueSeason.MatchInfo matchInfo = null;

    private Result userResult = Result.None;
    private bool userAway = false;
    
    public LeagueSeasonScheduleItemUI()
    {
    }

    public int roundNo
    {
        get
        {
            // roundNo is 0 until a match has been applied.
            if(null == matchInfo) return 0;
            return matchInfo.roundNumber;
        }
    }

    private Action<LeagueSeason.MatchInfo> mOnAction = null;
    public Action<LeagueSeason.MatchInfo> onAction
    {
        set
        {
            mOnAction = value;
        }
    }

    public void Apply(LeagueSeason.MatchInfo matchInfo, int userTeamTID)
    {
        this.matchInfo = matchInfo;

        // matchInfo is assigned before this check, so roundNo and OnClickItem use a non-user match
        // even though userAway, userResult and the visuals keep their earlier values.
        if(null == this.matchInfo || matchInfo.isUserMatch == false) return;

        userAway = IsUserAway(userTeamTID);
        userResult = CalcResult(userTeamTID);

        SetTeam();
        SetResult();
        SetRound();
        OnSelect(false);
    }

    private void SetTeam()
    {
        // When the user is away, the opponent is the home team and the field uses Custom0;
        // otherwise the opponent is the away team and the field uses Custom1.
        if(userAway)
        {
            if(null != unit_Team) unit_Team.SetTeamMarkByTeamTID(matchInfo.homeTeamID);
            if(null != image_Field) ColorSetterUtil.SetColorSetter(image_Field, ColorSetter.State.Custom0);
        }
        else
        {
            if(null != unit_Team) unit_Team.SetTeamMarkByTeamTID(matchInfo.awayTeamID);
            if(null != image_Field) ColorSetterUtil.SetColorSetter(image_Field, ColorSetter.State.Custom1);
        }   
    }

    private void SetResult()
    {
        UIUtil.SetActive(go_Win, userResult == Result.Win);
        UIUtil.SetActive(go_Lose, userResult == Result.Lose);
        UIUtil.SetActive(go_Draw, userResult == Result.Draw);
        // The whole row is tinted by whether the match has ended, separately from the
        // win/lose/draw marker.
        ColorSetterUtil.SetColorSetter(gameObject, matchInfo.isMatchEnd ? ColorSetter.State.Custom1 : ColorSetter.State.Custom0);
    }

    private void SetRound()
    {
        if(null == text_Round) return;

        UIUtil.SetText(text_Round, matchInfo.roundNumber.ToString());
    }

    private bool IsUserAway(int userTeamTID)
    {
        // Only the away side is compared, so a team ID that matches neither side counts as home.
        return matchInfo.awayTeamID == userTeamTID;
    }

    private Result CalcResult(int userTeamTID)
    {
        // An unfinished match yields None, which hides all three result markers in SetResult.
        if(matchInfo.isMatchEnd == false) return Result.None;

        // Equal scores give Draw before either side is checked. For example, away 3 and home 5
        // gives Lose if the user is away and Win if the user is home.
        if(matchInfo.awayTeamScore == matchInfo.homeTeamScore) return Result.Draw;

        if(matchInfo.awayTeamID == userTeamTID)
        {
            if(matchInfo.awayTeamScore > matchInfo.homeTeamScore) return Result.Win;
            return Result.Lose;
        }

        // Reaching this line means the user was not away, so the user is treated as home: an away
        // lead means the user lost.
        if(matchInfo.awayTeamScore > matchInfo.homeTeamScore) return Result.Lose;
        return Result.Win;
    }

    public void OnSelect(bool bSelect)
    {
        if(null == toggle_Current) return;
        toggle_Current.isOn = bSelect;
    }

    public void OnClickItem()
    {
        // The stored match is passed as is, which can be null if Apply was given null.
        if(null != mOnAction) mOnAction(matchInfo);
    }
    #region Sound
    public void OnSoundSelect()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
    }
    #endregion
}
