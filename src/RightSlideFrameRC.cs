/*
 * Drives a slide-in frame with a UnitTweener. Open resets the tween to its begin state, plays it
 * forward and shows the back background; Close plays it in reverse. Tween completion goes to
 * onOpenComplete when forward, and when reversed it hides the background and then raises
 * onCloseComplete. A background tap only raises onClose. The three events exist only after Init,
 * so listeners must be added after it runs.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RightSlideFrameRC : UIBase
{
    #region Object Variables
    //------------------------- Object Variables -------------------------//

    public UnityEvent onOpenComplete { get; set; }
    public UnityEvent onCloseComplete { get; set; }
    public UnityEvent onClose { get; set; }

    [SerializeField]
    public Unit.UnitTweener unit_Tweener = null;

    [SerializeField]
    public GameObject go_ItemRoot = null;

    [SerializeField]
    GameObject go_BackBG = null;

    //=============================================================================

    #endregion // Object Variables

    #region Functions
    //------------------------- Functions -------------------------//

    public override void Init()
    {
        base.Init();

        onOpenComplete  = new UnityEvent();
        onCloseComplete = new UnityEvent();
        onClose         = new UnityEvent();

        if (null != unit_Tweener)
        {
            // Clearing first keeps repeated Init calls from registering OnTweenComplete more than
            // once.
            unit_Tweener.onTweenComplete.RemoveAllListeners();
            unit_Tweener.onTweenComplete.AddListener(OnTweenComplete);
            unit_Tweener.SetBeginState();
        }
    }


    public void Open()
    {
        if(null == unit_Tweener) { return; }


        // Resetting makes each open slide from the begin state, whatever position the tween was
        // left in.
        unit_Tweener.SetBeginState();

        unit_Tweener.PlayForward();

        UIUtil.SetActive(go_BackBG, true);
    }

    public void Close()
    {
        if(null == unit_Tweener) { return; }

        // The background stays visible until the reverse tween completes, when OnTweenComplete
        // hides it.
        unit_Tweener.PlayReverse();
    }

    //=-

    public void OnClickBackBG()
    {
        // Only raises the request; closing is left to whoever listens.
        if(null != onClose)
        {
            onClose.Invoke();
        }
    }

    void OnTweenComplete(bool bForward)
    {
        if (true == bForward)
        {
            if(null != onOpenComplete)
            {
                onOpenComplete.Invoke();
            }
        }
        else
        {
            UIUtil.SetActive(go_BackBG, false);

            if(null != onCloseComplete)
            {
                onCloseComplete.Invoke();
            }
        }
    }

    //=============================================================================

    #endregion // Functions
}
