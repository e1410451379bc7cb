using UnityEngine;

/// <summary>
/// 개발용 화면 표시(네트워크 지연, 카메라 종류, 투수/타자 오버롤)에 보일 값.
/// isShow는 설정(FPS_DISPLAY)을 따른다. 이 빌드는 화면에 그리지 않고 값만 갖는다.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    public static bool isShow = false;
    public static uint latencyGap = 0;
    public static CameraType cameraType;
    public static int pitcherOverall = 0;
    public static int batterOverall = 0;
}
