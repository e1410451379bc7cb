/*
 * Drives the in-match control menu at the bottom centre of the screen: highlight and manual play,
 * view changes, player change and pause. Init shows the pause counter only in network games and
 * calls Apply, which picks which controlList slots are visible from the game mode, sub-mode and
 * play module. Each game-state entry first sets the panel's visibility; if the panel is visible it
 * then updates the player-change button, the toggle interactability and the pause counter text.
 * The toggle callbacks forward mode switches to Match.Instance.gameInterface and re-run
 * SetDisableMenu_Toggle so the two play-type toggles stay consistent.
 */
using UnityEngine;
using UnityEngine.UI;
using Match;

/// <summary>
/// GameMenuUI.
/// 인게임 매뉴 UI. 중앙 하단에 존재.
/// 
/// 하이라이트 플레이 - 수동 조작으로 변경.
/// 수동 조작 - 하이라이트 플레이로 변경.
/// 시점 변경 1,2,3
/// 플레이어 변경.(번트 외 사용 불가시 비활성)
/// 일시 정지
/// </summary>
public class GameMenuUI : UIBase, IGameStateUI
{
    /// <summary>
    /// Slot indices used for both controlList and tg_playTypeChange, so both arrays must follow
    /// this order; S2_view is index 3, so tg_playTypeChange needs at least four entries.
    /// </summary>
    public enum slot : int
    {
        S1_highlight = 0,
        S1_action   ,
        S2_action   ,
        S2_view     ,
        S3_playerchange ,
        S4_pause    ,

        max         ,
    }

    /// <summary>
    /// Control roots indexed by slot; Apply only toggles them and never reads their state.
    /// </summary>
    public GameObject[] controlList;

    /// <summary>
    /// 상하단 플레이 선택( 게임 플레이, 하이라이트 플레이 )
    /// </summary>
    public Toggle[] tg_playTypeChange;
    public Button btnPlayerChange;

    public CommonControlItemUI button_Camera;

    public Text text_PauseCount;

    [SerializeField]
    private Toggle toggle_Highlight;
    [SerializeField]
    private Text text_HighlightING;

    [SerializeField]
    private Text text_ViewING;

    /// <summary>
    /// Read on every access, so it always follows the current Match instance rather than a cached
    /// reference.
    /// </summary>
    private GameInterface gameInterface
    { 
        get
        {
            return Match.Instance.gameInterface;
        }
    }

    //setting
    private int pauseCount
    {
        // Returns the away team's count when the away team is the local player's, otherwise the
        // home team's; with the away team being mine and holding 2, this yields 2.
        get { return (!Match.Instance.awayTeam.isMyTeam) ? Match.Instance.homeTeam.pauseCount : Match.Instance.awayTeam.pauseCount; }
    }

    private int maxPauseCount
    {
        // Looked up from IngameCommonTBL with the VsUser_SubstituteCount key on every read, so it
        // tracks the table rather than a stored value.
        get { return IngameCommonTBL.GetData(IngameCommonData.VsUser_SubstituteCount); }
    }

    private PlayModuleType currModule
    {
        get { return Match.Instance.playModuleType; }
    }

    /// <summary>
    /// Raised by OnOption and therefore also by Shuts; it is left unassigned here and must be
    /// supplied by the owner.
    /// </summary>
    public System.Action onTime { get; set; }
    public System.Action onPlayerChange { get; set; }

    //== UI
    public override void Init()
    {
        base.Init();

        ///< 상대편 선수 교체 수 표기 
        UIUtil.SetActive(text_PauseCount, Match.Instance.gameMgr.isNetworkGame);

        // Apply runs after base.Init so that slot visibility is set once the base panel is
        // initialised.
        Apply();
    }

    public override bool Shuts()
    {
        // Closing this UI is routed to the pause callback, and returning true reports the close as
        // handled.
        OnOption();
        return true;
    }

    /// <summary>
    /// 컨트롤 UI 활성화 설정.
    /// </summary>
    public void Apply()
    {
        // Modes and sub-modes without a case leave every slot as it was, so slot defaults come
        // from the scene setup.
        switch(GameData.matchMode)
        {
            case GameMode.QuickMatch:
            case GameMode.League:

                UIUtil.SetActive(controlList[(int)slot.S1_highlight], false);
                UIUtil.SetActive(controlList[(int)slot.S1_action]  , false);
                UIUtil.SetActive(controlList[(int)slot.S2_action]  , false);
                UIUtil.SetActive(controlList[(int)slot.S2_view]    , true);
                UIUtil.SetActive(controlList[(int)slot.S3_playerchange],    true);
                UIUtil.SetActive(controlList[(int)slot.S4_pause]      , true);
                break;
            case GameMode.Challenge:

                // Only the two home-run-race and two extra-inning sub-modes are handled; other
                // Challenge sub-modes change no slot.
                switch(GameData.matchSubMode)
                {
                    case GameSubMode.Challenge_Daily_HomerunRace:
                    case GameSubMode.Challenge_Weekly_HomerunRace:
                        UIUtil.SetActive(controlList[(int)slot.S1_highlight], false);
                        UIUtil.SetActive(controlList[(int)slot.S1_action]  , false);
                        UIUtil.SetActive(controlList[(int)slot.S2_action]  , false);
                        UIUtil.SetActive(controlList[(int)slot.S2_view]    , false);
                        UIUtil.SetActive(controlList[(int)slot.S3_playerchange],    false);
                        UIUtil.SetActive(controlList[(int)slot.S4_pause]      , true);
                        break;
                    case GameSubMode.Challenge_Daily_ExInning:
                    case GameSubMode.Challenge_Weekly_ExInning:
                        UIUtil.SetActive(controlList[(int)slot.S1_highlight], false);
                        UIUtil.SetActive(controlList[(int)slot.S1_action]  , false);
                        UIUtil.SetActive(controlList[(int)slot.S2_action]  , false);
                        UIUtil.SetActive(controlList[(int)slot.S2_view]    , false);
                        UIUtil.SetActive(controlList[(int)slot.S3_playerchange],    true);
                        UIUtil.SetActive(controlList[(int)slot.S4_pause]      , true);
                        break;
                }
            break;
            case GameMode.EventMatch:

                UIUtil.SetActive(controlList[(int)slot.S1_highlight], false);
                UIUtil.SetActive(controlList[(int)slot.S1_action]  , false);
                UIUtil.SetActive(controlList[(int)slot.S2_action]  , false);
                UIUtil.SetActive(controlList[(int)slot.S2_view]    , false);
                UIUtil.SetActive(controlList[(int)slot.S3_playerchange],    true);
                UIUtil.SetActive(controlList[(int)slot.S4_pause]      , true);
                break;
            case GameMode.MyClub:
                // MyClub splits the work: the sub-mode sets the highlight and action slots and
                // pause, then the module switch below decides view and player change.
                switch(GameData.matchSubMode)
                {
                    case GameSubMode.MyClub_Season:
                        UIUtil.SetActive(controlList[(int)slot.S1_highlight], true);
                        UIUtil.SetActive(controlList[(int)slot.S1_action]  , false);
                        UIUtil.SetActive(controlList[(int)slot.S2_action]  , false);
                        UIUtil.SetActive(controlList[(int)slot.S4_pause]      , true);
                        break;
                    case GameSubMode.MyClub_Versus:
                        UIUtil.SetActive(controlList[(int)slot.S1_highlight], false);
                        UIUtil.SetActive(controlList[(int)slot.S1_action]  , false);
                        UIUtil.SetActive(controlList[(int)slot.S2_action]  , false);
                        UIUtil.SetActive(controlList[(int)slot.S4_pause]      , true);
                        break;
                }

                // This runs after the sub-mode switch and overrides it: in a highlight module,
                // MyClub_Season's S1_highlight=true is turned back off.
                switch(currModule)
                {
                    case PlayModuleType.NetHighlight:
                    case PlayModuleType.SingleHighlight:
                        UIUtil.SetActive(controlList[(int)slot.S1_highlight], false);
                        UIUtil.SetActive(controlList[(int)slot.S2_view]    , false);
                        UIUtil.SetActive(controlList[(int)slot.S3_playerchange],    false);
                        break;
                    default:
                        UIUtil.SetActive(controlList[(int)slot.S2_view]    , true);
                        UIUtil.SetActive(controlList[(int)slot.S3_playerchange],    true);
                        break;
                }
            break;
        }
    }

    public void SetPauseCount()
    {
        // Shows remaining against maximum, e.g. pauseCount 1 and maxPauseCount 3 give "(1/3)".
        UIUtil.SetText(text_PauseCount, string.Format("({0}/{1})", pauseCount, maxPauseCount));
    }

    //== Callback
    public void OnToggle_PlayModeChange( Toggle toggle )
    {
        // 하이라이트 자동 플레이
        if ( this.tg_playTypeChange[ (int)slot.S1_action ] == toggle )
        {
            // Turning the action toggle on during a highlight module only shows the in-progress
            // label; in other modules it asks the player to confirm through the alarm UI.
            if ( toggle.isOn )
            {
                switch(currModule)
                {
                    case PlayModuleType.SingleHighlight:
                    case PlayModuleType.NetHighlight:
                        UIUtil.SetActive(text_HighlightING, toggle.isOn);
                        break;
                    default:
                        GamePlaySceneUI gamePlaySceneUI = MainUI.GetUI<GamePlaySceneUI>( UI.GamePlayScene );
                        // Every link of the chain is checked, so without the scene UI no prompt
                        // appears and the mode does not change.
                        if ( null != gamePlaySceneUI && null != gamePlaySceneUI.uiActionPlay && null != gamePlaySceneUI.uiActionPlay.alarmUI)
                        {
                            // OnHighlightMode is passed as the first callback and OnManualMode as
                            // the second; the two numeric ids and 10f are handed through
                            // unchanged.
                            gamePlaySceneUI.uiActionPlay.alarmUI.Apply(OnHighlightMode, OnManualMode, 910232, 910233, 10f);
                        }
                        break;
                }
            }
            else
            {
                // Turning the toggle off hides the label and returns to manual control directly,
                // with no confirmation.
                UIUtil.SetActive(text_HighlightING, toggle.isOn);
                gameInterface.OnManualMode();
            }
        }
        // 시점 변경 1,2,3
        else if ( this.tg_playTypeChange[ (int)slot.S2_view ] == toggle )
        {
            // In EventMatch the view toggle is ignored entirely, and this early return also skips
            // SetDisableMenu_Toggle below.
            if ( Match.Instance.dataMgr.gameMode == GameMode.EventMatch ) 
                return;
            
            if ( toggle.isOn )
            {
                gameInterface.OnViewMode();

                // The module type is read after OnViewMode has been called, so the label reflects
                // whatever module is current at that point.
                switch(Match.Instance.gameMgr.curModuleType)
                {
                    case PlayModuleType.SinglePlay:
                    case PlayModuleType.NetPlay:
                        UIUtil.SetText(text_ViewING, 939068); //939068	시점 변경
                        break;
                    case PlayModuleType.SingleView:
                    case PlayModuleType.NetView:
                        UIUtil.SetText(text_ViewING, 939060); //939060	하이라이트 플레이
                        break;
                }
            }
            else
            {
                gameInterface.OnManualMode();
            }

            // The view label's visibility always follows the toggle state, whether it was switched
            // on or off.
            UIUtil.SetActive(text_ViewING, toggle.isOn);
        }

        // Runs after either toggle changes so that in SinglePlay the other toggle's
        // interactability follows this one's new state.
        SetDisableMenu_Toggle();
    }

    /// <summary>
    /// 플레이어 체인지 버튼.
    /// 타격 판정 범위가 있을 때 인식되게.
    /// 번트, 타격 판정 진행 중일 때만 활성.
    /// </summary>
    public void OnPlayerChange()
    {
        // Does nothing when no handler is assigned.
        if(onPlayerChange != null)
        {
            onPlayerChange();
        }
    }

    /// <summary>
    /// 일시정지 버튼.
    /// 기존 방식 유지.
    /// 수동 조작 중일 때만 접근이 가능.
    /// </summary>
    public void OnOption()
    {
        if(onTime != null)
        {
            onTime();
        }
    }

    public void OnCameraChange()
    {
        gameInterface.OnViewCamChange();
    }

    /// <summary>
    /// 하이라이트 시작
    /// </summary>
    public void OnHighlightMode()
    {
        // Text is set before the label is shown so it never appears with stale text.
        UIUtil.SetText(text_HighlightING, 939068); //939068	시점 변경
        UIUtil.SetActive(text_HighlightING, true);

        // Reached as the confirm callback passed to alarmUI.Apply in OnToggle_PlayModeChange.
        gameInterface.OnHighlightMode();
    }

    /// <summary>
    /// 수동하이라이트 끝
    /// </summary>
    public void OnManualMode()
    {
        // Setting isOn on a Unity Toggle raises its onValueChanged listeners when the value
        // actually changes.
        if ( null != this.toggle_Highlight )
        {
            this.toggle_Highlight.isOn = false;
        }
    }

	public void RefreshUI()
	{


        // Only updates label texts; visibility is left to the toggle handlers and OnHighlightMode.
        if(Match.Instance.gameMgr.curModuleType == PlayModuleType.SingleHighlight || Match.Instance.gameMgr.curModuleType == PlayModuleType.NetHighlight)
        {
            UIUtil.SetText(text_HighlightING, 939060); //939060	하이라이트 플레이
        }


        if(Match.Instance.gameMgr.curModuleType == PlayModuleType.SingleView || Match.Instance.gameMgr.curModuleType == PlayModuleType.NetView)
        {
            UIUtil.SetText(text_ViewING, 939060); //939060	하이라이트 플레이
        }


	}

    /// <summary>
    /// 상황 별 UI 변경
    /// </summary>
    public void OnEnter(GameStateType state)
    {
        // SetActive decides visibility from the state first, and isActive then reflects that
        // decision.
        SetActive(state);

        //비활성화면 갱신 안함.
        if (isActive == false)
            return;

        // Runs on every visible state entry because the player-change button depends on the
        // current state.
        SetDisableMenu();

        switch ( state )
        {
            case GameStateType.Ready2Hit:

                //플레이어 체인지 버튼 인식
                //다른 버튼 비활성 처리.
                SetDisableMenu_Toggle();

                // RefreshUI is called only on Ready2Hit, after the toggle interactability update.
                RefreshUI();

                break;
        }

        // The pause count text is updated on every visible state entry, not just Ready2Hit.
        SetPauseCount();
    }

    public void OnUpdate(GameStateType state)
    {
    }

    public void OnExit(GameStateType state)
    {
    }

    /// <summary>
    /// 상황별로 화면 표시 여부.
    /// 어느 정도 적용 됨.
    /// </summary>
    public void SetActive(GameStateType state)
    {
        // States with no case leave the panel hidden and do not touch the camera button.
        bool bActive = false;

        switch ( state )
        {
            case GameStateType.Ready2Hit:
            case GameStateType.ThrowRelease:
            case GameStateType.ThrowWait:
            case GameStateType.ThrowStart:
            case GameStateType.Hit:
                bActive = true;

                // The camera button appears only in SingleView or NetView modules.
                this.button_Camera.gameObject.SetActive( Match.Instance.gameMgr.curModuleType == PlayModuleType.SingleView || Match.Instance.gameMgr.curModuleType == PlayModuleType.NetView  );
                break;
            case GameStateType.Throw:
            case GameStateType.Hold:
            case GameStateType.Control:
            case GameStateType.ControlEnd:
                bActive = true;

                this.button_Camera.gameObject.SetActive( false );
                break;
        }
        
        // Calls the base overload with the computed flag, not this GameStateType overload.
        base.SetActive(bActive);
    }

    /// <summary>
    /// 퍼즈 활성/ 비활성 설정.
    /// 일시 정지로 들어간 횟 수로 비활성.
    /// </summary>
    public void SetDisableMenu()
    {
        // Despite the name, this only sets btnPlayerChange.interactable; module types without a
        // case keep it enabled in Ready2Hit.
        bool isActive = true;
        GameStateType state = Match.Instance.gameMgr.GetGameState();

        // Outside Ready2Hit the button is always disabled, whatever the module.
        if ( state != GameStateType.Ready2Hit )
        {
            isActive = false;
        }
        else
        {
            switch ( Match.Instance.gameMgr.curModuleType )
            {
                case PlayModuleType.SingleHighlight:
                case PlayModuleType.NetHighlight:
                    isActive = false;
                    break;
                case PlayModuleType.NetPlay:
                    // In network play the button needs a positive count: pauseCount 0 disables it,
                    // pauseCount 2 enables it.
                    isActive = 0 < this.pauseCount;
                    break;
                case PlayModuleType.NetView:
                    isActive = 0 < this.pauseCount;
                    break;
            }
        }

        this.btnPlayerChange.interactable = isActive;
    }

    /// <summary>
    /// 재생
    /// 시점변경
    /// 
    /// 재생 상태에서는, 재생버튼이 비활성
    /// 시점변경 상태에서는, 시점변경 버튼이 비활성
    /// </summary>
    public void SetDisableMenu_Toggle()
    {
        // Reads Match.Instance.playModuleType, the same source as currModule, while other methods
        // here switch on gameMgr.curModuleType.
        if ( Match.Instance.playModuleType == Match.PlayModuleType.NetHighlight )
        {
            this.tg_playTypeChange[ (int)slot.S1_action ].interactable = false;
            this.tg_playTypeChange[ (int)slot.S2_view   ].interactable = false;
        }	
        else if ( Match.Instance.playModuleType == Match.PlayModuleType.NetPlay )
        {
            this.tg_playTypeChange[ (int)slot.S1_action ].interactable = false;
            this.tg_playTypeChange[ (int)slot.S2_view   ].interactable = true;
        }
        else if ( Match.Instance.playModuleType == Match.PlayModuleType.NetView )
        {
            this.tg_playTypeChange[ (int)slot.S1_action ].interactable = false;
            this.tg_playTypeChange[ (int)slot.S2_view   ].interactable = true;
        }
        else if ( Match.Instance.playModuleType == Match.PlayModuleType.SingleHighlight  )
        {
            this.tg_playTypeChange[ (int)slot.S1_action ].interactable = false;
            this.tg_playTypeChange[ (int)slot.S2_view   ].interactable = false;
        }
        else if ( Match.Instance.playModuleType == Match.PlayModuleType.SinglePlay  )
        {
            // In SinglePlay the two toggles lock each other out: with view on, action becomes
            // non-interactable, and view is locked while action is on.
            this.tg_playTypeChange[ (int)slot.S1_action ].interactable = !this.tg_playTypeChange[ (int)slot.S2_view ].isOn;
            this.tg_playTypeChange[ (int)slot.S2_view ].interactable = !this.tg_playTypeChange[ (int)slot.S1_action ].isOn;
        }
        else if ( Match.Instance.playModuleType == Match.PlayModuleType.SingleView )
        {
            this.tg_playTypeChange[ (int)slot.S1_action ].interactable = false;
            this.tg_playTypeChange[ (int)slot.S2_view   ].interactable = true;
        }
        else if( Match.Instance.playModuleType == Match.PlayModuleType.SingleDailyExInning ||
                 Match.Instance.playModuleType == Match.PlayModuleType.SingleWeeklyExInning    )
        {
            // Extra-inning modules also lock the highlight and S2_action entries, which are the
            // only uses of those indices here.
            this.tg_playTypeChange[ (int)slot.S1_highlight ].interactable = false;
            this.tg_playTypeChange[ (int)slot.S1_action ].interactable = false;
            this.tg_playTypeChange[ (int)slot.S2_action   ].interactable = false;
            this.tg_playTypeChange[ (int)slot.S2_view   ].interactable = false;
        }

        // This override runs after the module checks, so QuickMatch always locks the action
        // toggle.
        if( Match.Instance.dataMgr.gameMode == GameMode.QuickMatch )
        {
            this.tg_playTypeChange[ (int)slot.S1_action ].interactable = false;
        }
        
        if ( GameMode.EventMatch == Match.Instance.dataMgr.gameMode )
        {
            // EventMatch forces the view toggle off and locks it, after any module-based setting.
            this.tg_playTypeChange[ (int)slot.S2_view ].isOn = false;
            this.tg_playTypeChange[ (int)slot.S2_view ].interactable = false;
        }
    }
}
