/*
 * Coordinates the lineup management screen around one SetInfo object that holds the team, roster,
 * main and sub tabs, graph type, filter, sort and the two players picked for a swap. Init wires
 * the child panels' events to the handlers here. Apply pushes setInfo to every panel and shows
 * either the graph panel or the sub list by sub tab. Each handler updates setInfo first and then
 * re-applies or refreshes only the panels it affects. Once a source and a destination are both
 * chosen, LineupChangeUI opens with the shared change info, and its refresh callback clears the
 * selection and updates the panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LineupManageUI : UIBase
{
    [SerializeField]
    private LineupManageTopUI topUI = null;

    [SerializeField]
    private LineupManageTabUI tabUI = null;

    [SerializeField]
    private LineupManageListUI lineupUI = null;

    [SerializeField]
    private LineupManageSubLitUI subListUI = null;

    [SerializeField]
    private LineupManageGraphUI graphUI = null;

    [SerializeField]
    private Unit.UnitStringUI stringUI = null;

    /// <summary>
    /// Null until Apply runs; Refresh and the selection, graph, filter and sort handlers need Apply
    /// to have been called with a non-null value first.
    /// </summary>
    public SetInfo setInfo = null;

    /// <summary>
    /// One instance is handed to every child panel, so a change made by a handler is seen by each
    /// panel on its next Apply or Refresh.
    /// </summary>
    public class SetInfo
    {
        // 라인업 변경
        public LineupChangeUI.SetInfo changeInfo = new LineupChangeUI.SetInfo();
        // Getter / Setter
        public PlayerBase changeSrcPlayer { get { return changeInfo.changeSrcPlayer; } set { changeInfo.changeSrcPlayer = value; } }
        /// <summary>
        /// These properties forward to changeInfo, so the swap pair and callbacks set here are
        /// already inside the object later passed to LineupChangeUI.Open.
        /// </summary>
        public PlayerBase changeDstPlayer { get { return changeInfo.changeDstPlayer; } set { changeInfo.changeDstPlayer = value; } }
        public Lineup.OnChangePlayer onSwapPlayer { get { return changeInfo.onSwapPlayer; } set { changeInfo.onSwapPlayer = value; } }
        public Lineup.OnChangePlayer onSwapPosition { get { return changeInfo.onSwapPosition; } set { changeInfo.onSwapPosition = value; } }

        public Match.GameMode gameMode = Match.GameMode.Editor;

        // 팀 정보
        public int teamTID = 0;
        public Roster teamRoster = null;
        // 세트 정보    
        public Lineup.MainTab mainTab = Lineup.MainTab.Pitcher; // 투타 탭
        public Lineup.SubTab subTab = Lineup.SubTab.Graph;     // 엔트리 탭
        public Lineup.GraphType graphType = Lineup.GraphType.Overall;
        public bool isUserTeam = false;
        public int currentFilter = 0; // 0이면 전부, 1이상은 Lineup.Tab에 따른 그래프 타입
        public Lineup.PlayerSort currentSort = Lineup.PlayerSort.Overall; // 선수 정렬
        public bool isViewMode = false; // 자유 훈련소용 뷰 모드 (선수 교체 불가능)
        public bool isDetailBoxTab = false; //Detail Box에서 쓰는 Tab

        /// <summary>
        /// Raw flag behind isShowStamina, whose getter also requires the pitcher tab, so setting it
        /// true shows nothing for batters.
        /// </summary>
        private bool isStamina = false;
        public int starterPitcher = -1;
        public bool isMyPlayer = false;

        // Tab 제어
        public bool isGraphTab = true;
        public bool isStorageTab = true;
        public bool isInventoryTab = true;

        // 그래프 탭에서 보이는 지 여부
        public bool isShowStamina { get { return isStamina && !isBatter; } set { isStamina = value; } }

        public bool isGraph { get { return subTab == Lineup.SubTab.Graph; } }
        public bool isBatter { get { return mainTab == Lineup.MainTab.Batter; } }
        /// <summary>
        /// These lists are fetched from the roster on every access and are null when no roster is
        /// set.
        /// </summary>
        public List<PlayerBase> mainLineups { get { return GetLineupPlayerList(); } }
        /// <summary>
        /// The Storage sub tab reads the sub roster; any other sub tab, the graph tab included,
        /// reads the inventory.
        /// </summary>
        public List<PlayerBase> storageLineups { get { return GetSubPlayerList(); } }
        /// <summary>
        /// Needs teamRoster to be set.
        /// </summary>
        public List<PlayerBase> needConditionList { get { return MyClub.Utility.GetNeedConditionUpPlayers(teamRoster.GetMainRosterPlayers()); } }
        
        /// <summary>
        /// Leaves gameMode, the stamina flag and the three tab-control flags as they are.
        /// </summary>
        public void Reset()
        {
            changeInfo.Reset();
            teamTID = 0;
            teamRoster = null;
            mainTab = Lineup.MainTab.Pitcher;
            subTab = Lineup.SubTab.Graph;
            graphType = Lineup.GraphType.Overall;
            isUserTeam = false;
            currentFilter = 0;
            currentSort = Lineup.PlayerSort.Overall;
            isViewMode = false;
            isDetailBoxTab = false;
            starterPitcher = -1;
            isMyPlayer = false;
        }

        private List<PlayerBase> GetLineupPlayerList()
        {
            if (teamRoster != null)
            {
                switch (mainTab)
                {
                    case Lineup.MainTab.Batter : return teamRoster.GetMainRosterBatters();
                    case Lineup.MainTab.Pitcher: return teamRoster.GetMainRosterPitchers();
                }
            }
            return null;
        }

        private List<PlayerBase> GetSubPlayerList()
        {
            if (teamRoster != null)
            {
                switch (mainTab)
                {
                    case Lineup.MainTab.Batter:  return (subTab == Lineup.SubTab.Storage) ? teamRoster.GetSubRosterBatters() : teamRoster.GetInvenBatters();
                    case Lineup.MainTab.Pitcher: return (subTab == Lineup.SubTab.Storage) ? teamRoster.GetSubRosterPitchers() : teamRoster.GetInvenPitchers();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 for a null list or for a graph type outside Overall and Stat_1..Stat_4. Stat_N
        /// maps to a different stat for batters and pitchers, e.g. Stat_1 is Contact for batters and
        /// Control for pitchers, as in LineupManageSubLitUI.GetStat.
        /// </summary>
        public int GetGraphAverage(List<PlayerBase> lstPlayers, bool bBatter)
        {
            if (lstPlayers != null)
            {
                switch (graphType)
                {
                    case Lineup.GraphType.Overall: return Manage.Utility.GetAVGOverall(lstPlayers);
                    case Lineup.GraphType.Stat_1: return Manage.Utility.GetAVGOverall(lstPlayers, bBatter ? PlayerStat.B_Contact : PlayerStat.P_Control);
                    case Lineup.GraphType.Stat_2: return Manage.Utility.GetAVGOverall(lstPlayers, bBatter ? PlayerStat.B_Power : PlayerStat.P_Stamina);
                    case Lineup.GraphType.Stat_3: return Manage.Utility.GetAVGOverall(lstPlayers, bBatter ? PlayerStat.R_Sense : PlayerStat.P_BallPower);
                    case Lineup.GraphType.Stat_4: return Manage.Utility.GetAVGOverall(lstPlayers, bBatter ? PlayerStat.D_Defense : PlayerStat.P_Mental);
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// View mode blocks selection and long-press swaps.
    /// </summary>
    private bool isView { get { return setInfo != null && setInfo.isViewMode; } }
    /// <summary>
    /// Card IDs used for highlighting; 0 when no player is chosen, the same value passed as (0, 0)
    /// when a selection is reset.
    /// </summary>
    private int srcUniqueID { get { return setInfo == null || setInfo.changeSrcPlayer == null ? 0 : setInfo.changeSrcPlayer.cardUID; } }
    private int dstUniqueID { get { return setInfo == null || setInfo.changeDstPlayer == null ? 0 : setInfo.changeDstPlayer.cardUID; } }

    public override void Init()
    {
        base.Init();
        
        InitStringUI();

        if (topUI != null)
        {
            topUI.Init();
            topUI.onTabChange = OnMainTabChange;
        }

        if (lineupUI != null)
        {
            lineupUI.Init();
            lineupUI.onSelectPlayer = OnSelectPlayer;
            lineupUI.onLongPress = OnLogPressPlayer;
        }

        if (tabUI != null)
        {
            tabUI.Init();
            tabUI.onTabChange = OnSubTabChange;
        }

        if (graphUI != null)
        {
            graphUI.Init();
            graphUI.onDropdownChanged = OnChangeGraph;
        }
        if (subListUI != null)
        {
            subListUI.Init();
            subListUI.onSelectPlayer = OnSelectSubPlayer;
            subListUI.onFiltering = OnFilterPlayer;
            subListUI.onSorting = OnSortingPlayer;
        }
    }

    public override void Clear()
    {
        if (topUI != null)
        {
            topUI.Clear();
        }

        if (lineupUI != null)
        {
            lineupUI.Clear();
        }
        if (tabUI != null)
        {
            tabUI.Clear();
        }
        if (graphUI != null)
        {
            graphUI.Clear();
        }
        if (subListUI != null)
        {
            subListUI.Clear();
        }
        base.Clear();
    }

    /// <summary>
    /// A null SetInfo hides the whole screen; otherwise the graph panel and the sub list get
    /// opposite visibility from isGraph before each is applied.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        this.setInfo = setInfo;

        if (setInfo == null)
        {
            SetActive(false);
            return;
        }

        if (topUI != null)
        {
            topUI.Apply(setInfo);
        }

        if (tabUI != null)
        {
            tabUI.Apply(setInfo);
        }

        if (lineupUI != null)
        {
            lineupUI.Apply(setInfo);
        }
        if (graphUI != null)
        {
            graphUI.SetActive(setInfo.isGraph);
            graphUI.Apply(setInfo);
        }
        if (subListUI != null)
        {
            subListUI.SetActive(!setInfo.isGraph);
            subListUI.Apply(setInfo);
        }
    }

    /// <summary>
    /// Both calls pass the current tabs, so their same-tab checks return without re-applying
    /// anything, though OnSubTabChange still plays its sound. Only the lineup list is re-applied.
    /// </summary>
    public void Refresh()
    {
        OnMainTabChange(setInfo.mainTab);
        OnSubTabChange(setInfo.subTab);

        if (lineupUI != null)
        {
            lineupUI.Apply(setInfo);
        }
    }
	/// <summary>
	/// Fills string slots 0 to 3 with fixed text IDs and no format arguments.
	/// </summary>
	void InitStringUI()
	{
        Unit.UnitStringUI.Set(stringUI, 0, 990103, new object[] { });
        Unit.UnitStringUI.Set(stringUI, 1, 990104, new object[] { });
        Unit.UnitStringUI.Set(stringUI, 2, 990105, new object[] { });
        Unit.UnitStringUI.Set(stringUI, 3, 990107, new object[] { });
    }

    private void OnMainTabChange(Lineup.MainTab mainTab)
    {
        if (setInfo == null) return;
        // Re-selecting the current main tab does nothing and plays no sound.
        if (setInfo.mainTab == mainTab) return;

        AppSound.PlayUISound(UIEffectSound.Ok);

        // Graph type, filter, sort and any half-made swap are reset, so nothing picked on the
        // other tab carries over.
        setInfo.mainTab = mainTab;
        setInfo.graphType = Lineup.GraphType.Overall;
        setInfo.currentFilter = 0;
        setInfo.currentSort = Lineup.PlayerSort.Overall;
        setInfo.changeSrcPlayer = null;
        setInfo.changeDstPlayer = null;

        if (lineupUI != null)
        {
            lineupUI.Apply(setInfo);
        }
        // Only the panel visible for the current sub tab is re-applied.
        if (graphUI != null && setInfo.isGraph)
        {
            graphUI.Apply(setInfo);
        }
        if (subListUI != null && !setInfo.isGraph)
        {
            subListUI.Apply(setInfo);
        }
    }

    private void OnSubTabChange(Lineup.SubTab subTab)
    {
        if (setInfo == null) return;

        // The sound plays before the same-tab check, so tapping the current sub tab still plays
        // it, unlike the main tab.
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (setInfo.subTab == subTab) return;

        setInfo.subTab = subTab;

        if (lineupUI != null)
        {
            lineupUI.SetActiveGraph(setInfo.isGraph);
            // Entering the graph tab replays the lineup graph animation.
            if (setInfo.isGraph) lineupUI.PlayGraphAnimation();
        }
        if (graphUI != null)
        {
            graphUI.SetActive(setInfo.isGraph);
            if (setInfo.isGraph) graphUI.Apply(setInfo);
        }
        if (subListUI != null)
        {
            subListUI.SetActive(!setInfo.isGraph);
            if (!setInfo.isGraph) subListUI.Apply(setInfo);
        }
    }
    
    /// <summary>
    /// Tapping a lineup card works as a small state machine. With no source, the card becomes the
    /// source. Tapping the source again clears it and promotes any destination to source. Tapping
    /// the destination clears it, and any other card becomes the destination. E.g. tapping A then B
    /// sets source A and destination B and opens the swap popup.
    /// </summary>
    private void OnSelectPlayer(PlayerBase playerBase)
    {
        if (isView)
        {
            return;
        }

        if (setInfo.changeSrcPlayer == null)
        {
            setInfo.changeSrcPlayer = playerBase;
            // The sub list is refreshed only in the branches that change the source.
            if (subListUI != null)
            {
                subListUI.Refresh();
            }
        }
        else if (setInfo.changeSrcPlayer.cardUID == playerBase.cardUID)
        {
            setInfo.changeSrcPlayer = null;
            if (setInfo.changeDstPlayer != null)
            {
                setInfo.changeSrcPlayer = setInfo.changeDstPlayer;
                setInfo.changeDstPlayer = null;
            }
            if (subListUI != null)
            {
                subListUI.Refresh();
            }
        }
        else if (setInfo.changeDstPlayer != null && setInfo.changeDstPlayer.cardUID == playerBase.cardUID)
        {
            setInfo.changeDstPlayer = null;
        }
        else
        {
            setInfo.changeDstPlayer = playerBase;
        }

        if (lineupUI != null)
        {
            lineupUI.SetSelectCard(srcUniqueID, dstUniqueID);
        }
        OnFinishSelected();
    }

    /// <summary>
    /// A sub-list tap only sets or toggles the destination; the source must come from the lineup
    /// list, and the popup opens only when one is already chosen.
    /// </summary>
    private void OnSelectSubPlayer(PlayerBase playerBase)
    {
        if (isView)
        {
            return;
        }

        if (setInfo.changeDstPlayer != null && setInfo.changeDstPlayer.cardUID == playerBase.cardUID)
        {
            setInfo.changeDstPlayer = null;
        }
        else
        {
            setInfo.changeDstPlayer = playerBase;
        }

        if (subListUI != null)
        {
            subListUI.SetSelectCard(srcUniqueID, dstUniqueID);
        }

        OnFinishSelected();
    }

    /// <summary>
    /// Roster, team and the reset callback are copied into changeInfo just before opening; the
    /// source and destination are already there through SetInfo's forwarding properties.
    /// </summary>
    private void OnFinishSelected()
    {
        if (setInfo.changeSrcPlayer != null && setInfo.changeDstPlayer != null)
        {
            setInfo.changeInfo.teamRoster  = setInfo.teamRoster;
            setInfo.changeInfo.onRefresh = OnResetSelected;
            setInfo.changeInfo.teamTID = setInfo.teamTID;
            LineupChangeUI.Open(setInfo.changeInfo);
        }
    }

    /// <summary>
    /// Called by LineupChangeUI through onRefresh. Selection and filter are cleared in every case.
    /// When isChanged is true the lists get a full Apply; otherwise the lineup list gets Apply with
    /// false and the sub list only a Refresh. The graph panel is re-applied only after a change
    /// while the graph tab is shown.
    /// </summary>
    private void OnResetSelected(bool isChanged)
    {
        setInfo.changeSrcPlayer = null;
        setInfo.changeDstPlayer = null;
        setInfo.currentFilter = 0;

        bool bGraphTab = setInfo.isGraph;

        if (lineupUI != null)
        {
            lineupUI.SetSelectCard(0, 0);
        }

        // The sub list is touched only when it is the visible panel.
        if (subListUI != null && !bGraphTab)
        {
            subListUI.SetSelectCard(0, 0);
        }

        if (lineupUI != null)
        {
            lineupUI.SetSelectCard(0, 0);
            if (isChanged)
            {
                lineupUI.Apply(setInfo);
            }
            else 
            {

                lineupUI.Apply(setInfo, false);
            }
        }

        if (subListUI != null && !bGraphTab)
        {
            subListUI.SetSelectCard(0, 0);
            if (isChanged)
            {
                subListUI.Apply(setInfo);
            }
            else
            {
                subListUI.Refresh();
            }
        }

        if (graphUI != null)
        {
            if (bGraphTab)
            {
                if (isChanged)
                {
                    graphUI.Apply(setInfo);
                }
            }
        }
    }

    /// <summary>
    /// LineupManageGraphUI has already cast the dropdown index to Lineup.GraphType; both the
    /// per-card graphs and the average bar are recomputed for it.
    /// </summary>
    private void OnChangeGraph(Lineup.GraphType graphType)
    {
        setInfo.graphType = graphType;
        if (lineupUI != null)
        {
            lineupUI.RefreshGraph(setInfo);
        }
        if (graphUI != null)
        {
            graphUI.RefreshGraph(setInfo);
        }
    }

    /// <summary>
    /// The filter is also reset to 0 by a main tab change and after the swap popup refreshes.
    /// </summary>
    private void OnFilterPlayer(int index)
    {
        setInfo.currentFilter = index;
        if (subListUI != null)
        {
            subListUI.Refresh();          
        }
    }

    /// <summary>
    /// The sort is reset to Overall on a main tab change.
    /// </summary>
    private void OnSortingPlayer(Lineup.PlayerSort sortType)
    {
        setInfo.currentSort = sortType;
        if (subListUI != null)
        {
            subListUI.Refresh();
        }
    }

    /// <summary>
    /// A long press on a lineup card makes that player the source and drops any destination, so the
    /// next tap on another card becomes the swap partner; it is ignored in view mode.
    /// </summary>
    private void OnLogPressPlayer(PlayerBase playerBase)
    {
        if (isView)
        {
            return;
        }

        setInfo.changeSrcPlayer = playerBase;
        setInfo.changeDstPlayer = null;

        if (subListUI != null)
        {
            subListUI.Refresh();
        }
        if (lineupUI != null)
        {
            lineupUI.SetSelectCard(srcUniqueID, dstUniqueID);
        }

        OnFinishSelected();
    }
}
