/// <summary>
/// Values of the pitcher/batter control setting (SettingType.PB_ControlType): the two manual
/// panels of GameSetting.PITCHER_BATTER_CONTROL_TYPE, then Auto, under which no batter panel is
/// shown and the pitch runs by itself.
/// </summary>
public enum PBControlType
{
	Classic = 0,
	New = 1,
	Auto = 2,
}
