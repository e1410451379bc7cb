/// <summary>
/// 히트 시 사용되 되는 카메라의 데이터 타입
/// 추가된 타입은 Resource의 Tbl의 HitCameraMovementData에서 데이터 추가만 해주면 됨
/// 추가 시 Type을 맞추어서 추가해줘야 하며 마지막에 추가하고 하면 AI 예외 처리와 겹칠 수 있으므로 주의
/// </summary>
public enum HitCameraMovementDataType
{
    /// <summary>
    /// Values run from zero to eighteen, in step with the trailing comments; each value is a slot
    /// index into the data table.
    /// </summary>
    Distance_Lerp_Min, //= 0,
    Distance_Lerp_Max, //= 1,
    Cam_Move_X_Min_Dist, //= 2,
    Cam_Move_X_Max_Dist, //= 3,
    Cam_Move_Y_Min_Dist, //= 4,
    Cam_Move_Y_Max_Dist, //= 5,
    Cam_Move_Z_Min_Dist, //= 6,
    Cam_Move_Z_Max_Dist, //= 7,
    Cam_Move_Time_Rate, //= 8,
    Cam_Move_Time_Min, //= 9,
    Cam_Move_Time_Delay, //= 10,
    Cam_Follow_Time_Rate, //= 11,
    Cam_Follow_Time_Min, //= 12,
    Cam_Follow_Time_Delay, //= 13,
    Cam_Fov_Min_Dist, //= 14,
    Cam_Fov_Max_Dist, //= 15,
    Cam_Fov_Time_Rate, //= 16,
    Cam_Fov_Time_Min, //= 17,
    Cam_Fov_Time_Delay, //= 18,
    /// <summary>
    /// Max is nineteen, the slot count; new types go before it.
    /// </summary>
    Max, //= 19,
}
