/*
 * Deactivates a GameObject after a delay, then runs a callback once, and also exposes unscaled
 * time. InactiveTimer schedules Inactive through Invoke when enabled. Its static helpers attach
 * the component on demand and can schedule, end early, or only set the delay.
 */
using System;
using UnityEngine;

//! 입력시간 비활성.
public class InactiveTimer : MonoBehaviour {
    public Action onEvent;
    public float seconds;

    public void OnEnable() {
        if (0 < seconds) {
            Invoke("Inactive", seconds);
        }
    }

    public void OnDisable() {
        InvokingCancel();
    }

    public void Inactive() {
        gameObject.SetActive(false);
        if (null != onEvent) {
            Action action = onEvent;
            // Cleared before the call so the callback runs once and may install a new onEvent
            // without it being wiped.
            onEvent = null;
            action();
        }
    }

    public void InvokingCancel() {
        CancelInvoke("Inactive");
    }

    static public bool Active(GameObject go, float fTime, Action onEvent=null, bool cancelforce=true) {
        var component = go.GetComponent<InactiveTimer>();
        if (null == component) {
            component = go.AddComponent<InactiveTimer>();
        }
        if (null == component) {
            Debug.LogError("[InactiveTimer] component add failed!!");
            return false;
        }
        if (cancelforce) {
            component.InvokingCancel();
        }
        // Clamping to at least 0.001 s means zero or negative input still passes OnEnable's
        // positive check and schedules.
        component.seconds = Mathf.Max(0.001f, fTime);
        // Called directly to schedule now. With cancelforce false, an earlier pending Inactive
        // stays scheduled too.
        component.OnEnable();
        component.onEvent = onEvent;
        return true;
    }

    static public bool Break(GameObject go) {
        var component = go.GetComponent<InactiveTimer>();
        if (null == component) {
            return false;
        }
        // SetActive(false) inside Inactive triggers OnDisable, which cancels any pending call.
        component.Inactive();
        return true;
    }

    static public void SetTime(GameObject go, float fTime) {
        var component = go.GetComponent<InactiveTimer>();
        if (null == component) {
            component = go.AddComponent<InactiveTimer>();
        }
        if (null == component) {
            Debug.LogError("[InactiveTimer] component add failed!!");
            return;
        }
        component.seconds = Mathf.Max(0.001f, fTime);
    }
}

//! RealTime.
public class RealTime : MonoBehaviour {
    static public float time { get { return Time.unscaledTime; } }
    static public float deltaTime { get { return Time.unscaledDeltaTime; } }
}
