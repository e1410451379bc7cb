/*
 * Slides this object from where it stood at Set toward a target, waiting out a delay and then
 * easing over a duration in physics steps. Stop zeroes the duration, which halts motion until the
 * next Set.
 */
using UnityEngine;

public class SmoothMove : MonoBehaviour {

    public Vector3 target = new Vector3(0, 0, 0);
    public Vector3 orig = new Vector3(0, 0, 0);
    public float delay = 0;
    public float duration = 0;
    public float playbackTime = 0;
    private Transform _myTransform;

    public bool smooth = true;

    void Awake () {
        _myTransform = transform;
    }

    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    }

    public void Set(Vector3 vTarget, float fDelay, float fDuration) {

      this.target = vTarget;
      this.delay = fDelay;
      this.duration = fDuration;

      this.playbackTime = 0;

      this.orig = _myTransform.position;
    }

    public void Stop() {
      this.playbackTime = 0;
      this.delay = 0;
      this.duration = 0;
    }

  void FixedUpdate() {

      if (Match.Instance.gameMgr != null) {
          if (Match.Instance.gameMgr.gameInfo.pause == true) return;
      }

      if (duration <= 0) return;

      this.playbackTime += Time.fixedDeltaTime;

      if (delay > playbackTime) return;

      var t = ((playbackTime-delay) / duration);

      // Eases progress through atan over -π/2..π/2: 0.25 gives about 0.17 and 0.5 gives 0.5; the
      // ends overshoot 0 and 1 slightly, which Lerp clamps.
      t *= Mathf.PI;
      t -= Mathf.PI/2.0f;
      t = Mathf.Atan(t);
      t /= 2.0f;
      t += 0.5f;

      var v = Vector3.Lerp(orig, target, t);
      _myTransform.position = v;

      // The last step lands exactly on target because Lerp clamps, and then Stop ends the move.
      if ((playbackTime - delay) >= duration){
        Stop();
        return;
      }
  }
}
