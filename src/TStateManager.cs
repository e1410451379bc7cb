/*
 * A keyed state machine: states implementing IState are registered under enum values, and
 * ChangeState exits the current state, records it as previous and enters the new one. Update runs
 * Execute on whichever state is current each time it is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IState
{
    void Enter();

    void Execute();

    void Exit();
}

public class TStateManager<EState> where EState : struct, IComparable, IConvertible, IFormattable
{
    #region 멤버 변수
    private Dictionary<EState, IState> m_dicState;
    #endregion

    #region 멤버 변수 : 프로퍼티
    protected Dictionary<EState, IState> dicState { get { return this.m_dicState; } }
    public EState currentState { get; private set; }
    public IState currentObject { get; private set; }

    public EState previousState { get; private set; }
    public IState previousObject { get; private set; }
    #endregion

    #region 멤버 함수
    public TStateManager(IEqualityComparer<EState> comparer = null)
    {
        this.m_dicState = new Dictionary<EState, IState>(comparer);
    }

    public bool Initialize()
    {
        return true;
    }

    public void Destroy()
    {
        if (null != this.currentObject)
        {
            this.currentObject.Exit();
            // Exit is called on the current state only, because the previous state already exited
            // when it was left.
            this.currentObject = null;
        }

        if (null != this.previousObject)
        {
            this.previousObject = null;
        }

        this.dicState.Clear();
    }

    public void Update()
    {
        if (null != this.currentObject)
        {
            this.currentObject.Execute();
        }
    }

    public void Add(EState eState, IState oState)
    {
        dicState.Add(eState, oState);
    }

    public void Remove(EState eState)
    {
        dicState.Remove(eState);
    }

    public IState Find(EState eState)
    {
        return this.dicState.ContainsKey(eState) == false ? null : this.dicState[eState];
    }

    public T Find<T>(EState eState) where T : class, IState
    {
        return this.Find(eState) as T;
    }

    public bool IsState(EState eState)
    {
        // currentState starts at the enum's default value, so before any change, a request for
        // that value is treated as already current and is refused unless forced.
        return 0 == currentState.CompareTo(eState); // ( currentState == eState )
    }

    public bool ChangeState(EState eState, bool forced = false)
    {
        if (true == !forced && IsState(eState)) { return false; }

        if (null != currentObject) { currentObject.Exit(); }

        previousState = currentState;
        previousObject = currentObject;
        currentState = eState;

        // A key with no registered state still becomes currentState, leaving currentObject null,
        // so Update does nothing until a registered state is chosen.
        currentObject = Find(eState);
        if (null != currentObject) { currentObject.Enter(); }

        return true;
    }
    #endregion
}
