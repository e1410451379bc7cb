/*
 * Pitcher-side UI manager, visible only while the local player is on defence. Init loads each
 * sub-UI into its own slot, registers any that implement IGameStateUI with a GameStateUI
 * collection, and wires joystick, hot/cold zone, ball and pitch-select callbacks. Game-state
 * events arrive through OnEnter, OnUpdate and OnExit and are forwarded to the registered sub-UIs.
 * Pitch commands take the aim point from the throw-point UI and the pitch type from the control
 * UI, falling back to the strike-zone centre and Pitch01, and go to Match.Instance.gameInterface.
 */
using UnityEngine;
using Match;

public class MatchPitcherUI : UIManager, IGameStateUI
{
    /// <summary>
    /// Starts at Max; OnSelectPitch and OnCatcherLead overwrite it, while the OnPitch methods read
    /// the control UI's selection instead of this field.
    /// </summary>
    private PitchType pitchType = PitchType.Max;

    [HideInInspector]
    public JoyStickUI joystickUI        { get; private set; }
    [HideInInspector]
    public StrikeZoneUI strikeZoneUI    { get; private set; }
    [HideInInspector]
    public BallCompetenceUI competenceUI{ get; private set; }
    [HideInInspector]
    public HotColdZoneUI hotColdZoneUI  { get; private set; }
    [HideInInspector]
    public PitchThrowPointUI pitchThrowPointUI  { get; private set; }
    [HideInInspector]
    public PitchPointUI pitchPointUI    { get; private set; }
    [HideInInspector]
    public PitcherControlUI pitcherControlUI    { get; private set; }
    [HideInInspector]
    public MissionGamePlayInfoUI missionGamePlayInfoUI { get; private set; }

    /// <summary>
    /// The control buttons are fixed slots of pitcherControlUI.item_function: 0–2 hold bases, 4
    /// catcher lead, 5 balls, 6 pitch. Each returns null when pitcherControlUI is missing.
    /// </summary>
    public CommonControlItemUI button_Balls { get { return (pitcherControlUI) ? pitcherControlUI.item_function[5] : null; } }
    public CommonControlItemUI button_CatcherLead { get { return (pitcherControlUI) ? pitcherControlUI.item_function[4] : null; } }
    public CommonControlItemUI button_Hold1B { get { return (pitcherControlUI) ? pitcherControlUI.item_function[0] : null; } }
    public CommonControlItemUI button_Hold2B { get { return (pitcherControlUI) ? pitcherControlUI.item_function[1] : null; } }
    public CommonControlItemUI button_Hold3B { get { return (pitcherControlUI) ? pitcherControlUI.item_function[2] : null; } }
    public CommonControlItemUI button_Pitch { get { return (pitcherControlUI) ? pitcherControlUI.item_function[6] : null; } }

    /// <summary>
    /// Holds the sub-UIs that receive forwarded state events; it is created in Init and released in
    /// Clear.
    /// </summary>
    private GameStateUI stateUIs { get; set; }

    private GameInterface gameInterface
    { 
        get
        {
            return Match.Instance.gameInterface;
        }
    }

    /// <summary>
    /// The getter reads Match.Instance.MatchInfo while the setter writes through
    /// GameSetting.UpdateSetting, so a value just set is read back from MatchInfo, not from the
    /// setting call.
    /// </summary>
    public bool isCatcherLead
    {
        get
        {
            return Match.Instance.MatchInfo.isCatcherLead;
        }
        set
        {
            GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, value);
        }
    }

    /// <summary>
    /// Hot/cold zone values of the current defending pitcher, fetched on each read so a pitching
    /// change is picked up.
    /// </summary>
    private float[] hcPoint { get { return Match.Instance.defenseTeam.pitcher.playerBase.hotColdZone; } }
    private float[] plPoint { get { return Match.Instance.defenseTeam.pitcher.playerBase.pitchLocation; } }

    //=== Init
    public override void Init()
    {
        // Must exist before the LoadUI calls, because LoadUI registers state listeners only when
        // stateUIs is non-null.
        stateUIs = new GameStateUI();
        NewBases(13);
        base.Init();

        // Each LoadUI call both activates the sub-UI in its PitcherUI_Type slot and registers it
        // for state events if it implements IGameStateUI.
        joystickUI          = LoadUI<JoyStickUI>(PitcherUI_Type.Joystick     , "JoyStickUI");
        strikeZoneUI        = LoadUI<StrikeZoneUI> (PitcherUI_Type.StrikeZone   , "StrikeZoneUI");
        competenceUI        = LoadUI<BallCompetenceUI>(PitcherUI_Type.Competence , "BallCompetenceUI");
        hotColdZoneUI       = LoadUI<HotColdZoneUI>(PitcherUI_Type.HotColdZone  , "HotColdZoneUI");
        pitchThrowPointUI   = LoadUI<PitchThrowPointUI>(PitcherUI_Type.PitchingPoint      , "PitchThrowPointUI");
        pitchPointUI        = LoadUI<PitchPointUI>(PitcherUI_Type.BallPicker      , "PitchPointUI");
        pitcherControlUI    = LoadUI<PitcherControlUI>(PitcherUI_Type.ControlButton , "PitcherControlUI");
        missionGamePlayInfoUI 
                            = LoadUI<MissionGamePlayInfoUI>(PitcherUI_Type.MissionGamePlay, "MissionGamePlayInfoUI");

        if(joystickUI != null)
        {
            joystickUI.onBeginEvent = OnPressStick;
            joystickUI.onMoveEvent = OnDragStick;
            joystickUI.onEndEvent = OnReleseStick;
        }

        if(hotColdZoneUI != null)
        {
            hotColdZoneUI.onReady2HitEvent = OnReady2Hit;
        }

        // The balls button gets its click handler, its state-based visibility rule and its label
        // text in one place.
        if(button_Balls != null)
        {
            button_Balls.onClick = OnBalls;
            button_Balls.onActive = SetActive_ButtonBalls;

            button_Balls.SetText(910027); //910027	볼!
        }

        if(pitcherControlUI != null)
        {
            pitcherControlUI.onChange = OnSelectPitch;
        }
        
        // Everything starts hidden; OnEnter later shows the panel when the defending team is the
        // local player's.
        SetActiveAll(false, null);

        // This call is made after SetActiveAll and is not null-checked like the wiring above.
        pitcherControlUI.Init(this);
    }

    public override void Clear()
    {
        joystickUI = null;
        strikeZoneUI = null;
        hotColdZoneUI = null;
        pitcherControlUI = null;
        pitchThrowPointUI = null;
        pitchPointUI = null;
        missionGamePlayInfoUI = null;

        if(stateUIs != null)
        {
            // Cleared before the reference is dropped so that registered sub-UIs are removed from
            // the collection.
            stateUIs.Clear();
        }

        stateUIs = null;
        
        base.Clear();
    }

    public void Update()
    {
        // Refreshes the joystick every frame while it is loaded.
        if (joystickUI != null)
        {
            joystickUI.Refresh();
        }
    }

    private T LoadUI<T>(PitcherUI_Type type, string path) where T : UIBase
    {
        // Active<T> receives the slot number and a resource path; a null result skips registration
        // and is returned as null.
        T result = Active<T>((int)type, new UIResc(path));

        if(stateUIs != null)
        {
            IGameStateUI stateUI = (result != null) ? result.GetComponent<IGameStateUI>() : null;

            if(stateUI != null)
            {
                stateUIs.Add(stateUI);
            }
        }

        return result;
    }

    //================== Callback
    public void OnPressStick(Joystick_N.Result result)
    {
        // Press and drag both move the throw-point marker by the stick's delta.
        if (pitchThrowPointUI != null)
        {
            pitchThrowPointUI.Refresh(result.deltaPosition);
        }
    }

    public void OnDragStick(Joystick_N.Result result)
    {
        if (pitchThrowPointUI != null)
        {
            pitchThrowPointUI.Refresh(result.deltaPosition);
        }
    }

    public void OnReleseStick(Joystick_N.Result result)
    {
        // The throw point is reset only when the catcher-lead button exists, so without it the
        // marker keeps its last position.
        if(button_CatcherLead != null && pitchThrowPointUI != null)
        {
            pitchThrowPointUI.Refresh(Vector3.zero);
        }

        if(joystickUI != null)
        {
            // Clears the reset flag, which OnEnter sets to true on Ready2Hit when catcher lead is
            // off, and recentres the stick.
            joystickUI.isReleaseReset = false;
            joystickUI.MoveStick(Vector3.zero);
        }
    }

    /// <summary>
    /// 포수 리드 시스템이 꺼졌을때, 선택된 구종에 따라, 조이스틱 위치를 계산해서 보여줌.
    /// </summary>
    public void OnSelectPitch()
    {
        // Falls back to Pitch01 when the control UI is missing.
        pitchType = (pitcherControlUI) ? pitcherControlUI.selectType : PitchType.Pitch01;

        if (pitchThrowPointUI != null)
        {
            pitchThrowPointUI.SetActive(true);
            pitchThrowPointUI.OnSelectedPitchType(pitchType);
        }
    }

    /// <summary>
    /// 볼? 스트라이크?
    /// </summary>
    public void OnPitch()
    {
        // Without a throw-point UI the pitch aims at the strike-zone centre; release type and both
        // rates are fixed at Normal and 1.0.
        Vector3 pitchingPos         = (pitchThrowPointUI) ? pitchThrowPointUI.pitchingPosition : MatchUtility.strikeZoneCenter;

        PitchType pitchType         = (pitcherControlUI) ? pitcherControlUI.selectType : PitchType.Pitch01;
        PitchRelease pitchRelease   = PitchRelease.Normal;
        float speedRate             = 1.0f;
        float powerRate             = 1.0f;

        gameInterface.OnPitch(pitchingPos, pitchType, pitchRelease, speedRate, powerRate, false);
    }

    public void OnBalls()
    {
        // The joystick is disabled and hidden before the intentional ball so it can no longer
        // steer a pitch.
        if (joystickUI != null)
        {
            joystickUI.SetEnable(false);
            joystickUI.SetActive(false);
        }

        gameInterface.OnIBBThrow();

        ChangeStep();
    }

    /// <summary>
    /// callback catcher lead button clicked
    /// 포구리드
    /// </summary>
    /// <param name="bLead"></param>
    public void OnCatcherLead(bool bLead)
    {
        // The choice is stored first, even if the early return below leaves the markers untouched.
        isCatcherLead = bLead;

        if ( pitchThrowPointUI == null || pitcherControlUI == null )
        {
            return;
        }

        if(isCatcherLead == false)
        {
            pitchThrowPointUI.SetCatcherLeadActive(false);
            pitchThrowPointUI.Refresh(Vector3.zero);
        }
        else
        {
            // pitchType is reset to Max before the lead is calculated, so a failed calculation
            // leaves it at Max.
            pitchType = PitchType.Max;
            Vector3 center = Vector3.zero;

            // The lead is computed only when a pitcher is on the mound; otherwise the markers are
            // left as they are and the stick is still recentred.
            if(Match.Instance.GetPlayer(E_PLAYER_POSITION.ePP_P) != null)
            {
                //포수 리드
                if (Match.MatchUtility.CalcCatcherLead(out pitchType, out center) == false)
				{
                    // A failed calculation returns early, which also skips ChangeStep and the
                    // joystick recentre below.
                    return;
				}
                // The same suggested type goes to both the throw-point marker and the control UI
                // so their selections match.
                pitchThrowPointUI.SetCatcherLead(pitchType, center);

                pitcherControlUI.SetCatcherLead(pitchType);
            }
        }

        ChangeStep();

        if(joystickUI != null)
        {
            joystickUI.MoveStick(Vector3.zero);
        }
    }

    /// <summary>
    /// Called from several places but has an empty body, so those calls currently do nothing.
    /// </summary>
    void ChangeStep()
    {
    }

    void EnterPitchSelect()
    {
        if (pitchPointUI != null)
            pitchPointUI.SetActive(true);

        if (strikeZoneUI != null)
            strikeZoneUI.SetActive(true);

        if(button_Pitch != null)
            button_Pitch.SetActive(true);
    }

    public void OnReady2Hit()
    {
        if(hotColdZoneUI != null)
        {
            // Shows the defending pitcher's hot/cold zone values when the Ready2Hit event fires.
            hotColdZoneUI.SetValue(true, hcPoint);
        }
    }

    public void OnCamChange(object[] args)
    {
        // hotColdZoneUI is refreshed inside the strike-zone check, so both redraw together after a
        // camera change.
        if (strikeZoneUI != null)
        {
            strikeZoneUI.Refresh();
            hotColdZoneUI.Refresh();
        }

        if(pitchThrowPointUI != null)
            pitchThrowPointUI.Reposition();
    }

    //Collect Update event from IngameManager
    public void OnEnter(GameStateType state)
    {
        // Visibility is settled first, and sub-UIs get OnEnter only while this panel is visible.
        SetActive(state);

        //비활성화면 갱신 안함.
        if (isActive == false)
        {
            return;
        }

        switch (state)
        {
        case GameStateType.Ready2Hit:

            // With catcher lead on, the suggestion is recalculated at every Ready2Hit, i.e. before
            // each pitch.
            if(isCatcherLead == true)
            {
                OnCatcherLead(true);
            }
            else
            {
                if(joystickUI != null)
                {
                    // With catcher lead off, the stick is flagged to reset on release and the
                    // catcher-lead toggle is re-enabled.
                    joystickUI.isReleaseReset = true;
                }

                ChangeStep();

                if(button_CatcherLead != null)
                {
                    button_CatcherLead.SetToggleEnable(true);
                }
            }
            break;
        }

        if(stateUIs != null)
        {
            stateUIs.OnEnter(state);
        }
    }

    public void OnUpdate(GameStateType state)
    {
        // Update and exit events are forwarded whether or not this panel is visible.
        if(stateUIs != null)
        {
            stateUIs.OnUpdate(state);
        }
    }

    public void OnExit(GameStateType state)
    {
        if(stateUIs != null)
        {
            stateUIs.OnExit(state);
        }
    }

    //================== Internal Funcs
    //if defense team is me then active, else not active.
    public void SetActive(GameStateType state)
    {
        // Shown only when the defending team is the local player's and only in the listed states;
        // every other state hides it.
        bool bActive = false;

        switch (state)
        {
        case GameStateType.Ready2Hit:
            if (Match.Instance.defenseTeam.isMyTeam == true)
                bActive = true;
            
            // Each hold button shows only if that base has a runner: runners on 1B and 3B show
            // Hold1B and Hold3B and hide Hold2B.
            button_Hold1B.SetActive(Match.Instance.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null);
            button_Hold2B.SetActive(Match.Instance.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null);
            button_Hold3B.SetActive(Match.Instance.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null);
            break;
        case GameStateType.ThrowWait:
        case GameStateType.ThrowStart:
        case GameStateType.Throw:
        case GameStateType.ThrowEnd:
            if (Match.Instance.defenseTeam.isMyTeam == true)
                bActive = true;

            // Once the throw sequence starts, all hold buttons are hidden; TurnEnd leaves them as
            // they were.
            button_Hold1B.SetActive(false);
            button_Hold2B.SetActive(false);
            button_Hold3B.SetActive(false);
            break;
        case GameStateType.TurnEnd:
            if (Match.Instance.defenseTeam.isMyTeam == true)
                bActive = true;
            break;
        }

        SetActive(bActive);
    }

    public void SetActive_ButtonPitch(CommonControlItemUI item, GameStateType state)
    {
        // These three helpers share one rule: the item is shown only in Ready2Hit and a null item
        // is ignored.
        bool isActive = false;

        switch ( state )
        {
            case GameStateType.Ready2Hit:
                isActive = true;
                break;
        }

        if(item != null)
        {
            item.SetActive(isActive);
        }
    }

    public void SetActive_ButtonBalls(CommonControlItemUI item, GameStateType state)
    {
        bool isActive = false;

        switch ( state )
        {
            case GameStateType.Ready2Hit:
                isActive = true;
                break;
        }

        if(item != null)
        {
            item.SetActive(isActive);
        }
    }

    public void SetActive_ButtonCatcherLead(CommonControlItemUI item, GameStateType state)
    {
        bool isActive = false;

        switch ( state )
        {
            case GameStateType.Ready2Hit:
                isActive = true;
                break;
        }



        if(item != null)
        {
            item.SetActive(isActive);
        }
    }

    public void OnPitch(object[] args)
    {
        // The args array is not read; the Vector3 aim point is cast to Vector2, dropping its z
        // component.
        gameInterface.OnPitch(
            (Vector2)((pitchThrowPointUI) ? pitchThrowPointUI.pitchingPosition : MatchUtility.strikeZoneCenter),
            (pitcherControlUI) ? pitcherControlUI.selectType : PitchType.Pitch01,
            PitchRelease.Normal, 
            1.0f, 
            1.0f, 
            false
            );
    }
}
