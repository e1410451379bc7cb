/*
 * Container for the defending side's in-match panels. It loads the throw control, minimap and
 * steal panels into numbered slots and relays game-state events to each loaded panel that
 * implements IGameStateUI. Its own visibility follows the state, while each child still receives
 * OnEnter, OnUpdate and OnExit and decides its own visibility.
 */
using UnityEngine;
using Unit;
using Manage;
using Match;

public class MatchDefenderUI : UIManager, Match.IGameStateUI
{
    private enum MatchUI
    {
        HoldControl = 0,
        ThrowControl,
        Minimap,
        StealThrow,
        HoldMessage,
        Max,
    }

    [HideInInspector]
    public DefenserControlUI throwCtrlUI { get; private set; }
    [HideInInspector]
    public MiniMapUI minimapUI { get; private set; }
    [HideInInspector]
    public StealStateUI stealUI { get; private set; }

    //수비 Ui
    GameStateUI stateUIs { get; set; }
    GameInterface gameInterface { get { return Match.Instance.gameInterface; } }

    public override void Init()
    {
        // This has to exist before the LoadUI calls below, because LoadUI registers a panel only
        // when stateUIs is set.
        stateUIs = new GameStateUI();

        // Sizes the slot table to MatchUI.Max before the base initializes.
        NewBases((int)MatchUI.Max);
        base.Init();

        throwCtrlUI = LoadUI<DefenserControlUI>(MatchUI.ThrowControl, "DefenserControlUI");
        minimapUI = this.LoadUI<MiniMapUI>(MatchUI.Minimap, "MinimapUI");
        stealUI = LoadUI<StealStateUI>(MatchUI.StealThrow, "StealStateUI");
    }

    public override void Clear()
    {
        if (stateUIs != null)
        {
            stateUIs.Clear();
            stateUIs = null;
        }
        throwCtrlUI = null;
        minimapUI = null;
        stealUI = null;

        base.Clear();
    }

    #region UI 로딩
    /// <summary>
    /// Activates the resource in the enum's slot and registers its IGameStateUI component so it
    /// gets state events; if the load returns null, nothing is registered.
    /// </summary>
    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        T rt = Active<T>((int)type, new UIResc(path));
        if (stateUIs != null)
        {
            IGameStateUI ui = rt != null ? rt.GetComponent<IGameStateUI>() : null;
            if (ui != null)
                stateUIs.Add(ui);
        }

        return rt;
    }
    #endregion

    public void OnEnter(GameStateType state)
    {
        SetActive(state);
        if (stateUIs != null)
            stateUIs.OnEnter(state);
    }
    public void OnUpdate(GameStateType state)
    {
        if (stateUIs != null)
            stateUIs.OnUpdate(state);
    }
    public void OnExit(GameStateType state)
    {
        if (stateUIs != null)
            stateUIs.OnExit(state);
    }

    /// <summary>
    /// The listed states show the container when my team is defending or the game is a highlight.
    /// Any other state, including BatterAdmission and ThrowRelease, hides it.
    /// </summary>
    public void SetActive(GameStateType state)
    {
        bool bActive = false;
        switch (state)
        {
            case GameStateType.Ready2Hit:
            case GameStateType.ThrowWait:
            case GameStateType.ThrowStart:
            case GameStateType.Throw:
            case GameStateType.Hit:
            case GameStateType.ThrowEnd:
            case GameStateType.Hold:
            case GameStateType.ControlEnd:
            case GameStateType.TurnEnd:
                bActive = Match.Instance.defenseTeam.isMyTeam || Match.Instance.MatchInfo.isHighlightGame;
                break;
            case GameStateType.Control:
                bActive = Match.Instance.defenseTeam.isMyTeam|| Match.Instance.MatchInfo.isHighlightGame;
                break;
        }
        base.SetActive(bActive);
    }
}
