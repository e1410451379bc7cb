/// <summary>
/// Weather of the stadium's lighting: from Unused on there is no sunlight.
/// </summary>
public enum vp_weather
{
    Sunny,
    Unused,
}
