using System;
using System.Collections.Generic;
/// <summary>
/// 기간 타이머는 등록후에 expireTime에 표시되는 시간 만큼 만료시간 설정후 두번 호출 할수 없음
/// isReapeat를 true로 설정하면 만료 후 다시 등록된 expireTime을 시간으로 타이머는 다시 실행됨
/// TimerType에 타입을 추가하여 액션과 시간을 등록하면 원하는 기능 별 타이머로 동작 시킬수 있음
/// </summary>
public class EventTimer : Singleton<EventTimer>
{
    public enum Type
    {
        User_Emblem,
        User_Skin,

        Max,
    }

    public class Action
    {
        public Type type;
        ActionTimer timer;
        public Action(Type type,   int expireSec, System.Action action, Action<Action> onExpire, bool isRepeat)
        {
            this.type = type;
            this.onAction = action;
            this.onExpire = onExpire;

            // The inner timer calls back into this wrapper, which hands it on to
            // EventTimer.OnAction through onExpire.
            timer = new ActionTimer(expireSec, OnAction, isRepeat);
        }

        public Action<Action> onExpire { get; private set; }
        public System.Action onAction { get; private set; }

        public bool isRepeat { get { return timer != null && timer.isRepeat; } }
        public bool isExpire { get { return timer != null && timer.isExpire; } }

        public void Update()
        {
            if (timer != null)
                timer.Action();
        }

        public void OnAction()
        {
            if (this.onExpire != null)
                this.onExpire(this);
        }
    }

    List<Action> actions;

    public void Initialize()
    {
        if (this.actions == null)
        {
            this.actions = new List<Action>();
        }

        this.actions.Clear();
    }

    public void Destroy()
    {
        this.actions.Clear();
    }

    public void OnUpdate()
    {
        if (this.actions == null || actions.Count < 1)
        {
            return;
        }

        // The list can shrink while this loop runs, because a one-shot removes itself from inside
        // Update, so the entry after it is skipped that frame.
        for (int i = 0; i < this.actions.Count; i++)
        {
            this.actions[i].Update();
        }
    }

    /// <summary>
    /// 타이머 만료시 호출됨
    /// 반복타입이 아니면 만료예약 타이머를 제거함
    /// </summary>
    /// <param name="expireAction"></param>
    void OnAction(Action expireAction)
    {
        if (expireAction.onAction != null)
            expireAction.onAction();

        // Inside the callback isExpire is still true, so a one-shot timer is removed at this
        // point.
        if (!expireAction.isRepeat)
        {
            if (expireAction.isExpire)
                actions.Remove(expireAction);
        }
    }

    /// <summary>
    /// 타이머 액션 등록
    /// </summary>
    /// <param name="type"></param>
    /// <param name="expireSec"></param>
    /// <param name="action"></param>
    /// <param name="isRepeat"></param>
    public void AddAction(Type type, int expireSec, System.Action action, bool isRepeat = false)
    {
        if (this.actions != null)
        {
            this.actions.Add(new Action(type, expireSec, action, this.OnAction, isRepeat));
        }
    }

    /// <summary>
    /// 타이머 제거
    /// </summary>
    /// <param name="type"></param>
    public void RemoveAction(Type type)
    {
        if (this.actions == null)
            return;

        // Goes backwards so removals do not skip entries. Every timer with the matching type is
        // removed.
        for (int i = actions.Count - 1; i >= 0; i--)
        {
            if (this.actions[i].type == type)
                this.actions.Remove(actions[i]);
        }
    }
}
