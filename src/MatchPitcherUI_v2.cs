/*
 * Builds and runs the pitcher's in-match interface. Init creates the state-UI collection, then
 * loads each child panel through LoadUI, which registers every panel that implements IGameStateUI
 * so that OnEnter, OnUpdate and OnExit are passed on to it. Joystick callbacks move the throw
 * point, and the control panel's change callback updates the chosen pitch type. The pitch handlers
 * read the aim point and pitch type from those panels and forward them to the game interface.
 * OnEnter first decides visibility, then prepares catcher lead or the release display for the
 * state, and only then hands the state to the registered panels.
 */
using UnityEngine;
using UnityEngine.UI;
using Match;


public class MatchPitcherUI_v2 : UIManager, Match.IGameStateUI
{
    /// <summary>
    /// Receives state callbacks for every loaded panel that implements IGameStateUI. It must exist
    /// before the LoadUI calls, because LoadUI registers nothing while it is null.
    /// </summary>
    private Match.GameStateUI stateUIs                  { get; set; }

    [HideInInspector] public JoyStickUI           joystickUI              { get; private set; }
    [HideInInspector] public StrikeZoneUI         strikeZoneUI            { get; private set; }
    [HideInInspector] public BallCompetenceUI     competenceUI            { get; private set; }
    [HideInInspector] public HotColdZoneUI        hotColdZoneUI           { get; private set; }
    [HideInInspector] public PitchThrowPointUI_v2 pitchThrowPointUI       { get; private set; }
    [HideInInspector] public PitchPointUI_v2      pitchPointUI            { get; private set; }
    [HideInInspector] public PitcherControlUI_v2  pitcherControlUI        { get; private set; }

    [HideInInspector] public MissionGamePlayInfoUI missionGamePlayInfoUI  { get; private set; }

    [HideInInspector] public PitchThrowAimUI_v2 pitchThrowAimUI            { get; private set; }


    /// <summary>
    /// Each button is a fixed slot in the control panel's item_function array: 0 to 2 hold first to
    /// third base, 4 is catcher lead, 5 is Balls and 6 is Pitch. These accessors return null before
    /// Init loads pitcherControlUI and after Clear.
    /// </summary>
    public CommonControlItemUI button_Balls             { get { return ((null != this.pitcherControlUI) ? this.pitcherControlUI.item_function[ 5 ] : null); } }
    public CommonControlItemUI button_CatcherLead       { get { return ((null != this.pitcherControlUI) ? this.pitcherControlUI.item_function[ 4 ] : null); } }
    public CommonControlItemUI button_Hold1B            { get { return ((null != this.pitcherControlUI) ? this.pitcherControlUI.item_function[ 0 ] : null); } }
    public CommonControlItemUI button_Hold2B            { get { return ((null != this.pitcherControlUI) ? this.pitcherControlUI.item_function[ 1 ] : null); } }
    public CommonControlItemUI button_Hold3B            { get { return ((null != this.pitcherControlUI) ? this.pitcherControlUI.item_function[ 2 ] : null); } }
    public CommonControlItemUI button_Pitch             { get { return ((null != this.pitcherControlUI) ? this.pitcherControlUI.item_function[ 6 ] : null); } }

    private Match.GameInterface gameInterface           { get { return Match.Instance.gameInterface; } }

    /// <summary>
    /// Reads and writes go to different places. The getter reads the match info, while the setter
    /// stores the play option through GameSetting.
    /// </summary>
    public bool isCatcherLead                           { get { return Match.Instance.MatchInfo.isCatcherLead; } set { GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, value); } }
    /// <summary>
    /// Read fresh from the current defense team's pitcher on each access, so a pitcher change is
    /// picked up without reloading.
    /// </summary>
    private float[] hcPoint                             { get { return Match.Instance.defenseTeam.pitcher.playerBase.hotColdZone; } }
    private float[] plPoint                             { get { return Match.Instance.defenseTeam.pitcher.playerBase.pitchLocation; } }

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region INITIALIZE

    private bool isToReleaseState = false;

    public override void Init()
    {
        
        // Created before any LoadUI call so that each loaded panel can register for state
        // callbacks.
        this.stateUIs = new Match.GameStateUI();
        
        this.NewBases(13);
        
        base.Init();

        // Each panel is activated in its own PitcherUI_Type slot from the named resource path. A
        // null result is tolerated, and every later use checks for it.
        this.joystickUI                     = this.LoadUI<JoyStickUI>(PitcherUI_Type.Joystick, "JoyStickUI");
        this.strikeZoneUI                   = this.LoadUI<StrikeZoneUI>(PitcherUI_Type.StrikeZone, "StrikeZoneUI");
        this.competenceUI                   = this.LoadUI<BallCompetenceUI>(PitcherUI_Type.Competence, "BallCompetenceUI");
        this.hotColdZoneUI                  = this.LoadUI<HotColdZoneUI>(PitcherUI_Type.HotColdZone, "HotColdZoneUI");
        this.pitchThrowPointUI              = this.LoadUI<PitchThrowPointUI_v2>(PitcherUI_Type.PitchingPoint, "PitchThrowPointUI");
        this.pitchPointUI                   = this.LoadUI<PitchPointUI_v2>(PitcherUI_Type.BallPicker, "PitchPointUI");
        this.pitcherControlUI               = this.LoadUI<PitcherControlUI_v2>(PitcherUI_Type.ControlButton, "PitcherControlUI");
        this.missionGamePlayInfoUI          = this.LoadUI<MissionGamePlayInfoUI>(PitcherUI_Type.MissionGamePlay, "MissionGamePlayInfoUI");
        this.pitchThrowAimUI                 = this.LoadUI<PitchThrowAimUI_v2>(PitcherUI_Type.PitchAim, "PitchThrowAimUI");

        // Press and drag both set the throw point from the stick delta, and release recentres it.
        if(null != this.joystickUI)
        {
            this.joystickUI.onBeginEvent    = this.OnPressStick;
            this.joystickUI.onMoveEvent     = this.OnDragStick;
            this.joystickUI.onEndEvent      = this.OnReleseStick;
        }

        if(null != this.hotColdZoneUI)
        {
            this.hotColdZoneUI.onReady2HitEvent = this.OnReady2Hit;
        }

        // button_Balls depends on pitcherControlUI, so this wiring has to come after the control
        // panel has loaded.
        if(null != this.button_Balls)
        {
            this.button_Balls.onClick       = this.OnBalls;
            this.button_Balls.onActive = SetActive_ButtonBalls;
            this.button_Balls.SetText(910027 , 0);      // 敬遠
        }

        if(null != this.pitcherControlUI)
        {
            this.pitcherControlUI.onChange   = this.OnSelectPitch;
        }

        // Everything starts hidden; OnEnter later shows what the current state needs.
        this.SetActiveAll(false);
        // Runs last, after every panel and callback is in place, so the control panel can call
        // back into this UI during its own setup.
        this.pitcherControlUI.Init(this);
    }

    public override void Clear()
    {
        this.joystickUI                     = null;
        this.strikeZoneUI                   = null;
        this.hotColdZoneUI                  = null;
        this.pitcherControlUI               = null;
        this.pitchThrowPointUI              = null;
        this.pitchPointUI                   = null;
        this.missionGamePlayInfoUI          = null;
        this.pitchThrowAimUI                 = null;

        // State panels are released before base.Clear tears down the base UI.
        if(null != this.stateUIs)
        {
            this.stateUIs.Clear();
        }
        this.stateUIs               = null;
        
        base.Clear();
    }

    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region METHODS

    public void Update()
    {
        if(null != this.joystickUI)
        {
            // ベース位置をリセットするようにスティックを動かし続ける
            this.joystickUI.Refresh();
        }
    }

    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region NGUI EVENTS

    private PitchType pitchType = PitchType.Max;

    /// <summary>
    /// Activates the UI of type T in the slot given by the integer value of type. Only a loaded UI
    /// whose object has an IGameStateUI component is added to stateUIs.
    /// </summary>
    private T LoadUI<T>(PitcherUI_Type type, string path) where T : UIBase
    {
        T ui = base.Active<T>((int)type, new UIResc(path), null, true, false);
        
        if(null != this.stateUIs)
        {
            var ist = ui != null ? ui.GetComponent<Match.IGameStateUI>() : null;
            if(ist != null) this.stateUIs.Add( ist );
        }

        return ui;
    }

    /// <summary>
    /// Passes the stick offset straight to the throw point, so the aim follows the stick while it
    /// is pressed.
    /// </summary>
    public void OnPressStick(Joystick_N.Result result)
    {
        if(null != this.pitchThrowPointUI)
        {
            this.pitchThrowPointUI.Refresh(result.deltaPosition);
        }

        if(( null != this.button_CatcherLead ) && (this.button_CatcherLead.toggle_Object.isOn))
        {
        }
    }

    public void OnDragStick(Joystick_N.Result result)
    {
        if(null != this.pitchThrowPointUI)
        {
            this.pitchThrowPointUI.Refresh(result.deltaPosition);
        }
    }

    /// <summary>
    /// Recentres the aim, then turns off the joystick's release reset and moves the stick to
    /// centre. Ready2Hit turns that reset back on when catcher lead is off.
    /// </summary>
    public void OnReleseStick(Joystick_N.Result result)
    {
        if( (null != this.button_CatcherLead) && (null != this.pitchThrowPointUI))
        {
            this.pitchThrowPointUI.Refresh(Vector2.zero);
        }
        
        if( null != this.joystickUI )
        {
            this.joystickUI.isReleaseReset = false;
            this.joystickUI.MoveStick(Vector3.zero);
        }
    }

    public void OnSelectPitch()
    {
        // Falls back to Pitch01 when there is no control panel.
        this.pitchType = (null == this.pitcherControlUI) ? PitchType.Pitch01 : this.pitcherControlUI.selectType;

        if(null != this.pitchThrowPointUI)
        {
            this.pitchThrowPointUI.SetActive(true);
            this.pitchThrowPointUI.OnSelectedPitchType(this.pitchType);
        }
    }

    public void OnPitch()
    {
        // Uses the strike zone centre when there is no throw-point panel.
        Vector3 pitchPos = (null == this.pitchThrowPointUI) ? Match.MatchUtility.strikeZoneCenter : this.pitchThrowPointUI.GetPicthPos();

        PitchType pitchType         = (null == this.pitcherControlUI) ? PitchType.Pitch01 : this.pitcherControlUI.selectType;
        Match.PitchRelease release  = (null == this.pitchThrowPointUI) ? Match.PitchRelease.Normal : this.pitchThrowPointUI.GetRelease();
        // Speed and release percentages are fixed at 1. The final argument is true only after
        // OnEnter has handled Ready2Hit, because every other state clears it.
        float speedPer              = 1.0F;
        float releasePer            = 1.0F;
        this.gameInterface.OnPitch(pitchPos, pitchType, release, speedPer, releasePer, this.isToReleaseState);
    }

    public void OnBalls()
    {
        // The joystick is disabled and hidden before the throw, so it takes no more input.
        if(null != this.joystickUI)
        {
            this.joystickUI.SetEnable(false);
            this.joystickUI.SetActive(false);
        }

        this.gameInterface.OnIBBThrow();

        this.ChangeStep();
    }

    public void OnCatcherLead(bool bLead)
    {
        // Goes through the setter first, so the option is stored even when the panels are missing
        // and the method returns early.
        this.isCatcherLead = bLead;

        if( (null == this.pitchThrowPointUI) || (null == this.pitcherControlUI) )
        {
            return;
        }

        // With catcher lead off, the lead marker is hidden and the aim is recentred.
        if(false == this.isCatcherLead)
        {
            this.pitchThrowPointUI.SetCatcherLeadActive(false);
            this.pitchThrowPointUI.Refresh(Vector3.zero);
        }
        else
        {
            // With catcher lead on, the pitch type and target come from CalcCatcherLead, and only
            // when a pitcher is on the field. If the calculation fails, the method returns before
            // ChangeStep and the stick reset. On success, both panels get the same pitch type so
            // that the lead marker and the selected toggle agree.
            this.pitchType = PitchType.Max;
            Vector3 targetAnglePos = Vector3.zero;
            if(Match.Instance.GetPlayer(E_PLAYER_POSITION.ePP_P) != null)
            {
                if( !Match.MatchUtility.CalcCatcherLead(out this.pitchType, out targetAnglePos) )
                {
                    return;
                }

                this.pitchThrowPointUI.SetCatcherLead(this.pitchType, targetAnglePos);

                this.pitcherControlUI.SetCatcherLead(this.pitchType);
            }
        }

        this.ChangeStep();

        if(null != this.joystickUI)
        {
            this.joystickUI.MoveStick(Vector3.zero);
        }
    }

    private void ChangeStep()
    {
    }

    private void EnterPitchSelect()
    {
        if(null != this.pitchPointUI)
        {
            this.pitchPointUI.SetActive(true);
        }
        
        if(null != this.strikeZoneUI)
        {
            this.strikeZoneUI.SetActive(true);
        }

        if(null != this.button_Pitch)
        {
            this.button_Pitch.SetActive(true);
        }
    }
    
    /// <summary>
    /// Hot/cold zone callback; fills the zone with the current pitcher's hotColdZone values.
    /// </summary>
    public void OnReady2Hit()
    {
        if(null != this.hotColdZoneUI)
        {
            this.hotColdZoneUI.SetValue(true, this.hcPoint);
        }
    }

    /// <summary>
    /// After a camera change, the screen overlays are re-laid out: the strike zone and hot/cold
    /// zone refresh together, and the throw point is repositioned.
    /// </summary>
    public void OnCamChange(params object[] args)
    {
        if(null != this.strikeZoneUI)
        {
            this.strikeZoneUI.Refresh();
            this.hotColdZoneUI.Refresh(); 
        }
        
        if(null != this.pitchThrowPointUI)
        {
            this.pitchThrowPointUI.Reposition();
        }
    }

    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    #region STATE

    public void OnEnter(Match.GameStateType state)
    {
        // Cleared on every state, so it stays true only while Ready2Hit is the latest state
        // entered.
        this.isToReleaseState = false;
        this.SetActive( state );

        // When SetActive hides this UI, for example because the user is not defending, the method
        // returns before stateUIs.OnEnter, so the child panels do not receive this state either.
        if(false == this.isActive) return;

        switch(state)
        {
            case Match.GameStateType.Ready2Hit:
                this.isToReleaseState = true;

                // With catcher lead on, aim and pitch come from the lead calculation. Otherwise
                // the stick snaps back on release, and the catcher-lead toggle is enabled.
                if(this.isCatcherLead)
                {
                    this.OnCatcherLead(this.isCatcherLead);
                }
                else
                {
                    if(null != this.joystickUI)
                    {
                        this.joystickUI.isReleaseReset = true;
                    }

                    this.ChangeStep();
                    
                    if(null != this.button_CatcherLead)
                    {
                        this.button_CatcherLead.SetToggleEnable(true);
                    }
                }
                break;

            case Match.GameStateType.ThrowRelease:
                Gong.Mechanism.Actor actor = Gong.Mechanism.Instance.GetActor(E_PLAYER_POSITION.ePP_P);
                if(actor != null)
                {
                    // The hand angle depends on throwing side and delivery. Right-handed
                    // deliveries are negative and left-handed ones positive, with over, side and
                    // under 45 degrees apart; for example, L_Side gives 90. A hand not listed
                    // keeps 0.
                    float pitcherHand = 0;
                    switch(actor.pitcherHand)
                    {
                        case PlayerPitcherHand.R_Over: pitcherHand = -45;    break;
                        case PlayerPitcherHand.R_Side: pitcherHand = -90;    break;
                        case PlayerPitcherHand.R_Under: pitcherHand = -135;    break;
                        case PlayerPitcherHand.L_Over: pitcherHand = 45;    break;
                        case PlayerPitcherHand.L_Side: pitcherHand = 90;    break;
                        case PlayerPitcherHand.L_Under: pitcherHand = 135;    break;
                    }

                    this.pitchThrowPointUI.SetReleaseUIInfo(actor.GetPitchHandPos(), pitcherHand);
                }
                
                break;
        }

        if(null != this.stateUIs)
        {
            // Child panels are told about the state only after this UI has prepared its own part.
            this.stateUIs.OnEnter(state);
        }
    }

    public void OnUpdate(Match.GameStateType state)
    {
        if(null != this.stateUIs)
        {
            this.stateUIs.OnUpdate(state);
        }
    }

    public void OnExit(Match.GameStateType state)
    {
        if(null != this.stateUIs)
        {
            this.stateUIs.OnExit(state);
        }
    }

    /// <summary>
    /// Shows this UI only in Ready2Hit, the five throw states and TurnEnd, and only when the
    /// defense team is the user's team. In Ready2Hit each hold button is shown only if a runner is
    /// on that base; with a runner only on second, only Hold2B appears. The throw states hide all
    /// three hold buttons. Any other state hides the whole UI.
    /// </summary>
    public void SetActive(Match.GameStateType state)
    {
        bool isActive = false;

        switch(state)
        {
            case Match.GameStateType.Ready2Hit:
                if(Match.Instance.defenseTeam.isMyTeam)
                {
                    isActive = true;
                }
                
                this.button_Hold1B.SetActive( Match.Instance.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B ) != null );
                this.button_Hold2B.SetActive( Match.Instance.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_2B ) != null );
                this.button_Hold3B.SetActive( Match.Instance.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_3B ) != null );
                break;

            case Match.GameStateType.ThrowRelease:
            case Match.GameStateType.ThrowWait:
            case Match.GameStateType.ThrowStart:
            case Match.GameStateType.Throw:
            case Match.GameStateType.ThrowEnd:
                if(Match.Instance.defenseTeam.isMyTeam)
                {
                    isActive = true;
                }

                this.button_Hold1B.SetActive( false );
                this.button_Hold2B.SetActive( false  );
                this.button_Hold3B.SetActive( false  );
                break;

            case Match.GameStateType.TurnEnd:
                if(Match.Instance.defenseTeam.isMyTeam)
                {
                    isActive = true;
                }
                break;
        }

        this.SetActive(isActive);
    }

    /// <summary>
    /// This and the next two handlers use the same rule: the item is visible only in Ready2Hit, and
    /// a null item is ignored.
    /// </summary>
    public void SetActive_ButtonPitch(CommonControlItemUI item, Match.GameStateType state)
    {
        bool active = false;

        switch(state)
        {
            case Match.GameStateType.Ready2Hit:
                active = true;
                break;
        }

        if(null != item) item.SetActive(active);
    }

    public void SetActive_ButtonBalls(CommonControlItemUI item, Match.GameStateType state)
    {
        bool active = false;

        switch(state)
        {
            case Match.GameStateType.Ready2Hit:
                active = true;
                break;
        }

        if(null != item) item.SetActive(active);
    }

    public void SetActive_ButtonCatcherLead(CommonControlItemUI item, Match.GameStateType state)
    {
        bool active = false;

        switch(state)
        {
            case Match.GameStateType.Ready2Hit:
                active = true;
                break;
        }

        if(null != item) item.SetActive(active);
    }

    /// <summary>
    /// Pitches with the release read from the throw point and the release-state flag set to false.
    /// </summary>
    public void OnPitchRelease (params object[] args)
    {
        Vector3 pitchPos = (null == this.pitchThrowPointUI) ? Match.MatchUtility.strikeZoneCenter : this.pitchThrowPointUI.GetPicthPos();
        PitchType pitchType         = (null == this.pitcherControlUI) ? PitchType.Pitch01 : this.pitcherControlUI.selectType;
        Match.PitchRelease release  = (null == this.pitchThrowPointUI) ? Match.PitchRelease.Normal : this.pitchThrowPointUI.GetRelease();
        float speedPer              = 1.0F;
        float releasePer            = 1.0F;
        this.gameInterface.OnPitch(pitchPos, pitchType, release, speedPer, releasePer, false);
    }

    /// <summary>
    /// Pitches with a Normal release and the release-state flag set to true, whatever the current
    /// state.
    /// </summary>
    public void OnPitch (params object[] args)
    {
        Vector3 pitchPos = (null == this.pitchThrowPointUI) ? Match.MatchUtility.strikeZoneCenter : this.pitchThrowPointUI.GetPicthPos();
        PitchType pitchType         = (null == this.pitcherControlUI) ? PitchType.Pitch01 : this.pitcherControlUI.selectType;
        Match.PitchRelease release  = Match.PitchRelease.Normal;
        float speedPer              = 1.0F;
        float releasePer            = 1.0F;
        this.gameInterface.OnPitch(pitchPos, pitchType, release, speedPer, releasePer, true);
    }

    #endregion
}
