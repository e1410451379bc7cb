/// <summary>
/// Time of day of the stadium's lighting, in order: from Evening on there is no sunlight.
/// </summary>
public enum vp_period
{
    Day,
    Evening,
    Night,
}
