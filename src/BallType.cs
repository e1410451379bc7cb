/// <summary>
/// ボールの状態
/// </summary>
public enum BallType
{
    /// <summary>
    /// None is 5 rather than 0, so a default-initialized BallType field reads as PitchBall.
    /// </summary>
    PitchBall = 0,//投球
    ThrowBall = 1,//送球
    HitBall = 2,//打球
    CatchBall = 3,//捕球
    DirectionThrowBall = 4, //方向付け送球
    None = 5,//ボールが存在していない
}
