/*
 * Popup that shows a main and a sub notice with action and cancel buttons, runs whichever callback
 * Apply stored, and then plays the close tween. When Apply is given a positive delay, Update
 * counts frame time while the open tween's timer is active and cancels the popup automatically
 * once that delay has passed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


using Unit;
public class GameAlarmUI : UIBase
{

    // Get Property
    [SerializeField]
    UnitTweener unit_tweener;
    [SerializeField]
    UnitStringUI unit_strings;

    // Data
    private System.Action onAction;
    private System.Action onCancel;
    private CustomTimer delayTimer;
    private float delay;
    private bool delayCheck;

    public static GameAlarmUI instance { get; set; }

    public override void Init()
    {
        base.Init();

        delay = 0.0f;
        delayCheck = false;

        delayTimer = new CustomTimer();

        UnitStringUI.Set(unit_strings, 0, 900502); // '패배 사유를 기록'
        UnitStringUI.Set(unit_strings, 1, 900501); // '포기하기'
        UnitStringUI.Set(unit_strings, 2, string.Empty); // 메인 공지
        UnitStringUI.Set(unit_strings, 3, string.Empty); // 서브 공지
    }

    // Close
    public void Close()
    {
        OnCloseTween();
    }

    // Play
    void Update()
    {
        // Time counts from the popup's opening (the open tween turns the timer on, from 0).
        if (delayCheck && delayTimer.Active)
        {
            delayTimer.Time += Time.deltaTime;

            if (delayTimer.Time > delay)
            {
                OnClickCancel();
            }
        }
    }

    // Event
    public void Apply(System.Action action, System.Action cancel, int mainDescID, int subDescID, float _delay = 0.0f)
    {
        onAction = action;
        onCancel = cancel;
        delay = _delay;
        delayCheck = delay > 0.0f;

        UnitStringUI.Set(unit_strings, 2, mainDescID);
        UnitStringUI.Set(unit_strings, 3, subDescID);

        SetActive(true);
        OnOpenTween();
    }

    // On Click
    public void OnClickCancel()
    {
        if (onCancel != null)
            onCancel.Invoke();

        OnCloseTween();
    }

    // On Click
    public void OnClickAction()
    {
        if (onAction != null)
            onAction.Invoke();

        OnCloseTween();
    }

    // On Open Tween  
    void OnOpenTween()
    {
        // Without a tweener the timer is never switched on, so auto-cancel cannot fire.
        if (null == unit_tweener)
            return;

        unit_tweener.SetBeginState();
        unit_tweener.PlayForward();

        delayTimer.Active = true;
    }

    // On Close Tween   
    public void OnCloseTween()
    {
        if (null == unit_tweener)
            return;

        // Stopping the timer here keeps Update from calling OnClickCancel again on later frames.
        delayTimer.Active = false;
        unit_tweener.PlayReverse();
    }
}
