using UnityEngine;

/// <summary>
/// The debug overlay's values: whether it shows, the match camera in use, the network latency and
/// the overall ratings of the pitcher and batter facing each other. It only keeps them; the
/// stand-in engine draws no overlay.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    public static bool isShow;
    public static CameraType cameraType;
    public static uint latencyGap;
    public static int pitcherOverall;
    public static int batterOverall;
}
