/*
 * Builds and owns the pre-match, lineup, result and top and bottom bar screens. It loads each
 * screen into a fixed manager slot and collects the ones that react to game states. Every state
 * requests that the manager be shown, and the state callbacks it receives are passed on to the
 * collected screens.
 */
using UnityEngine;

public class MatchGamePlayUI : UIManager, Match.IGameStateUI
{
    [HideInInspector] public GameMatchStartUI matchStartUI { get; private set; }
    [HideInInspector] public GameStadiumInfoUI stadiumInfoUI { get; private set; }
    [HideInInspector] public GameCasterInfoUI casterInfoUI { get; private set; }
    [HideInInspector] public GameWeatherInfoUI weatherInfoUI { get; private set; }
    [HideInInspector] public GamePreviousInfoUI previousInfoUI { get; private set; }
    [HideInInspector] public GameDefLineupUI defenseLineupUI { get; private set; }
    [HideInInspector] public GameOffLineupUI offenseLineupUI { get; private set; }
    [HideInInspector] public GameMatchResultUI resultUI { get; private set; }
    [HideInInspector] public GameTopUI topUI { get; private set; }
    [HideInInspector] public GameBottomUI bottomUI { get; private set; }
    private Match.GameStateUI stateUIs { get; set; }

    /// <summary>
    /// Slot indices for the screens; Max, which is 10, sets the slot count given to NewBases.
    /// </summary>
    private enum MatchUI
    {
        MatchStart = 0,
        StadiumInfo,
        CasterInfo,
        WeatherInfo,
        PreviousInfo,
        DefenceLineup,
        OffenceLineup,
        GameResult,
        Top,
        Bottom,

        Max,
    }

    public override void Init()
    {
        // Created before the loads so that LoadUI can register into it.
        stateUIs = new Match.GameStateUI();

        NewBases((int)MatchUI.Max);
        base.Init();        

        matchStartUI = LoadUI<GameMatchStartUI>(MatchUI.MatchStart, "MatchStartUI");
        stadiumInfoUI = LoadUI<GameStadiumInfoUI>(MatchUI.StadiumInfo, "StadiumInfoUI");
        casterInfoUI = LoadUI<GameCasterInfoUI>(MatchUI.CasterInfo, "CasterInfoUI");
        weatherInfoUI = LoadUI<GameWeatherInfoUI>(MatchUI.WeatherInfo, "WeatherInfoUI");
        previousInfoUI = LoadUI<GamePreviousInfoUI>(MatchUI.PreviousInfo, "PrevMatchUI");
        defenseLineupUI = LoadUI<GameDefLineupUI>(MatchUI.DefenceLineup, "DefenseLineupUI");
        offenseLineupUI = LoadUI<GameOffLineupUI>(MatchUI.OffenceLineup, "OffenseLineupUI");
        resultUI = LoadUI<GameMatchResultUI>(MatchUI.GameResult, "GameResultUI");
        topUI = LoadUI<GameTopUI>(MatchUI.Top, "GameTopUI");
        bottomUI = LoadUI<GameBottomUI>(MatchUI.Bottom, "GameBottomUI");
    }
    /// <summary>
    /// stateUIs is used here without a null check, so Clear expects Init to have run first and must
    /// not run twice.
    /// </summary>
    public override void Clear()
    {  
        matchStartUI = null;
        stadiumInfoUI = null;
        casterInfoUI = null;
        weatherInfoUI = null;
        previousInfoUI = null;
        defenseLineupUI = null;
        offenseLineupUI = null;
        bottomUI = null;
        stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }
    public void Update()
    {
    }
    /// <summary>
    /// Loads the screen at path into its slot, then registers an IGameStateUI component if the
    /// loaded object has one. A null result is returned unregistered.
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

    public void OnEnter(Match.GameStateType state)
    {   
        SetActive(state);
        if (!isActive)
            return;

        if (null != stateUIs)
        {
            stateUIs.OnEnter(state);
        }
    }

    /// <summary>
    /// Updates and exits are forwarded without the visibility check that OnEnter applies.
    /// </summary>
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
        // The state is ignored; every state asks for the manager to be visible.
        bool bActive = true;
        SetActive(bActive);
    }
}
