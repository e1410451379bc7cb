using UnityEngine;

/// <summary>
/// Eases this camera's near clip plane from one value to another, starting after delay and lasting
/// duration seconds. A from value below zero starts from the current near clip plane.
/// </summary>
public class SmoothNear : MonoBehaviour {

    public float from;
    public float to;
    public float delay = 0;
    public float duration = 0;
    public float playbackTime = 0;

    public void Set(float fFrom, float fTo, float fDelay, float fDuration) {
        Camera cam = GetComponent<Camera>();
        this.from = (fFrom < 0 && cam != null) ? cam.nearClipPlane : fFrom;
        this.to = fTo;
        this.delay = fDelay;
        this.duration = fDuration;
        this.playbackTime = 0;
    }

    public void Stop() {
        this.playbackTime = 0;
        this.delay = 0;
        this.duration = 0;
    }

    void FixedUpdate() {
        if (Match.Instance.gameMgr != null && Match.Instance.gameMgr.gameInfo.pause == true) return;
        if (duration <= 0) return;

        this.playbackTime += Time.fixedDeltaTime;
        if (delay > playbackTime) return;

        float t = Mathf.Clamp01((playbackTime - delay) / duration);
        Camera cam = GetComponent<Camera>();
        if (cam != null)
            cam.nearClipPlane = Mathf.Lerp(from, to, t);

        if (t >= 1f) Stop();
    }
}
