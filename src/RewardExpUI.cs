/*
 * Plays the experience page of the reward popup as a nested state machine. The experience counter
 * tweens from its start to its end value, then the level slider fills, wrapping once through a
 * full bar on level-up, then the level number rolls. A skip state jumps straight to the final
 * values. Each sub-UI shares one SetInfo and passes control on by calling OnNext with the next
 * state. Reaching Finish starts the auto-skip timer and marks play as ended. The popup drives this
 * page through Enter, Execute and Exit, while touches either skip the animation or report this
 * page's type through onClickTouch to advance the popup.
 */
using System;
using Gong.UI;
using UnityEngine;
using UnityEngine.UI;
using Unit;

/// <summary>
/// 경험치 관련
/// </summary>
public class RewardExpUI : UIBase, IState
{
    [SerializeField]
    UnitStringUI stringUIs = null;

    [SerializeField]
    ExpUI uiExp = null;
    [SerializeField]
    SliderUI uiSlider = null;
    [SerializeField]
    LevelUI uiLevel = null;
    [SerializeField]
    SkipUI uiSkip = null;

    TStateManager<State> stateMgr = null;

    SetInfo setInfo = null;

    /// <summary>
    /// Started with autoSkipTime when the chain reaches Finish. Execute advances the popup once it
    /// expires.
    /// </summary>
    ExpireTimer skipTimer = new ExpireTimer();

    /// <summary>
    /// Makes Execute report only once per Apply; Apply resets it.
    /// </summary>
    bool isActiveAutoSkip = false;
    bool isUseAutoSkip = false;
    /// <summary>
    /// Read from the settings table each time it is used.
    /// </summary>
    private int autoSkipTime { get { return UserSettingDefineTBL.GetData(UserSettingDefineData.CommonUserExpEffectTimer); } }
    public enum State
    {
        None = 0,

        Exp,
        Slider,
        Level,
        Skip,

        Finish,
    }

    // 전달받아 처리하는 콜백
    public Action<RewardEffectBoxUI.Type> onClickTouch = null;

    public override void Init()
    {
        base.Init();

        if (null == stateMgr)
            stateMgr = new TStateManager<State>();
        // Destroy drops states from any earlier run, so Init can be repeated.
        stateMgr.Destroy();

        SetStaticUIs();

        // boolean 값이 -1 이 오는 경우도 있다고 한다.
        isUseAutoSkip = 1 == UserSettingDefineTBL.GetData(UserSettingDefineData.CommonUserExpEffectSkip);
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetStaticUIs()
    {
        UnitStringUI.Set(stringUIs, 0, 990864);
        UnitStringUI.Set(stringUIs, 1, 990865);
    }

    public void Enter()
    {
        SetActive(true);
    }

    public void Execute()
    {
        if (null == setInfo)
            return;

        if (false == isUseAutoSkip)
            return;

        // Auto-advance needs the setting on, play ended and the timer expired. For example, with
        // the setting at 1 and the chain at Finish, the first Execute after expiry calls
        // onClickTouch with setInfo.type, and isActiveAutoSkip blocks any repeat.
        if (false == isActiveAutoSkip && setInfo.isPlayEnd && skipTimer.isExpire)
        {
            isActiveAutoSkip = true;

            if (null != onClickTouch)
                onClickTouch(setInfo.type);
        }
    }
    
    public void Exit()
    {
        // Exit clears all four sub-UI displays, drops setInfo and the inner states, and hides the
        // page. OnClickTouch therefore depends on a later Apply to supply a SetInfo again.
        if (null != uiExp) uiExp.Clear();
        if (null != uiSlider) uiSlider.Clear();
        if (null != uiLevel) uiLevel.Clear();
        if (null != uiSkip) uiSkip.Clear();

        setInfo = null;

        stateMgr.Destroy();

        SetActive(false);
    }

    public void Apply(SetInfo setInfo)
    {
        // Without Init there is no state manager and the call is ignored.
        if (null == stateMgr)
            return;

        isActiveAutoSkip = false;
        this.setInfo = setInfo;

        if (null == setInfo)
        {
            // A null info skips the page by reporting Finish. RewardEffectBoxUI maps Finish to
            // Finish again and closes.
            if (null != onClickTouch)
                onClickTouch(RewardEffectBoxUI.Type.Finish);

            return;
        }

        // Rebuilds the registrations and hands every sub-UI the same SetInfo and OnNext, so they
        // share one data object.
        stateMgr.Destroy();

        stateMgr.Add(State.Exp, uiExp);
        stateMgr.Add(State.Slider, uiSlider);
        stateMgr.Add(State.Level, uiLevel);
        stateMgr.Add(State.Skip, uiSkip);

        if (null != uiExp)
            uiExp.Apply(setInfo, OnNext);

        if (null != uiSlider)
            uiSlider.Apply(setInfo, OnNext);

        if (null != uiLevel)
            uiLevel.Apply(setInfo, OnNext);

        if (null != uiSkip)
            uiSkip.Apply(setInfo, OnNext);

        // Leaves the machine in None. The animation starts only when OnStartState switches to Exp.
        OnState(State.None);
    }

    void OnNext(State state)
    {
        // Finish ends the chain: instead of changing state, it starts the auto-skip timer and
        // flags play as ended, so the last sub-UI stays current.
        if (State.Finish == state)
        {
            skipTimer.Active(autoSkipTime);
            setInfo.isPlayEnd = true;
        }
        else
            OnState(state);
    }

    void OnState(State state)
    {
        stateMgr.ChangeState(state);
    }

    // 보상 재생 시작
    public void OnStartState()
    {
        stateMgr.ChangeState(State.Exp);
    }

    // 터치시
    public void OnClickTouch()
    {
        // 재생 완료하지 못했다면?
        if (false == setInfo.isPlayEnd)
        {
            // 스킵 포지션이 아니면 실행하지 않는다.
            if (false == setInfo.isSkip)
                return;

            // Skip shows the final values at once and then reports Finish through this same
            // method, which ends play.
            OnNext(State.Skip);

            return;
        }

        // After play has ended, a touch advances the popup with this page's type, the same report
        // Execute makes automatically.
        if (null != onClickTouch)
            onClickTouch(setInfo.type);
    }

    /// <summary>
    /// Shared base for the sub-UIs. It keeps the callback passed to Apply and forwards state
    /// changes through it, and subclasses override OnPlaying and OnFinish as tween callbacks.
    /// </summary>
    public class Common
    {
        public Unit.TweenValue tween_Value = null;

        public Action<State> onNext = null;

        public void Reset_Tween()
        {
            if (null != tween_Value)
                tween_Value.Reset();
        }

        public void OnNext(State nextState)
        {
            if (null != onNext)
                onNext(nextState);
        }

        public virtual void Apply(RewardExpUI.SetInfo setInfo, Action<State> onNext)
        {
            this.onNext = onNext;
        }

        protected virtual void OnPlaying(float value)
        {

        }

        protected virtual void OnFinish(float value)
        {

        }
    }

    // 경험치 UI
    [Serializable]
    public class ExpUI : Common, IState
    {
        public UILabel label_Exp = null;

        int startExp = 0;
        long endExp = 0;

        public ExpUI(SetInfo setInfo, Action<State> onNext)
        {
            this.startExp = setInfo.startExp;
            this.endExp = setInfo.endExp;
            this.onNext = onNext;

            if (null != tween_Value)
            {
                tween_Value.onPlaying = OnPlaying;
                tween_Value.onFinish = OnFinish;
            }
        }

        public void Enter()
        {
            // The label starts at startExp, and the tween moves it to endExp. OnPlaying shows each
            // step and OnFinish shows the last one.
            UIUtil.SetText(label_Exp, Manage.Utility.GetMoneyText(startExp));

            if (null != tween_Value)
                tween_Value.Play(startExp, endExp, 1f);
        }

        public void Execute()
        {
            
        }

        public void Exit()
        {
            startExp = 0;
            endExp = 0;

            Reset_Tween();
        }

        public void Clear()
        {
            UIUtil.SetText(label_Exp, string.Empty);
        }

        public override void Apply(SetInfo setInfo, Action<State> onNext)
        {
            base.Apply(setInfo, onNext);

            this.startExp = setInfo.startExp;
            this.endExp = setInfo.endExp;

            if (null != tween_Value)
            {
                tween_Value.onPlaying = OnPlaying;
                tween_Value.onFinish = OnFinish;
            }
        }

        protected override void OnPlaying(float value)
        {
            // Tween values are truncated to int before formatting, so 1234.9 is shown as 1234.
            UIUtil.SetText(label_Exp, Manage.Utility.GetMoneyText((int)value));
        }

        protected override void OnFinish(float value)
        {
            UIUtil.SetText(label_Exp, Manage.Utility.GetMoneyText((int)value));
            // Finishing the counter hands over to the slider.
            OnNext(State.Slider);
        }
    }

    // 슬라이더
    [Serializable]
    public class SliderUI : Common, IState
    {
        public Slider slider;

        private float startValue = 0f;
        private float endValue = 0f;

        /// <summary>
        /// -1 means there is nothing left to play. SetInfo gives it the new level's rate only on
        /// level-up.
        /// </summary>
        private float remainValue = 0f;   // 레벨업 하고 나머지 수치

        public void Enter()
        {
            UIUtil.SetSlider(slider, startValue);

            if (null != tween_Value)
                tween_Value.Play(startValue, endValue, 1f);
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            startValue = 0f;
            endValue = 0f;
            remainValue = 0f;

            Reset_Tween();
        }

        public void Clear()
        {
            UIUtil.SetSlider(slider, 0f);
        }

        public override void Apply(SetInfo setInfo, Action<State> onNext)
        {
            base.Apply(setInfo, onNext);

            this.startValue = setInfo.startSliderValue;
            this.endValue = setInfo.endSliderValue;
            this.remainValue = setInfo.remainSliderValue;

            UIUtil.SetSlider(slider, startValue);

            if (null != tween_Value)
            {
                tween_Value.onPlaying = OnPlaying;
                tween_Value.onFinish = OnFinish;
            }
            
        }

        protected override void OnPlaying(float value)
        {
            UIUtil.SetSlider(slider, value);
        }

        protected override void OnFinish(float value)
        {
            // 남은값이 있다면 재생
            if (-1f < remainValue)
            {
                if (null != tween_Value)
                    tween_Value.Play(0f, remainValue, 1f);

                remainValue = -1f;
            }
            else
            {
                UIUtil.SetSlider(slider, value);
                OnNext(State.Level);
            }
                
        }
    }

    // 레벨
    [Serializable]
    public class LevelUI : Common, IState
    {
        public UILabel label_Level = null;
        public GameObject eff_LevelUp = null;

        int startLevel = 0;
        int endLevel = 0;

        bool isLevelUp { get { return startLevel != endLevel; } }

        public void Enter()
        {
            // With no level change the tween is skipped and OnFinish runs at once, so the chain
            // still reaches Finish.
            if (false == isLevelUp)
            {
                OnFinish(endLevel);
            }
            else
            {
                UIUtil.SetText(label_Level, startLevel);

                if (null != tween_Value)
                    tween_Value.Play(startLevel, endLevel, 1f);
            }
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            startLevel = 0;
            endLevel = 0;

            Reset_Tween();
        }

        public void Clear()
        {
            UIUtil.SetText(label_Level, string.Empty);
            UIUtil.SetActive(eff_LevelUp, false);
        }

        public override void Apply(SetInfo setInfo, Action<State> onNext)
        {
            base.Apply(setInfo, onNext);

            startLevel = setInfo.startLevel;
            endLevel = setInfo.endLevel;
            UIUtil.SetText(label_Level, startLevel);

            if (null != tween_Value)
            {
                tween_Value.onPlaying = OnPlaying;
                tween_Value.onFinish = OnFinish;
            }
        }

        protected override void OnPlaying(float value)
        {
            UIUtil.SetText(label_Level, (int)value);
            // Switched on while a changing level tweens; Clear switches it off.
            UIUtil.SetActive(eff_LevelUp, isLevelUp);
        }

        protected override void OnFinish(float value)
        {
            // Shows endLevel rather than the tweened value, so the final label is exact.
            UIUtil.SetText(label_Level, endLevel);
            OnNext(State.Finish);
        }
    }
    
    // 스킵 연출
    [Serializable]
    public class SkipUI : Common, IState
    {
        public UILabel label_Exp = null;
        public Slider slider_Exp = null;
        public UILabel label_Level = null;

        SetInfo setInfo = null;

        public void Enter()
        {
            // Sets every display to its final value at once and reports Finish, which starts the
            // auto-skip timer.
            UIUtil.SetText(label_Exp, Manage.Utility.GetMoneyText(setInfo.endExp));
            // 남은 슬라이드 값이 있다면 설정
            UIUtil.SetSlider(slider_Exp, 0f < setInfo.remainSliderValue ? setInfo.remainSliderValue : setInfo.endSliderValue);
            UIUtil.SetText(label_Level, setInfo.endLevel);
            OnNext(State.Finish);
        }

        public void Execute()
        {

        }

        public void Exit()
        {
            setInfo = null;
        }

        public void Clear()
        {
            UIUtil.SetText(label_Exp, string.Empty);
            UIUtil.SetSlider(slider_Exp, 0f);
            UIUtil.SetText(label_Level, string.Empty);
        }

        public override void Apply(SetInfo setInfo, Action<State> onNext)
        {
            base.Apply(setInfo, onNext);

            this.setInfo = setInfo;

            if (null != tween_Value)
            {
                tween_Value.onPlaying = OnPlaying;
                tween_Value.onFinish = OnFinish;
            }
        }
    }

    // UI에서 사용할 인포
    public class SetInfo
    {
        /// <summary>
        /// An ID of 1 or more is looked up as a string. Otherwise the popup shows the literal title
        /// or desc.
        /// </summary>
        public int titleID;
        public int descID;

        public string title;
        public string desc;

        public int startExp;
        public long endExp;
        /// <summary>
        /// prevExp is the experience before the reward and gives the slider's start rate. The end
        /// rate comes from the account's current experience, so the account has to hold the new
        /// total when Apply runs.
        /// </summary>
        public long prevExp;

        public float startSliderValue;
        public float endSliderValue;
        public float remainSliderValue;

        public int startLevel;
        public int endLevel;

        /// <summary>
        /// isSkip allows a touch to skip during playback. isPlayEnd is set when the chain reaches
        /// Finish.
        /// </summary>
        public bool isSkip;
        public bool isPlayEnd;

        /// <summary>
        /// The page type this info reports through onClickTouch.
        /// </summary>
        public RewardEffectBoxUI.Type type;

        public SetInfo()
        {
            // -1 marks a value that has not been set.
            titleID = -1;
            descID = -1;

            title = string.Empty;
            desc = string.Empty;

            startExp = -1;
            endExp = -1;

            startSliderValue = -1f;
            endSliderValue = -1f;
            remainSliderValue = -1f;

            startLevel = -1;
            endLevel = -1;

            isSkip = false;
            isPlayEnd = false;

            type = RewardEffectBoxUI.Type.Exp;
        }

        /// <summary>
        /// Both levels must be positive to count as the same, so the -1 defaults are treated as a
        /// level-up.
        /// </summary>
        public bool isSameLevel { get { return 0 < startLevel && startLevel == endLevel; } }

        private float supplySliderValue { get { return 0.08f; } }

        public void Clear()
        {
            titleID = -1;
            descID = -1;

            title = string.Empty;
            desc = string.Empty;

            startExp = -1;
            endExp = -1;

            startSliderValue = -1f;
            endSliderValue = -1f;
            remainSliderValue = -1f;

            startLevel = -1;
            endLevel = -1;

            isSkip = false;
            isPlayEnd = false;

            type = RewardEffectBoxUI.Type.Exp;
        }

        public void Apply()
        {
            // Call this after filling prevExp and the levels; it derives the three slider values.
            SetSlider();
        }

        void SetSlider()
        {
            // 레벨업을 안했을 때
            if (isSameLevel)
            {
                startSliderValue = Manage.Utility.GetCurrLevelExpRate(prevExp);
                endSliderValue = Manage.Utility.GetCurrLevelExpRate(Singleton<UserInfo>.Inst.account.accountExp);
            }
            // 레벨업을 했을 때
            else
            {
                // For example, if prevExp sat at 60% of the old level and the account is now 30%
                // into the new one, the slider plays 0.6 to 1 and then 0 to 0.3. A jump of several
                // levels still wraps only once.
                remainSliderValue = Manage.Utility.GetCurrLevelExpRate(Singleton<UserInfo>.Inst.account.accountExp);
                startSliderValue = Manage.Utility.GetCurrLevelExpRate(prevExp);
                endSliderValue = 1f;
            }
        }
    }
}
