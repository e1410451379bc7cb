// Stand-in for the head look-at plug-in's component (PerfectLookAt), which turns a character's head
// and spine bones toward TargetPosition with the given weight. Models here have no bones and
// nothing is drawn: it keeps the target and the weight.
using UnityEngine;

public class PerfectLookAt : MonoBehaviour
{
    public Vector3 TargetPosition;

    float weight = 1f;

    public void SetLookAtWeight(float weight) => this.weight = Mathf.Clamp01(weight);
}
