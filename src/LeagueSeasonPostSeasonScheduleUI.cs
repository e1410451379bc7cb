/*
 * Shows postseason matches for one selected series, paging them across a fixed set of match
 * widgets next to a tournament widget. Apply stores the schedule manager, fills the tournament
 * widget and selects the manager's current series. Selecting a series, whether from Apply or the
 * tournament widget's onItemSelect, resets to page 0, sets the title, computes maxPage and fills
 * the page. Prev and next clamp the page and refill it.
 */
using LeagueSeason;
using UnityEngine;
using UnityEngine.UI;

public class LeagueSeasonPostSeasonScheduleUI : UIBase {

    [SerializeField]
    private Unit.UnitStringUI unit_Strings;
    [SerializeField]
    private LeagueSeasonScheduleMatchUI[] matchItems;
    [SerializeField]
    private LeagueSeasonTournamentUI uiTournament;
    [SerializeField]
    private Text text_Title;
    [SerializeField]
    private Button button_Prev;
    [SerializeField]
    private Button button_Next;

    private ScheduleManager scheduleMgr;

    private int curPage = 0;
    private int maxPage = 0;

    private SeriesType selectedType;

    #region init
    public override void Init() {
        base.Init();

        if (null != uiTournament) {
            uiTournament.Init();
            uiTournament.onItemSelect = OnItemSelect;
        }

        InitStrings();
    }
    
    private void InitStrings() {
        Unit.UnitStringUI.Set(unit_Strings, 0, 939029);
        Unit.UnitStringUI.Set(unit_Strings, 1, 939030);
        Unit.UnitStringUI.Set(unit_Strings, 2, 939058);
    }
    #endregion
    public void Apply(ScheduleManager scheduleMgr) {
        this.scheduleMgr = scheduleMgr;
        if (null == scheduleMgr)
            return;

        ApplyTournament();
        OnItemSelect(scheduleMgr.seriesType);
    }

    #region apply
    private void ApplyTournament() {
        if (null == uiTournament)
            return;

        uiTournament.Apply(scheduleMgr);
    }

    /// <summary>
    /// Match numbers are 1-based, and page p starts at matchItems.Length * p + 1. A widget is
    /// hidden when its number exceeds maxRoundNumber or the display list has no entry at that
    /// number minus one. For example, with 4 widgets and 7 rounds, page 1 shows matches 5–7 and
    /// hides the last widget.
    /// </summary>
    private void ApplyMatchGroup() {
        System.Collections.Generic.List<MatchInfo> datas = null;
        scheduleMgr.postSeason.GatherDisplayMatches(selectedType, ref datas);
        if (null == datas)
            return;

        var sch = scheduleMgr.postSeason.FindScheduleByMatchNo(selectedType, 1);
        float totalCount = sch.maxRoundNumber;

        int startIdx = Mathf.Min(matchItems.Length * curPage + 1, (int)totalCount);
        int userTeamTID = scheduleMgr.userTeamTID;
        for (int i = 0; i < matchItems.Length; i++) {
            int dataIdx = startIdx + i;
            if(totalCount < dataIdx || datas.Count <= (dataIdx - 1)) {
                UIUtil.SetActive(matchItems[i], false);
            }
            else {
                UIUtil.SetActive(matchItems[i], true);
                matchItems[i].Apply(datas[dataIdx - 1], userTeamTID);
            }
        }
    }

    private void ApplyButtonState() {
        UIUtil.SetButtonEnabled(button_Prev, 0 < curPage);
        UIUtil.SetButtonEnabled(button_Next, curPage < maxPage);
    }
    #endregion

    #region event
    private void OnItemSelect(SeriesType seriesType) {
        selectedType = seriesType;
        curPage = 0;
        if (null != uiTournament)
            uiTournament.SetSelectItem(seriesType);

        UIUtil.SetText(text_Title, 939059, MyClub.Utility.GetSeriesName(selectedType));

        CalcMaxPage();
        ApplyMatchGroup();

        ApplyButtonState();
    }

    /// <summary>
    /// Clamped to 0..maxPage, so a click at either end redraws the same page.
    /// </summary>
    public void OnClickPrevPage() {
        curPage = Mathf.Clamp(curPage - 1, 0, maxPage);

        ApplyMatchGroup();
        ApplyButtonState();
    }

    public void OnClickNextPage() {
        curPage = Mathf.Clamp(curPage + 1, 0, maxPage);

        ApplyMatchGroup();
        ApplyButtonState();
    }
    #endregion

    #region func
    /// <summary>
    /// maxPage is the last zero-based page: 7 rounds over 4 widgets gives ceil(1.75) - 1 = 1. The
    /// float division lets the ceiling round a partial page up.
    /// </summary>
    private void CalcMaxPage() {
        var sch = scheduleMgr.postSeason.FindScheduleByMatchNo(selectedType, 1);

        float totalCount = sch.maxRoundNumber;
        float itemCount = matchItems.Length;

        maxPage = Mathf.CeilToInt(totalCount / itemCount) - 1;
    }
    #endregion
}
