using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 특정 조건시 하나의 ActionTimer로 하루동안 매일 정해진 시간에 동작처라할 경우 사용
/// OnStart로 타이머는 실행되어진다. 실행되면 한번만 쓰면되기 때문에 OnStart는 한번만 사용하면 된다
/// 타이머가 실행되면 OnAction을을 통해 등록된 콜백 함수 실행하면된다. 만료되면 하루동안의 시간으로 다시 걸어두기 때문에
/// isRepeat는 true로 처리되며 자세한 설명은 ActionTimer 참조 
/// </summary>
public class ConditionTimer : Singleton<ConditionTimer>
{
    public enum Type
    {
        MyClub_Player,
        Max,
    }

    public class Action
    {
        public Type type;
        public System.Action action;

        public Action(Type type, System.Action action)
        {
            this.type = type;
            this.action = action;
        }

        public void OnAction()
        {
            if (this.action != null)
                this.action();
        }
    }

    private List<Action> actions;
    private ActionTimer timer;

    public ConditionTimer()
    {
    }

    public ExpireTimer remainingTime { get { return this.timer.remainTimer; } }

    public bool isExpire { get { return this.remainingTime.isExpire; } }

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
        // This throws if Initialize was never called, since actions is still null.
        this.actions.Clear();

        this.timer = null;
    }

    /// <summary>
    /// 타이머 시작
    /// </summary>
    /// <param name="timeSec">틱당 타임</param>
    public void OnStart(int timeSec)
    {
        if (this.timer == null)
        {
            this.timer = new ActionTimer(timeSec, this.OnAction, true);
        }
    }

    public void OnUpdate()
    {        
        if (this.timer != null)
        {
            this.timer.Action();
        }
    }

    /// <summary>
    /// 등록도니 함수 실행
    /// </summary>
    private void OnAction()
    {
        if(this.actions != null)
        {
            for (int i = 0; i < actions.Count; i++)
            {
                if (this.actions[i] != null)
                {
                    this.actions[i].OnAction();
                }
            }
        }

        // Runs inside the timer's own firing, while isExpire still holds. It sets the period to
        // one day, and ActionTimer's repeat step then re-arms with that period.
        if (this.timer != null && this.timer.isExpire)
        {
            this.timer.Refresh(ConditionMaxTimerValue.OneDayToSecond, this.OnAction);
        }
    }

    /// <summary>
    /// 함수는 등록한다. 타입은 별 의미없음
    /// </summary>
    /// <param name="action"></param>
    public void AddAction(Action action)
    {
        if(this.actions != null)
        {
            this.actions.Add(action);
        }
    }

    /// <summary>
    /// 함수는 등록을 제거한다.
    /// </summary>
    /// <param name="type"></param>
    public void RemoveAction(Type type)
    {
        if (this.actions == null)
        {
            return;
        }

        // Goes backwards so removals do not skip entries. Every action with the matching type is
        // removed.
        for (int i = actions.Count - 1; i >= 0; i--)
        {
            if (this.actions[i].type == type)
            {
                this.actions.Remove(this.actions[i]);
            }
        }
    }
}
