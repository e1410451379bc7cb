/*
 * Runs the quick-match preparation screen. It draws an away panel and a home panel with their stat
 * bars, the stadium, weather, time and play-type settings, and wait and play countdowns. All match
 * state is read from and written to the QuickMatchManager singleton rather than kept here. Child
 * QuickMatchPrepareTeamUI panels forward clicks to handlers in this class, which check the play
 * mode, the player's side, the ready flags and the state before raising public Action events for
 * the owner. ApplyMode resets the screen for a play mode and Refresh redraws everything, while
 * Update counts remainTime down each frame to end a search, drop an unready match or start play.
 * Clear and SetActive(false) unwind a pending random or friend match.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class QuickMatchPrepareUI : UIBase
{
    /// <summary>
    /// Looks up the singleton on every access and caches nothing, so every property below reads the
    /// manager's current values.
    /// </summary>
    private QuickMatchManager quickMatchMgr
    {
        get
        {
            return Singleton<QuickMatchManager>.Inst;
        }
    }

    private Match.DataManager matchDataMgr
    {
        get
        {
            return quickMatchMgr.matchDataMgr;
        }
    }

    /// <summary>
    /// Seconds left on whichever countdown is running. OnClickVersusRandom loads
    /// MATCHING_DELAY_TIME, OnMatchingRandom loads MATCHING_WAITING_TIME and ApplyReady loads
    /// READY_TIME. ApplyMode and the random cancel reset it to 0, and Update decrements it by
    /// Time.deltaTime.
    /// </summary>
    private float remainTime;

    /// <summary>
    /// Set to true in OnClickChooseTeam_A/H just before the team-choice event is raised, and
    /// cleared whenever the screen is shown again. SetActive(false) reads it to decide whether a
    /// hide should unwind the pending match.
    /// </summary>
    private bool chooseTeam = false;

    /// <summary>
    /// Indexed label slots, each filled by UnitStringUI.Set with a slot index and either a string
    /// table ID or a literal. Slots 33 and 34 are rewritten at runtime by the guide and ready
    /// logic, and slots 38 to 40 are rewritten by ApplySetting.
    /// </summary>
    [SerializeField]
    public Unit.UnitStringUI stringUIs;

    #region Components
    [SerializeField]
    public QuickMatchPrepareTeamUI awayTeamUI;
    [SerializeField]
    public QuickMatchPrepareTeamUI homeTeamUI;
    
    [SerializeField]
    public GameObject go_MatchInfo;
    [SerializeField]
    public GameObject go_EmptyInfo;
    
    [SerializeField]
    public Text text_Timer;
    [SerializeField]
    public Unit.UnitTeamUI unit_Team;
    [SerializeField]
    public GameObject go_PlayTimer;
    [SerializeField]
    public Text text_PlayTimer;
    [SerializeField]
    public GameObject go_WaitTimer;
    [SerializeField]
    public Text text_WaitTimer;
    [SerializeField]
    public GameObject go_WaitTimer_Count;

    [SerializeField]
    public GameObject go_WaitTimer_Count_textGroup;

    /// <summary>
    /// Four bars per side, in the stat order that ApplyAwayTeam and ApplyHomeTeam build.
    /// RefreshStatColor indexes 0 to 3 in both arrays, so each array needs at least four entries.
    /// </summary>
    [SerializeField]
    public BarGraph[] graph_TeamStat_A;
    [SerializeField]
    public BarGraph[] graph_TeamStat_H;

    [SerializeField]
    public Button button_Play;
    [SerializeField]
    public Button button_Option;
    [SerializeField]
    public SelectButtonFrameUI button_ChangeField;
    [SerializeField]
    public Text text_statiumTitle;
    #endregion

    #region Event
    /// <summary>
    /// Outgoing events for the owner. Every handler null-checks before invoking, so an unassigned
    /// event is simply skipped.
    /// </summary>
    public Action onClickOption;
    public Action onClickRecord;
    public Action onClickUniform;

    public Action onClickPlay;

    public Action onClickChooseTeam_A;
    public Action onClickChooseTeam_H;
    public Action onClickChooseSP_A;
    public Action onClickChooseSP_H;
    public Action onClickTeamDetailInfo_A;
    public Action onClickTeamDetailInfo_H;
    public Action onClickLineupView_A;
    public Action onClickLineupView_H;
    public Action onClickLineup_A;
    public Action onClickLineup_H;

    public Action onClickVersusRandom;
    public Action onClickVersusFriend;
    public Action onClickRandomCancel;

    public Action<int> onAddBookmark;
    public Action<int> onDelBookmark;

    public Action onChangeTeam;
    public Action onClickChangedField;
    public Action onClickChangedFieldSetting;
    public Action onDestroyMatch;
    #endregion Event

    #region Property
    private FieldType myTeamField
    {
        get
        {
            return quickMatchMgr.MyTeamField;
        }
        set
        {
            quickMatchMgr.MyTeamField = value;
        }
    }

    private FieldType opponentTeamField
    {
        get
        {
            return quickMatchMgr.OpponentTeamField;
        }
    }

    private int myTeamTID
    {
        get
        {
            return quickMatchMgr.MyTeamTID;
        }
    }

    private int opponentTeamTID
    {
        get
        {
            return quickMatchMgr.OpponentTeamTID;
        }
    }

    private int awayTeamTID
    {
        get
        {
            return quickMatchMgr.AwayTeamTID;
        }
    }

    private int homeTeamTID
    {
        get
        {
            return quickMatchMgr.HomeTeamTID;
        }
    }

    private QuickMatchMode playMode
    {
        get
        {
            return quickMatchMgr.PlayMode;
        }
        set
        {
            quickMatchMgr.PlayMode = value;
        }
    }

    private QuickMatch.QuickMatchState qmState
    {
        get
        {
            return quickMatchMgr.state;
        }
        set
        {
            quickMatchMgr.state = value;
        }
    }

    /// <summary>
    /// Chooses a panel by the manager's MyTeamField, so after SetMyField changes the side this
    /// points at the other panel.
    /// </summary>
    private QuickMatchPrepareTeamUI myTeamUI
    {
        get
        {
            return myTeamField == FieldType.Away ? awayTeamUI : homeTeamUI;
        }
    }

    /// <summary>
    /// Reads OpponentTeamField, a separate manager value, rather than inverting MyTeamField.
    /// </summary>
    private QuickMatchPrepareTeamUI opTeamUI
    {
        get
        {
            return opponentTeamField == FieldType.Away ? awayTeamUI : homeTeamUI;
        }
    }
    #endregion Property

    #region Init
    /// <summary>
    /// Wires both child panels before the label strings are set. button_ChangeField is treated as
    /// optional here.
    /// </summary>
    public override void Init()
    {
        base.Init();

        InitAwayTeamUI();
        InitHomeTeamUI();

        SetStrings();

        if (null != button_ChangeField)
        {
            button_ChangeField.Init();
        }
    }
    #endregion Init

    #region UIBase Method
    /// <summary>
    /// Tears down a random match that is still pending when the screen is cleared. Unlike
    /// SetActive(false), a friend match in Friend_ChangeLineup is not handled here.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        // 취소하고 나가기
        if (qmState == QuickMatch.QuickMatchState.Random_ChangeLineup)
        {
            // The state is reset before onDestroyMatch runs, so the receiver already sees Random.
            qmState = QuickMatch.QuickMatchState.Random;
            if (null != onDestroyMatch)
            {
                onDestroyMatch();
            }
        }
        else if (qmState == QuickMatch.QuickMatchState.Random_Search)
        {
            //찾는중.
            qmState = QuickMatch.QuickMatchState.Random;
            // The cancel handler also plays a sound, zeroes remainTime and raises
            // onClickRandomCancel.
            OnClickCancel_RandomMatching();
        }
    }

    /// <summary>
    /// Returns true and skips base.Shuts while MainTopUI blocks scene changes, which Update turns
    /// on during a match-start countdown. Otherwise it calls base.Shuts and returns false.
    /// </summary>
    public override bool Shuts()
    {
        if (MainTopUI.instance.IsBlockSceneChange())
        {
            return true;
        }

        base.Shuts();

        return false;
    }

    /// <summary>
    /// Showing the screen clears chooseTeam. Hiding it unwinds the match state only when chooseTeam
    /// is false.
    /// </summary>
    public override void SetActive(bool value)
    {
        base.SetActive(value);

        if (value)
        {
            chooseTeam = false;
        }
        else if (chooseTeam == false)
        {
            // 팀 선택 팝업이 아닌게 꺼질경우만 처리
            switch (qmState)
            {
                // Hiding during a random lineup change abandons the match and returns to Random.
                case QuickMatch.QuickMatchState.Random_ChangeLineup:
                    qmState = QuickMatch.QuickMatchState.Random;
                    if (null != onDestroyMatch)
                    {
                        onDestroyMatch();
                    }
                    break;
                case QuickMatch.QuickMatchState.Random_Search:
                    //찾는중.
                    qmState = QuickMatch.QuickMatchState.Random;
                    OnClickCancel_RandomMatching();
                    break;
                // Hiding during a friend lineup change returns to Friend rather than Random before
                // the match is destroyed.
                case QuickMatch.QuickMatchState.Friend_ChangeLineup:
                    qmState = QuickMatch.QuickMatchState.Friend;
                    if (null != onDestroyMatch)
                    {
                        onDestroyMatch();
                    }
                    break;
            }
        }
    }
    #endregion UIBase Method

    #region UI Create
    /// <summary>
    /// Only the away panel receives the random, friend and cancel versus callbacks. Both
    /// onClickChooseSP and onClickPitcher route to the same handler.
    /// </summary>
    private void InitAwayTeamUI()
    {
        awayTeamUI.Init();
        awayTeamUI.SetFieldType(FieldType.Away);

        awayTeamUI.onClickChooseTeam = OnClickChooseTeam_A;
        awayTeamUI.onClickChooseSP = OnClickChooseSP_A;
        awayTeamUI.onClickTeamDetailInfo = OnClickTeamDetailInfo_A;
        awayTeamUI.onClickLineupView = OnClickFormation_A;
        awayTeamUI.onClickLineup = OnClickLineup_A;
        // A pitcher tap goes through the same side, ready and search checks as the
        // starting-pitcher button.
        awayTeamUI.onClickPitcher = OnClickChooseSP_A;

        awayTeamUI.onClickVersusRandom = OnClickVersusRandom;
        awayTeamUI.onClickVersusFriend = OnClickVersusFriend;
        awayTeamUI.onClickRandomCancel = OnClickCancel_RandomMatching;

        awayTeamUI.onAddBookmark = OnAddBookmark;
        awayTeamUI.onDelBookmark = OnDelBookmark;

        awayTeamUI.onClickBookmarkTeam = OnClickBookmarkTeam;
        awayTeamUI.onClickDelBookmark = OnClickDelBookmark;
    }

    /// <summary>
    /// Mirrors InitAwayTeamUI for the home side, without the versus callbacks.
    /// </summary>
    private void InitHomeTeamUI()
    {
        homeTeamUI.Init();
        homeTeamUI.SetFieldType(FieldType.Home);

        homeTeamUI.onClickChooseTeam = OnClickChooseTeam_H;
        homeTeamUI.onClickChooseSP = OnClickChooseSP_H;
        homeTeamUI.onClickTeamDetailInfo = OnClickTeamDetailInfo_H;
        homeTeamUI.onClickLineupView = OnClickFormation_H;
        homeTeamUI.onClickLineup = OnClickLineup_H;
        homeTeamUI.onClickPitcher = OnClickChooseSP_H;

        homeTeamUI.onAddBookmark = OnAddBookmark;
        homeTeamUI.onDelBookmark = OnDelBookmark;

        homeTeamUI.onClickBookmarkTeam = OnClickBookmarkTeam;
        homeTeamUI.onClickDelBookmark = OnClickDelBookmark;
    }

    /// <summary>
    /// Fills the static label slots once at Init. Slots 6, 8, 38, 39, 40 and 48 are not set here;
    /// 38 to 40 are filled by ApplySetting.
    /// </summary>
    private void SetStrings()
    {
        Unit.UnitStringUI.Set(stringUIs, 1, 920153);
        Unit.UnitStringUI.Set(stringUIs, 2, 920153);
        Unit.UnitStringUI.Set(stringUIs, 3, 920153);
        Unit.UnitStringUI.Set(stringUIs, 4, 920153);
        Unit.UnitStringUI.Set(stringUIs, 5, 920151);
        Unit.UnitStringUI.Set(stringUIs, 7, 920151);
        Unit.UnitStringUI.Set(stringUIs, 9, 920028);
        Unit.UnitStringUI.Set(stringUIs, 10, 920028);
        Unit.UnitStringUI.Set(stringUIs, 11, 920029);
        Unit.UnitStringUI.Set(stringUIs, 12, 920029);
        Unit.UnitStringUI.Set(stringUIs, 13, 920030);
        Unit.UnitStringUI.Set(stringUIs, 14, 920030);
        Unit.UnitStringUI.Set(stringUIs, 15, 920004);
        Unit.UnitStringUI.Set(stringUIs, 16, 920004);
        Unit.UnitStringUI.Set(stringUIs, 17, 920020);
        Unit.UnitStringUI.Set(stringUIs, 18, 920020);
        Unit.UnitStringUI.Set(stringUIs, 19, 920043);
        Unit.UnitStringUI.Set(stringUIs, 20, 920044);
        Unit.UnitStringUI.Set(stringUIs, 21, 920097);
        Unit.UnitStringUI.Set(stringUIs, 22, 920046);
        Unit.UnitStringUI.Set(stringUIs, 23, 920045);
        Unit.UnitStringUI.Set(stringUIs, 24, 920047);
        Unit.UnitStringUI.Set(stringUIs, 25, 920048);
        Unit.UnitStringUI.Set(stringUIs, 26, 920015);
        Unit.UnitStringUI.Set(stringUIs, 27, 920018);
        Unit.UnitStringUI.Set(stringUIs, 28, 920024);
        Unit.UnitStringUI.Set(stringUIs, 29, 920025);
        Unit.UnitStringUI.Set(stringUIs, 30, 920026);
        Unit.UnitStringUI.Set(stringUIs, 31, 920027);
        Unit.UnitStringUI.Set(stringUIs, 32, 920016);
        Unit.UnitStringUI.Set(stringUIs, 33, 920017);
        Unit.UnitStringUI.Set(stringUIs, 34, 920018);
        Unit.UnitStringUI.Set(stringUIs, 35, 920021);
        Unit.UnitStringUI.Set(stringUIs, 36, 920056);
        Unit.UnitStringUI.Set(stringUIs, 37, 920023);
        Unit.UnitStringUI.Set(stringUIs, 41, 920066);
        Unit.UnitStringUI.Set(stringUIs, 42, 991076);
        Unit.UnitStringUI.Set(stringUIs, 43, 991077);
        Unit.UnitStringUI.Set(stringUIs, 44, 991097);
        Unit.UnitStringUI.Set(stringUIs, 45, 991093);
        Unit.UnitStringUI.Set(stringUIs, 46, 991094);
        Unit.UnitStringUI.Set(stringUIs, 47, 991095);
        Unit.UnitStringUI.Set(stringUIs, 49, 991098);
        Unit.UnitStringUI.Set(stringUIs, 50, 991099);
    }

    #endregion UI Create

    #region UI Update
    /// <summary>
    /// Visibility and interactability are set separately, so the button can be shown but disabled.
    /// </summary>
    public void ActiveOptionButton(bool active, bool activeInteraction)
    {
        button_Option.gameObject.SetActive(active);
        button_Option.interactable = activeInteraction;
    }

    /// <summary>
    /// When active is true, the wait panel is shown and the team unit and option button are hidden.
    /// activeTimer then chooses between the numeric countdown and the text group. For example,
    /// ActiveWaitTimer(true, false) hides the option button and unit_Team, shows go_WaitTimer with
    /// its text group and hides the count.
    /// </summary>
    public void ActiveWaitTimer(bool active, bool activeTimer)
    {
        if (qmState == QuickMatch.QuickMatchState.Friend_ChangeLineup) // FRIEND 라인업 변경 상황이면
        {
            // During a friend lineup change only the home side may use the option button.
            ActiveOptionButton(!active, quickMatchMgr.MyTeamField == FieldType.Home ? true : false);
        }
        else
        {
            // Otherwise the option button is enabled only when both team IDs are nonzero.
            ActiveOptionButton(!active, 0 == quickMatchMgr.MyTeamTID || 0 == quickMatchMgr.OpponentTeamTID ? false : true);
        }

        UIUtil.SetActive(unit_Team, !active);
        UIUtil.SetActive(go_WaitTimer, active);
        UIUtil.SetActive(go_WaitTimer_Count_textGroup, !activeTimer);
        UIUtil.SetActive(go_WaitTimer_Count, activeTimer);
    }

    public void ActivePlayTimer(bool active)
    {
        UIUtil.SetActive(go_PlayTimer, active);
    }

    /// <summary>
    /// Per-frame countdown driver. States that are not listed in the switch are left untouched.
    /// </summary>
    public void Update()
    {
        switch (qmState)
        {
            case QuickMatch.QuickMatchState.Random_Search:
                // The display rounds up, so 2.3 seconds left shows "3". Only the frame that
                // reaches zero or below shows "0".
                if (0.0f < remainTime)
                {
                    remainTime -= Time.deltaTime;
                    UIUtil.SetText(text_Timer, Mathf.CeilToInt(remainTime).ToString());
                }
                else
                {
                    UIUtil.SetText(text_Timer, "0");
                    // A search that times out returns to Random, and the opponent panel is redrawn
                    // to leave the searching look.
                    qmState = QuickMatch.QuickMatchState.Random;
                    opTeamUI.RefreshActiveUI();
                }
                break;

            // These three states share one countdown. The match-start states show the play timer,
            // and the lineup-change state shows the wait timer.
            case QuickMatch.QuickMatchState.Friend_MatchStart:
            case QuickMatch.QuickMatchState.Random_MatchStart:
            case QuickMatch.QuickMatchState.Random_ChangeLineup:
                if ((0.0f < remainTime) && (qmState != QuickMatch.QuickMatchState.Friend))
                {
                    remainTime -= Time.deltaTime;
                    if (qmState == QuickMatch.QuickMatchState.Friend_MatchStart || qmState == QuickMatch.QuickMatchState.Random_MatchStart)
                    {
                        ActivePlayTimer(true);
                        ActiveWaitTimer(false, false);
                        if (MainTopUI.instance != null)
                        {
                            // Scene changes are blocked on every frame of a match-start countdown,
                            // which makes Shuts refuse to close the screen.
                            MainTopUI.instance.BlockSceneChange(true);
                        }
                        UIUtil.SetText(text_PlayTimer, Mathf.CeilToInt(remainTime).ToString());
                    }
                    else
                    {
                        // During a random lineup change the wait countdown is shown and the option
                        // button is hidden and disabled.
                        ActivePlayTimer(false);
                        ActiveWaitTimer(false, true);
                        ActiveOptionButton(false, false);
                        UIUtil.SetText(text_WaitTimer, Mathf.CeilToInt(remainTime).ToString());
                    }
                }
                else
                {
                    // The timer is clamped to 0 so the label reads "0" rather than a negative
                    // value.
                    remainTime = 0;
                    ActivePlayTimer(false);
                    ActiveWaitTimer(false, true);
                    ActiveOptionButton(false, false);
                    UIUtil.SetText(text_WaitTimer, Mathf.CeilToInt(remainTime).ToString());
                    // If either side is not ready when time runs out, the match is dropped and the
                    // state becomes Random, even for Friend_MatchStart.
                    if ((false == quickMatchMgr.isMyReady || false == quickMatchMgr.isOpponentReady) && (qmState != QuickMatch.QuickMatchState.Friend_ChangeLineup))
                    {
                        qmState = QuickMatch.QuickMatchState.Random;
                        if (null != onDestroyMatch)
                        {
                            onDestroyMatch();
                        }
                    }
                    else
                    {
                        // With both sides ready in a match-start state, play starts and the
                        // scene-change block set earlier is lifted. In Random_ChangeLineup with
                        // both sides ready, nothing further happens at zero.
                        if ((qmState == QuickMatch.QuickMatchState.Random_MatchStart) || (qmState == QuickMatch.QuickMatchState.Friend_MatchStart))
                        {
                            if (null != onClickPlay)
                            {
                                onClickPlay();
                            }
                            if (MainTopUI.instance != null)
                            {
                                MainTopUI.instance.BlockSceneChange(false);
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Does nothing when the side is unchanged. Otherwise it writes the new side to the manager,
    /// then redraws the fields first so the panels have their new roles before the team content,
    /// bookmarks and match info are applied.
    /// </summary>
    private void SetMyField(FieldType type)
    {
        if (myTeamField == type) { return; }

        myTeamField = type;

        ApplyField();
        ApplyMyTeam();
        ApplyOpponentTeam();
        ApplyBookmarkList();
    }

    /// <summary>
    /// Refreshes visibility only. Every team Apply method calls it, so it can run several times per
    /// redraw.
    /// </summary>
    public void RefreshActiveUI()
    {
        awayTeamUI.RefreshActiveUI();
        homeTeamUI.RefreshActiveUI();

        // Switching sides is offered only against the AI.
        UIUtil.SetActive(button_ChangeField, playMode == QuickMatchMode.VS_AI);

        // The play timer is forced off when there is no opponent team yet (an ID below 1) or in AI
        // mode. It is never turned on here.
        if ((opponentTeamTID < 1) || (playMode == QuickMatchMode.VS_AI))
        {
            ActivePlayTimer(false);
        }

        // The team unit is hidden only in plain Random, while the player has not started a search.
        UIUtil.SetActive(unit_Team, !(qmState == QuickMatch.QuickMatchState.Random));

        ApplySettingIcon();
    }

    /// <summary>
    /// Full redraw. The fields and teams come first because ApplySetting and ApplyReady read the
    /// team IDs and state that those steps display.
    /// </summary>
    public void Refresh()
    {
        ApplyField();
        ApplyMyTeam();
        ApplyOpponentTeam();

        ApplySetting();
        ApplyReady();
        ApplyBookmarkList();
        ApplyInfoUI();
    }

    /// <summary>
    /// Applies its rules in order. The button is hidden in Random, disabled unless both team IDs
    /// are set, and then re-enabled for the home side in a friend lineup change. For example, in AI
    /// state with MyTeamTID 0, the button ends up disabled with Custom0 colouring and slot 33 set
    /// to 991105.
    /// </summary>
    public void ApplyGuideAndEnableOption(bool isEnableOption, bool isActiveOptionBtn = true)
    {
        if( qmState == QuickMatch.QuickMatchState.Random )
        {
            isActiveOptionBtn = false;
        }

        if (quickMatchMgr.MyTeamTID == 0 || quickMatchMgr.OpponentTeamTID == 0)
        {
            isEnableOption = false;
        }

        if (qmState == QuickMatch.QuickMatchState.Friend_ChangeLineup) // FRIEND 라인업 변경 상황이면
        {
            if (quickMatchMgr.MyTeamField == FieldType.Home)
            {
                isEnableOption = true;
            }
        }

        ActiveOptionButton(isActiveOptionBtn, isEnableOption);

        if (isEnableOption)
        {
            // Restores the default slot 33 text in case an earlier disabled pass replaced it.
            Unit.UnitStringUI.Set(stringUIs, 33, 920017);
            ColorSetterUtil.SetColorSetter(button_Option, ColorSetter.State.Custom1);
        }
        else
        {
            ColorSetterUtil.SetColorSetter(button_Option, ColorSetter.State.Custom0);

            // States not listed keep whatever slot 33 text was already there.
            switch (qmState)
            {
                case QuickMatch.QuickMatchState.AI:
                    Unit.UnitStringUI.Set(stringUIs, 33, 991105);
                    break;
                case QuickMatch.QuickMatchState.Random:
                    Unit.UnitStringUI.Set(stringUIs, 33, 991091);
                    break;
                case QuickMatch.QuickMatchState.Friend:
                    Unit.UnitStringUI.Set(stringUIs, 33, 991081);
                    break;
            }
        }
    }

    /// <summary>
    /// Random and Friend always pass false here, so in those modes the option button is enabled
    /// only by the friend lineup override or by the checks below. These later overrides change
    /// interactability and colour but not visibility or the slot 33 text.
    /// </summary>
    private void ApplySettingIcon()
    {
        switch (quickMatchMgr.PlayMode)
        {
            case QuickMatchMode.VS_AI:
                ApplyGuideAndEnableOption(true, true);
                break;

            case QuickMatchMode.VS_Random:
                ApplyGuideAndEnableOption(false, true);
                break;

            case QuickMatchMode.VS_Friend:
                ApplyGuideAndEnableOption(false, true);
                break;
        }

        if(myTeamField == FieldType.Home && qmState == QuickMatch.QuickMatchState.Friend_ChangeLineup) // FRIEND 라인업 변경 상황이면
        {
            button_Option.interactable = true;
            ColorSetterUtil.SetColorSetter(button_Option, ColorSetter.State.Custom1);
        }

        // In AI mode the home side gets a working option button once both teams are chosen.
        if ( myTeamField == FieldType.Home && qmState == QuickMatch.QuickMatchState.AI && quickMatchMgr.MyTeamTID != 0 && quickMatchMgr.OpponentTeamTID != 0)
        {
            button_Option.interactable = true;
            ColorSetterUtil.SetColorSetter(button_Option, ColorSetter.State.Custom1);
        }
    }

    /// <summary>
    /// Entry point when the play mode changes. It derives the stadium from the home team, sets the
    /// starting state for the mode, redraws the teams, settings and ready state, and then refreshes
    /// visibility.
    /// </summary>
    public void ApplyMode()
    {
        quickMatchMgr.StadiumTID = Manage.Utility.GetStadiumTIDFromTeamTID(quickMatchMgr.HomeTeamTID);

        switch (playMode)
        {
            case QuickMatchMode.VS_AI:
                Unit.UnitStringUI.Set(stringUIs, 34, 920018);
                qmState = QuickMatch.QuickMatchState.AI;
                // In AI mode the opponent's emblem and name come from the common table defaults;
                // ApplyOpponentTeam reads them later in this method.
                quickMatchMgr.opPlayerEmblem = QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.AIEmblem_DEFAULT_ID);
                quickMatchMgr.opPlayerName = Manage.Utility.GetString(QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.AI_NICKNAME_DEFAULT_ID));
                ActiveWaitTimer(false, false);
                ActivePlayTimer(false);
                break;
            case QuickMatchMode.VS_Random:
                Unit.UnitStringUI.Set(stringUIs, 34, 920056);
                qmState = QuickMatch.QuickMatchState.Random;
                // Random mode opens on the wait panel, with no countdown until a search starts.
                ActiveWaitTimer(true, false);
                ActivePlayTimer(false);
                break;
            case QuickMatchMode.VS_Friend:
                Unit.UnitStringUI.Set(stringUIs, 34, 920056);
                qmState = QuickMatch.QuickMatchState.Friend;
                ActiveWaitTimer(false, false);
                ActivePlayTimer(false);
                break;
        }

        ApplyMyTeam();
        ApplyOpponentTeam();

        ApplySetting();
        ApplyReady();

        // ApplyReady may have loaded READY_TIME when both sides were flagged ready; this reset
        // discards it so no countdown carries over into the new mode.
        remainTime = 0;

        RefreshActiveUI();
    }

    public void ApplyBookmarkList()
    {
        awayTeamUI.ApplyBookmarkList();
        homeTeamUI.ApplyBookmarkList();

        UpdateBookmarkCheck();
    }

    /// <summary>
    /// The change-field toggle is shown in its home position when the player is on the home side.
    /// The player's own emblem is always shown, but the account name is set only against human
    /// opponents.
    /// </summary>
    private void ApplyMyTeam()
    {
        button_ChangeField.Apply(920003, 920005, myTeamField == FieldType.Home ? true : false);

        if (myTeamField == FieldType.Away)
        {
            ApplyAwayTeam();
        }
        else
        {
            ApplyHomeTeam();
        }

        myTeamUI.SetUserEmblem(Singleton<UserInfo>.Inst.emblemTID);

        if (playMode == QuickMatchMode.VS_Random || playMode == QuickMatchMode.VS_Friend)
        {
            myTeamUI.SetUserName(Singleton<UserInfo>.Inst.accountName);
        }
    }

    /// <summary>
    /// Uses the opponent emblem and name stored on the manager, then switches between the match
    /// info and empty info panels.
    /// </summary>
    private void ApplyOpponentTeam()
    {
        if (opponentTeamField == FieldType.Away)
        {
            ApplyAwayTeam();
        }
        else
        {
            ApplyHomeTeam();
        }

        opTeamUI.SetUserEmblem(quickMatchMgr.opPlayerEmblem);

        if (playMode == QuickMatchMode.VS_Random || playMode == QuickMatchMode.VS_Friend)
        {
            opTeamUI.SetUserName(quickMatchMgr.opPlayerName);
        }

        UpdateMatchInfoState();
    }

    /// <summary>
    /// Lets both panels redo their side-dependent layout before visibility is refreshed.
    /// </summary>
    private void ApplyField()
    {
        awayTeamUI.ApplyField();
        homeTeamUI.ApplyField();

        RefreshActiveUI();
    }

    /// <summary>
    /// Hides the play timer, then shows the wait panel according to the mode.
    /// </summary>
    void ApplyInfoUI()
    {
        ActivePlayTimer(false);

        switch (playMode)
        {
            case QuickMatchMode.VS_AI:
                ActiveWaitTimer(false, false);
                break;
            case QuickMatchMode.VS_Random:
                // In Random mode the wait panel is shown in every state except a random lineup
                // change.
                ActiveWaitTimer((qmState == QuickMatch.QuickMatchState.Random_ChangeLineup) ? false : true, false);
                break;
            case QuickMatchMode.VS_Friend:
                {
                    // In Friend mode the wait panel is hidden during a lineup change, and
                    // otherwise shown only when both team IDs are set.
                    bool activeWaitTimer = (qmState == QuickMatch.QuickMatchState.Friend_ChangeLineup) ? false : ((quickMatchMgr.MyTeamTID != 0 && quickMatchMgr.OpponentTeamTID != 0));
                    ActiveWaitTimer(activeWaitTimer, false);
                }
                break;
        }
    }

    /// <summary>
    /// Sets the away team, then, if its roster and lineup lists exist, the starting pitcher and
    /// four stat bars. If the roster or either list is null, the previous bars stay as they were.
    /// </summary>
    private void ApplyAwayTeam()
    {
        awayTeamUI.SetTeam(awayTeamTID);

        Roster roster = quickMatchMgr.AwayTeam.roster;
        if (null != roster)
        {
            List<PlayerBase> batterPlayers = roster.GetBatters(RosterType.Lineup);
            List<PlayerBase> pitcherPlayers = roster.GetPitchers(RosterType.Lineup);
            if (null != batterPlayers && null != pitcherPlayers)
            {
                // The starting pitcher is looked up by the lineup index stored on the team. A null
                // result leaves the pitcher display unchanged.
                PlayerBase starter = roster.FindCardByLineupIndex(quickMatchMgr.AwayTeam.starter, true);
                if (null != starter)
                {
                    awayTeamUI.SetPitcher(starter.cardTID);
                }

                int[] stats = new int[4];
                // The four values are batting (contact, power and eye averaged), running sense,
                // pitching (control, ball power and mental averaged) and defense (defense and
                // throw averaged). Integer division truncates, so batting values of 70, 80 and 76
                // give 226 / 3 = 75.
                stats[0] = (Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.B_Contact) + Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.B_Power) + Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.B_BattingEye)) / 3;
                stats[1] = Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.R_Sense);
                stats[2] = (Manage.Utility.GetAVGOverall(pitcherPlayers, PlayerStat.P_Control) + Manage.Utility.GetAVGOverall(pitcherPlayers, PlayerStat.P_BallPower) + Manage.Utility.GetAVGOverall(pitcherPlayers, PlayerStat.P_Mental)) / 3;
                // For example, defense 61 and throw 64 give 125 / 2 = 62.
                stats[3] = (Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.D_Defense) + Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.D_Throw)) / 2;

                SetAwayStat(stats);
            }
        }

        RefreshActiveUI();
    }

    /// <summary>
    /// Mirrors ApplyAwayTeam for the home side, with the same four stat formulas.
    /// </summary>
    private void ApplyHomeTeam()
    {
        homeTeamUI.SetTeam(homeTeamTID);

        Roster roster = quickMatchMgr.HomeTeam.roster;
        if (null != roster)
        {
            List<PlayerBase> batterPlayers = roster.GetBatters(RosterType.Lineup);
            List<PlayerBase> pitcherPlayers = roster.GetPitchers(RosterType.Lineup);
            if(null != batterPlayers && null != pitcherPlayers)
            {
                PlayerBase starter = roster.FindCardByLineupIndex(quickMatchMgr.HomeTeam.starter, true);
                if(null != starter)
                {
                    homeTeamUI.SetPitcher(starter.cardTID);
                }

                int[] stats = new int[4];
                stats[0] = (Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.B_Contact) + Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.B_Power) + Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.B_BattingEye)) / 3;
                stats[1] = Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.R_Sense);
                stats[2] = (Manage.Utility.GetAVGOverall(pitcherPlayers, PlayerStat.P_Control) + Manage.Utility.GetAVGOverall(pitcherPlayers, PlayerStat.P_BallPower) + Manage.Utility.GetAVGOverall(pitcherPlayers, PlayerStat.P_Mental)) / 3;
                stats[3] = (Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.D_Defense) + Manage.Utility.GetAVGOverall(batterPlayers, PlayerStat.D_Throw)) / 2;

                SetHomeStat(stats);
            }
        }
        RefreshActiveUI();
    }

    /// <summary>
    /// bMatchingTeam is true once both teams are set, or during a friend lineup change. Until then
    /// the stadium is drawn as ID 0 and slots 38 to 40 show "-", "-" and empty. Each slot is left
    /// untouched if its table lookup returns null.
    /// </summary>
    public void ApplySetting()
    {
        StadiumData stadiumData = null;
        if (0 != quickMatchMgr.StadiumTID)
        {
            stadiumData = Manage.Utility.GetStadiumData(quickMatchMgr.StadiumTID);
        }

        bool bMatchingTeam = ((quickMatchMgr.MyTeamTID != 0 && quickMatchMgr.OpponentTeamTID != 0) || qmState == QuickMatch.QuickMatchState.Friend_ChangeLineup) ? true : false;

        unit_Team.SetStadiumByStadiumTID(bMatchingTeam ? quickMatchMgr.StadiumTID : 0 );

        // 날씨 setting
        QuickMatchWeatherOptionData weatherOptionData = QuickMatchWeatherOptionTBL.GetData(quickMatchMgr.weatherOptionTID);
        if (null != weatherOptionData)
        {
            WeatherSettingData weatherData = WeatherSettingTBL.GetData(weatherOptionData.tID);
            if (null != weatherData)
            {
                if (false == bMatchingTeam)
                {
                    // The stadium title is shown only in the unmatched case, and only when the
                    // weather lookups succeed.
                    UIUtil.SetActive(text_statiumTitle, true);
                    Unit.UnitStringUI.Set(stringUIs, 38, "-");
                }
                else
                {
                    UIUtil.SetActive(text_statiumTitle, false);
                    Unit.UnitStringUI.Set(stringUIs, 38, weatherData.nameTID);
                }
            }
        }

        // 시간 setting
        QuickMatchTimeOptionData timeOptionData = QuickMatchTimeOptionTBL.GetData(quickMatchMgr.timeOptionTID);
        if (null != timeOptionData)
        {
            TimeSettingData timeData = TimeSettingTBL.GetData(timeOptionData.tID);
            if (null != timeData)
            {
                if (false == bMatchingTeam)
                {
                    Unit.UnitStringUI.Set(stringUIs, 39, "-");
                }
                else
                {
                    Unit.UnitStringUI.Set(stringUIs, 39, timeData.nameTID);
                }
            }
        }

        // 운영방식 setting
        QuickMatchPlayTypeOptionData playTypeOptionData = QuickMatchPlayTypeOptionTBL.GetData(quickMatchMgr.playTypeOptionTID);
        if (null != playTypeOptionData)
        {
            if (false == bMatchingTeam)
            {
                Unit.UnitStringUI.Set(stringUIs, 40, string.Empty);
            }
            else
            {
                Unit.UnitStringUI.Set(stringUIs, 40, playTypeOptionData.playTypeString);
            }
        }
    }

    /// <summary>
    /// Match info needs positive IDs on both sides; otherwise the empty-info panel is shown
    /// instead.
    /// </summary>
    void UpdateMatchInfoState()
    {
        bool isMatch = 0 < myTeamTID && 0 < opponentTeamTID;

        UIUtil.SetActive(go_MatchInfo, isMatch);
        UIUtil.SetActive(go_EmptyInfo, !isMatch);
    }

    /// <summary>
    /// Each bar is scaled from 0 to the global maxStatusLimit. The loop runs over stats.Length,
    /// which is 4 from both callers.
    /// </summary>
    private void SetAwayStat(int[] stats)
    {
        for (int i = 0; i < stats.Length; i++)
        {
            graph_TeamStat_A[i].SetValue(0.0f, Singleton<GameGlobal>.Inst.maxStatusLimit, stats[i]);
        }

        RefreshStatColor();
    }

    private void SetHomeStat(int[] stats)
    {
        for (int i = 0; i < stats.Length; i++)
        {
            graph_TeamStat_H[i].SetValue(0.0f, Singleton<GameGlobal>.Inst.maxStatusLimit, stats[i]);
        }

        RefreshStatColor();
    }

    /// <summary>
    /// For each stat, only the strictly higher side gets Custom1, and a tie leaves both sides at
    /// Custom0. For example, away 72 and home 70 colour the away bar Custom1, while 70 and 70
    /// colour both Custom0.
    /// </summary>
    private void RefreshStatColor()
    {
        ColorSetter.State defaultState = ColorSetter.State.Custom0;
        ColorSetter.State win = ColorSetter.State.Custom1;
        for (int i = 0; i < 4; i++)
        {
            if (graph_TeamStat_H[i].value <= graph_TeamStat_A[i].value)
            {
                graph_TeamStat_H[i].SetColor(defaultState);
            }
            else
            {
                graph_TeamStat_H[i].SetColor(win);
            }

            if (graph_TeamStat_A[i].value <= graph_TeamStat_H[i].value)
            {
                graph_TeamStat_A[i].SetColor(defaultState);
            }
            else
            {
                graph_TeamStat_A[i].SetColor(win);
            }
        }
    }

    void UpdateBookmarkCheck()
    {
        awayTeamUI.UpdateBookmarkCheck();
        homeTeamUI.UpdateBookmarkCheck();
    }

    /// <summary>
    /// Starts the waiting countdown, except during a friend lineup change. The first label shows
    /// remainTime as a float; Update then shows rounded-up integers.
    /// </summary>
    public void OnMatchingRandom()
    {
        if (qmState == QuickMatch.QuickMatchState.Friend_ChangeLineup) // FRIEND의 라인업 변경이면 대기시간 표시 없이
        {
            ActiveWaitTimer(false, false);
        }
        else
        {
            remainTime = QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.MATCHING_WAITING_TIME);
            ActiveWaitTimer(false, true);
            UIUtil.SetText(text_WaitTimer, remainTime.ToString());
        }
    }

    /// <summary>
    /// Against the AI, Play needs only both teams. Otherwise it also needs at least one side not
    /// yet ready, so once both are ready the button locks and the READY_TIME countdown in Update
    /// starts play.
    /// </summary>
    public void ApplyReady()
    {
        if (playMode == QuickMatchMode.VS_AI)
        {
            button_Play.interactable = 0 < opponentTeamTID && 0 < myTeamTID;
        }
        else
        {
            awayTeamUI.ApplyReady();
            homeTeamUI.ApplyReady();
            button_Play.interactable = 0 < opponentTeamTID && 0 < myTeamTID && (false == quickMatchMgr.isOpponentReady || false == quickMatchMgr.isMyReady);

            // For example, with both teams set, isMyReady true and isOpponentReady false, the
            // button stays enabled and slot 34 switches to 920014.
            if ((0 < opponentTeamTID && quickMatchMgr.isMyReady && button_Play.interactable))
            {
                Unit.UnitStringUI.Set(stringUIs, 34, 920014);
            }
            else
            {
                Unit.UnitStringUI.Set(stringUIs, 34, 920056);
            }

            if (quickMatchMgr.isOpponentReady && quickMatchMgr.isMyReady)
            {
                remainTime = QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.READY_TIME);
                UIUtil.SetText(text_PlayTimer, remainTime.ToString());
            }
        }
    }

    #endregion UI Update

    #region Event

    /// <summary>
    /// In AI mode the side is flipped locally before the owner is told. In Random mode the request
    /// goes to the owner only. In Friend mode only the sound plays.
    /// </summary>
    public void OnClickChangedField()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if(playMode == QuickMatchMode.VS_AI)
        {
            if (myTeamField == FieldType.Away)
            {
                SetMyField(FieldType.Home);
            }
            else
            {
                SetMyField(FieldType.Away);
            }

            if (null != onClickChangedFieldSetting)
            {
                onClickChangedFieldSetting();
            }
        }
        else if(playMode == QuickMatchMode.VS_Random)
        {
            if(null != onClickChangedField)
            {
                onClickChangedField();
            }
        }
    }

    public void OnClickRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickRecord)
        {
            onClickRecord();
        }
    }

    /// <summary>
    /// Blocked with a message while searching or starting a match, and with a different message
    /// when the player has no team yet.
    /// </summary>
    public void OnClickUniform()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (qmState == QuickMatch.QuickMatchState.Random_Search || qmState == QuickMatch.QuickMatchState.Friend_MatchStart || qmState == QuickMatch.QuickMatchState.Random_MatchStart)
        {
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991079), 0.0f);
        }
        else if (Singleton<QuickMatchManager>.Inst.MyTeamTID == 0)
        {
            MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991106), 0.0f);
        }
        else
        {
            if (null != onClickUniform)
            {
                onClickUniform();
            }
        }
    }

    /// <summary>
    /// Against human opponents, a tap is ignored during a match-start countdown and answered with a
    /// message while searching. In every other case, including AI mode, onClickOption is raised.
    /// </summary>
    public void OnClickOption()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (playMode == QuickMatchMode.VS_Random || playMode == QuickMatchMode.VS_Friend)
        {
            if( qmState == QuickMatch.QuickMatchState.Random_MatchStart || qmState == QuickMatch.QuickMatchState.Friend_MatchStart )
            {
                return;
            }
            else if(qmState == QuickMatch.QuickMatchState.Random_Search)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991079), 0.0f);
                return;
            }
        }
        {
            if (null != onClickOption)
            {
                onClickOption();
            }
        }
    }

    /// <summary>
    /// Against human opponents, a tap on the other side's panel returns silently, and a tap while
    /// ready or searching shows a message. chooseTeam is set before the event so the popup that
    /// hides this screen does not unwind the match.
    /// </summary>
    public void OnClickChooseTeam_A()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (playMode != QuickMatchMode.VS_AI)
        {
            if (myTeamField == FieldType.Home)
            {
                return;
            }

            if (quickMatchMgr.isMyReady || qmState == QuickMatch.QuickMatchState.Random_Search)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991079), 0.0f);
                return;
            }
        }

        chooseTeam = true;

        if (null != onClickChooseTeam_A)
        {
            onClickChooseTeam_A();
        }
    }

    /// <summary>
    /// Mirrors OnClickChooseTeam_A, with the home side as the player's own.
    /// </summary>
    public void OnClickChooseTeam_H()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (playMode != QuickMatchMode.VS_AI)
        {
            if (myTeamField == FieldType.Away)
            {
                return;
            }

            if (quickMatchMgr.isMyReady || qmState == QuickMatch.QuickMatchState.Random_Search)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991079), 0.0f);
                return;
            }
        }

        chooseTeam = true;

        if (null != onClickChooseTeam_H)
        {
            onClickChooseTeam_H();
        }
    }

    /// <summary>
    /// Uses the same checks as the team choice but leaves chooseTeam unset, so if this screen is
    /// hidden afterwards the pending match is unwound.
    /// </summary>
    public void OnClickChooseSP_A()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (playMode != QuickMatchMode.VS_AI)
        {
            if (myTeamField == FieldType.Home)
            {
                return;
            }

            if (quickMatchMgr.isMyReady || qmState == QuickMatch.QuickMatchState.Random_Search)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991079), 0.0f);
                return;
            }
        }

        if (null != onClickChooseSP_A)
        {
            onClickChooseSP_A();
        }
    }

    /// <summary>
    /// Mirrors OnClickChooseSP_A for the home side.
    /// </summary>
    public void OnClickChooseSP_H()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (playMode != QuickMatchMode.VS_AI)
        {
            if (myTeamField == FieldType.Away)
            {
                return;
            }

            if (quickMatchMgr.isMyReady || qmState == QuickMatch.QuickMatchState.Random_Search)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991079), 0.0f);
                return;
            }
        }

        if (null != onClickChooseSP_H)
        {
            onClickChooseSP_H();
        }
    }

    /// <summary>
    /// Viewing a formation has no mode, side or ready checks.
    /// </summary>
    public void OnClickFormation_A()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickLineupView_A)
        {
            onClickLineupView_A();
        }
    }

    public void OnClickFormation_H()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickLineupView_H)
        {
            onClickLineupView_H();
        }
    }

    /// <summary>
    /// Unlike the team and pitcher choices, tapping the other side's lineup shows the message
    /// instead of returning silently.
    /// </summary>
    public void OnClickLineup_A()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        {
            if (playMode != QuickMatchMode.VS_AI)
            {
                if (myTeamField == FieldType.Home || quickMatchMgr.isMyReady || qmState == QuickMatch.QuickMatchState.Random_Search)
                {
                    MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991079), 0.0f);
                    return;
                }
            }
        }

        if (null != onClickLineup_A)
        {
            onClickLineup_A();
        }
    }

    /// <summary>
    /// Mirrors OnClickLineup_A for the home side.
    /// </summary>
    public void OnClickLineup_H()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (playMode != QuickMatchMode.VS_AI)
        {
            if (myTeamField == FieldType.Away || quickMatchMgr.isMyReady || qmState == QuickMatch.QuickMatchState.Random_Search)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991079), 0.0f);
                return;
            }
        }

        if (null != onClickLineup_H)
        {
            onClickLineup_H();
        }
    }

    public void OnClickTeamDetailInfo_A()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickTeamDetailInfo_A)
        {
            onClickTeamDetailInfo_A();
        }
    }

    public void OnClickTeamDetailInfo_H()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickTeamDetailInfo_H)
        {
            onClickTeamDetailInfo_H();
        }
    }

    public void OnAddBookmark(int teamTID)
    {
        if (null != onAddBookmark)
        {
            onAddBookmark(teamTID);
        }
    }

    public void OnDelBookmark(int teamTID)
    {
        if (null != onDelBookmark)
        {
            onDelBookmark(teamTID);
        }
    }

    /// <summary>
    /// Plays no sound, unlike the other click handlers. The view is redrawn and onChangeTeam raised
    /// only when the manager reports that the bookmark changed the team.
    /// </summary>
    public void OnClickBookmarkTeam(int index)
    {
        if (playMode != QuickMatchMode.VS_AI)
        {
            if (quickMatchMgr.isMyReady || qmState == QuickMatch.QuickMatchState.Random_Search)
            {
                MessageBoxUI.Open(MsgType.Ok, Manage.Utility.GetString(991079), 0.0f);
                return;
            }
        }

        if (quickMatchMgr.SetMyTeamByBookmark(index))
        {
            ApplyMyTeam();
            ApplyBookmarkList();

            if (null != onChangeTeam)
            {
                onChangeTeam();
            }
        }
    }

    /// <summary>
    /// An index that resolves to an ID below 1 has no team behind it, so only the bookmark list is
    /// redrawn.
    /// </summary>
    public void OnClickDelBookmark(int index)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        int teamTID = quickMatchMgr.GetBookmarkTeamTID(index);

        if (teamTID < 1)
        {
            ApplyBookmarkList();
            return;
        }

        if (null != onDelBookmark)
        {
            onDelBookmark(teamTID);
        }
    }


    /// <summary>
    /// The delay is loaded before the event is raised. Update counts it down only while the state
    /// is Random_Search, which this class reads but never sets.
    /// </summary>
    public void OnClickVersusRandom()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        remainTime = QuickMatchCommonDefineTBL.GetData(QuickMatchCommonDefineData.MATCHING_DELAY_TIME);
        if (null != onClickVersusRandom)
        {
            onClickVersusRandom();
        }
    }

    public void OnClickVersusFriend()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickVersusFriend)
        {
            onClickVersusFriend();
        }
    }

    /// <summary>
    /// The state and timer are reset before the event is raised. Clear and SetActive also call this
    /// handler, and it is wired as the away panel's cancel.
    /// </summary>
    public void OnClickCancel_RandomMatching()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        qmState = QuickMatch.QuickMatchState.Random;
        remainTime = 0.0f;

        if (null != onClickRandomCancel)
        {
            onClickRandomCancel();
        }
    }

    /// <summary>
    /// The button is disabled first so a second tap cannot raise onClickPlay again until ApplyReady
    /// re-enables it.
    /// </summary>
    public void OnClickPlay()
    {
        AppSound.PlayUISound(UIEffectSound.GameStart);

        button_Play.interactable = false;

        if(null != onClickPlay)
        {
            onClickPlay();
        }
    }

    #endregion Event
}
