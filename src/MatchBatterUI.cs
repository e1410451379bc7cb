/*
 * Hosts the batter-side match HUD. It loads each sub-UI into a numbered slot, collects those that
 * implement the game-state interface and forwards state enter, update and exit to them. Joystick
 * callbacks wired in Init move the prediction box and batting indicator by the stick delta. A
 * camera change rebuilds the screen-space positions of the sub-UIs. During Throw, auto tracking
 * glides the indicator from the strike zone center toward the tracked hit point, and visibility
 * depends on the state and on whether the local side is batting.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using Gong.Mechanism;

using Match;
using Instance = Match.Instance;

public class MatchBatterUI : UIManager, IGameStateUI
{
    /// <summary>
    /// Values are slot indices for NewBases and LoadUI, and Max sizes the slot array, so new
    /// entries must go before Max.
    /// </summary>
    private enum MatchUI
    {
        Joystick = 0,
        StrikeZone,
        Competence,
        HotColdZone,
        PitchLocation,
        ControlButton,
        BattingPoint,
        Prediction,
        BallPicker,
        FormShift,
        SwingTiming,
        MissionGamePlay,
        Max
    }

    [HideInInspector]
    public JoyStickUI joystickUI { get; private set; }
    [HideInInspector]
    public StrikeZoneUI strikeZoneUI { get; private set; }
    [HideInInspector]
    public BallCompetenceUI competenceUI { get; private set; }
    [HideInInspector]
    public HotColdZoneUI hotColdZoneUI { get; private set; }
    [HideInInspector]
    public GuessHitUI predictionUI { get; private set; }
    [HideInInspector]
    public BatterIndicatorUI batterIndicatorUI { get; private set; }
    [HideInInspector]
    public BatterControlUI controlButtonUI { get; private set; }
    [HideInInspector]
    public PitchPointUI pitchPointUI { get; private set; }
    [HideInInspector]
    public MissionGamePlayInfoUI missionGamePlayInfoUI { get; private set; }

    /// <summary>
    /// Holds every loaded sub-UI that implements IGameStateUI. LoadUI adds to it only when it is
    /// non-null, so it is created before any loading.
    /// </summary>
    private GameStateUI stateUIs { get; set; }

    public UnityEngine.U2D.SpriteAtlas atlas;   // 스윙 아이콘 UI 및 스트라이크존 애니메이션 관련 아틀라스 - 현재 사용 안함

    /// <summary>
    /// Seconds accumulated while auto tracking moves the indicator during Throw. It is reset to
    /// zero each time Ready2Hit activates this HUD for the batting side.
    /// </summary>
    private float trackingTime = 0.0F;

    private GameInterface gameInterface { get { return Match.Instance.gameInterface; } }

    private bool isAutoTracking
    {
        get { return Match.Instance.MatchInfo.isAutoTracking; }
        set { GameSetting.UpdateSetting(SettingType.PlayOptionAutoTracking, value); }
    }

    private bool isJoystickMove { get { return (null != joystickUI && joystickUI.isDraging); } }

    float ChaseAccelRate { get { return Match.Instance.attackTeam.curBatter.playerAttribute.GetAttrib(ActorAttributeType.B_ChaseAccelRate); } }    // 추적 가속

    private float[] hcPoint { get { return Match.Instance.defenseTeam.pitcher.playerBase.hotColdZone; } }
    private float[] plPoint { get { return Match.Instance.defenseTeam.pitcher.playerBase.pitchLocation; } }

    public override void Init()
    {
        // Must come before the LoadUI calls, otherwise no sub-UI would be registered for state
        // forwarding.
        stateUIs = new GameStateUI();

        NewBases((int)MatchUI.Max);

        base.Init();

        joystickUI = LoadUI<JoyStickUI>(MatchUI.Joystick, "JoyStickUI");

        strikeZoneUI = LoadUI<StrikeZoneUI>(MatchUI.StrikeZone, "StrikeZoneUI");

        competenceUI = LoadUI<BallCompetenceUI>(MatchUI.Competence, "BallCompetenceUI");

        hotColdZoneUI = LoadUI<HotColdZoneUI>(MatchUI.HotColdZone, "HotColdZoneUI");

        controlButtonUI = LoadUI<BatterControlUI>(MatchUI.ControlButton, "BatterControlUI");

        batterIndicatorUI = LoadUI<BatterIndicatorUI>(MatchUI.BattingPoint, "BatterIndicatorUI");

        predictionUI = LoadUI<GuessHitUI>(MatchUI.Prediction, "GuessHitUI");

        pitchPointUI = LoadUI<PitchPointUI>(MatchUI.BallPicker, "PitchPointUI");
        missionGamePlayInfoUI = LoadUI<MissionGamePlayInfoUI>(MatchUI.MissionGamePlay, "MissionGamePlayInfoUI");

        if (null != controlButtonUI)
        {
            controlButtonUI.Initialize(this);
        }

        if (null != joystickUI)
        {
            joystickUI.isReleaseReset = true;

            joystickUI.onBeginEvent = OnStickPressed;
            joystickUI.onMoveEvent = OnStickDragging;
            joystickUI.onEndEvent = OnStickReleased;
        }
    }

    public override void Clear()
    {
        joystickUI = null;
        strikeZoneUI = null;
        competenceUI = null;
        hotColdZoneUI = null;
        controlButtonUI = null;
        batterIndicatorUI = null;
        predictionUI = null;
        pitchPointUI = null;
        missionGamePlayInfoUI = null;

        if (null != stateUIs)
            stateUIs.Clear();
        stateUIs = null;

        base.Clear();
    }

    public override void SetActive(bool value)
    {
        if (isActive == value)
            return;

        base.SetActive(value);
    }

    public void Update()
    {
        if (null != joystickUI)
        {
            joystickUI.Refresh();
        }
    }

    private T LoadUI<T>(MatchUI type, string path) where T : UIBase
    {
        T ui = Active<T>((int)type, new UIResc(path));

        if (null != stateUIs)
        {
            // A sub-UI that failed to load or lacks the interface is left out of state forwarding,
            // but it is still returned and stored in its property.
            IGameStateUI gsui = ui != null ? ui.GetComponent<IGameStateUI>() : null;
            if (null != gsui)
                stateUIs.Add(gsui);
        }

        return ui;
    }

    public void OnAutoContact()
    {
        if (null != joystickUI)
        {
            // With auto tracking off, the stick is re-centered, then enabled and shown. With it
            // on, the stick is disabled and hidden, and the prediction UI is likewise hidden or
            // re-anchored through SetAutoTracking.
            if (!isAutoTracking) { joystickUI.MoveStick(Vector3.zero); }
            joystickUI.SetEnable(!isAutoTracking);
            joystickUI.SetActive(!isAutoTracking);
        }
        if (null != predictionUI)
        {
            predictionUI.Refresh(Vector2.zero);
            predictionUI.SetAutoTracking(isAutoTracking);
        }
        if(null != batterIndicatorUI)
        {
            batterIndicatorUI.Reposition();
        }
    }

    /// <summary>
    /// 카메라 변경 시 아예 드래그 리셋 무시
    /// 1. 캐치 시 인터섹션, 2. 스윙/배팅 시 원래 카메라 위치로 돌아옴, 3. 잠시 LookCamera()(Update에서 실제 원하는 카메라 설정은 MatchCamereMgr.Update() - 히트스탑 외 기본 원위치) - UIPosition.OnCam...(CamType.LookCam...) 실행하지 않는 이유
    /// 4. 스트라이크 시 원위치, 5. 다시 Ready2HitState(3).OnEnter 실행되면 CamTransition... 후 UIPosition.OnCam...(CamType.LookCam...) 실행
    /// </summary>
    /// <param name="args"></param>
    public void OnCamChange(object[] args)
    {
        // Every sub-UI holds screen positions derived from the camera, so each is recomputed here
        // rather than waiting for the next state change.
        if (null != strikeZoneUI)
        {
            strikeZoneUI.Refresh();
        }
        if (null != hotColdZoneUI)
        {
            hotColdZoneUI.Refresh();
        }
        if (null != batterIndicatorUI)
        {   // 원위치 카메라는 인터섹션 카메라 보다 높게 잡혀있어, 방치 시 리포지션 문제 -> StrikeZoneUI.PanWorldCoord 보면 인터섹션 시 잠시 원하는 타이밍이 들어감(Ready2LookState 누적 거리에 상관없이 1.0으로, 0.0으로).
                                         // -> 때문에 아래 원위치 복귀 부분(Ready2HitState(3))에서 BattingPointUI.OnEnter(리포지션 포함 수행) 안하고 MatchBatterUI.OnEnter에서 하도록 하여
                                         // 이쪽에서 리포지션 실행 안되도록 함. // 원 후속 조치 소스 - CamTransitionScripts _OnTriggerExit에 포함
            batterIndicatorUI.Reposition();
            batterIndicatorUI.Refresh(Vector2.zero);    // 떨리는 문제를 위해 Refresh 살림. MatchUtility.boxCenter_screenPos -> MatchUtility.curStrikeZoneCenter_screenPos으로 변경하여 Refresh에서 리포지션 수행하도록 - Refresh(...) Reposition() 주의
        }
        if (null != predictionUI)
        {
            // Order matters here as for the indicator: first the anchor, then a zero-delta refresh
            // onto it, then the box size, which also depends on the current world-to-screen
            // mapping.
            predictionUI.Reposition();
            predictionUI.Refresh(Vector2.zero);
            predictionUI.RefreshPredictionBox();    // 게임 정보 다시 보여지는 케이스 상관없게 갱신
        }
        if (null != competenceUI)
        {
            competenceUI.Reposition();
        }
    }

    public void OnStickPressed(Joystick_N.Result result)
    {
        // The auto tracking button is hidden while the stick is held. OnStickReleased restores it
        // according to the current game state.
        if (null != controlButtonUI.button_AutoTracking)
            UIUtil.SetActive(controlButtonUI.button_AutoTracking, false);
        if (null != joystickUI)
        {
            joystickUI.MoveStick(result.deltaPosition);
        }

        // The prediction box follows the stick only while it is visible, but the batting indicator
        // follows in every case.
        if (predictionUI.isActive)
        {
            predictionUI.Refresh(result.deltaPosition);
        }

        batterIndicatorUI.Refresh(result.deltaPosition);
    }

    public void OnStickDragging(Joystick_N.Result result)
    {
        if (null != joystickUI)
        {
            joystickUI.MoveStick(result.deltaPosition);
        }

        if (predictionUI.isActive)
        {
            predictionUI.Refresh(result.deltaPosition);
        }

        batterIndicatorUI.Refresh(result.deltaPosition);
    }

    public void OnStickReleased(Joystick_N.Result result)
    {
        if (null != controlButtonUI.button_AutoTracking)
        {
            GameStateType state = Instance.MatchInfo.gameState;
            controlButtonUI.SetActive_ButtonAutoTracking(controlButtonUI.button_AutoTracking, state);
        }

        // Read isEnable before MoveStick resets the stick. If the stick was disabled, as
        // OnAutoContact does under auto tracking, the indicator is not snapped back to center and
        // keeps its tracked position. With no joystick the flag stays true and the indicator
        // resets.
        bool pre_rtb = true;    // 자동 리셋 보류 시 BatterIndicatorUI 리셋 보류
        if (null != joystickUI)
        {
            pre_rtb = joystickUI.isEnable;  // 리셋 전 UI 사용 여부(리셋 flag 보내기 전 상황 기억)
            joystickUI.MoveStick(Vector3.zero);
        }
        if (predictionUI.isActive)
        {
            predictionUI.Refresh(Vector2.zero);
        }
        if (null != batterIndicatorUI)
        {
            if (pre_rtb)    // 자동 리셋 보류 시 BatterIndicatorUI 리셋 보류
            {
                batterIndicatorUI.Refresh(Vector2.zero);
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    public void OnEnter(GameStateType state)
    {
        SetActive(state);

        // Sub-UIs get OnEnter only when this HUD is active for the state, while OnUpdate and
        // OnExit are forwarded regardless.
        if (!isActive)
            return;

        if (null != stateUIs)
            stateUIs.OnEnter(state);
    }
    public void OnUpdate(GameStateType state)
    {
        if (null != stateUIs)
        {
            stateUIs.OnUpdate(state);
            if (state == GameStateType.Throw)
            {
                if (null != batterIndicatorUI)
                {
                    // Tracking advances only while the indicator is visible, no swing has happened
                    // and auto tracking is on; otherwise the stick-driven position stands.
                    if (batterIndicatorUI.isActive && !Instance.MatchInfo.isSwing && Instance.MatchInfo.isAutoTracking)
                    {
                        trackingTime += Time.deltaTime;

                        Vector2 hitPos = Instance.MatchInfo.autoTrackingPos;
                        Vector2 origPos = MatchUtility.strikeZoneCenter;   // 추적 시작점
                        // incTime is the fraction of the path covered: elapsed time times the
                        // batter's chase acceleration, divided by the ball's reach time, capped at
                        // 1. Example: 0.2 s, rate 2 and reach time 0.8 give 0.5, so the indicator
                        // sits halfway from center to hit point; from 0.4 s on it stays on the hit
                        // point.
                        float incTime = (trackingTime * ChaseAccelRate) / Instance.gameInfo.ballReachTime;
                        if (1.0f < incTime)
                            incTime = 1.0f;

                        Vector2 curPos = origPos + (hitPos - origPos) * incTime;
                        batterIndicatorUI.SetPos(curPos);
                    }
                    // Each Throw frame, the indicator's current screen position, whether tracked
                    // or stick-driven, is converted back to game-world coordinates and stored as
                    // the hit indicator position.
                    Instance.MatchInfo.hitIndicatorPos = GameUtil.ScreenToGameWorld(batterIndicatorUI.transform.position);
                }
            }
        }
    }
    public void OnExit(GameStateType state) { if (null != stateUIs) stateUIs.OnExit(state); }
    public void SetActive(GameStateType state)
    {
        // Hidden by default. From Ready2Hit through ThrowEnd it is visible only when the local
        // side bats, and at TurnEnd only for a steal with no hit and no foul.
        bool pre_Active = false;

        switch (state)
        {
            case GameStateType.Ready2Hit:
                {
                    if (Instance.attackTeam.isMyTeam)
                    {
                        pre_Active = true;
                        trackingTime = 0.0F;
                    }
                    else if (Instance.defenseTeam.isMyTeam)
                    {   // 수비인 경우 히트존 보여주지 않음
                    }
                    // The control buttons are refreshed at Ready2Hit whichever side is batting.
                    controlButtonUI.SetActive();
                }
                break;
            case GameStateType.ThrowWait:
            case GameStateType.ThrowStart:
            case GameStateType.Throw:
            case GameStateType.ThrowEnd:
                {
                    if (Instance.attackTeam.isMyTeam)
                    {
                        pre_Active = true;
                    }
                    else if (Instance.defenseTeam.isMyTeam)
                    {   //수비시 히트존 보여주지 않음.
                    }
                }
                break;
            case GameStateType.TurnEnd:
                {
                    if (Instance.attackTeam.isMyTeam)
                    {
                        if (!Instance.gameMgr.gameInfo.isHit && !Instance.gameMgr.gameInfo.isFoul && Instance.gameMgr.gameInfo.isSteal)
                        {
                            pre_Active = true;
                        }
                    }
                }
                break;
        }
        base.SetActive(pre_Active);
    }
}
