/*
 * Shows a season leaderboard in one of three modes (pitcher records, batter records or
 * per-position golden gloves), chosen by the isRecord and isBatter flags. Each public Apply method
 * resets to page 0, sets the title and a header string, relabels every tab for that mode and then
 * calls OnTabChange. OnTabChange is the single path for tab clicks and the prev/next buttons: it
 * stores the page, highlights the tab, updates the buttons, refills the rank rows from the
 * schedule manager's rankings and selects the first row. Selecting a row highlights it by card UID
 * and shows that player in the card widget.
 */
using LeagueSeason;
using Manage;
using Manage.Record;
using UnityEngine;
using UnityEngine.UI;

public class LeagueSeasonPlayerRankUI : UIBase {

    [SerializeField]
    private Unit.UnitStringUI unit_Strings;
    [SerializeField]
    private LeagueSeasonPlayerRankTabUI[] tabItems;
    [SerializeField]
    private LeagueSeasonPlayerRankItemUI[] rankItems;
    [SerializeField]
    private Unit.UnitCardUI unit_Card;
    [SerializeField]
    private Button button_Next;
    [SerializeField]
    private Button button_Prev;
    [SerializeField]
    private GameObject go_EmptyGroup;

    private PlayerCard_Detail cardUI;

    /// <summary>
    /// Both properties read through MyClubManager.Inst on each access instead of being cached, so
    /// they follow whatever season that manager holds at the moment.
    /// </summary>
    private MyClub.Season seasonMgr { get { return MyClubManager.Inst.season; } }
    private ScheduleManager scheduleMgr { get { return seasonMgr.scheduleMgr; } }

    /// <summary>
    /// Index of the active tab. It is also the page number used by the prev/next buttons and the
    /// input to ConvertToRecord and ConvertToPosition.
    /// </summary>
    private int curPageNo = 0;

    /// <summary>
    /// isRecord chooses record ranking over golden gloves; isBatter is only read in record mode,
    /// where it chooses the batter or pitcher record types.
    /// </summary>
    private bool isBatter = false;
    private bool isRecord = false;

    #region Init

    public override void Init() {
        base.Init();

        InitString();
    }

    private void InitString() {
        Unit.UnitStringUI.Set(unit_Strings, 0, 939005);
        Unit.UnitStringUI.Set(unit_Strings, 1, 939021);
        Unit.UnitStringUI.Set(unit_Strings, 2, 939022);
        Unit.UnitStringUI.Set(unit_Strings, 5, 939070);
    }

    #endregion Init

    #region Apply

    // 투수 기록 랭킹
    public void ApplyPitcherRank() {
        isBatter = false;
        isRecord = true;

        curPageNo = 0;

        ApplyTitle(932052);
        Unit.UnitStringUI.Set(unit_Strings, 3, 939023);

        ApplyTabs();
        OnTabChange(curPageNo);
    }

    // 타자 기록 랭킹
    public void ApplyBatterRank() {
        isBatter = true;
        isRecord = true;

        curPageNo = 0;

        ApplyTitle(932053);
        Unit.UnitStringUI.Set(unit_Strings, 3, 939023);

        ApplyTabs();
        OnTabChange(curPageNo);
    }

    // 골든글러브
    public void ApplyGoldenGloves() {
        // isBatter keeps its previous value, because golden-glove mode goes through
        // ConvertToPosition and never reads it.
        isRecord = false;

        curPageNo = 0;

        ApplyTitle(932054);
        Unit.UnitStringUI.Set(unit_Strings, 3, 939069);

        ApplyTabs();
        OnTabChange(curPageNo);
    }

    private void ApplyTitle(int stringID) {
        Unit.UnitStringUI.Set(unit_Strings, 4, stringID);
    }

    private void ApplyTabs() {
        if (isRecord)
            ApplyPlayerRankTabs();
        else
            ApplyGoldenGlovesTabs();
    }

    /// <summary>
    /// Tab i is labeled with the record that ConvertToRecord maps i to, so tab labels and the rows
    /// shown for that page come from the same switch. Assigning onSelectTab replaces any earlier
    /// handler rather than adding another one.
    /// </summary>
    private void ApplyPlayerRankTabs() {
        for (int i = 0; i < tabItems.Length; ++i) {
            var recType = ConvertToRecord(i);
            tabItems[i].Apply(i,
                Manage.Record.Utility.GetRecordName(recType));
            tabItems[i].onSelectTab = OnTabChange;
        }
    }

    /// <summary>
    /// Labels each tab through GetPositionNameENG with the position from ConvertToPosition; for
    /// example tab 0 gets DH and tab 1 gets P.
    /// </summary>
    private void ApplyGoldenGlovesTabs() {
        for (int i = 0; i < tabItems.Length; ++i) {
            var pos = ConvertToPosition(i);
            tabItems[i].Apply(i,
                Manage.Utility.GetPositionNameENG(pos));
            tabItems[i].onSelectTab = OnTabChange;
        }
    }

    private void ApplyItems() {
        if (isRecord)
            ApplyPlayerRankItems();
        else
            ApplyGoldenGlovesItems();
    }

    /// <summary>
    /// Requests at most rankItems.Length top players for the current tab's record type and fills
    /// the rows in rank order. Every row is hidden first, so rows past the result count stay
    /// hidden, as do rows whose player FindPlayer cannot resolve. The empty group is shown only
    /// when no row was filled.
    /// </summary>
    private void ApplyPlayerRankItems() {
        var recType = ConvertToRecord(curPageNo);
        var topPlayers = scheduleMgr.playerRecRanking.GetTopPlayers(recType, isBatter, rankItems.Length);
        
        bool bEmpty = true;

        for (int i = 0; i < rankItems.Length; ++i) {
            UIUtil.SetActive(rankItems[i], false);

            if (topPlayers.Count <= i)
                continue;

            var pBase = scheduleMgr.teamMgr.FindPlayer(topPlayers[i].teamTID, topPlayers[i].cardUID);
            if (null == pBase)
                continue;

            rankItems[i].Apply(topPlayers[i], pBase);
            rankItems[i].onSelectItem = OnPlayerChange;

            UIUtil.SetActive(rankItems[i], true);

            bEmpty = false;
        }

        UIUtil.SetActive(go_EmptyGroup, bEmpty);
    }

    /// <summary>
    /// Fills rows from the position ranking's player list for the current tab and passes i + 1 as
    /// the displayed rank. With three players and five rows, rows 0–2 get ranks 1–3 and rows 3–4
    /// stay hidden. A player that FindPlayer returns null for leaves a hidden gap, and later rows
    /// keep their original rank numbers.
    /// </summary>
    private void ApplyGoldenGlovesItems() {
        var posType = ConvertToPosition(curPageNo);
        var posInfo = scheduleMgr.playerPosRanking.FindPlayerPosInfo(posType);

        bool bEmpty = true;

        for (int i = 0; i < rankItems.Length; ++i) {
            UIUtil.SetActive(rankItems[i], false);

            if (posInfo.players.Count <= i)
                continue;

            var pBase = scheduleMgr.teamMgr.FindPlayer(posInfo.players[i].teamTID, posInfo.players[i].cardUID);
            if (null == pBase)
                continue;

            rankItems[i].Apply(posInfo.players[i], pBase, (i + 1));
            rankItems[i].onSelectItem = OnPlayerChange;

            UIUtil.SetActive(rankItems[i], true);

            bEmpty = false;
        }

        UIUtil.SetActive(go_EmptyGroup, bEmpty);
    }

    /// <summary>
    /// Selects the first row after a refill. If that row is not active, null is passed, which
    /// clears the row highlight and applies null to the card widget.
    /// </summary>
    private void ApplyStartItem() {
        if (null != rankItems && null != rankItems[0])
            OnPlayerChange(rankItems[0].isActive ? rankItems[0].playerBase : null);
    }

    private void RefreshTabItem(int index) {
        foreach (var tabItem in tabItems)
            tabItem.SetValue(index == tabItem.index);
    }

    /// <summary>
    /// Rows are matched by card UID. The 0 passed for a null player highlights a row only if that
    /// row's cardUID is itself 0.
    /// </summary>
    private void RefreshItem(int cardUID) {
        foreach (var item in rankItems)
            item.SetValue(cardUID == item.cardUID);
    }

    private void RefreshCard(PlayerBase pBase) {
        if (null == unit_Card)
            return;

        unit_Card.Apply(pBase);
    }

    #endregion Apply

    /// <summary>
    /// Next is disabled on the last tab and Prev on the first, so the page range equals the tab
    /// count; with 8 tabs, pages run from 0 to 7.
    /// </summary>
    private void RefreshButton() {
        UIUtil.SetButtonEnabled(button_Next, curPageNo != (tabItems.Length - 1));
        UIUtil.SetButtonEnabled(button_Prev, curPageNo != 0);
    }

    /// <summary>
    /// The clamp keeps the page within 0..tabItems.Length-1, so a click at either end simply
    /// reapplies the same tab.
    /// </summary>
    public void OnClickNextPage() {
        OnTabChange(Mathf.Clamp(curPageNo + 1, 0, tabItems.Length - 1));
    }

    public void OnClickPrevPage() {
        OnTabChange(Mathf.Clamp(curPageNo - 1, 0, tabItems.Length - 1));
    }

    private void OnTabChange(int tabIdx) {
        curPageNo = tabIdx;

        RefreshTabItem(tabIdx);
        RefreshButton();

        ApplyItems();
        ApplyStartItem();
    }

    private void OnPlayerChange(PlayerBase pBase) {
        RefreshItem(null == pBase ? 0 : pBase.cardUID);
        RefreshCard(pBase);
    }

    /// <summary>
    /// Maps a tab index to the record it ranks, with the batter and pitcher choices side by side.
    /// Pitcher tab 7 and any index past 7 get None.
    /// </summary>
    private UnitEnum.PlayerRecord ConvertToRecord(int pageNo) {
        switch (pageNo) {
            case 0:
                return isBatter ? UnitEnum.PlayerRecord.B_Homerun : UnitEnum.PlayerRecord.P_Save;
            case 1:
                return isBatter ? UnitEnum.PlayerRecord.B_AVG : UnitEnum.PlayerRecord.P_Game;
            case 2:
                return isBatter ? UnitEnum.PlayerRecord.B_StrikeOut : UnitEnum.PlayerRecord.P_ERA;
            case 3:
                return isBatter ? UnitEnum.PlayerRecord.B_Hit3 : UnitEnum.PlayerRecord.P_Win;
            case 4:
                return isBatter ? UnitEnum.PlayerRecord.B_SB : UnitEnum.PlayerRecord.P_Inning;
            case 5:
                return isBatter ? UnitEnum.PlayerRecord.B_Runs : UnitEnum.PlayerRecord.P_QS;
            case 6:
                return isBatter ? UnitEnum.PlayerRecord.B_Game : UnitEnum.PlayerRecord.P_Lose;
            case 7:
                return isBatter ? UnitEnum.PlayerRecord.B_OBP : UnitEnum.PlayerRecord.None;
            default:
                return UnitEnum.PlayerRecord.None;
        }
    }

    /// <summary>
    /// Maps a tab index to a position in the order DH, P, C, FB, SB, TB, SS, LF, CF, RF; any index
    /// outside 0..9 yields PlayerPosition.Max.
    /// </summary>
    private PlayerPosition ConvertToPosition(int pageNo) {
        switch (pageNo) {
            case 0:
                return PlayerPosition.DH;
            case 1:
                return PlayerPosition.P;
            case 2:
                return PlayerPosition.C;
            case 3:
                return PlayerPosition.FB;
            case 4:
                return PlayerPosition.SB;
            case 5:
                return PlayerPosition.TB;
            case 6:
                return PlayerPosition.SS;
            case 7:
                return PlayerPosition.LF;
            case 8:
                return PlayerPosition.CF;
            case 9:
                return PlayerPosition.RF;
        }

        return PlayerPosition.Max;
    }
}
