/// <summary>
/// Speeds for three play modes, each with general, throw and defense entries; Max is 9.
/// </summary>
public enum GameSpeedType
{
    Versus_Speed = 0,
    Versus_Throw_Speed,
    Versus_Defense_Speed,
    AutoPlay_Speed,
    AutoPlay_Throw_Speed,
    AutoPlay_Defense_Speed,
    ManualPlay_Speed,
    ManualPlay_Throw_Speed,
    ManualPlay_Defense_Speed,
    Max,
}
