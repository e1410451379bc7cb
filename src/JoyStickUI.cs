/*
 * Wraps a Joystick_N input handler in a UI panel. It sizes the handler's input rect from the stick
 * background, moves the stick sprite as drag results arrive, and forwards begin, move and end
 * results to subscribers. The handler calls back through the four delegates wired in Init, and
 * forwarded results are dropped while options.isAvailable is false. Availability is set on entry
 * to each game state and again on each touch start, based on the pause popup, the control-type
 * setting and auto tracking. Showing the panel flags the input rect to be recomputed in the next
 * LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoyStickUI : UIBase, Match.IGameStateUI
{
    private bool isResize { get; set; }

    public bool isFixedPosition { get; set; }
    public bool isEnable
    {
        get
        {
            return joystick.options.isAvailable;
        }
    }
    public bool isReleaseReset { get; set; }
    public bool isDraging
    {
        get
        {
            return joystick.caches.isDragStart;
        }
    }

    [SerializeField]
    private GameObject go_Joystick = null;
    [SerializeField]
    private UnityEngine.UI.Image sprite_StickMain = null;
    [SerializeField]
    private RectTransform rt_StickBack = null;
    [SerializeField]
    private RectTransform rt_InputArea = null;

    private Joystick_N joystick;
    private Rect inputArea;

    private Vector3 centerPos = Vector2.zero;
    private Vector3 orgnalPos = Vector3.zero;

    public System.Action<Joystick_N.Result> onBeginEvent;
    public System.Action<Joystick_N.Result> onMoveEvent;
    public System.Action<Joystick_N.Result> onEndEvent;
    public override void Init()
    {
        base.Init();
        if(null != go_Joystick)
        {
            // The starting world position of the stick object is cached before anything can move
            // it.
            orgnalPos = go_Joystick.transform.position;
        }
        joystick = new Joystick_N();

        // 정규 영역 원본
        rt_InputArea.sizeDelta = rt_StickBack.sizeDelta * 1.0f;

        // The first rect is centred on this panel and scaled by resolutionToNGUI.
        inputArea = CalcInputRect(rectTransform.position);
        joystick.Init(inputArea);
        joystick.onInit = OnInitStickEvent;
        joystick.onBegin = OnBeginStickEvent;
        joystick.onMove = OnMoveStickEvent;
        joystick.onEnd = OnEndStickEvent;

        // Forces one more rect computation in the first LateUpdate, once the panel's position has
        // settled.
        isResize = true;

        isFixedPosition = true;
    }
    public override void Clear()
    {
        go_Joystick = null;
        sprite_StickMain = null;
        rt_StickBack = null;
        rt_InputArea = null;

        // The handler is cleared before the reference is dropped; isEnable, isDraging, Refresh and
        // the state callbacks all read it, so none of them may run after Clear.
        joystick.Clear();
        joystick = null;

        base.Clear();
    }
    public override void SetActive(bool value)
    {
        base.SetActive(value);
        // Showing the panel schedules a rect recomputation; hiding it cancels any pending one.
        isResize = value;
    }
    private void LateUpdate()
    {
        // 스틱 크기 계산은 UpdateCalcRect() 위치 바뀌면서 딜레이 있어서 LateUpdate
        // 사이드 UI 없으면 스틱 영역 조정
        if(isResize)
        {
            if (null != rt_InputArea)
            {
                inputArea = CalcInputRect(rectTransform.position);
                joystick.OnResize(inputArea);
            }
            // The flag is lowered even when rt_InputArea is missing, so the check runs once per
            // show.
            isResize = false;
        }
    }

    public void Refresh()
    {
        joystick.OnUpdate();
    }
    public void ForceRefresh()
    {
        joystick.OnUpdate();
    }

    public void MoveStick(Vector3 deltaPos)
    {
        sprite_StickMain.transform.localPosition = deltaPos;
    }

    public void SetEnable(bool bEnable)
    {
        if (null != joystick)
        {
            joystick.options.isAvailable = bEnable;
        }
    }

    /// <summary>
    /// Runs when the handler reports a touch start at centerPosition. With isFixedPosition the
    /// stick object stays put and only the centre is recorded. Otherwise the stick object follows
    /// the touch when it lands inside the current input rect, and the centre is updated either way.
    /// If go_Joystick is unassigned in that mode, centerPos keeps its earlier value. The handler
    /// then receives a rect of unscaled size around that centre.
    /// </summary>
    private void OnInitStickEvent(Vector2 centerPosition)
    {
        // joystick 비활성화 상황인지
        SetEnableJoystick();

        // 정해진 위치 지점 기준 GameObject.Position 구할 때
        // hotcoldzone보다 스틱이 아래에 있을때 스틱을 움직이면서 레이캐스팅하면 스틱이 앞을 가려져 valid하게 hotcoldzoneui 하지않음
        // 이를 방지하기위해 원레 위치에서 고정하기 위해 설정
        if (isFixedPosition)
        {
            centerPos = centerPosition;
        }
        // GameObject UI 이동할때
        else if (null != go_Joystick)
        {
            if (inputArea.Contains(centerPosition))
            {
                go_Joystick.transform.position = Match.GameUtil.ScreenToUGUIWorld(centerPosition);
            }
            centerPos = centerPosition;
        }

        Rect area = CalcInputRect(centerPos, true);
        joystick.OnRePotiion(area, centerPos);
    }

    #region For Joystick Disable About ControlPad Touch
    /// <summary>
    /// The checks run in order and the first match wins. An open pause popup disables input first;
    /// next, control type 0 or 1 with the local team batting under auto tracking disables it. If
    /// the gameplay UI is not found, or neither case holds, input is enabled.
    /// </summary>
    private void SetEnableJoystick()
    {
        var gamePlayUI = MainUI.GetUI<GamePlaySceneUI>(UI.GamePlayScene);
        if (null != gamePlayUI)
        {
            if (null != gamePlayUI.uiActionPlay && null != gamePlayUI.uiActionPlay.pausePopupUI
                && gamePlayUI.uiActionPlay.pausePopupUI.isActive)
            {
                SetEnable(false);
                return;
            }

            var type = GameSetting.GetSetting_Int(SettingType.PB_ControlType);
            if (type == 1 || type == 0)
            {
                if (Match.Instance.attackTeam.isMyTeam && Match.Instance.MatchInfo.isAutoTracking)
                {
                    SetEnable(false);
                    return;
                }
            }
        }
        SetEnable(true);
    }
    #endregion

    /// <summary>
    /// Begin and move both place the stick sprite at the handler's delta before notifying
    /// listeners, so the visual and the callback agree.
    /// </summary>
    private void OnBeginStickEvent(Joystick_N.Result result) 
    {
        if (false == joystick.options.isAvailable)
            return;

        MoveStick(result.deltaPosition);

        if (null != onBeginEvent)  onBeginEvent.Invoke(result);
    }
    private void OnMoveStickEvent(Joystick_N.Result result)
    {
        if (false == joystick.options.isAvailable)
            return;

        MoveStick(result.deltaPosition);

        if (null != onMoveEvent) onMoveEvent.Invoke(result);
    }

    private void OnEndStickEvent(Joystick_N.Result result)
    {
        if (false == joystick.options.isAvailable)
            return;

        // The stick object snaps back only when isReleaseReset is set; listeners are told of the
        // release regardless of that flag.
        ResetBack();
        if (null != onEndEvent) onEndEvent.Invoke(result);
    }

    private void ResetBack()
    {
        if (false == isReleaseReset)
            return;

        if(null != go_Joystick)
        {
            go_Joystick.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Builds a rect of rt_InputArea's size centred on centerPos. With sizeDelta 200 by 200, scale
    /// 0.5 and centre (500, 300), the result is (450, 250, 100, 100); with ignoreResolution the
    /// same centre gives (400, 200, 200, 200).
    /// </summary>
    private Rect CalcInputRect(Vector3 centerPos, bool ignoreResolution = false)
    {
        var scale = ignoreResolution ? 1.0f : Match.GameUtil.resolutionToNGUI;
        return new Rect(centerPos.x - rt_InputArea.sizeDelta.x * 0.5f * scale,
            centerPos.y - rt_InputArea.sizeDelta.y * 0.5f * scale,
            rt_InputArea.sizeDelta.x * scale, rt_InputArea.sizeDelta.y * scale);
    }    

    public void OnEnter(Match.GameStateType state)
    {
        SetActive(state);
        switch (state)
        {
            case Match.GameStateType.Ready2Hit:
                MoveStick(Vector3.zero);
                bool bEnable = false;
                // Because && binds tighter than ||, input is on when the local team bats without
                // auto tracking, or when it fields.
                if (Match.Instance.attackTeam.isMyTeam && false == Match.Instance.MatchInfo.isAutoTracking
                    || Match.Instance.defenseTeam.isMyTeam)
                {
                    bEnable = true;
                }
                SetEnable(bEnable);
                // Handler state is reset at the start of each at-bat, with the stick sprite
                // already centred.
                joystick.ResetData();
                break;
            default:                
                // Outside Ready2Hit only a fielding local team is switched off; a batting team
                // keeps whatever availability it had, which the throw states test.
                if(Match.Instance.defenseTeam.isMyTeam)
                {
                    SetEnable(false);
                }
                break;
        }
    }
    public void OnUpdate(Match.GameStateType state) { }
    public void OnExit(Match.GameStateType state) { }
    public void SetActive(Match.GameStateType state)
    {
        bool bActive = false;
        switch (state)
        {
            // When both team checks pass, the defense check runs last and wins.
            case Match.GameStateType.Ready2Hit:
                {
                    if (Match.Instance.attackTeam.isMyTeam)
                    {
                        bActive = Match.Instance.MatchInfo.isAutoTracking ? false : true;
                    }
                    if (Match.Instance.defenseTeam.isMyTeam)
                    {
                        bActive = true;
                    }
                }
                break;
            case Match.GameStateType.ThrowWait:
            case Match.GameStateType.ThrowStart:
            case Match.GameStateType.Throw:
                // OnEnter calls this before it changes availability, so these throw states read
                // the availability left from the previous state.
                if(Match.Instance.attackTeam.isMyTeam 
                    && false == Match.Instance.MatchInfo.isAutoTracking
                    && Match.Instance.MatchInfo.hitResult != Match.HitResult.Balls 
                    && joystick.options.isAvailable)
                {
                    bActive = true;
                }
                break;
        }
        SetActive(bActive);
    }
}
