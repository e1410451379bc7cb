/*
 * Builds and owns the in-match overlay screens, loading each into a fixed manager slot and
 * collecting the ones that react to game states. Game-state callbacks pass through SetActive
 * first. The whole set is shown only for manual, view or highlight games, and OnEnter reaches the
 * children only when the set is shown; OnUpdate and OnExit are forwarded regardless. The menu's
 * time and player-change actions go to the match's game interface: a time call opens the pause
 * popup and pauses offline play.
 */
using UnityEngine;
using Match;

public class MatchActionPlayUI : UIManager, Match.IGameStateUI
{
    /// <summary>
    /// Slot indices for the managed screens. Max is the slot count, 17, and is passed to NewBases,
    /// so a new screen needs its entry placed before Max.
    /// </summary>
    private enum MatchUI
    {
        PausePopup = 0,
        _menu,
        _board,
        GetScore,
        PitcherAdmission,
        BatterAdmission,
        MissionInfo,
        _HighlightInning,
        InningChange,
        _playerInfo,
        HitResult,
        Timer,
        Message,
        PlayerChange,
        PitcherChange,
        RunnerChange,
        Alarm,
        Max,
    }

    [HideInInspector] public GameMenuUI _MenuUI { get; private set; }
    [HideInInspector] public GameBoardUI _BoardUI { get; private set; }
    [HideInInspector] public GameGetScoreUI getScoreUI { get; private set; }
    [HideInInspector] public GamePitcherAdmissionUI pitcherAdmissionUI { get; private set; }
    [HideInInspector] public GameBatterAdmissionUI batterAdmissionUI { get; private set; }
    [HideInInspector] public MissionGamePlayListUI missionGamePlayUI { get; private set; }
    [HideInInspector] public GameHighlightInningUI highlightInningUI { get; private set; }
    [HideInInspector] public GameInningChangeUI inningChangeUI { get; private set; }    
    [HideInInspector] public PlayerInfoUI _infoUI { get; private set; }
    [HideInInspector] public MatchHitResultUI hitResultUI { get; private set; }   
    [HideInInspector] public NetMatchTimerUI timerUI { get; private set; }
    [HideInInspector] public MatchMessageUI messageUI { get; private set; }
    [HideInInspector] public MatchPausePopupUI pausePopupUI { get; private set; }
    [HideInInspector] public GamePlayerChangeUI changeUI { get; private set; }    
    [HideInInspector] public GamePitcherChangeUI pitcherChangeUI { get; private set; }
    [HideInInspector] public GameRunnerChangeUI runnerChangeUI { get; private set; }
    [HideInInspector] public GameAlarmUI alarmUI { get; private set; }
    private Match.GameStateUI stateUIs { get; set; }

    #region 매치 인터페이스 시스템
    private Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }
    private Match.GameInterface gameInterface
    {
        get { return Match.Instance.gameInterface;  }
    }
    #endregion
    public override void Init()
    {
        // The collector is created before any LoadUI call, since LoadUI registers state-aware
        // screens into it.
        stateUIs = new Match.GameStateUI();

        // Slots are allocated before base.Init and before the loads that fill them.
        NewBases((int)MatchUI.Max);

        base.Init();        

        _MenuUI = LoadUI<GameMenuUI>(MatchUI._menu, "GameMenuUI");
        _BoardUI = LoadUI<GameBoardUI>(MatchUI._board, "GameBoardUI");
        getScoreUI = LoadUI<GameGetScoreUI>(MatchUI.GetScore, "GameScoreUI");
        pitcherAdmissionUI = LoadUI<GamePitcherAdmissionUI>(MatchUI.PitcherAdmission, "GamePitcherAdmissionUI");
        batterAdmissionUI = LoadUI<GameBatterAdmissionUI>(MatchUI.BatterAdmission, "GameBatterAdmissionUI");
        missionGamePlayUI = LoadUI<MissionGamePlayListUI>(MatchUI.MissionInfo, "MissionGamePlayListUI");
        highlightInningUI = LoadUI<GameHighlightInningUI>(MatchUI._HighlightInning, "GameHighlightInningUI");
        inningChangeUI = LoadUI<GameInningChangeUI>(MatchUI.InningChange, "GameInningChangeUI");
        _infoUI = LoadUI<PlayerInfoUI>(MatchUI._playerInfo, "PlayerInfoUI");
        hitResultUI = LoadUI<MatchHitResultUI>(MatchUI.HitResult, "MatchHitResultUI");       
        timerUI = LoadUI<NetMatchTimerUI>(MatchUI.Timer, "NetMatchTimerUI");
        messageUI = LoadUI<MatchMessageUI>(MatchUI.Message, "MatchMessageUI");
        pausePopupUI = LoadUI<MatchPausePopupUI>(MatchUI.PausePopup, "MatchPausePopupUI");
        changeUI = LoadUI<GamePlayerChangeUI>(MatchUI.PlayerChange, "GamePlayerChangeUI");
        pitcherChangeUI = LoadUI<GamePitcherChangeUI>(MatchUI.PitcherChange, "GamePitcherChangeUI");
        runnerChangeUI = LoadUI<GameRunnerChangeUI>(MatchUI.RunnerChange, "GameRunnerChangeUI");
        alarmUI = LoadUI<GameAlarmUI>(MatchUI.Alarm, "GameAlarmUI");

        // The menu's time button and player-change button are routed to this class.
        if (null != _MenuUI)
        {
            _MenuUI.onTime = OnTime;
            _MenuUI.onPlayerChange = OnOpenPlayerChange;
        }
    }
    public override void Clear()
    {        
        // Only some screen references are dropped here; the collector is emptied and released
        // before base.Clear runs.
        pausePopupUI = null;
        hitResultUI = null;
        getScoreUI = null;
        pitcherAdmissionUI = null;
        batterAdmissionUI = null;
        inningChangeUI = null;
        alarmUI = null;
        if(null != stateUIs)
        {
            stateUIs.Clear();
            stateUIs = null;
        }

        base.Clear();
    }
    /// <summary>
    /// Loads the screen at path into its slot. When the loaded object carries an IGameStateUI
    /// component, it is registered so state callbacks reach it. A null result is returned unchanged
    /// and is not registered.
    /// </summary>
    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        var ui = Active<T>((int)type, new UIResc(path), null, true, false);
        if (null != stateUIs)
        {
            var stateUI = null != ui ? ui.GetComponent<Match.IGameStateUI>() : null;
            if (null != stateUI)
            {
                stateUIs.Add(stateUI);
            }
        }
        return ui;
    }
        
    private void OnChangeManual()
    {
        gameInterface.OnManualMode();
    }
    private void OnChangeView()
    {
        gameInterface.OnViewMode();
    }
    /// <summary>
    /// The popup is shown in every mode, but the game is paused only when the match is not a
    /// network game, so the argument is always true at that call.
    /// </summary>
    private void OnTime()
    {
        if(null != pausePopupUI)
        {
            pausePopupUI.SetActive(true);
        }

        if (Match.Instance.isNetworkGame == false)
            gameInterface.OnPause(Match.Instance.isNetworkGame == false);
    }
    /// <summary>
    /// Overload for callers that pass an argument array; the arguments are ignored.
    /// </summary>
    private void OnTime(object[] args)
    {
        OnTime();
    }
    private void OnChangeCamera()
    {
    }
    private void OnOpenConfig()
    {

    }

    private void OnOpenPlayerChange()
    {
        gameInterface.OnChangePlayer();
    }

    /// <summary>
    /// After cancelling, a valid local game shows the pause popup again and puts the state back to
    /// Ready2Hit.
    /// </summary>
    private void OnClosePlayerChange()
    {
        gameInterface.OnChangePlayerCancel();

        if (Match.Instance.MatchInfo.isValid && Match.Instance.MatchInfo.isLocalGame)
        {
            OnTime();
            Match.Instance.MatchInfo.gameState = Match.GameStateType.Ready2Hit;
        }
    }


    #region Sound
    public void OnClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
    }
    public void OnClickCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);
    }
    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
    }
    /// <summary>
    /// Plays through the match's sound call rather than the UI sound call the other handlers use.
    /// </summary>
    public void OnTimeSound()
    {
        Match.Instance.PlaySound(EffectSoundType.CallTime);
    }
    #endregion

    public void OnEnter(Match.GameStateType state)
    {
        SetActive(state);
        // When the manager is hidden, its screens get no OnEnter for this state.
        if (!isActive)
            return;

        if (null != stateUIs)
        {
            stateUIs.OnEnter(state);
        }
    }

    public void OnUpdate(Match.GameStateType state)
    {
        if (null != stateUIs)
        {
            stateUIs.OnUpdate(state);
        }
    }

    public void OnExit(Match.GameStateType state)
    {
        if (null != stateUIs)
        {
            stateUIs.OnExit(state);
        }
    }

    public void SetActive(Match.GameStateType state)
    {
        // The state argument is ignored; visibility depends only on the match mode flags.
        bool bActive = (Match.Instance.MatchInfo.isManualGame || Match.Instance.MatchInfo.isViewGame || Match.Instance.MatchInfo.isHighlightGame);
        SetActive(bActive);
    }
}
