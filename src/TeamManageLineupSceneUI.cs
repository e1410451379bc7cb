/*
 * The club's team lineup screen hosts a LineupManageUI made at index 0 and a sub-tab bar. Apply
 * activates the lineup view and fills its SetInfo from MyClubManager's team and roster, routing
 * swap callbacks to this class; SetTab then marks the lineup tab. Swaps, optimize, tab clicks and
 * condition-up requests are only relayed through public actions. The condition popup's onClose
 * calls Refresh to redraw the lineup.
 */
using UnityEngine;
using System;

public class TeamManageLineupSceneUI : UIManager
{
    [SerializeField] Unit.UnitStringUI unitStrings;

    [SerializeField] GameObject go_TabRoot;                 public System.Action<MyClubSubScene.Type> onClickTab;
    [SerializeField] UIBase uiTabPrefab;                    MyClubSubTabUI uiTab;

    public Lineup.OnChangePlayer onSwapPlayer;
    public Lineup.OnChangePlayer onSwapPosition;
    public Action onLineupOptimize;
    public Action<int, int, int, System.Collections.Generic.List<int>> onClickConditionUp;

    private LineupManageUI manageUI;

    //---------------------------------------------------------------
    //
    //                      Get Set Properties
    //
    //---------------------------------------------------------------
    #region Get Set Properties
    MyClubManager myClubMgr
    {
        get { return Singleton<MyClubManager>.Inst; }
    }
    UserInfo userInfo
    {
        get { return Singleton<UserInfo>.Inst; }
    }
    /// <summary>
    /// Null until manageUI exists; it is read from the view rather than stored here.
    /// </summary>
    private LineupManageUI.SetInfo setInfo
    {
        get { return (manageUI == null ? null : manageUI.setInfo); }
    }
    #endregion

    //---------------------------------------------------------------
    //
    //                    UI initialize, Clear
    //
    //---------------------------------------------------------------
    #region UI initialize, Clear
    public override void Init()
    {
        NewBases(1);

        base.Init();

        SetStaticUIs();

        InitTab();
    }

    public override void Clear()
    {
        // Resets the view's SetInfo, if there is one, before the base clear.
        if (setInfo != null) { setInfo.Reset(); }

        base.Clear();
    }

    /// <summary>
    /// 한번만 등록이 필요 한 UI 등록
    /// </summary>
    private void SetStaticUIs()
    {
        Unit.UnitStringUI.Set(unitStrings, 0, 930011);
        Unit.UnitStringUI.Set(unitStrings, 1, 990106);
        Unit.UnitStringUI.Set(unitStrings, 2, 930151);        
    }
    #endregion

    //---------------------------------------------------------------
    //
    //                          UI Init
    //
    //---------------------------------------------------------------
    #region UI Init
    //---------------------------------------------------------------
    // Tab
    //---------------------------------------------------------------
    private void InitTab()
    {
        // Built only once; later calls only rebind onClickTab.
        if (null == uiTab) { uiTab = MakeUI<MyClubSubTabUI>(go_TabRoot, new UIResc("MyClub", "Contents/TeamManage", "MyClubTeamManageSubTabUI", uiTabPrefab), true); }

        if (null != uiTab) { uiTab.onClickTab = OnClickTab; }
    }
    /// <summary>
    /// Manage Common
    /// </summary>
    #region Manage Common
    //---------------------------------------------------------------
    // Lineup
    //---------------------------------------------------------------
    /// <summary>
    /// 라인업 셋팅 적용
    /// </summary>
    public void Apply()
    {
        // UI 활성화
        ActiveManage(true);

        // When the view could not be made, this returns without setting the tab.
        if (manageUI == null) { return; }

        var setInfo = this.setInfo;
        // When the view has no SetInfo, a new one is filled and passed to Apply.
        if (setInfo == null) { setInfo = new LineupManageUI.SetInfo(); }

        // 라인업 정보
        setInfo.teamTID     = myClubMgr.teamTID;
        setInfo.teamRoster  = myClubMgr.roster;

        // 라인업 스왑 이걸 통해서 로스터 데이터 교체
        setInfo.isUserTeam      = true;
        setInfo.onSwapPlayer    = OnSwapPlayer;
        setInfo.onSwapPosition  = OnSwapPosition;
        setInfo.isMyPlayer      = true;

        // 리스트 박스 키우기
        setInfo.isDetailBoxTab = true;

        manageUI.Apply(setInfo);

        SetTab();
    }

    /// <summary>
    /// If the view does not exist yet, it is made and applied with its own setInfo before
    /// refreshing; otherwise only the existing view is redrawn.
    /// </summary>
    public void Refresh()
    {
        if (manageUI == null)
        {
            manageUI = ActiveManage(true);
            manageUI.Apply(this.setInfo);
        }
        if (manageUI == null) { return; }

        manageUI.Refresh();
    }

    /// <summary>
    /// Creates the view on the first call, then runs Init and sets visibility on every call where
    /// it exists, so each Apply or Refresh reinitializes it.
    /// </summary>
    private LineupManageUI ActiveManage(bool bActive)
    {
        // UI 활성화
        if (manageUI == null) { manageUI = Active<LineupManageUI>(0, new UIResc("Lineup", "LineupManageUI"), this.gameObject); }

        if (manageUI != null)
        {
            manageUI.Init();
            manageUI.SetActive(bActive);
        }

        return manageUI;
    }
    #endregion
    #endregion


    // Tab
    //---------------------------------------------------------------
    private void SetTab()
    {
        if (null != uiTab) { uiTab.Apply(MyClub.Utility.GetSubSceneTypeList(MyClubSubScene.Type.TeamManageLineup), MyClubSubScene.Type.TeamManageLineup); }
    }

    public void OnFormationView()
    {
        // A fresh SetInfo is built on each call from the manager's team and roster and the account
        // name.
        FormationViewUI.SetInfo setInfo = new FormationViewUI.SetInfo();

        setInfo.isDetailBoxTab = true;

        setInfo.isMyPlayer  = true;
        setInfo.teamTID     = myClubMgr.teamTID;
        setInfo.userName    = userInfo.accountName;
        setInfo.teamRoster  = myClubMgr.roster;

        FormationViewBoxUI.Open(setInfo);
    }

    public void OnOptimize()
    {
        if (onLineupOptimize != null) { onLineupOptimize(); }
    }

    public void OnSwapPlayer(Roster teamRoster, int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster)
    {
        if (onSwapPlayer != null) { onSwapPlayer(teamRoster, srcUID, srcRoster, dstUID, dstRoster); }
    }

    public void OnSwapPosition(Roster teamRoster, int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster)
    {
        if (onSwapPosition != null) { onSwapPosition(teamRoster, srcUID, srcRoster, dstUID, dstRoster); }
    }

    public void OnClickCondition()
    {
        // Reuses MyClubConditionUpBoxUI's static setInfo, so values from an earlier open stay
        // unless overwritten here.
        MyClubConditionUpBoxUI.SetInfo setInfo = MyClubConditionUpBoxUI.setInfo;

        //1. 사용할 아이템 타입과 사용해야할 횟수
        var condItem = Singleton<ItemManager>.Inst.GetItemByTID(ItemTBL.GetItemTID(ItemEffectType.Condition));

        // With no condition item owned, both itemUID and haveItemCount are 0.
        setInfo.itemUID         = (condItem == null) ? 0 : condItem.itemUID;
        setInfo.haveItemCount   = (condItem == null) ? 0 : condItem.itemCount;

        //2. Roster
        setInfo.roster = myClubMgr.roster;

        //3. Func
        setInfo.manageSetInfo.teamTID = myClubMgr.teamTID;
        setInfo.onClickConditionUp    = OnClickConditionUp;

        //4. 라인업 탭 적용
        setInfo.manageSetInfo.isMyPlayer        = true;
        setInfo.manageSetInfo.isDetailBoxTab    = true;

        //5. 대상 선수 상태풀 리플레쉬
        setInfo.onClose = Refresh;

        MyClubConditionUpBoxUI.Open(setInfo);
    }

    private void OnClickTab(MyClubSubScene.Type type)
    {
        if (onClickTab != null) { onClickTab(type); }
    }
    /// <summary>
    /// Passes the item uID, use count, chosen condition and player list straight to
    /// onClickConditionUp.
    /// </summary>
    private void OnClickConditionUp(int uID, int useCount, int selCondition, System.Collections.Generic.List<int> players)
    {
        if (onClickConditionUp != null) { onClickConditionUp(uID, useCount, selCondition, players); }
    }
}
