// Stand-in for the head look-at component of a character-animation plug-in: it keeps the
// look-at weight and target that the match sets and turns no bones (the stand-in engine draws nothing).
using UnityEngine;

public class PerfectLookAt : MonoBehaviour
{
    public float lookAtWeight { get; private set; }
    public Vector3 TargetPosition { get; set; }

    public void SetLookAtWeight(float weight)
    {
        lookAtWeight = weight;
    }
}
