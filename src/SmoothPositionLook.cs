using UnityEngine;

/// <summary>
/// Keeps this transform looking at target. Set eases target from one position to another,
/// starting after delay and lasting duration seconds; callers may also move target directly.
/// </summary>
public class SmoothPositionLook : MonoBehaviour {

    public Vector3 target;
    public Vector3 from;
    public Vector3 to;
    public float delay = 0;
    public float duration = 0;
    public float playbackTime = 0;

    public void Set(Vector3 vFrom, Vector3 vTo, float fDelay, float fDuration) {
        this.from = vFrom;
        this.to = vTo;
        this.target = vFrom;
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

        if (duration > 0) {
            this.playbackTime += Time.fixedDeltaTime;
            if (delay <= playbackTime) {
                float t = Mathf.Clamp01((playbackTime - delay) / duration);
                target = Vector3.Lerp(from, to, t);
                if (t >= 1f) Stop();
            }
        }
        transform.LookAt(target);
    }
}
