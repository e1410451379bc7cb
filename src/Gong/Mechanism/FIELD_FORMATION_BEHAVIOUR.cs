namespace Gong.Mechanism
{
	/// <summary>
	/// Formation behaviours run from watching the ball, through covering bases and relays, to
	/// returning to position and the dugout. Values follow declaration order from None = 0, so
	/// inserting a member renumbers everything after it.
	/// </summary>
	public enum FIELD_FORMATION_BEHAVIOUR
	{
		None,
		Look_Hit_Ball,
		Look_Hit_Ball_Pitcher,
		Dash_To_Ball,
		Stop_Dash_To_Ball,
		Cover_To_Base,
		Cover_To_Base_Full_Speed,
		Approching_Base,
		Cover_Near_Base,
		Jog_Near_Base,
		Walk_Near_Base,
		Base_Ready,
		Near_Base_Ready,
		Base_Ready_Throw,
		Base_Hold_Ready,
		Move_To_Relay,
		Relay_Ready,
		Move_To_Defense_Position,
		To_Defense_Position_1B,
		Hustle_To_Ball,
		Hustle_To_Ball_Action,
		Hustle_LineDrive_Pitcher,
		Ready_Defense_Position,
		Idle_Stand,
		Warm_Up,
		Go_Dugout
	}
}
