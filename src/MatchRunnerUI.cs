using UnityEngine;

/// <summary>
/// Container for the batting side's sub-UIs; it forwards state callbacks to each loaded child.
/// </summary>
public class MatchRunnerUI : UIManager, Match.IGameStateUI
{
    #region [Enums]
    private enum MatchUI
    {
        StealControl = 0,   // 도루
        RunControl = 1,     // 진루    : 수동 혹은 자동 전환    <RunnerControlUI>
        Minimap = 2,        // 미니맵  <MiniMapUI>   
        Max,
    }
    #endregion



    #region [Properties]
    [HideInInspector]
    public RunnerControlUI runCtrlUI { get; private set; }
    [HideInInspector]
    public MiniMapUI minimapUI { get; private set; }

    /// <summary>
    /// 상태가 변경될때 모든 하위 UI가 상태변경 Callback을 받아야 하기 때문에, 각 하위 UI(MonoBehaviour)들을 상태변경을 받을 수 있도록 
    /// 리스트업하는 List를 생성
    /// </summary>
    private Match.GameStateUI stateUIs { get; set; }
    private Match.GameInterface gameInterface { get { return Match.Instance.gameInterface; } }
    #endregion

    #region [Public methods]
    public override void Init()
    {
        // StateUIs : 상태가 변경될때 모든 하위 UI가 상태변경 Callback을 받아야 하기 때문에,
        //       각 하위 UI(MonoBehaviour)들을 상태변경을 받을 수 있도록 리스트업하는 List를 생성
        stateUIs = new Match.GameStateUI();

        // 3개의 UI 칸을 Active 상태로 만듬, 내용물은 없는 상태
        NewBases((int)MatchUI.Max);

        base.Init();
        
        // Each loaded child is registered into stateUIs by LoadUI, so stateUIs must be created
        // before these calls.
        runCtrlUI = LoadUI<RunnerControlUI>(MatchUI.RunControl, "RunnerControlUI");        
        minimapUI = LoadUI<MiniMapUI>(MatchUI.Minimap, "MinimapUI");
    }



    public override void Clear()
    {
        if (stateUIs != null)
        {
            stateUIs.Clear();
        }
        stateUIs = null;

        runCtrlUI = null;
        minimapUI = null;

        base.Clear();
    }
    #endregion

    #region [Private methods]
    /// <summary>
    /// The slot is activated from the named resource, and the child is registered for state
    /// callbacks only if it implements IGameStateUI.
    /// </summary>
    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        T ui = Active<T>((int)type, new UIResc(path), null);
        if (stateUIs != null)
        {
            Match.IGameStateUI stateUI = (ui != null) ? ui.GetComponent<Match.IGameStateUI>() : null;
            if (stateUI != null)
            {
                stateUIs.Add(stateUI);
            }
        }

        return ui;
    }
    #endregion

    #region [Interface]
    public void OnEnter(Match.GameStateType state)
    {
        // 활성화 : 상태
        SetActive(state);

        // 하위 구성 요소에서 OnEnter를 가지고 있으면 어떤 상태에서 OnEnter 함수 Callback을 받으면 모두 실행함
        if (stateUIs != null)
        {
            stateUIs.OnEnter(state);
        }
    }

    public void OnUpdate(Match.GameStateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnUpdate(state);
        }
    }


    public void OnExit(Match.GameStateType state)
    {
        if (stateUIs != null)
        {
            stateUIs.OnExit(state);
        }
    }

    /// <summary>
    /// Visible only while the local team bats, across the listed states; in every other state it
    /// hides.
    /// </summary>
    public void SetActive(Match.GameStateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case Match.GameStateType.Ready2Hit:
            case Match.GameStateType.ThrowWait:
            case Match.GameStateType.ThrowStart:
            case Match.GameStateType.Throw:
            case Match.GameStateType.Hit:
            case Match.GameStateType.ThrowEnd:
            case Match.GameStateType.Control:
            case Match.GameStateType.ControlEnd:
            case Match.GameStateType.TurnEnd:
                // 공격팀일 때
                isActive = Match.Instance.attackTeam.isMyTeam;
                break;
        }

        SetActive(isActive);
    }
    #endregion
}
