/*
 * One entry of the post-season bracket. Apply records which series this item stands for and which
 * series is being played, clears the selection, and sets the name, the score or status text, the
 * button colour and enabled state, and the winner colouring. Items whose series compares below the
 * current one show a score, items above it show blank text, and the current one shows a status
 * string. SetSelect changes only the button colour, and a click passes seriesType to onItemClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LeagueSeasonTournamentItemUI : UIBase
{
    [System.Serializable]
    public class TeamUI
    {
        public Unit.UnitTeamUI unit_Team;
        public GameObject go_MyTeam;
        public ColorSetter colorSetter;
    }

    [SerializeField]
    private Text text_Name;
    [SerializeField]
    private Text text_Desc;
    [SerializeField]
    private ColorSetter colorSetter;
    [SerializeField]
    private Button cs_Button;

    private bool isSelect = false;
    
    public Action<LeagueSeason.SeriesType> onItemClick;
    public LeagueSeason.SeriesType seriesType{ get; private set; }
    public LeagueSeason.SeriesType playSeries { get; private set; }

    public void Apply(LeagueSeason.SeriesType itemSeries, LeagueSeason.SeriesType currSeries, int sndWinCount, int fstWinCount, bool bLeftOn, bool bRightOn)
    {
        seriesType = itemSeries;
        playSeries = currSeries;

        // Each Apply resets the selection, so SetSelect must be called again afterwards to keep an
        // item highlighted.
        isSelect = false;

        ApplyName();
        ApplyDesc(sndWinCount, fstWinCount);
        ApplyButtonState();
        ApplyWinner(bLeftOn, bRightOn);
    }

    private void ApplyButtonState()
    {
        if(null == cs_Button)
        {
            return;
        }

        // The selected colour, Custom2, takes priority over the current-series colour, Custom1;
        // every other item uses Custom0.
        if( isSelect )
        {
            ColorSetterUtil.SetColorSetter(cs_Button, ColorSetter.State.Custom2);
        }
        else if( playSeries == seriesType )
        {
            ColorSetterUtil.SetColorSetter(cs_Button, ColorSetter.State.Custom1);
        }
        else
        {
            ColorSetterUtil.SetColorSetter(cs_Button, ColorSetter.State.Custom0);
        }

        // Only the current series and the series that compare below it are clickable.
        UIUtil.SetButtonEnabled(cs_Button, seriesType <= playSeries);
    }

    private void ApplyName()
    {
        if(null == text_Name)
        {
            return;
        }
        UIUtil.SetText(text_Name, MyClub.Utility.GetSeriesName(seriesType));
    }

    private void ApplyDesc( int sndWinCount, int fstWinCount )
    {
        if( seriesType < playSeries )
        {
            // The larger count is wrapped in the colorid tag and on a tie neither is; the second
            // count is printed first. For example, second 4 and first 2 gives the tagged 4, then
            // "-2".
            string sndCount = ( sndWinCount <= fstWinCount ) ? sndWinCount.ToString() : string.Format("<colorid=#11>{0}</colorid>", sndWinCount);
            string fstCount = ( fstWinCount <= sndWinCount ) ? fstWinCount.ToString() : string.Format("<colorid=#11>{0}</colorid>", fstWinCount);
            UIUtil.SetText(text_Desc, "{0}-{1}", sndCount, fstCount);
        }
        else if( seriesType > playSeries )
        {
            // Series that compare above the one being played show two spaces instead of a score.
            UIUtil.SetText(text_Desc, "  ");
        }
        else
        {
            UIUtil.SetText(text_Desc, Manage.Utility.GetString(StringTBL.ID.UI_LEAGUESEASON__대전일정_03_포스트시즌_진출중));
        }
    }

    private void ApplyWinner(bool bLeftOn, bool bRightOn)
    {
        // colorSetter is reset to Custom0 and used without a null check; if both flags are set,
        // Custom2 wins because it is applied last.
        colorSetter.SetColor(ColorSetter.State.Custom0);

        if(bLeftOn)
        {
            colorSetter.SetColor(ColorSetter.State.Custom1);
        }
        if(bRightOn)
        {
            colorSetter.SetColor(ColorSetter.State.Custom2);
        }
    }

    public void SetSelect( bool bSelect )
    {
        isSelect = bSelect;
        // isSelect is stored even when there is no button, but it only affects the button
        // colouring.
        if( null == cs_Button )
        {
            return;
        }

        ApplyButtonState();
    }

    public void OnClickItems()
    {
        if( null == onItemClick ) 
        {
            return;
        }
        // The item reports its own series, not the series currently being played.
        onItemClick.Invoke(this.seriesType);
    }
}
