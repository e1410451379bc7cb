/// <summary>
/// 공 오브젝트가 알리는 이벤트 종류
/// </summary>
public enum ObjectReportType
{
    /// <summary>
    /// Max is four.
    /// </summary>
    BallImpact,
    BallEnd,
    BallDead,
    BallInfieldFlyJudgeTiming,

    Max,
}
