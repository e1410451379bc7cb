/*
 * Provides small shared helpers: bit-flag structs over 32 and 64 bits, a lazily created generic
 * singleton base used by the table classes, a global Debug class, and a simple observer list.
 * Every Debug method does nothing except isDebugBuild, which reports Unity's flag. Because Debug
 * sits in the global namespace, unqualified Debug calls in files that import UnityEngine reach
 * this class, and their output is dropped.
 */
using UnityEngine;
using System.Collections.Generic;

//============================================================================
//32비트 플래그 Utility
public struct Bit32Flag
{
    /// <summary>
    /// Bit n of value is flag n. The struct is copied on assignment, so changing a copy leaves the
    /// original unchanged.
    /// </summary>
    public uint value;
    //----------------------------------------------------------------------------
    public Bit32Flag(int value) : this((uint)value) { }
    public Bit32Flag(uint value)
    {
        this.value = value;
    }
    //----------------------------------------------------------------------------
    public Bit32Flag(params int[] indexes)
    {
        // A single int argument binds to the int constructor, not this params one, so new
        // Bit32Flag(3) stores the raw value 3 (bits 0 and 1), while new Bit32Flag(3, 4) sets bits
        // 3 and 4.
        value = 0;
        for (int i = 0; i < indexes.Length; i++)
        {
            Active(indexes[i]);
        }
    }

    public bool isActive
    {
        // True when any bit is set.
        get { return (0 < value) ? true : false; }
    }
    //----------------------------------------------------------------------------
    public void Active(int index)
    {
        // The shift is done on int, whose shift count uses only the low five bits, so index 32
        // sets bit 0; index 31 sets the top bit through the int-to-uint cast.
        value |= (uint)(1 << index);
    }
    //----------------------------------------------------------------------------
    public void Active(params int[] indexes)
    {
        for (int i = 0; i < indexes.Length; i++)
        {
            Active(indexes[i]);
        }
    }
    //----------------------------------------------------------------------------
    public void Remove(int index)
    {
        // Clears one bit with the inverted mask; the same five-bit shift rule applies.
        value &= ~((uint)(1 << index));
    }
    //----------------------------------------------------------------------------
    public void Clear()
    {
        value = 0u;
    }
    //----------------------------------------------------------------------------
    public bool this[int index]
    {
        get { return IsActive(index); }
    }
    //----------------------------------------------------------------------------
    public bool IsActive(int index)
    {
        // Tests with a uint mask; the shift count is again taken modulo 32.
        return ((value & (1u << index)) > 0) ? true : false;
    }
    //----------------------------------------------------------------------------
    public bool Equals(Bit32Flag _flag)
    {
        return (value == _flag.value) ? true : false;
    }
    //----------------------------------------------------------------------------
    public static uint Attach(uint value, int index)
    {
        // Works on a local copy and returns the new value, so the caller must store the result;
        // for example, Attach(5, 1) returns 7.
        Bit32Flag f = new Bit32Flag(value);
        f.Active(index);
        return f.value;
    }
    //----------------------------------------------------------------------------
    public static uint Detach(uint value, int index)
    {
        // Clears the bit on a copy; Detach(7, 0) returns 6.
        Bit32Flag f = new Bit32Flag(value);
        f.Remove(index);
        return f.value;
    }
}

//============================================================================
//64비트 플래그 Utility
public struct Bit64Flag
{
    public ulong value;
    //----------------------------------------------------------------------------
    public Bit64Flag(ulong value)
    {
        this.value = value;
    }

    public bool isActive
    {
        get { return (0 < value) ? true : false; }
    }
    //----------------------------------------------------------------------------
    public void Active(int index)
    {
        // A ulong shift uses the low six bits of index, so index 64 wraps to bit 0.
        value |= (1ul << index);
    }
    //----------------------------------------------------------------------------
    public void Active(params int[] indexes)
    {
        for (int i = 0; i < indexes.Length; i++)
        {
            Active(indexes[i]);
        }
    }
    //----------------------------------------------------------------------------
    public void Remove(int index)
    {
        value &= ~(1ul << index);
    }
    //----------------------------------------------------------------------------
    public void Clear()
    {
        // 0u widens to a ulong zero.
        value = 0u;
    }
    //----------------------------------------------------------------------------
    public bool this[int index]
    {
        get { return IsActive(index); }
    }
    //----------------------------------------------------------------------------
    public bool IsActive(int index)
    {
        return ((value & (1ul << index)) > 0) ? true : false;
    }
    //----------------------------------------------------------------------------
    public bool Equals(Bit64Flag _flag)
    {
        return (value == _flag.value) ? true : false;
    }
}
//============================================================================
//싱글톤
public class Singleton<T> where T : class, new()
{
    //----------------------------------------------------------------------------
    private static T instance = null;
    //----------------------------------------------------------------------------
    public static T Inst
    {
        get
        {
            // Created on first read of Inst and reused afterward. Each closed type, such as
            // Singleton<WeatherSettingTBL>, has its own instance, and T needs a public
            // parameterless constructor.
            if (null == instance) instance = new T();
            return instance;
        }
    }
}

//로그 찍기
//자제하자..자제
public static class Debug
{
    public static bool isDebugBuild
    {
        // The only member here that does anything: it forwards to Unity's own flag.
        get { return UnityEngine.Debug.isDebugBuild; }
    }

    //Normal Logs
    public static void Log(object message) { }
    /// <summary>
    /// Every logging and drawing method in this class has an empty body, so arguments are evaluated
    /// but nothing is written or drawn.
    /// </summary>
    public static void Log(object message, Object context) { }

    //Error Logs
    public static void LogError(object message) { }
    public static void LogError(object message, Object context) { }

    //Warning
    public static void LogWarning(object message) { }
    public static void LogWarning(object message, Object context) { }

    // LogException
    //
    // 매개변수 exception : 로깅할 예외 Exception 오브젝트 
    public static void LogException(System.Exception ex) { }

    // DrawLine
    //
    // 매개변수 start    : 시작 벡터
    // 매개변수 end      : 끝 벡터
    // 매개변수 color    : 선의 색
    // 매개변수 duration : 선이 화면에 보일 시간 (초단위, 기본값: 0.0f)
    // 매개변수 depthTest: Z-depth 테스트를 하려면 true, 그렇지 않으면 false
    public static void DrawLine(Vector3 start, Vector3 end, Color color = new Color(), float duration = 0, bool depthTest = true)
    {
    }

    // DrawRay
    //
    // 매개변수 start    : 시작 벡터
    // 매개변수 dir      : 방향 벡터
    // 매개변수 color    : 선의 색
    // 매개변수 duration : 선이 화면에 보일 시간 (초단위, 기본값: 0.0f)
    // 매개변수 depthTest: Z-depth 테스트를 하려면 true, 그렇지 않으면 false
    public static void DrawRay(Vector3 start, Vector3 dir, Color color = new Color(), float duration = 0, bool depthTest = true)
    {
    }

    /// <summary>
    /// Assert and Break also do nothing, so a false condition doesn't stop execution.
    /// </summary>
    public static void Assert(bool condition) { }
    public static void LogFormat(string format, params object[] args) { }
    public static void LogFormat(Object context, string format, params object[] args) { }
    public static void LogWarningFormat(string format, params object[] args) { }
    public static void LogErrorFormat(string format, params object[] args) { }
    public static void Break() { }
    public static void DebugBreak() { }
}


public class Observer
{
    /// <summary>
    /// Public list; duplicates are allowed, and Remove drops only the first match.
    /// </summary>
    public List<IObserver> observers = new List<IObserver>();
    public int observerCount { get { return observers.Count; } }
    public virtual void AddObserver(IObserver observer)
    {
        observers.Add(observer);
    }
    public virtual void RemoveObserver(IObserver observer)
    {
        observers.Remove(observer);
    }
    public virtual void ClearObservers()
    {
        observers.Clear();
    }
    public virtual void NotifyToObserver()
    {
        // Calls Update on each observer in insertion order. Adding or removing observers from
        // inside Update changes the list during the foreach, and the List enumerator throws
        // InvalidOperationException.
        foreach (IObserver observer in observers)
        {
            observer.Update();
        }
    }
}
