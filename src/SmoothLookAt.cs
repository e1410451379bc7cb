/*
 * Turns this object each frame toward a target's position plus an offset, easing or snapping, and
 * holds still while the match is paused.
 */
using UnityEngine;

[AddComponentMenuAttribute("Camera-Control/Smooth Look-At")]
public class SmoothLookAt : MonoBehaviour {
    public int camNo;
    public Transform target;
    public Vector3 offset;
    private Transform _myTransform;
    public bool smooth = true;
    public float damping = 3.0f;

    void Awake () {
        _myTransform = transform;
    }

    void Start () {
    }

    void Update () {
    }

    /// <summary>
    /// Runs after every Update, so the target has already moved this frame before aiming.
    /// </summary>
    void LateUpdate () {

      if (Match.Instance.gameMgr != null) {
          if (Match.Instance.gameMgr.gameInfo.pause == true) return;
      }

      if(target) {

        Vector3 targetPos = target.position;
        targetPos += offset;

        if (smooth) {
					var rotation = Quaternion.LookRotation(targetPos - _myTransform.position);
					// With damping 3 at 60 fps, each frame closes about 5% of the remaining angle;
					// Slerp clamps factors above 1, so a long frame snaps fully.
					_myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
        } else {
					transform.LookAt(targetPos);
        }
      }
    }

    public void SetTarget(GameObject targetObj) {

        // Clearing the target makes LateUpdate leave the rotation as is.
        if (targetObj == null) {
            target = null;
						return;
        }

        target = targetObj.transform;
    }

    public void SetOffset(Vector3 offsetPos) {
        offset = offsetPos;
    }

    public void SetDamping(float damping) {
        this.damping = damping;
    }
}
