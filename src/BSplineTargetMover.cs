/*
 * Moves two spline objects in step and keeps one facing the other. Each frame both splines are
 * sampled at the same elapsed fraction of fMoveTime, and the camera spline's own transform is then
 * turned to face the target spline's transform. Start (when bAnimOnActive is set) or SetActive
 * arms the motion. When time runs out it either restarts or leaves both objects where they were
 * last placed.
 */
using UnityEngine;

/// <summary>
/// B-spline mover component
/// </summary>
public class BSplineTargetMover : MonoBehaviour
{
    public BSpline camTarget;
    public BSpline moveCamera;

    public float fMoveTime;
    public bool bLoop;

    protected float fAnimTime;
    public bool bAnimOnActive = true;
    protected bool bActive;

    private void Start()
    {
        if (bAnimOnActive)
        {
            bActive = true;
        }
    }

    public void SetActive()
    {
        bActive = true;
    }

    private void Update()
    {
        if (bActive)
        {
            fAnimTime += Time.deltaTime;
            if (fMoveTime > fAnimTime)
            {
                // apply position and rotation data
                float time = fAnimTime / fMoveTime;
                // The target moves before the LookAt below, so the camera aims at this frame's
                // target position.
                camTarget.transform.position = camTarget.FindPosition(time);
                moveCamera.transform.position = moveCamera.FindPosition(time);
                
                // calculate look at quaternion using camera target and current position
                moveCamera.transform.LookAt(camTarget.transform);
            }
            else
            {
                // Without looping, both objects stay where they are while fAnimTime keeps growing
                // each frame.
                if (bLoop)
                    fAnimTime = 0.0f;
            }
        }
    }
}
