/*
 * Lists every team's batters or pitchers whose records pass LeagueSeason.Utility.IsRegulation in a
 * sortable, filterable infinite scroll. Apply takes the schedule manager and the record kind,
 * resets the page, sort and filter state, builds dataList once from all teams, selects the first
 * column as the sort key and calls Refresh. Refresh redraws the column headers, rebuilds
 * filterList from dataList with the current filter and sort, refills the visible rows and updates
 * the page label. The dropdown, the page button and the header clicks each change one piece of
 * state and then call Refresh.
 */
using System.Collections.Generic;
using LeagueSeason;
using Manage;
using Manage.Record;
using UnityEngine;
using UnityEngine.UI;

public class LeagueSeasonPlayerRecordUI : UIBase {
    // back
    [SerializeField]
    private Unit.UnitStringUI unit_String;
    [SerializeField]
    private Unit.UnitScrollRectUI unit_Scroll;
    [SerializeField]
    private ToolTipUI ui_ToolTip;

    // front
    [SerializeField]
    private DropdownEx dropDown_Filter;
    [SerializeField]
    private Text[] text_RecNames;

    private ScheduleManager scheduleMgr;

    /// <summary>
    /// dataList holds every collected row and is built only in Apply. filterList is rebuilt from it
    /// on each Refresh, and the scroll indexes into filterList.
    /// </summary>
    private List<LeagueSeasonPlayerRecItemUI.Data> dataList;
    private List<LeagueSeasonPlayerRecItemUI.Data> filterList;
    
    /// <summary>
    /// Set by Apply; it decides which lineup records are gathered and which column set
    /// GetRecordType returns.
    /// </summary>
    private RecordType curRecType = RecordType.Max;

    /// <summary>
    /// curPage picks the column set and curSelRec is the sort column. curSort is 0 for the default
    /// direction and reversed otherwise. curFilter is the dropdown index, where 0 limits rows to
    /// the user's team.
    /// </summary>
    private int     curPage     = 0;
    private UnitEnum.PlayerRecord curSelRec = UnitEnum.PlayerRecord.None;
    private int     curSort     = 0;
    private int     curFilter   = 0;

    /// <summary>
    /// Activates the screen through the UI manager from the LeagueSeason resources. It returns null
    /// when there is no manager, and also when activation fails, in which case it logs the failure
    /// first.
    /// </summary>
    public static LeagueSeasonPlayerRecordUI Load(UIManager uiMgr, int index) {
        if (null == uiMgr)
            return null;
        
        var ui = uiMgr.Active<LeagueSeasonPlayerRecordUI>(index, new UIResc("LeagueSeason", string.Empty, "LeagueSeasonPlayerRecordUI"));
        if (null == ui) {
            Debug.LogErrorFormat("[LEAGUES || SEASON] LeagueSeasonPlayerRecordUI active is failed!");
        }

        return ui;
    }

    #region property
    /// <summary>
    /// Null when the scroll unit is missing or its scrollRect is not an InfiniteScrollRect;
    /// InitScroll and ApplyScroll check this before use.
    /// </summary>
    private InfiniteScrollRect infiniteScroll {
        get { return (null != unit_Scroll) ? unit_Scroll.scrollRect as InfiniteScrollRect : null; }
    }

    /// <summary>
    /// Passed to NextIndex as the page bound in OnClickChangePage.
    /// </summary>
    private int maxPage {
        get { return 1; }
    }

    #endregion

    #region init

    public override void Init() {
        base.Init();

        InitString();
        InitDropDown();
        InitToolTip();
        InitScroll();
    }

    private void InitString() {
        Unit.UnitStringUI.Set(unit_String, 0, 939046);
        Unit.UnitStringUI.Set(unit_String, 1, 939047);
        Unit.UnitStringUI.Set(unit_String, 2, 939048);
        Unit.UnitStringUI.Set(unit_String, 3, 939056);
    }

    /// <summary>
    /// The option order must match Filtering: option 0 is the user-team filter and option 1 shows
    /// every team.
    /// </summary>
    private void InitDropDown() {
        if (null == dropDown_Filter)
            return;

        List<string> options = new List<string>();
        options.Add(Manage.Utility.GetString(939049));
        options.Add(Manage.Utility.GetString(939050));

        dropDown_Filter.AddOptions(options);
    }

    private void InitToolTip() {
        if (null == ui_ToolTip)
            return;

        ui_ToolTip.Init();
    }

    /// <summary>
    /// Registers UpdateItem so rows the infinite scroll reuses are refilled from filterList.
    /// </summary>
    private void InitScroll() {
        if (null == infiniteScroll)
            return;

        infiniteScroll.onItemUpdated.AddListener(UpdateItem);
    }
    #endregion

    #region apply
    /// <summary>
    /// Must run before Refresh, because Refresh needs scheduleMgr and dataList. curSelRec is reset
    /// to None before ChangeSort, so for Batter or Pitcher ChangeSort takes its new-column branch
    /// and sorts by column 0 in direction 0.
    /// </summary>
    public void Apply(ScheduleManager sMgr, RecordType recType) {
        scheduleMgr = sMgr;

        curPage     = 0;
        curSelRec   = UnitEnum.PlayerRecord.None;
        curSort     = 0;
        curFilter   = 0;
        curRecType  = recType;

        InitList();

        ApplyDropDown();
        ApplyToolTip();
        ChangeSort(LeagueSeasonPlayerRecItemUI.GetRecordType(0, curPage, curRecType));

        Refresh();
    }
    
    public void Refresh() {
        ApplyRecord();
        ApplyScroll();
        ApplyChangeState();
    }

    #region init

    /// <summary>
    /// Walks teams by index up to teamCount, skips null teams and appends each remaining team's
    /// qualifying rows to one shared list.
    /// </summary>
    private void InitList() {
        dataList = new List<LeagueSeasonPlayerRecItemUI.Data>();

        for (int i = 0; i < scheduleMgr.teamMgr.teamCount; i++) {
            var team = scheduleMgr.teamMgr.GetTeamByIndex(i);
            if (null == team)
                continue;

            GetTeamList(team, ref dataList);
        }
    }

    /// <summary>
    /// Gathers the team's pitcher or batter lineup records according to curRecType. A record is
    /// kept only if it passes IsRegulation against the team's game count and its uniqueID resolves
    /// to a roster card. The returned bool says whether resList is non-empty overall, which counts
    /// rows from earlier teams because the same list is passed in for every team.
    /// </summary>
    private bool GetTeamList(Team team, ref List<LeagueSeasonPlayerRecItemUI.Data> resList) {
        if (null == resList)
            resList = new List<LeagueSeasonPlayerRecItemUI.Data>();

        List<IRecord> recordList = null;
        if (curRecType == RecordType.Pitcher) {
            if (false == team.recordInfo.GatherPitcherLineupRecord(out recordList))
                return false;
        }
        else if(curRecType == RecordType.Batter) {
            if (false == team.recordInfo.GatherBatterLineupRecord(out recordList))
                return false;
        }

        for (int i = 0; i < recordList.Count; i++) {
            if (!LeagueSeason.Utility.IsRegulation(recordList[i], team.rankInfo.gameCount))
                continue;

            var playerBase = team.teamRoster.FindCard(recordList[i].uniqueID);
            if (null == playerBase)
                continue;

            var data = new LeagueSeasonPlayerRecItemUI.Data();
            data.record = recordList[i];
            data.pBase = playerBase;
            data.teamTID = team.teamTID;
            
            resList.Add(data);
        }

        return 0 < resList.Count;
    }
    #endregion init



    #region apply

    private void ApplyDropDown() {
        if (dropDown_Filter == null)
            return;

        dropDown_Filter.value = curFilter;
    }

    /// <summary>
    /// Clears the existing rows and rebuilds filterList; if nothing passes the filter, the scroll
    /// is left empty. Only the first min(viewCount, count) rows are created here. For example, with
    /// 30 rows and a viewCount of 10, rows 0–9 are built now and the rest are filled through
    /// UpdateItem.
    /// </summary>
    private void ApplyScroll() {
        if (null == unit_Scroll || null == infiniteScroll || null == dataList)
            return;

        unit_Scroll.RemoveAll();
        filterList = Manage.Utility.Filter(dataList, Filtering);

        if (null == filterList || filterList.Count <= 0)
            return;

        filterList.Sort(Sorting);

        // 이렇게 open 하면, onItemUpdate 가 불림
        infiniteScroll.OnStart(9, filterList.Count);

        var minCount = Mathf.Min(infiniteScroll.viewCount, filterList.Count);
        for (int i = 0; i < minCount; i++) {
            var item = unit_Scroll.AddItem<LeagueSeasonPlayerRecItemUI>();
            if (null != item)
                item.Apply(i, curPage, filterList[i]);
        }
    }

    /// <summary>
    /// realIndex is a position in filterList, not among the visible rows. Out-of-range indexes and
    /// rows without the item component are ignored.
    /// </summary>
    private void UpdateItem(RectTransform rt, int realIndex) {
        if (null == filterList || filterList.Count <= realIndex)
            return;

        var item = (null != rt) ? rt.GetComponent<LeagueSeasonPlayerRecItemUI>() : null;
        if (null == item)
            return;

        item.Apply(realIndex, curPage, filterList[realIndex]);
    }

    /// <summary>
    /// Each header slot shows the stat that GetRecordType gives for its index on the current page
    /// and is hidden where that is None. The sort column gets a direction suffix (one string for
    /// curSort 0, another otherwise) and the Custom1 color.
    /// </summary>
    private void ApplyRecord() {
        if (null == text_RecNames)
            return;

        for (int i = 0; i < text_RecNames.Length; i++) {
            var recType = LeagueSeasonPlayerRecItemUI.GetRecordType(i, curPage, curRecType);
            
            if (UnitEnum.PlayerRecord.None == recType) {
                UIUtil.SetActive(text_RecNames[i], false);
            }
            else {
                var str = Manage.Record.Utility.GetRecordName(recType);
                var cs = ColorSetter.State.Custom0;
                
                if (recType == curSelRec) {
                    str = string.Format("{0}{1}", str, (curSort == 0) ? Manage.Utility.GetStringFormat(939051) : Manage.Utility.GetStringFormat(939052));
                    cs = ColorSetter.State.Custom1;
                }

                UIUtil.SetActive(text_RecNames[i], true);
                UIUtil.SetText(text_RecNames[i], str);
                ColorSetterUtil.SetColorSetter_Graphics(text_RecNames[i], cs);
            }
        }
    }

    private void ApplyChangeState() {
        Unit.UnitStringUI.Set(unit_String, 4, (curPage == 0) ? 939053 : 939054);
    }

    /// <summary>
    /// A record kind other than Batter or Pitcher leaves strIndex at 0.
    /// </summary>
    private void ApplyToolTip() {
        if (null == ui_ToolTip)
            return;

        int strIndex = 0;
        switch (curRecType) {
            case RecordType.Batter:
                strIndex = 939057;
                break;
            case RecordType.Pitcher:
                strIndex = 939055;
                break;
        }

        ui_ToolTip.Apply(strIndex, ToolTipRC.Pivot.LeftTop);
    }
    #endregion



    #region logic

    /// <summary>
    /// Filter 0 keeps only rows belonging to the user's team; any other value keeps every row.
    /// </summary>
    private bool Filtering(LeagueSeasonPlayerRecItemUI.Data data) {
        if (0 == curFilter) {
            return scheduleMgr.userTeamTID == data.teamTID;
        }

        return true;
    }

    /// <summary>
    /// Comparison for List.Sort. For the grouped stats, curSort 0 puts smaller values first; for
    /// all other stats, curSort 0 puts larger values first, and a nonzero curSort reverses either
    /// order. For example, with curSort 0, ERA 2.5 against 3.1 returns -1 and places 2.5 first,
    /// while HR 20 against 30 returns 1 and places 30 first. Equal values, or no selected stat,
    /// compare as 0.
    /// </summary>
    private int Sorting(LeagueSeasonPlayerRecItemUI.Data lData, LeagueSeasonPlayerRecItemUI.Data rData) {
        if (curSelRec == UnitEnum.PlayerRecord.None)
            return 0;

        var leftRec      = Manage.Record.Utility.GetRecordValue(curSelRec, lData.record);
        var rightRec     = Manage.Record.Utility.GetRecordValue(curSelRec, rData.record);


        switch (curSelRec) {
            // 높을수록 나쁜 기록
            case UnitEnum.PlayerRecord.P_PHit:
            case UnitEnum.PlayerRecord.P_PHomerun:
            case UnitEnum.PlayerRecord.P_PRuns:
            case UnitEnum.PlayerRecord.P_Balls:
            case UnitEnum.PlayerRecord.P_BallD:
            case UnitEnum.PlayerRecord.P_ERA:
            case UnitEnum.PlayerRecord.P_WHIP:
            case UnitEnum.PlayerRecord.P_OBA:

            case UnitEnum.PlayerRecord.B_StrikeOut:
            case UnitEnum.PlayerRecord.B_Error:

            case UnitEnum.PlayerRecord.P_Lose:
            case UnitEnum.PlayerRecord.P_Error: {
                    if (curSort == 0) {
                        if (leftRec < rightRec)
                            return -1;
                        else if (leftRec > rightRec)
                            return 1;
                    }
                    else {
                        if (leftRec < rightRec)
                            return 1;
                        else if (leftRec > rightRec)
                            return -1;
                    }
                }
                break;
            default:
                {
                    if (curSort == 0) {
                        if (leftRec < rightRec)
                            return 1;
                        else if (leftRec > rightRec)
                            return -1;
                    }
                    else {
                        if (leftRec < rightRec)
                            return -1;
                        else if (leftRec > rightRec)
                            return 1;
                    }
                }
                break;
        }

        return 0;
    }
    #endregion

    /// <summary>
    /// Clicking the column that is already the sort key advances curSort through NextIndex. A
    /// different column becomes the new sort key, starting at direction 0.
    /// </summary>
    private void ChangeSort(UnitEnum.PlayerRecord selectSortRec) {
        if (curSelRec == selectSortRec) {
            curSort = Manage.Utility.NextIndex(curSort, 1);
        }
        else {
            curSelRec = selectSortRec;
            curSort = 0;
        }
    }

    #endregion

    #region event

    /// <summary>
    /// Switching pages changes the column set but keeps curSelRec, so sorting stays on the same
    /// stat even when that stat has no header on the new page.
    /// </summary>
    public void OnClickChangePage() {
        curPage = Manage.Utility.NextIndex(curPage, maxPage);
        Refresh();
    }

    public void OnChangeDropDown(int index) {
        curFilter = index;
        Refresh();
    }

    /// <summary>
    /// index is a header slot; it is turned into a stat through the current page's column set
    /// before the sort is toggled or switched.
    /// </summary>
    public void OnClickSort(int index) {
        ChangeSort(LeagueSeasonPlayerRecItemUI.GetRecordType(index, curPage, curRecType));
        Refresh();
    }

    #endregion
}
