/// <summary>
/// Periods used by ConditionTimer, in seconds.
/// </summary>
public static class ConditionMaxTimerValue
{
    public const int OneDayToSecond = 24 * 60 * 60;
}
