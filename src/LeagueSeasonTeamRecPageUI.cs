/*
 * One page of team season records. It fills the section labels and the win-draw-loss summary,
 * passes the pitcher and batter records to their panels, and shows the total number of games
 * played. Each part is set only when its component is assigned.
 */
using Unit;
using UnityEngine;
using UnityEngine.UI;

public class LeagueSeasonTeamRecPageUI : UIBase
{
    [SerializeField]
    private UnitStringUI unit_String;
    [SerializeField]
    private UnitRecordUI unit_PitcherRec;
    [SerializeField]
    private UnitRecordUI unit_BatterRec;
    [SerializeField]
    private Text text_GameCount;

    public LeagueSeasonTeamRecPageUI()
    {
    }

    public void Apply(int win, int lose, int draw, PitcherRecord pitcherRec, BatterRecord batterRec)
    {
        if(null != unit_String)
        {
            UnitStringUI.Set(unit_String, 0, StringTBL.ID.UI_LEAGUESEASON__정규시즌기록_기록);
            UnitStringUI.Set(unit_String, 1, StringTBL.ID.UI_LEAGUESEASON__정규시즌기록_기록_투수);
            UnitStringUI.Set(unit_String, 2, StringTBL.ID.UI_LEAGUESEASON__정규시즌기록_기록_타자);
            // The summary arguments go win, draw, lose, the same string and order the schedule
            // team panel uses.
            UnitStringUI.Set(unit_String, 3, StringTBL.ID.UI_LEAGUESEASON__대전일정_02_정규리그_순위_수치, win, draw, lose);
        }

        if(null != unit_PitcherRec)
        {
            unit_PitcherRec.Apply(pitcherRec);
        }

        if(null != unit_BatterRec)
        {
            unit_BatterRec.Apply(batterRec);
        }

        // The game count is the plain sum; for example, 10 wins, 2 draws and 5 losses show 17.
        UIUtil.SetText(text_GameCount, Manage.Utility.GetNumberString(win + draw + lose));
    }
}
