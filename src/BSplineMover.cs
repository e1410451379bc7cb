/*
 * Moves a render camera along a B-spline over fMoveTime seconds while keeping it turned toward a
 * target object. Start (when bAnimOnActive is set) or SetActive arms the motion. Update then adds
 * frame time, samples the spline at the elapsed fraction and aims the camera, optionally at the
 * target's ground-level point. When time runs out it either restarts from zero or leaves the
 * camera in place while it keeps tracking the target.
 */
using UnityEngine;

/// <summary>
/// B-spline mover component
/// </summary>
public class BSplineMover : MonoBehaviour
{
    public GameObject m_CameraTarget;
    public BSpline m_MoveSpline;
    public Camera m_RenderCamera;

    public float fMoveTime;
    public bool bLoop;

    protected float fAnimTime;
    public bool bAnimOnActive = true;
    protected bool bActive;
    protected bool bComplete;
    protected bool m_bGroundMode;

    private void Start()
    {
        if (bAnimOnActive)
        {
            bActive = true;
            bComplete = false;
        }
    }

    public void SetActive()
    {
        bActive = true;

        fAnimTime = 0.0f;
        bComplete = true;
    }

    public void SetGroundMode(bool bGround)
    {
        m_bGroundMode = bGround;
    }

    private void Update()
    {
        if (bActive)
        {
            // A missing target clears bActive, and only SetActive sets it again.
            if (m_CameraTarget == null)
            {
                bComplete = true;
                bActive = false;
                return;
            }

            fAnimTime += Time.deltaTime;
            if (fMoveTime > fAnimTime)
            {
                // apply position data
                float time = fAnimTime / fMoveTime;
                m_RenderCamera.transform.position = m_MoveSpline.FindPosition(time);

                // calculate look at quaternion using camera target and current position
                Vector3 lookPos = m_CameraTarget.transform.position;
                if (m_bGroundMode)
                    lookPos.y = 0.0f;

                m_RenderCamera.transform.LookAt(lookPos);
            }
            else
            {
                if (bLoop)
                {
                    // On the restart frame the camera is not moved, and the next frame samples
                    // near the start of the spline.
                    fAnimTime = 0.0f;
                }
                else
                {
                    // bActive stays set, so every later frame comes back here and the camera turns
                    // toward a moving target from its last position.
                    bComplete = true;

                    // calculate look at quaternion using camera target and current position
                    Vector3 lookPos = m_CameraTarget.transform.position;
                    if (m_bGroundMode)
                        lookPos.y = 0.0f;

                    m_RenderCamera.transform.LookAt(lookPos);
                }
            }
        }
    }
}
