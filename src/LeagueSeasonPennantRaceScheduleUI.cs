/*
 * Shows the user team's pennant race schedule as pages of rounds, with one row per round, plus a
 * detail area for the selected round: the user's match and that round's other matches. Apply works
 * out the page count from the last round, opens the page holding the current round (capped at the
 * last round), and then selects that round's user match. Refresh redraws the rows of curItemPage
 * and the prev/next buttons. OnItemSelect, which Init wires to every row, changes selRound,
 * refills the detail area and moves the highlight. Paging changes curItemPage but not selRound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 리그대회 페넌트 레이스 화면.
/// 페넌트레이스와 일정.
/// </summary>
public class LeagueSeasonPennantRaceScheduleUI : UIBase
{
    [SerializeField]
    private Unit.UnitStringUI unit_Strings;

    [SerializeField]
    private Button button_Prev;
    [SerializeField]
    private Button button_Next;

    [SerializeField]
    private LeagueSeasonScheduleItemUI[] ui_Items = null;

    [SerializeField]
    private LeagueSeasonScheduleMatchUI ui_UserMatch = null;
    [SerializeField]
    private LeagueSeasonScheduleMatchUI[] ui_MatchInfos = null;

    private int selRound = 0;

    private int curRound = 0;

    private int curItemPage = 0;
    private int maxItemPage = 0;

    private LeagueSeason.ScheduleManager scheduleMgr = null;

    private int minItemPage
    {
        get { return 0; }
    }

    /// <summary>
    /// Each assigned row forwards its clicks to OnItemSelect.
    /// </summary>
    public override void Init()
    {
        base.Init();

        InitString();

        for (int i = 0; i < ui_Items.Length; ++i)
        {
            if (null != ui_Items[i])
                ui_Items[i].onAction = OnItemSelect;
        }
    }

    private void InitString()
    {
        Unit.UnitStringUI.Set(unit_Strings, 0, 939033); // 정규 시즌 Round
        Unit.UnitStringUI.Set(unit_Strings, 1, 939029); // 리그 이름
        Unit.UnitStringUI.Set(unit_Strings, 2, 939030); // 라운드 이름        
        Unit.UnitStringUI.Set(unit_Strings, 3, 939034); // 경기 일정 Round
        Unit.UnitStringUI.Set(unit_Strings, 4, 939035); // 전적
    }

    public void Apply(LeagueSeason.ScheduleManager scheduleMgr)
    {
        this.scheduleMgr = scheduleMgr;

        if (this.scheduleMgr == null)
            return;

        // A current round beyond the last round is capped, so selRound never exceeds lastRound.
        int curRound = scheduleMgr.roundNumber;
        int lastRound = scheduleMgr.pennantRace.maxRoundNumber;
        int itemNum = ui_Items.Length;

        selRound = Mathf.Min(curRound, lastRound);
        // Example: 10 rows and a last round of 27 give ceil(2.7) - 1 = 2, so pages 0 to 2 exist.
        maxItemPage = Mathf.CeilToInt((float)lastRound / (float)itemNum) - 1;
        // Example: selRound 13 with 10 rows gives ceil(1.3) - 1 = 1, the page with rounds 11 to
        // 20. selRound 0 would give -1, which Clamp raises to 0.
        curItemPage = Mathf.Clamp(Mathf.CeilToInt((float)selRound / (float)itemNum) - 1, minItemPage, maxItemPage);

        Refresh();

        LeagueSeason.MatchInfo info = null;
        // If the selected round has no user match, the detail area is not filled and no row is
        // highlighted.
        if (scheduleMgr.pennantRace.matchSchedule.GetRoundUserMatch(selRound, out info))
        {
            OnItemSelect(info);
        }
    }

    public void Refresh()
    {
        ApplySchedule();
        ApplyButtonState();
    }

    private void ApplySchedule()
    {
        // Example: page 1 with 10 rows starts at round 11.
        int startRound = curItemPage * ui_Items.Length + 1;

        int userTeamTID = scheduleMgr.userTeamTID;

        for (int i = 0; i < ui_Items.Length; ++i)
        {
            int roundNo = startRound + i;

            LeagueSeason.MatchInfo info = null;
            // Rows whose round has no user match are hidden.
            bool hasMatch = scheduleMgr.pennantRace.matchSchedule.GetRoundUserMatch(roundNo, out info);
            ui_Items[i].gameObject.SetActive(hasMatch);
            if (hasMatch)
            {
                ui_Items[i].Apply(info, userTeamTID);
                // A row is highlighted when its roundNo equals selRound, so a row selected earlier
                // stays highlighted after paging away and back.
                ui_Items[i].OnSelect(ui_Items[i].roundNo == selRound);
            }
        }
    }

    /// <summary>
    /// Returns early, keeping the previous detail content, if the round's matches or its user match
    /// cannot be found.
    /// </summary>
    private void ApplyMatch()
    {
        List<LeagueSeason.MatchInfo> infos = new List<LeagueSeason.MatchInfo>();
        if (!scheduleMgr.pennantRace.matchSchedule.GatherRoundMatches(selRound, ref infos))
            return;

        LeagueSeason.MatchInfo userMatchInfo = null;
        if (!scheduleMgr.pennantRace.matchSchedule.GetRoundUserMatch(selRound, out userMatchInfo))
            return;

        ui_UserMatch.Apply(userMatchInfo, scheduleMgr.userTeamTID);

        // i walks the round's matches and j walks the slots. The user match is skipped because
        // ui_UserMatch already shows it, and once the matches run out the remaining slots are
        // hidden. Example: 4 matches with the user match at index 1 and 3 slots puts matches 0, 2
        // and 3 into the slots.
        for (int i = 0, j = 0; j < ui_MatchInfos.Length; ++i)
        {
            if (infos.Count <= i)
            {
                ui_MatchInfos[j].SetActive(false);
                ++j;
                continue;
            }

            if (infos[i].isUserMatch)
                continue;

            ui_MatchInfos[j].SetActive(true);
            // Other teams' matches get 0 as the team TID.
            ui_MatchInfos[j].Apply(infos[i], 0);
            ++j;
        }
    }

    private void ApplyButtonState()
    {
        // Prev is enabled only above page 0 and Next only below maxItemPage.
        UIUtil.SetButtonEnabled(button_Prev, minItemPage < curItemPage);
        UIUtil.SetButtonEnabled(button_Next, curItemPage < maxItemPage);
    }

    private void OnItemSelect(LeagueSeason.MatchInfo matchInfo)
    {
        // A null match changes nothing, so the current selection is kept.
        if (matchInfo == null)
            return;

        selRound = matchInfo.roundNumber;

        ApplyMatch();

        for (int i = 0; i < ui_Items.Length; ++i)
        {
            ui_Items[i].OnSelect(ui_Items[i].roundNo == selRound);
        }
    }

    public void OnClickPrev()
    {
        // Clamp keeps the page in range even if the button is pressed at a boundary.
        curItemPage = Mathf.Clamp(curItemPage - 1, minItemPage, maxItemPage);
        Refresh();
    }

    public void OnClickNext()
    {
        curItemPage = Mathf.Clamp(curItemPage + 1, minItemPage, maxItemPage);
        Refresh();
    }
}
