/*
 * Runs the quick-match screen. It creates a fixed set of child panels, each stored in the slot
 * given by its UIType value, and connects their callback delegates to the handlers in this class.
 * ActiveUI chooses which panel is visible and records that choice in currUI, which OnBack uses for
 * navigation. Handlers read and write the match state held by the QuickMatchManager singleton
 * (mode, team IDs, field side, ready flags and state) and send room or queue requests through the
 * scene protocol. Init must run first, because every handler uses the panel references that Init
 * assigns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Match;
using Net;

public class QuickMatchSceneUI : UIManager
{
	/// <summary>
	/// Each value is also the slot index passed to NewBases, AddByMake, Inactive and RemoveUI. Max
	/// is not a panel: it is the slot count, 11, covering ModeSelect (0) through SelectSPPopup
	/// (10).
	/// </summary>
	public enum UIType
	{
		ModeSelect,
		Prepare,
		SettingPopup,
		UniformPopup,
		FriendSelect,
		TeamChoose,
		MatchRecord,
		FriendInvite,
		MatchResult,
		MatchRequest,
		SelectSPPopup,
		Max
	}

	/// <summary>
	/// Written only by ActiveUI and read only by OnBack. Until the first ActiveUI call it holds the
	/// default value 0, which is ModeSelect.
	/// </summary>
	UIType currUI;

    /// <summary>
    /// Set to true when the team or starter picker that was just opened belongs to the user's own
    /// side. OnSelectTeam and OnSelectSP read it to decide whether the selection goes to my team or
    /// to the opponent.
    /// </summary>
    bool bMyTeamChoose = false;
    /// <summary>
    /// Invoked by OnStartMatch after all panels are hidden. A null value is skipped.
    /// </summary>
    public Action onStartMatch;

    /// <summary>
    /// Resolved through the singleton on every access, so no reference is cached here.
    /// </summary>
    private QuickMatchManager quickMatchMgr{ get{return Singleton<QuickMatchManager>.Inst;}}
    private Match.DataManager matchDataMgr {get {return quickMatchMgr.matchDataMgr;}}
    /// <summary>
    /// Uses an "as" cast, so this is null when the current scene is not a QuickMatchScene.
    /// sceneProtocol dereferences it without a check.
    /// </summary>
    public QuickMatchScene scene { get { return AppScene.scene as QuickMatchScene; } }
    public QuickMatchSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    public QuickMatchResultUI matchResultUI { get; set; }
    public QuickMatchRecordUI recordUI { get; set; }

    // 모드선택UI
    public QuickMatchModeSelectUI quickMatchModeSelectUI { get; set; }
    // 대전준비UI
    public QuickMatchPrepareUI quickMatchPrepareUI { get; set; }
    // 상대팀선택UI
    public QuickMatchSettingUI quickMatchSettingUI { get; set; }
    // 유니폼UI
    public QuickMatchUniformUI quickMatchUniformUI { get; set; }
    // 친구대전UI
    public QuickMatchTeamSelectUI quickMatchTeamSelectUI { get; set; }
    // 프리미엄선수선택UI
    public QuickMatchSelectSPUI selectSPUI { get; set; }
    
    /// <summary>
    /// The order matters. Slots are reserved first, then the base class is initialised, then the
    /// panels are created and wired, all panels are hidden, and finally one start panel is chosen
    /// from the manager's status and state.
    /// </summary>
    public override void Init()
    {
        // Reserves one slot per UIType value, 11 in total. Every AddByMake call below indexes into
        // these slots.
        NewBases((int)UIType.Max);

        base.Init();

        // OnBack becomes the top bar's back handler, so the back button follows whatever currUI
        // holds.
        MainTopUI.Active("이사만루3", OnBack, null);

        #region 모드선택UI
        quickMatchModeSelectUI = ActiveQuickMatchModeSelectUI();        //  이건 모드선택UI따로 빼기전부터 있던것.
        // The mode panel passes a sub-scene type, and OnClickSubSceneUI moves the scene using its
        // integer value.
        quickMatchModeSelectUI.onClickModeSelect = OnClickSubSceneUI;
        quickMatchModeSelectUI.onClickStatistics = OnClickStatistics;
        #endregion

        #region 대전준비UI
        quickMatchPrepareUI = ActiveQuickMatchPrepareUI();
        quickMatchPrepareUI.onClickRecord = OnClickRecord;
        quickMatchPrepareUI.onClickUniform = OnClickUniform;
        quickMatchPrepareUI.onClickOption = OnClickOption;
        quickMatchPrepareUI.onClickPlay = OnClickPlay;
        quickMatchPrepareUI.onClickChooseTeam_A = OnOpenTeamChoose_A;
        quickMatchPrepareUI.onClickChooseTeam_H = OnOpenTeamChoose_H;
        quickMatchPrepareUI.onClickChooseSP_A = OnOpenSelectSP_A;
        quickMatchPrepareUI.onClickChooseSP_H = OnOpenSelectSP_H;
        quickMatchPrepareUI.onClickTeamDetailInfo_A = OnClickTeamDetailInfo_A;
        quickMatchPrepareUI.onClickTeamDetailInfo_H = OnClickTeamDetailInfo_H;
        // The view and edit lineup callbacks for each side go to the same handler. OnClickLineup_A
        // and OnClickLineup_H decide whether editing is allowed by checking which field side is
        // mine.
        quickMatchPrepareUI.onClickLineupView_A = OnClickLineup_A;
        quickMatchPrepareUI.onClickLineupView_H = OnClickLineup_H;
        quickMatchPrepareUI.onClickLineup_A = OnClickLineup_A;  //  생상팀
        quickMatchPrepareUI.onClickLineup_H = OnClickLineup_H;                  //  홈팀
        quickMatchPrepareUI.onClickVersusRandom = OnClickRandomMatch;
        quickMatchPrepareUI.onClickVersusFriend = OnClickFriendMatch;
        quickMatchPrepareUI.onClickRandomCancel = OnClickRandomCancel;
        quickMatchPrepareUI.onChangeTeam = OnChangeLineup;
        // This callback sends a home/away swap request to the room. The similarly named callback
        // on the next line only recomputes the stadium locally, through OnClickChangeField.
        quickMatchPrepareUI.onClickChangedField = OnClickChangedField;
        quickMatchPrepareUI.onClickChangedFieldSetting = OnClickChangeField;
        quickMatchPrepareUI.onAddBookmark = OnAddBookmark;
        quickMatchPrepareUI.onDelBookmark = OnDelBookmark;
        quickMatchPrepareUI.onDestroyMatch = OnDestroyMatch;
        #endregion

        #region 대전세팅UI
        quickMatchSettingUI = ActiveQuickMatchSettingUI();
        quickMatchSettingUI.onClickApply = OnSettingApply;
        #endregion

        #region 유니폼UI
        quickMatchUniformUI = ActiveQuickMatchUniformUI();
        quickMatchUniformUI.onClickApply = OnUniformApply;
        #endregion

        #region 팀선택UI
        quickMatchTeamSelectUI = ActiveQuickMatchTeamSelectUI();
        quickMatchTeamSelectUI.onSelectTeam = OnSelectTeam;
        quickMatchTeamSelectUI.onViewTeamInfo = OnClickViewTeamInfo;
        #endregion

        #region 선수선택UI
        selectSPUI = ActiveQuickMatchSelectSPUI();
        selectSPUI.onSelectSP = OnSelectSP;
        #endregion

        #region 전적UI
        // The record panel gets no callbacks. It is filled only through OnApplyRecord.
        recordUI = ActiveQuickMatchRecordUI();
        #endregion

        #region 게임결과UI
        matchResultUI = ActiveMatchResultUI();
        matchResultUI.onRematch = OnRematch;
        matchResultUI.onNewMatch = OnNewMatch;
        #endregion

        // Every newly created panel is hidden, so only the start panel chosen below becomes
        // visible.
        SetActiveAll(false);

        // A Result status shows the result screen. Manager state Max means no match has been set
        // up, so mode select is shown. Any other state starts a fresh preparation through
        // OnNewMatch, keeping the current PlayMode.
        if (quickMatchMgr.status == QuickMatchScene.Status.Result)
        {
            OnResult();
        }
        else if (quickMatchMgr.state == QuickMatch.QuickMatchState.Max)
        {
            ActiveUI(UIType.ModeSelect);
        }
        else
        {
            OnNewMatch();
        }
        
        // Runs last, so the invite box opens on top of whichever start panel was chosen.
        CheckStartWithPopup();
    }

	/// <summary>
	/// Removes every panel slot and hides the top bar. Before that, it may tell the server to
	/// destroy the match room.
	/// </summary>
	public override void Clear()
	{
        // 퀵 매치 신청 종료 조건
        // 1. 랜덤매치: 결과보기 -> 마이룸 : O
        //              대전중 - E : O
        // 2. 초대매치: 결과보기 -> 마이룸, 다시대전X : O 
        //              대전중 - E : O


        // 3. 퀵 매치 삭제조건 아님: 랜덤,초대 - B
        if (AppScene.sceneType != SceneType.GamePlayScene &&
            quickMatchMgr.PlayMode != QuickMatchMode.VS_AI &&
            quickMatchMgr.opGameIndex > 0)
        {
            // Sent only when all three checks pass: the scene being entered is not the gameplay
            // scene, the mode is not AI, and the opponent game index is above zero. Moving into a
            // match therefore keeps the room.
            sceneProtocol.OnSend_R_MATCHROOM_DESTROY();
        }

        // Every slot from 0 to Max-1 is removed, including slots that Init never filled.
        for (int i = 0; i < (int)UIType.Max; i++)
		{
			RemoveUI(i);
		}

		base.Clear();

        MainTopUI.Hide();
    }

    /// <summary>
    /// Returns false when the result panel was never created. Otherwise the answer comes from the
    /// result panel.
    /// </summary>
    public override bool Shuts()
    {
        return null!=matchResultUI && matchResultUI.Shuts();
    }

    /// <summary>
    /// Reads the pending popup request from AppScene. Only one popup type is handled here, and its
    /// first out parameter selects the invite box's starting tab.
    /// </summary>
    void CheckStartWithPopup()
    {
        int noParam;
        int paramType;
        int popUpType = Singleton<AppScene>.Inst.GetPopupUI(out noParam, out paramType);
        if (26 == popUpType)    // 알림-느낌표-친구초대-팝업표시
        {
            FriendInviteBoxUI.SetInfo setInfo = new FriendInviteBoxUI.SetInfo();
            if (null != setInfo)
            {
                setInfo.Reset();
                // The integer is cast directly to the MainTab enum, so it must match one of the
                // enum's values.
                setInfo.curMainTab = (FriendInviteBoxUI.MainTab)noParam;
                setInfo.inviteType = FriendInviteBoxUI.InviteType.QuickMatch;
                FriendInviteBoxUI.Open(setInfo);
            }
        }
    }

    public bool LoadUI()
    {
        return true;

    }

    #region Active/Inactive UI

    /// <summary>
    /// Each Active* method creates its panel in the matching UIType slot. If creation fails, it
    /// logs an error and still returns null.
    /// </summary>
    QuickMatchTeamSelectUI ActiveQuickMatchTeamSelectUI()
    {
        QuickMatchTeamSelectUI ui = AddByMake<QuickMatchTeamSelectUI>((int)UIType.TeamChoose, new UIResc("QuickMatch", "QuickMatchTeamSelectUI"), gameObject, false, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[QUICK_MATCH] QuickMatchTeamSelectUI active is failed!");
        }

        return ui;
    }

    /// <summary>
    /// Hides the panel in its slot and returns it. In this class, only the settings and uniform
    /// variants are called, from their apply handlers.
    /// </summary>
    QuickMatchTeamSelectUI InactiveQuickMatchTeamSelectUI()
    {
        return Inactive<QuickMatchTeamSelectUI>((int)UIType.TeamChoose);
    }

    QuickMatchModeSelectUI ActiveQuickMatchModeSelectUI()
    {
        QuickMatchModeSelectUI ui = AddByMake<QuickMatchModeSelectUI>((int)UIType.ModeSelect, new UIResc("QuickMatch", "QuickMatchModeSelectUI"), gameObject, false, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[QUICK_MATCH] QuickMatchModeSelectUI active is failed!");
        }

        return ui;
    }

    QuickMatchModeSelectUI InactiveQuickMatchModeSelectUI()
    {
        return Inactive<QuickMatchModeSelectUI>((int)UIType.ModeSelect);
    }

    QuickMatchPrepareUI ActiveQuickMatchPrepareUI()
    {
        QuickMatchPrepareUI ui = AddByMake<QuickMatchPrepareUI>((int)UIType.Prepare, new UIResc("QuickMatch", "QuickMatchPrepareUI"), gameObject, false, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[QUICK_MATCH] QuickMatchPrepareUI active is failed!");
        }

        return ui;
    }

    QuickMatchPrepareUI InactiveQuickMatchPrepareUI()
    {
        return Inactive<QuickMatchPrepareUI>((int)UIType.Prepare);
    }

    /// <summary>
    /// The full-screen panels are parented to this object. The settings, uniform, record and
    /// request panels instead use the AddByMake overload with an extra leading argument and a null
    /// parent.
    /// </summary>
    QuickMatchSettingUI ActiveQuickMatchSettingUI()
    {
        QuickMatchSettingUI ui = AddByMake<QuickMatchSettingUI>(920, (int)UIType.SettingPopup, new UIResc("QuickMatch", "QuickMatchSettingUI"), null, false, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[QUICK_MATCH] QuickMatchSettingUI active is failed!");
        }

        return ui;
    }

    QuickMatchSettingUI InactiveQuickMatchSettingUI()
    {
        return Inactive<QuickMatchSettingUI>((int)UIType.SettingPopup);
    }

    QuickMatchUniformUI ActiveQuickMatchUniformUI()
    {
        QuickMatchUniformUI ui = AddByMake<QuickMatchUniformUI>(920, (int)UIType.UniformPopup, new UIResc("QuickMatch", "QuickMatchUniformUI"), null, false, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[QUICK_MATCH] QuickMatchUniformUI active is failed!");
        }

        return ui;
    }

    QuickMatchUniformUI InactiveQuickMatchUniformUI()
    {
        return Inactive<QuickMatchUniformUI>((int)UIType.UniformPopup);
    }

    QuickMatchRecordUI ActiveQuickMatchRecordUI()
    {
        QuickMatchRecordUI ui = AddByMake<QuickMatchRecordUI>(920, (int)UIType.MatchRecord, new UIResc("QuickMatch", "QuickMatchRecordUI"), null, false, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[QUICK_MATCH] QuickMatchRecordUI active is failed!");
        }

        return ui;
    }

    QuickMatchRecordUI InactiveQuickMatchRecordUI()
    {
        return Inactive<QuickMatchRecordUI>((int)UIType.MatchRecord);
    }

    QuickMatchRequestUI ActiveQuickMatchRequestUI()
    {
        QuickMatchRequestUI ui = AddByMake<QuickMatchRequestUI>(920, (int)UIType.MatchRequest, new UIResc("QuickMatch", "QuickMatchRequestUI"), null, false, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[QUICK_MATCH] QuickMatchRequestUI active is failed!");
        }

        return ui;
    }

    QuickMatchRequestUI InactiveQuickMatchRequestUI()
    {
        return Inactive<QuickMatchRequestUI>((int)UIType.MatchRequest);
    }

    QuickMatchResultUI ActiveMatchResultUI()
    {
        QuickMatchResultUI ui = AddByMake<QuickMatchResultUI>((int)UIType.MatchResult, new UIResc("QuickMatch", "QuickMatchResultUI"), gameObject, false, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[QUICK_MATCH] MatchResultUI active is failed!");
        }

        return ui;
    }

    QuickMatchResultUI InactiveMatchResultUI()
    {
        return Inactive<QuickMatchResultUI>((int)UIType.MatchResult);
    }

    QuickMatchSelectSPUI ActiveQuickMatchSelectSPUI()
    {
        QuickMatchSelectSPUI ui = AddByMake<QuickMatchSelectSPUI>((int)UIType.SelectSPPopup, new UIResc("QuickMatch", "QuickMatchSelectSPUI"), gameObject, false, false);
        if (ui == null)
        {
            Debug.LogErrorFormat("[QUICK_MATCH] QuickMatchSelectSPUI active is failed!");
        }

        return ui;
    }

    QuickMatchSelectSPUI InactiveQuickMatchSelectSPUI()
    {
        return Inactive<QuickMatchSelectSPUI>((int)UIType.SelectSPPopup);
    }

    #endregion

    #region ACTION

    /// <summary>
    /// currUI is updated before the switch, even for types that have no case. For example,
    /// ActiveUI(UIType.SettingPopup) shows nothing but still changes currUI, and OnBack then falls
    /// to its default branch.
    /// </summary>
    public void ActiveUI(UIType type)
    {
        currUI = type;
        switch (type)
        {
            case UIType.ModeSelect:
                SetActiveAll(false);
                UIUtil.SetActive(quickMatchModeSelectUI, true);

                MainTopUI.Active(920002, null, null);
                break;

            case UIType.Prepare:
                // Unlike the other cases, the prepare panel is passed as an extra argument to
                // SetActiveAll. It is then activated and refreshed, so it shows the manager's
                // current values.
                SetActiveAll(false, quickMatchPrepareUI);
                UIUtil.SetActive(quickMatchPrepareUI, true);

                RefreshPrepareUI();

                // The title depends on the mode. A mode with no case here leaves the previous
                // title in place.
                switch (quickMatchMgr.PlayMode)
                {
                    case QuickMatchMode.VS_AI: MainTopUI.Active(920059, null, null); break;
                    case QuickMatchMode.VS_Random: MainTopUI.Active(920061, null, null); break;
                    case QuickMatchMode.VS_Friend: MainTopUI.Active(920063, null, null); break;
                }
                break;

            case UIType.TeamChoose:
                SetActiveAll(false);
                UIUtil.SetActive(quickMatchTeamSelectUI, true);

                MainTopUI.Active(920004, null, null);
                break;

            case UIType.MatchResult:
                SetActiveAll(false);
                UIUtil.SetActive(matchResultUI, true);

                    // Showing the result screen also moves the manager state to the current mode's
                    // *_Result value. Callers of ActiveUI should be aware of this side effect.
                    switch (quickMatchMgr.PlayMode)
                    {
                        case QuickMatchMode.VS_AI:
                            quickMatchMgr.state = QuickMatch.QuickMatchState.AI_Result;
                            break;
                        case QuickMatchMode.VS_Random:
                            quickMatchMgr.state = QuickMatch.QuickMatchState.Random_Result;
                            break;
                        case QuickMatchMode.VS_Friend:
                            quickMatchMgr.state = QuickMatch.QuickMatchState.Friend_Result;
                            break;
                    }

                    switch (quickMatchMgr.PlayMode)
                    {
                        case QuickMatchMode.VS_AI: MainTopUI.Active(920059, null, null); break;
                        case QuickMatchMode.VS_Random: MainTopUI.Active(920061, null, null); break;
                        case QuickMatchMode.VS_Friend: MainTopUI.Active(920063, null, null); break;
                    }

                    // On the result screen, the top-bar back button is hidden and the user info is
                    // disabled. OnBack still has a MatchResult case.
                    MainTopUI.HideBackButton();
                    MainTopUI.DisableUserInfo();
                break;
        }
    }

    /// <summary>
    /// Prepares a match in the given mode. The mode must be stored before ApplyScheduleTeam runs,
    /// because that method acts only in AI mode. Outside AI mode, my side is then forced to Home.
    /// </summary>
    public void SetupPrepareUI(QuickMatchMode mode)
    {
        // Resets the match data's defaults, battle rule and weather settings, which are held in
        // matchDataMgr.setInfo.
        matchDataMgr.Initialize(); // 기본값/배틀룰/기상조건 설정 초기화 (target:matchDataMgr.setInfo)

        quickMatchMgr.SetupReserveGameNum(); // 인게임 신청되어 있는 대기중인 게임번호 확인

        quickMatchMgr.PlayMode = mode;

        ApplyScheduleTeam();

        if(QuickMatchMode.VS_AI != quickMatchMgr.PlayMode)
            quickMatchMgr.MyTeamField = FieldType.Home;      
            
       
        ActiveUI(UIType.Prepare);
        // ApplyMode runs after ActiveUI, which has already refreshed the panel with the new mode.
        quickMatchPrepareUI.ApplyMode();
    }

    public void OnClickSubSceneUI(QuickMatchSubScene.Type subSceneType)
    {
        scene.OnMove((int)subSceneType);
    }

    public void OnClickStatistics()
    {
        sceneProtocol.OnSend_R_QUICKMATCH_STATISTICS();
    }

    /// <summary>
    /// Requests data only when the top-player list is empty. It then clears three local caches and
    /// sends three record requests, with first arguments 0, 1 and 2. A later click while the list
    /// is filled sends nothing.
    /// </summary>
    public void OnClickRecord()
    {
        if (quickMatchMgr.matchTopPlayer.Count == 0)
        {
            // 기록 데이터 삭제
            quickMatchMgr.ClearMatchHistory();
            quickMatchMgr.ClearPlayerRecord();
            quickMatchMgr.ClearUserPlayPattern();

            sceneProtocol.OnSend_R_QUICKMATCH_RECORD(0, 1);
            sceneProtocol.OnSend_R_QUICKMATCH_RECORD(1, 1);
            sceneProtocol.OnSend_R_QUICKMATCH_RECORD(2, 1);
        }
    }

    public void OnClickUniform()
    {
        UIUtil.SetActive(quickMatchUniformUI, true);
    }

    public void OnApplyRecord()
    {
        recordUI.Apply(quickMatchMgr.PlayMode);
    }

    public void OnMatchingRandom()
    {
        RefreshPrepareUI();
        quickMatchPrepareUI.OnMatchingRandom();
    }

    public void RefreshPrepareUI()
    {
        quickMatchPrepareUI.Refresh();
    }

    /// <summary>
    /// In AI mode the change is only redrawn locally. In the other modes, my team data is sent to
    /// the room only when the state is neither plain Random nor plain Friend.
    /// </summary>
    public void OnChangeLineup()
    {
        if (QuickMatchMode.VS_AI == quickMatchMgr.PlayMode)
        {
            RefreshPrepareUI();
        }
        else
        {
            // 대기중에 변경(초대매치일 경우만 해당)
            if( quickMatchMgr.state != QuickMatch.QuickMatchState.Random && quickMatchMgr.state != QuickMatch.QuickMatchState.Friend )
            {
                // With MyTeamTID 0, the request carries a zero uniform, an empty player list and a
                // zero starter, so myTeam is never read. OnUniformApply and OnSelectSP build the
                // same payload.
                sceneProtocol.OnSend_R_MATCHROOM_USER_CHANGE(
                    quickMatchMgr.MyTeamTID,
                    quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.uniformTID : 0,
                    quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.roster.GetMainRosterPlayers() : new List<PlayerBase>(),
                    quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.starter : 0);
            }
        }
    }

    public void OnClickChangedField()
    {
        sceneProtocol.OnSend_R_MATCHROOM_HOME_AWAY_CHANGE();
    }

    public void OnClickOption()
    {
        if (quickMatchMgr.isMyReady == true && quickMatchMgr.MyTeamTID == quickMatchMgr.HomeTeamTID)
        {
            MessageBoxUI.Open(
                    MsgType.Ok,
                    Utility.GetString( 991080), //Ready 상태입니다.\n조건변경은 Ready 상태가 아닐때 가능합니다.
                    0);
            return;
        }
        UIUtil.SetActive(quickMatchSettingUI, true);
    }

    public void ApplyReady()
    {
        quickMatchPrepareUI.ApplyReady();
    }

    /// <summary>
    /// Works only in AI mode. It looks up the schedule entry for the mode, the roster update time
    /// and my team. For example, with my team 3 and an entry listing away team 3 and home team 7,
    /// the opponent becomes 7 and my side becomes Away.
    /// </summary>
    public void ApplyScheduleTeam()
    {
        if (QuickMatchMode.VS_AI != quickMatchMgr.PlayMode)
            return;

        QuickMatchScheduleData data = QuickMatchScheduleTBL.GetData(quickMatchMgr.PlayMode, quickMatchMgr.rosterUpdateTime, quickMatchMgr.MyTeamTID);
        
        // When no schedule entry exists, the opponent and field side keep their previous values.
        if (null == data)
            return;

        if (data.awayTeamTID == quickMatchMgr.MyTeamTID)
        {
            quickMatchMgr.OpponentTeamTID = data.homeTeamTID;
            quickMatchMgr.MyTeamField = FieldType.Away;  
        }
        else
        {
            quickMatchMgr.OpponentTeamTID = data.awayTeamTID;
            quickMatchMgr.MyTeamField = FieldType.Home;  
        }
    }

    /// <summary>
    /// In AI mode the match starts at once. In Random and Friend modes the button toggles my ready
    /// flag until both sides are ready, and once both flags are true it starts the match locally.
    /// </summary>
    public void OnClickPlay()
    {
        switch (quickMatchMgr.PlayMode)
        {
            case QuickMatchMode.VS_AI:
                if (null != AlarmBoxUI.instance && AlarmBoxUI.instance.isInviting)
                {
                    // If an invite alert is pending, it is answered with (0, 0) before the AI
                    // match starts.
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_ANSWER(0, 0);
                }
                sceneProtocol.OnSend_N_QUICKMATCH_AI_MATCH_START();
                OnStartMatch();
                break;

            case QuickMatchMode.VS_Random:
                if (!quickMatchMgr.isOpponentReady || !quickMatchMgr.isMyReady)
                {
                    sceneProtocol.OnSend_R_MATCHROOM_READY((byte)(quickMatchMgr.isMyReady ? 0 : 1));
                }
                else if (quickMatchMgr.isMyReady && quickMatchMgr.isOpponentReady)
                {
                    // Reached only when both ready flags are true.
                    OnStartMatch();
                }
                break;

            case QuickMatchMode.VS_Friend:
                if (!quickMatchMgr.isOpponentReady || !quickMatchMgr.isMyReady)
                {
                    sceneProtocol.OnSend_R_MATCHROOM_READY((byte)(quickMatchMgr.isMyReady ? 0 : 1));
                }
                else if (quickMatchMgr.isMyReady && quickMatchMgr.isOpponentReady)
                {
                    OnStartMatch();
                }
                break;
        }
    }

    /// <summary>
    /// bMyTeamChoose is true when the away side is mine. The team picker opens with the current
    /// away team preselected.
    /// </summary>
    public void OnOpenTeamChoose_A()
    {
        bMyTeamChoose = (quickMatchMgr.MyTeamField == FieldType.Away);

        ActiveUI(UIType.TeamChoose);
        quickMatchTeamSelectUI.Apply(quickMatchMgr.AwayTeamTID);
    }

    public void OnOpenTeamChoose_H()
    {
        bMyTeamChoose = (quickMatchMgr.MyTeamField == FieldType.Home);

        ActiveUI(UIType.TeamChoose);
        quickMatchTeamSelectUI.Apply(quickMatchMgr.HomeTeamTID);
    }

    /// <summary>
    /// Opens the starter picker with the away team's roster and its current starter. The choice
    /// arrives in OnSelectSP, which reads bMyTeamChoose as set on the line below.
    /// </summary>
    public void OnOpenSelectSP_A()
    {
        bMyTeamChoose = (quickMatchMgr.MyTeamField == FieldType.Away);

        UIUtil.SetActive(selectSPUI, true);
        selectSPUI.Apply(
            new LineupManageUI.SetInfo() {
                teamRoster = quickMatchMgr.AwayTeam.roster,
                isViewMode = false,
                teamTID = quickMatchMgr.AwayTeamTID,
                isDetailBoxTab = false,
                starterPitcher = quickMatchMgr.AwayTeam.starter
            }
        );
    }
    public void OnOpenSelectSP_H()
    {
        bMyTeamChoose = (quickMatchMgr.MyTeamField == FieldType.Home);

        UIUtil.SetActive(selectSPUI, true);
        selectSPUI.Apply(
            new LineupManageUI.SetInfo()
            {
                teamRoster = quickMatchMgr.HomeTeam.roster,
                isViewMode = false,
                teamTID = quickMatchMgr.HomeTeamTID,
                isDetailBoxTab = false,
                starterPitcher = quickMatchMgr.HomeTeam.starter
            }
        );
    }

    /// <summary>
    /// Closing the team detail box redraws the prepare panel's bookmark list. The bookmark buttons
    /// go through the same request handlers as the prepare panel.
    /// </summary>
    public void OnClickTeamDetailInfo_A()
    {
        TeamInformationUI ui = TeamInformationUI.Open(quickMatchMgr.AwayTeamTID, false);
        ui.onClickFormationView = OnClickFormationView;
        ui.onClickClose = quickMatchPrepareUI.ApplyBookmarkList;
        ui.onAddBookmark = OnAddBookmark;
        ui.onDelBookmark = OnDelBookmark;
    }

    public void OnClickTeamDetailInfo_H()
    {
        TeamInformationUI ui = TeamInformationUI.Open(quickMatchMgr.HomeTeamTID, false);
        ui.onClickFormationView = OnClickFormationView;
        ui.onClickClose = quickMatchPrepareUI.ApplyBookmarkList;
        ui.onAddBookmark = OnAddBookmark;
        ui.onDelBookmark = OnDelBookmark;
    }

    /// <summary>
    /// Uses the shared static LineupBoxUI.setInfo and resets it first, so no values remain from its
    /// previous use. For example, in Random mode with my side Home, the away lineup opens with
    /// isManageView true, isUserTeam false and no onClose set.
    /// </summary>
    public void OnClickLineup_A()
    {
        LineupBoxUI.SetInfo setInfo = LineupBoxUI.setInfo;
        {
            setInfo.Reset();
            setInfo.activePage = LineupBoxUI.Page.Management;
            setInfo.teamTID = quickMatchMgr.AwayTeamTID;
            setInfo.teamRoster = quickMatchMgr.AwayTeam.roster;
            // isManageView and isUserTeam are always opposite: one is true for the other side's
            // team, the other for mine.
            setInfo.isManageView = quickMatchMgr.MyTeamField != FieldType.Away;
            setInfo.isSecondView = true;
            setInfo.isManageStorageTab = false;
            setInfo.isManageInvenTab = false;
            setInfo.isUserTeam = quickMatchMgr.MyTeamField == FieldType.Away;
            setInfo.isSeconds = false;
            setInfo.onSwapPlayer = OnSwapPlayer;
            setInfo.onSwapPosition = OnSwapPosition;
            setInfo.isDetailBoxTab = false;
            setInfo.isMyPlayer = false;
            setInfo.starterPitcher = quickMatchMgr.AwayTeam.starter;
        }


        {
            // onClose is set to OnChangeLineup in AI mode or when the team is mine. Otherwise
            // onClose keeps the value left by Reset.
            if (quickMatchMgr.PlayMode == QuickMatchMode.VS_AI)
            {
                setInfo.onClose = OnChangeLineup;
            }
            //  대결중이고 자신의 팀을 수정할경우(자신팀원 리스트에서 교체)
            if (setInfo.isUserTeam )
            {
                setInfo.onClose = OnChangeLineup;
            }            
            LineupBoxUI ui = LineupBoxUI.Open(setInfo);
        }




           
    }


    /// <summary>
    /// Mirrors OnClickLineup_A for the home side, reading HomeTeamTID, HomeTeam and the Home field
    /// side.
    /// </summary>
    public void OnClickLineup_H()
    {
        LineupBoxUI.SetInfo setInfo = LineupBoxUI.setInfo;
        {
            setInfo.Reset();
            setInfo.activePage = LineupBoxUI.Page.Management;
            setInfo.teamTID = quickMatchMgr.HomeTeamTID;
            setInfo.teamRoster = quickMatchMgr.HomeTeam.roster;
            setInfo.isManageView = quickMatchMgr.MyTeamField != FieldType.Home;
            setInfo.isSecondView = true;
            setInfo.isManageStorageTab = false;
            setInfo.isManageInvenTab = false;
            setInfo.isUserTeam = quickMatchMgr.MyTeamField == FieldType.Home;
            setInfo.isSeconds = false;
            setInfo.onSwapPlayer = OnSwapPlayer;
            setInfo.onSwapPosition = OnSwapPosition;
            setInfo.isDetailBoxTab = false;
            setInfo.isMyPlayer = false;
            setInfo.starterPitcher = quickMatchMgr.HomeTeam.starter;
        }

        {
            if (quickMatchMgr.PlayMode == QuickMatchMode.VS_AI)
            {
                setInfo.onClose = OnChangeLineup;
            }
            //  대결중이고 자신의 팀을 수정할경우(자신팀원 리스트에서 교체)
            if (setInfo.isUserTeam)
            {
                setInfo.onClose = OnChangeLineup;
            }  
            LineupBoxUI ui = LineupBoxUI.Open(setInfo);             
        }
                      
    }

    /// <summary>
    /// Answers any pending invite alert first. It then joins the random queue with my team, rule
    /// type, uniform, main roster players and starter. The state becomes Random_Wait if the send
    /// returned OK, and Random_Connecting otherwise.
    /// </summary>
    public void OnClickRandomMatch()
    {
        if (null != AlarmBoxUI.instance && AlarmBoxUI.instance.isInviting)
        {
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_ANSWER(0, 0);
        }
        Result result = sceneProtocol.OnSend_R_QUICKMATCH_RANDOM_Q_JOIN(
            quickMatchMgr.MyTeamTID,
            quickMatchMgr.PlayRuleType,
            quickMatchMgr.myTeam.uniformTID,
            quickMatchMgr.myTeam.roster.GetMainRosterPlayers(),
            quickMatchMgr.myTeam.starter);

        quickMatchMgr.state = result.isOK ? QuickMatch.QuickMatchState.Random_Wait : QuickMatch.QuickMatchState.Random_Connecting;
    }

    public void OnRequestExerciseMatch(int userUID)
    {
    }

    /// <summary>
    /// The state is reset to Random before the destroy request is sent. The prepare panel then
    /// redraws its state-dependent parts.
    /// </summary>
    public void OnDestroyMatch()
    {
        quickMatchMgr.state = QuickMatch.QuickMatchState.Random;

        // 대전을 생성한 유저에 의해 파괴됨
        sceneProtocol.OnSend_R_MATCHROOM_DESTROY();

        // 해당 UI들의 업데이트 되어야할 처리를 한다
        quickMatchPrepareUI.RefreshActiveUI();
    }

    /// <summary>
    /// Opens the invite box on the Friend tab, using the QuickMatch invite type.
    /// </summary>
    public void OnClickFriendMatch()
    {
        FriendInviteBoxUI.SetInfo setInfo = new FriendInviteBoxUI.SetInfo();
        if (null != setInfo)
        {
            setInfo.Reset();
            setInfo.inviteType = FriendInviteBoxUI.InviteType.QuickMatch;
            setInfo.curMainTab = FriendInviteBoxUI.MainTab.Friend;
            FriendInviteBoxUI.Open(setInfo);
        }
    }

    public void OnClickRandomCancel()
    {
        sceneProtocol.OnSend_R_QUICKMATCH_RANDOM_Q_CANCEL();
    }

    /// <summary>
    /// When the roster swap succeeds, the change box closes with true. When it fails, the box
    /// closes with false and a no-change message is shown.
    /// </summary>
    void OnSwapPlayer(Roster teamRoster, int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster)
    {
        if (teamRoster.SwapPlayer(srcUID, srcRoster, dstUID, dstRoster))
        {
            LineupChangeUI.Close(true);
        }
        else
        {
            LineupChangeUI.Close(false);
            MessageBoxUI.Open(MsgType.Ok, 990126); // No changes
        }
    }

    /// <summary>
    /// Handled only when both players are in the lineup. For other roster combinations, or when the
    /// swap fails, the change box stays open and no message is shown.
    /// </summary>
    void OnSwapPosition(Roster teamRoster, int srcUID, RosterType srcRoster, int dstUID, RosterType dstRoster)
    {
        if (srcRoster == RosterType.Lineup && dstRoster == RosterType.Lineup)
        {
            if (teamRoster.SwapPosition(srcUID, dstUID))
            {
                LineupChangeUI.Close(true);
                return;
            }
        }
    }

    /// <summary>
    /// An add for a team that is already bookmarked sends nothing. The local list is not changed
    /// here; ApplyBookmark redraws the prepare panel and any open team info from it.
    /// </summary>
    public void OnAddBookmark(int teamTID)
	{
        if (quickMatchMgr.IsBookmarkID(teamTID)) return;

		sceneProtocol.OnSend_R_QUICKMATCH_FAVORITTEAM_ADD( teamTID);
	}
	
	/// <summary>
	/// A removal for a team that is not bookmarked sends nothing.
	/// </summary>
	public void OnDelBookmark(int teamTID)
	{
        if (false == quickMatchMgr.IsBookmarkID(teamTID)) return;

		sceneProtocol.OnSend_R_QUICKMATCH_FAVORITTEAM_REMOVE(teamTID);
	}
	
    /// <summary>
    /// Redraws the bookmark list on the prepare panel. The team info box is updated only if it
    /// exists and is currently active.
    /// </summary>
    public void ApplyBookmark()
    {
        quickMatchPrepareUI.ApplyBookmarkList();

        TeamInformationUI ui = MainUI.GetUI<TeamInformationUI>(UI.TeamInfoUI);
        if (null != ui && ui.isActive)
        {
            ui.ApplyBookmark();
        }
    }

    /// <summary>
    /// Also runs after every team selection, through OnClickChangeField, so a team pick follows the
    /// same apply path as the settings popup.
    /// </summary>
    public void OnSettingApply()
    {
        // Maps the rule type to the byte sent to the room: Inning1 becomes 1, Inning4 becomes 4,
        // Inning9 becomes 9 and TieBreaking becomes 0. Any other rule type keeps 255.
        byte setRuleType = 255;
        switch (quickMatchMgr.PlayRuleType)
        {
            case PlayRuleType.Inning1: setRuleType = 1; break;
            case PlayRuleType.Inning4: setRuleType = 4; break;
            case PlayRuleType.Inning9: setRuleType = 9; break;
            case PlayRuleType.TieBreaking: setRuleType = 0; break;
        }
   
        InactiveQuickMatchSettingUI();
        quickMatchPrepareUI.ApplySetting();

        // The room's game conditions are sent only in the Friend_ChangeLineup state, and only by
        // the player on the Home side.
        if (quickMatchMgr.state == QuickMatch.QuickMatchState.Friend_ChangeLineup)
        {
            if (quickMatchMgr.MyTeamField == FieldType.Home)
            {
                sceneProtocol.OnSend_R_MATCHROOM_GAME_CHANGE(setRuleType, 
                    quickMatchMgr.matchDataMgr.setInfo.stadiumTID,
                    quickMatchMgr.WeatherTID,
                    quickMatchMgr.TimeTID);
            }
        }
    }

    /// <summary>
    /// Hides the uniform popup. My team data is sent only in the Random_ChangeLineup or
    /// Friend_ChangeLineup states; in any other state the uniform is kept locally.
    /// </summary>
    public void OnUniformApply()
    {
        InactiveQuickMatchUniformUI();
        
        if (quickMatchMgr.state == QuickMatch.QuickMatchState.Random_ChangeLineup || quickMatchMgr.state == QuickMatch.QuickMatchState.Friend_ChangeLineup)
        {
            // 업데이트조건
            //  랜덤대전시작전: ready전이거나 b
            //  초대신청후 대기중호출: 매치룸이 만들어져있는 상태

            sceneProtocol.OnSend_R_MATCHROOM_USER_CHANGE(
                quickMatchMgr.MyTeamTID,
                quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.uniformTID : 0,
                quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.roster.GetMainRosterPlayers() : new List<PlayerBase>(),
                quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.starter : 0);
        }
    }

    /// <summary>
    /// Also wired to the team info box's select button, so that path uses whatever bMyTeamChoose
    /// was set to by the last picker opened.
    /// </summary>
    void OnSelectTeam(int teamTID)
    {
        if(bMyTeamChoose)
        {
            // After my own pick, ApplyScheduleTeam may replace the opponent and field side in AI
            // mode. In other modes, the new team is sent to the room.
            quickMatchMgr.MyTeamTID = teamTID;
            ApplyScheduleTeam();

            if (QuickMatchMode.VS_AI != quickMatchMgr.PlayMode)
                OnChangeLineup();
        }
        else
        {
            quickMatchMgr.OpponentTeamTID = teamTID;
        }

        // The stadium is recomputed after either pick, and then the prepare panel is shown again.
        OnClickChangeField();                                               //  어웨이팀, 홈팀 세팅 변경된거야

        ActiveUI(UIType.Prepare);
    }

    /// <summary>
    /// Derives the stadium from the team IDs. With no team of mine and an opponent, the opponent's
    /// stadium is used. With both teams set, the Home side's team decides it. With only my team,
    /// mine decides it. With neither, nothing changes. Example: my team 5 on the Away side and
    /// opponent 9 gives the stadium of team 9.
    /// </summary>
    void OnClickChangeField()
    {
        bool bIsOK = false;

        if (quickMatchMgr.MyTeamTID <= 0)//내가 지정안한 경우
        {
            if (quickMatchMgr.OpponentTeamTID > 0)//상대가 선택한 경우
            {
                bIsOK = true;
                quickMatchMgr.StadiumTID = Utility.GetStadiumTIDFromTeamTID(quickMatchMgr.OpponentTeamTID);
            }
        }
        else //내가 지정한 경우
        {
            bIsOK = true;
            if (quickMatchMgr.OpponentTeamTID > 0)//상대가 선택한 경우
            {
                quickMatchMgr.StadiumTID = Utility.GetStadiumTIDFromTeamTID(quickMatchMgr.MyTeamField == FieldType.Home ? quickMatchMgr.MyTeamTID : quickMatchMgr.OpponentTeamTID);
            }
            else // 상대가 선택안한경우
            {
                quickMatchMgr.StadiumTID = Utility.GetStadiumTIDFromTeamTID(quickMatchMgr.MyTeamTID);
            }
        }

        // The settings are applied only when a stadium was derived.
        if (bIsOK)
        {
            quickMatchPrepareUI.ApplySetting();
            OnSettingApply();
        }
    }

    /// <summary>
    /// Opens a team's detail box from the picker. Its select button goes through OnSelectTeam, as
    /// if the team had been picked in the list.
    /// </summary>
    public void OnClickViewTeamInfo(int teamTID)
    {
        TeamInformationUI ui = TeamInformationUI.Open(teamTID, false);

        ui.onClickFormationView = OnClickFormationView;
        ui.onClickSelectTeam = OnSelectTeam;
        ui.onAddBookmark = OnAddBookmark;
        ui.onDelBookmark = OnDelBookmark;
    }

    
    /// <summary>
    /// Hides every panel and then invokes onStartMatch. Both OnClickPlay branches that start a
    /// match end here.
    /// </summary>
    public void OnStartMatch()
    {
            Debug.LogWarning("=========== OnStartMatch ===========");
            SetActiveAll(false);

       
        if(null != onStartMatch)
        onStartMatch();
    }

    /// <summary>
    /// Builds a fresh quick-match roster for the team each time and opens it on the Formation page
    /// in management view.
    /// </summary>
    public void OnClickFormationView(int teamTID)
    {
        Roster roster = null;
        if (null == roster)
        {
            RosterFactory.BuildRoster_QuickMatch(ref roster, teamTID);
        }

        LineupBoxUI.SetInfo setInfo = LineupBoxUI.setInfo;
        {
            setInfo.Reset();
            setInfo.activePage = LineupBoxUI.Page.Formation;
            setInfo.teamTID = teamTID;
            setInfo.teamRoster = roster;
            setInfo.isManageView = true;
            setInfo.isSecondView = true;
            setInfo.isManageStorageTab = false;
            setInfo.isManageInvenTab = false;
            setInfo.isDetailBoxTab = false;
            setInfo.isSeconds = false;
        }

        LineupBoxUI.Open(setInfo);
    }

    /// <summary>
    /// Toggles the bookmark only in the manager's local list and sends no request, unlike
    /// OnAddBookmark and OnDelBookmark.
    /// </summary>
    void OnClickBookMark(int teamTID)
    {
        bool bBookMark = quickMatchMgr.IsBookmarkID(teamTID);
        if (bBookMark) // 즐겨찾기 해지
        {
            quickMatchMgr.DelBookmarkID(teamTID);
        }
        else // 즐겨찾기 등록
        {
            quickMatchMgr.AddBookmarkID(teamTID);
        }
    }

    /// <summary>
    /// Returns false only when the result panel was never created. If the score data is missing, it
    /// logs the problem and returns true without showing anything, which leaves every panel hidden
    /// when called from Init.
    /// </summary>
    public bool OnResult()
    {
        if (null == matchResultUI)
            return false;

        GameResult result = Singleton<QuickMatchManager>.Inst.matchDataMgr.gameResult;
        if (null == result || null==result.gameScore) //  스코어정보가 없으면
        {
            Debug.LogError(" 결과 에러 : 스코어 정보가 없습니다. ");

            return true;
        }

        matchResultUI.SetResult(Singleton<QuickMatchManager>.Inst.matchDataMgr);
        ActiveUI(UIType.MatchResult);
        // The timer starts only after the result panel has been made active.
        matchResultUI.SetTimer();

        return true;
    }

    /// <summary>
    /// In AI mode this returns straight to Prepare, keeping the teams and ready flags. The other
    /// modes open the request popup.
    /// </summary>
    public void OnRematch()
    {
        MissionGuideUI.Active();

        if (QuickMatchMode.VS_AI == quickMatchMgr.PlayMode)
        {
            ActiveUI(UIType.Prepare);
        }
        else if (QuickMatchMode.VS_Random== quickMatchMgr.PlayMode)
        {
            QuickMatchRequestUI.OpenToRequest((id) =>
            {
                if(id == QuickMatchRequestUI.AnswerID.Ok)
                {
                    // The first argument is the current rule type cast to a byte. The second is
                    // the opponent game index from the match that just ended.
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_INVITE((byte)quickMatchMgr.PlayRuleType, quickMatchMgr.opGameIndex, 1 );
                }
                else if (id == QuickMatchRequestUI.AnswerID.Cancel)
                {
                    // A deny is sent only while the popup is still in its Request state. In every
                    // cancel case, the popup is then closed.
                    if( QuickMatchRequestUI.GetState() == QuickMatchRequestUI.UIState.Request)
                    {
                        Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_INVITE_DENY();
                    }
                    QuickMatchRequestUI.Close();
                }
            });
        }
        else
        {
            QuickMatchRequestUI.OpenToRequest((id) =>
            {
                if (id == QuickMatchRequestUI.AnswerID.Ok)
                {
                    // Friend mode sends a fixed first argument of 8 instead of the rule type. The
                    // rest of the request matches the random branch.
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_INVITE(8, quickMatchMgr.opGameIndex, 1);
                }
                else if (id == QuickMatchRequestUI.AnswerID.Cancel)
                {
                    if (QuickMatchRequestUI.GetState() == QuickMatchRequestUI.UIState.Request)
                    {
                        Singleton<DataGlobalProtocol>.Inst.OnSend_R_QUICKMATCH_EXERCISE_INVITE_DENY();
                    }
                    QuickMatchRequestUI.Close();
                }
            });
        }
        
        
        Debug.LogWarning("Rematch");
    }

    public void OnNewMatch()
    {
        // The opponent is cleared before ApplyScheduleTeam, so in AI mode the schedule gives the
        // new match its opponent, and in the other modes none is kept from the previous match.
        quickMatchMgr.OpponentTeamTID = 0;
        ApplyScheduleTeam();

        // Both ready flags are cleared so a new match never starts from the previous match's
        // ready state.
        quickMatchMgr.isMyReady = false;
        quickMatchMgr.isOpponentReady = false;

        // This line overwrites any Away side that ApplyScheduleTeam set above. For example, in AI
        // mode where the schedule lists my team as away, the side ends up Home.
        quickMatchMgr.MyTeamField = FieldType.Home;

        switch (quickMatchMgr.PlayMode)
        {
            case QuickMatchMode.VS_AI:
                quickMatchMgr.MyTeamField = FieldType.Home;
                quickMatchMgr.state = QuickMatch.QuickMatchState.AI;
                break;
            case QuickMatchMode.VS_Random:
                quickMatchMgr.state = QuickMatch.QuickMatchState.Random;
                break;
            case QuickMatchMode.VS_Friend:
                quickMatchMgr.state = QuickMatch.QuickMatchState.Friend;
                break;
        }

        // Enters the prepare panel with the manager state matching the mode. A mode with no case
        // keeps its previous state.
        MissionGuideUI.Active();
        ActiveUI(UIType.Prepare);
    }

    /// <summary>
    /// Picks the team from bMyTeamChoose and acts only when the chosen starter differs from the
    /// current one. Outside AI mode, the request always carries my team's data, even when the
    /// opponent's starter was the one changed.
    /// </summary>
    public void OnSelectSP(PlayerBase pb)
    {
        QuickMatch.Team team = bMyTeamChoose ? quickMatchMgr.myTeam : quickMatchMgr.opTeam;
        if (null != team)
        {
            if(team.starter != pb.pitcherIndex)
            {
                team.starter = pb.pitcherIndex;

                MessageBoxUI.Open(MsgType.Ok, 920173);

                if (QuickMatchMode.VS_AI == quickMatchMgr.PlayMode)
                {
                    RefreshPrepareUI();
                }
                else
                {
                    sceneProtocol.OnSend_R_MATCHROOM_USER_CHANGE(
                        quickMatchMgr.MyTeamTID,
                        quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.uniformTID : 0,
                        quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.roster.GetMainRosterPlayers() : new List<PlayerBase>(),
                        quickMatchMgr.MyTeamTID != 0 ? quickMatchMgr.myTeam.starter : 0);
                }
            }
        }
    }

    /// <summary>
    /// Navigation follows currUI. Mode select leaves for the main menu, Prepare returns to mode
    /// select, and the team picker and result screen return to Prepare. Any other value also loads
    /// the main menu.
    /// </summary>
    public void OnBack()
    {
        switch(currUI)
        {
            case UIType.ModeSelect: AppScene.Load(SceneType.MainMenuScene); break;
            case UIType.Prepare: ActiveUI(UIType.ModeSelect); break;
            case UIType.TeamChoose: ActiveUI(UIType.Prepare); break;
            case UIType.MatchResult: ActiveUI(UIType.Prepare); break; /*   결과보기에서 B로 나갈수있더라고?!    */
            default: AppScene.Load(SceneType.MainMenuScene); break;
        }
        Debug.LogWarning("OnBack");
    }

    #endregion
}
