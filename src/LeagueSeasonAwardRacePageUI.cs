/*
 * Shows one page of a league season ranking at a time, in one of three modes: pitcher records,
 * batter records or golden glove points per position. Apply sets the mode and schedule manager and
 * goes back to page 0. Every page change then runs Refresh, which hides all rows and the card,
 * turns curPage into a record type or a position, fills the rows from the schedule manager's
 * rankings, sets the title, and sets up the prev/next buttons with the titles of the neighbouring
 * pages. Filling the rows ends by selecting the top-ranked player, which highlights that row and
 * shows the large player card. All these steps share curState, curPage and scheduleMgr, so Apply
 * has to run before Refresh or the page buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 리그대회 페넌트 레이스 화면.
/// 투수, 타자, 황금장갑
/// </summary>
public class LeagueSeasonAwardRacePageUI : UIBase
{
    /// <summary>
    /// Set by the caller of Apply and kept until the next Apply; in None, Refresh only clears the
    /// rows and the card.
    /// </summary>
    public enum UIState
    {
        None = 0,
        P_Mode, // Pitcher
        B_Mode, // Batter
        G_Mode, // Golden Gloves
    }

    /// <summary>
    /// Page counts per mode; the last valid page index is the count minus one, which isMaxPage
    /// checks. The pitcher count of 7 and the batter count of 8 match the cases in ConvertToRecType
    /// (pages 0 to 6 and 0 to 7).
    /// </summary>
    enum StaticNum
    {
        MAX_PITCHER_COUNT = 7,
        MAX_BATTER_COUNT = 8,
        MAX_GOLDEN_COUNT = 10,
    }

    [SerializeField] private Unit.UnitStringUI unit_Strings = null;
    [SerializeField] private Text text_CurrTitle = null;
    [SerializeField] private Text text_PrevTitle = null;
    [SerializeField] private Text text_NextTitle = null;

    [SerializeField] private GameObject go_CardRoot = null;
    [SerializeField] private LeagueSeasonAwardRaceListItemUI[] ui_Items = null;
    [SerializeField] private Button button_Prev = null;
    [SerializeField] private Button button_Next = null;

    private UIState curState;
    private int curPage;

    private LeagueSeason.ScheduleManager scheduleMgr;

    /// <summary>
    /// Created the first time RefreshCard runs and reused after that; it stays null if go_CardRoot
    /// is not assigned.
    /// </summary>
    private PlayerCard_Large uiCard = null;

    public override void Init()
    {
        base.Init();
        InitString();
    }

    private void InitString()
    {
        Unit.UnitStringUI.Set(unit_Strings, 0, 939020); // 메인 관리
        Unit.UnitStringUI.Set(unit_Strings, 1, 939021); // 최고의 투수
        Unit.UnitStringUI.Set(unit_Strings, 2, 939022); // 최고의 타자
    }

    /// <summary>
    /// Always restarts at page 0, so a page index never carries over from the previous mode.
    /// </summary>
    public void Apply(LeagueSeason.ScheduleManager scheduleMgr, UIState state)
    {
        curState = state;
        curPage = 0;

        this.scheduleMgr = scheduleMgr;

        Refresh();
    }

    public void Refresh()
    {
        // Hiding every row first keeps rows that the new page does not fill hidden, and keeps the
        // card hidden until a top player is selected.
        ResetItems();

        switch (curState)
        {
            case UIState.P_Mode:
                {
                    Unit.UnitStringUI.Set(unit_Strings, 3, 939023); // 최고의 투수 (%s)
                    
                    // For example, page 1 in P_Mode gives P_ERA, while page 1 in B_Mode gives
                    // B_HIT.
                    UnitEnum.PlayerRecord record = ConvertToRecType(curPage);
                    
                    RefreshRecItems(record);
                    RefreshTitle(record);                    
                    RefreshPageBtnByRec();
                }
                break;
            case UIState.B_Mode:
                {
                    Unit.UnitStringUI.Set(unit_Strings, 3, 939023); // 최고의 타자 (%s)

                    UnitEnum.PlayerRecord record = ConvertToRecType(curPage);                    
                    
                    RefreshRecItems(record);
                    RefreshTitle(record);
                    RefreshPageBtnByRec();
                }
                break;
            case UIState.G_Mode:
                {
                    Unit.UnitStringUI.Set(unit_Strings, 3, 939028); // 황금장갑 (%s)
                    
                    // Page 0 maps to P and page 1 to DH; later pages are cast directly to a
                    // PlayerPosition value.
                    PlayerPosition position = ConvertToPosType(curPage);

                    RefreshPosItems(position);
                    RefreshTitle(position);
                    RefreshPageBtnByPos();
                }
                break;
        }
    }

    private void ResetItems()
    {
        for (int i = 0; i < ui_Items.Length; ++i)
        {
            UIUtil.SetActive(ui_Items[i], false);
        }

        RefreshCard(null);
    }

    /// <summary>
    /// Instantiates the large card from AppResc under go_CardRoot once, resetting its scale and
    /// positions so it sits at the root's origin. A null player hides the card; otherwise the card
    /// is shown and bound to that player.
    /// </summary>
    private void RefreshCard(PlayerBase pBase)
    {
        if (null == uiCard && null != go_CardRoot)
        {
            uiCard = Object.Instantiate(AppResc.playerCard_Large);
            uiCard.transform.SetParent(go_CardRoot.transform);
            uiCard.transform.localScale = Vector3.one;
            uiCard.transform.localPosition = Vector3.zero;
            uiCard.rectTransform.anchoredPosition = Vector3.zero;
        }

        if (null != uiCard)
        {
            if (pBase == null)
            {
                UIUtil.SetActive(uiCard, false);
            }
            else
            {
                UIUtil.SetActive(uiCard, true);
                uiCard.SetPlayer(pBase);
            }
        }
    }

    private void RefreshRecItems(UnitEnum.PlayerRecord recType)
    {
        if (scheduleMgr == null)
            return;

        // Batter rankings are requested with the reverse flag and pitcher rankings without it. The
        // same flag goes to both GetTopPlayers and GetTopPlayer, so the list and the selected top
        // player follow the same order.
        bool bRev = curState == UIState.B_Mode ? true : false;

        // Asks for no more rankers than there are rows.
        List<LeagueSeason.TopRankerInfo> infos = scheduleMgr.playerRecRanking.GetTopPlayers(recType, bRev, ui_Items.Length);
        if (infos == null)
            return;

        // Example: with 8 rows and 5 rankers, rows 0 to 4 are filled and the other 3 stay hidden
        // from ResetItems.
        int rowCount = Mathf.Min(ui_Items.Length, infos.Count);
        for (int i = 0; i < rowCount; ++i)
        {
            if (infos.Count <= i)
                continue;

            LeagueSeason.Team team = null;
            PlayerBase player = scheduleMgr.teamMgr.FindPlayerInTeam(infos[i].cardUID, out team);
            // If a ranker's card cannot be found in any team, that row stays hidden, while the
            // following rows still use their own index.
            if (player == null)
                continue;

            // The rank shown comes from the ranking info, not from the row index; onSelect is set
            // again so clicking a row runs OnSelectPlayer.
            ui_Items[i].Apply(player, team.teamTID, infos[i].ranking, recType, infos[i].record);
            ui_Items[i].onSelect = OnSelectPlayer;
            UIUtil.SetActive(ui_Items[i], true);
        }

        // The top player is looked up separately. If there is none, OnSelectPlayer(null) clears
        // every highlight and hides the card.
        LeagueSeason.TopRankerInfo info = scheduleMgr.playerRecRanking.GetTopPlayer(recType, bRev);
        PlayerBase topPlayer = (info == null) ? null : scheduleMgr.teamMgr.FindPlayerInTeam(info.cardUID);
        OnSelectPlayer(topPlayer);
    }

    private void RefreshTitle(UnitEnum.PlayerRecord recType)
    {
        string strName = Manage.Utility.GetStringFormat(939024, Manage.Record.Utility.GetRecordName(recType)); // %s 랭킹
        UIUtil.SetText(text_CurrTitle, strName);
    }

    /// <summary>
    /// Both buttons are disabled first and only enabled when a neighbouring page exists. The
    /// prev/next title text only changes when its button is enabled. Example: P_Mode on page 6
    /// gives isMaxPage true (6 &gt;= 7 - 1), so Next stays disabled.
    /// </summary>
    private void RefreshPageBtnByRec()
    {
        UIUtil.SetButtonEnabled(button_Prev, false);

        if (0 < curPage)
        {
            UnitEnum.PlayerRecord prevRec = ConvertToRecType(GetPrevPage());

            string strName = Manage.Utility.GetStringFormat(939024, Manage.Record.Utility.GetRecordName(prevRec)); // %s 랭킹
            UIUtil.SetText(text_PrevTitle, strName);
            UIUtil.SetButtonEnabled(button_Prev, true);
        }

        UIUtil.SetButtonEnabled(button_Next, false);

        if (!isMaxPage)
        {
            UnitEnum.PlayerRecord nextRec = ConvertToRecType(GetNextPage());

            string strName = Manage.Utility.GetStringFormat(939024, Manage.Record.Utility.GetRecordName(nextRec)); // %s 랭킹
            UIUtil.SetText(text_NextTitle, strName);
            UIUtil.SetButtonEnabled(button_Next, true);
        }
    }

    private void RefreshPosItems(PlayerPosition posType)
    {
        if (scheduleMgr == null)
            return;

        // With no info for this position, the page stays empty and no player is selected.
        LeagueSeason.PlayerPosInfo posInfo = scheduleMgr.playerPosRanking.FindPlayerPosInfo(posType);
        if (posInfo == null)
            return;

        int rowCount = Mathf.Min(ui_Items.Length, posInfo.players.Count);
        for (int i = 0; i < rowCount; ++i)
        {
            if (posInfo.players.Count <= i)
                continue;

            LeagueSeason.Team team = null;
            PlayerBase player = scheduleMgr.teamMgr.FindPlayerInTeam(posInfo.players[i].record.uniqueID, out team);
            if (player == null)
                continue;

            // Here the rank is the row index plus one, so the first entry shows 1, and the value
            // shown is the position point total.
            ui_Items[i].Apply(player, team.teamTID, i + 1, posInfo.players[i].point);
            ui_Items[i].onSelect = OnSelectPlayer;
            UIUtil.SetActive(ui_Items[i], true);
        }

        // The first player of the position info is selected and shown on the card, or everything
        // is cleared if there is none.
        LeagueSeason.PlayerPoint point = posInfo.GetFirstPlayer();
        PlayerBase topPlayer = (point == null) ? null : scheduleMgr.teamMgr.FindPlayerInTeam(point.record.uniqueID);
        OnSelectPlayer(topPlayer);
    }

    private void RefreshTitle(PlayerPosition posType)
    {
        string strName = Manage.Utility.GetStringFormat(939024, Manage.Utility.GetPositionName(posType)); // %s 랭킹
        UIUtil.SetText(text_CurrTitle, strName);
    }

    /// <summary>
    /// Uses the same button rules as RefreshPageBtnByRec, with the titles built from position
    /// names.
    /// </summary>
    private void RefreshPageBtnByPos()
    {
        UIUtil.SetButtonEnabled(button_Prev, false);

        if (0 < curPage)
        {
            PlayerPosition prevPos = ConvertToPosType(GetPrevPage());            

            string strName = Manage.Utility.GetStringFormat(939024, Manage.Utility.GetPositionName(prevPos)); // %s 랭킹
            UIUtil.SetText(text_PrevTitle, strName);
            UIUtil.SetButtonEnabled(button_Prev, true);
        }

        UIUtil.SetButtonEnabled(button_Next, false);

        if (!isMaxPage)
        {
            PlayerPosition nextPos = ConvertToPosType(GetNextPage());            

            string strName = Manage.Utility.GetStringFormat(939024, Manage.Utility.GetPositionName(nextPos)); // %s 랭킹
            UIUtil.SetText(text_NextTitle, strName);
            UIUtil.SetButtonEnabled(button_Next, true);
        }
    }

    /// <summary>
    /// Returns None for G_Mode, None mode, or a page outside the mode's cases.
    /// </summary>
    private UnitEnum.PlayerRecord ConvertToRecType(int pageNo)
    {
        switch (curState)
        {
            case UIState.P_Mode:
                switch (pageNo)
                {
                    case 0: return UnitEnum.PlayerRecord.P_Win;
                    case 1: return UnitEnum.PlayerRecord.P_ERA;
                    case 2: return UnitEnum.PlayerRecord.P_PStrikeOut;
                    case 3: return UnitEnum.PlayerRecord.P_Inning;
                    case 4: return UnitEnum.PlayerRecord.P_Hold;
                    case 5: return UnitEnum.PlayerRecord.P_Save;
                    case 6: return UnitEnum.PlayerRecord.P_WHIP;
                }
                break;
            case UIState.B_Mode:
                switch (pageNo)
                {
                    case 0: return UnitEnum.PlayerRecord.B_AVG;
                    case 1: return UnitEnum.PlayerRecord.B_HIT;
                    case 2: return UnitEnum.PlayerRecord.B_Homerun;
                    case 3: return UnitEnum.PlayerRecord.B_SB;
                    case 4: return UnitEnum.PlayerRecord.B_RBI;
                    case 5: return UnitEnum.PlayerRecord.B_Runs;
                    case 6: return UnitEnum.PlayerRecord.B_SLG;
                    case 7: return UnitEnum.PlayerRecord.B_OBP;
                }
                break;
        }
        return UnitEnum.PlayerRecord.None;
    }

    /// <summary>
    /// Outside G_Mode the result is always Max. In the default branch, curPage at or past
    /// MAX_GOLDEN_COUNT gives Max; otherwise pageNo is cast, so page 5 becomes PlayerPosition value
    /// 5.
    /// </summary>
    private PlayerPosition ConvertToPosType(int pageNo)
    {
        if (curState == UIState.G_Mode)
        {
            switch (pageNo)
            {
                case 0: return PlayerPosition.P;
                case 1: return PlayerPosition.DH;
                default:
                    return (PlayerPosition)((curPage >= (int)StaticNum.MAX_GOLDEN_COUNT) ? (int)PlayerPosition.Max : pageNo);
            }
        }

        return PlayerPosition.Max;
    }

    /// <summary>
    /// Example: in B_Mode, curPage 7 gives 7 &gt;= 8 - 1, which is true. In None mode it is always
    /// false.
    /// </summary>
    private bool isMaxPage
    {
        get
        {
            switch (curState)
            {
                case UIState.P_Mode: return curPage >= (int)StaticNum.MAX_PITCHER_COUNT - 1 ? true : false;
                case UIState.B_Mode: return curPage >= (int)StaticNum.MAX_BATTER_COUNT - 1 ? true : false;
                case UIState.G_Mode: return curPage >= (int)StaticNum.MAX_GOLDEN_COUNT - 1 ? true : false;
            }
            return false;
        }
    }

    /// <summary>
    /// Adds one and caps the result at the mode's count; None mode returns 0. Example: P_Mode on
    /// page 5 returns 6.
    /// </summary>
    private int GetNextPage()
    {
        int curPagePlus = curPage + 1;

        switch (curState)
        {
            case UIState.P_Mode: return Mathf.Min(curPagePlus, (int)StaticNum.MAX_PITCHER_COUNT);
            case UIState.B_Mode: return Mathf.Min(curPagePlus, (int)StaticNum.MAX_BATTER_COUNT);
            case UIState.G_Mode: return Mathf.Min(curPagePlus, (int)StaticNum.MAX_GOLDEN_COUNT);
        }
        return 0;
    }

    /// <summary>
    /// Never goes below 0, so Prev on page 0 stays on page 0.
    /// </summary>
    private int GetPrevPage()
    {
        return Mathf.Max(0, curPage - 1);
    }

    /// <summary>
    /// Row clicks and every refresh both lead here. The selected row is matched by cardUID and
    /// colored with the mode's state (Custom1, Custom2 or Custom3). All other rows get Custom0, and
    /// rows without a player are skipped.
    /// </summary>
    private void OnSelectPlayer(PlayerBase pBase)
    {
        ColorSetter.State selState = ColorSetter.State.Custom0;
        switch (curState)
        {
            case UIState.P_Mode: selState = ColorSetter.State.Custom1; break;
            case UIState.B_Mode: selState = ColorSetter.State.Custom2; break;
            case UIState.G_Mode: selState = ColorSetter.State.Custom3; break;
        }

        for (int i = 0; i < ui_Items.Length; ++i)
        {
            if (ui_Items[i].playerBase == null)
                continue;

            if (pBase == null)
            {
                ui_Items[i].SetSelect(ColorSetter.State.Custom0);
            }
            else
            {
                ui_Items[i].SetSelect((ui_Items[i].playerBase.cardUID != pBase.cardUID) ? ColorSetter.State.Custom0 : selState);
            }
        }

        RefreshCard(pBase);
    }

    /// <summary>
    /// Refresh rebuilds the rows, title, buttons and card for the new page.
    /// </summary>
    public void OnClickNextPage()
    {
        curPage = GetNextPage();

        Refresh();
    }

    public void OnClickPrevPage()
    {
        curPage = GetPrevPage();

        Refresh();
    }
}
