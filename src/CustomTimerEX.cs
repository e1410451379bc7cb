/*
 * A MonoBehaviour countdown driven by a coroutine. StartTimer cancels any running count and starts
 * Run, which lowers time by one second per loop and calls tickEvent each second. When the count
 * reaches zero it calls timeOverEvent and then clears itself.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// StartTimer로 타이머를 실행시키면 초당 tickEvent가 호출됨
/// 클리어 시키면 타이머는 제거됨
/// timeOverEvent는 지정된 시간 만료시 호출되는 함수
/// tickEvent는 매 틱마다 호출되는 함수
/// </summary>
public class CustomTimerEx : MonoBehaviour
{
    Coroutine coroutine;

    public TimeSpan time { get; private set; }

    private CustomTimerEx()
    {
    }

    IEnumerator Run(int sec, Action timeOverEvent, Action tickEvent)
    {
        // Starting one second high makes the first tick show the full count: for sec = 3 the ticks
        // report 3, 2, 1, 0, and the fourth tick also fires timeOverEvent.
        time = new TimeSpan(0, 0, sec + 1);

        while (true)
        {
            time = time.Subtract(new TimeSpan(0, 0, 1));
            if (null != tickEvent) tickEvent();

            if (time.TotalSeconds <= 0)
            {
                if (null != timeOverEvent) timeOverEvent();
                Clear();
                yield return null;
            }

            yield return new WaitForSeconds(1);
        }
    }

    public void StartTimer(int fixedSec, Action timeOverEvent, Action tickEvent)
    {
        Clear();
        coroutine = this.StartCoroutine(Run(fixedSec, timeOverEvent, tickEvent));
    }

    public void Clear()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
        time = new TimeSpan(0, 0, 0);
    }

    public void Stop()
    {
        Clear();
    }
}
