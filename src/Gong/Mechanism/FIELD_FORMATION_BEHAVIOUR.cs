/*
 * Behaviours a fielder can be given: watching the hit ball, dashing or hustling to it, covering,
 * approaching and readying at a base, relaying, returning to position, idling, warming up and
 * heading to the dugout. Plain values count up from None = 0 to Go_Dugout = 25, while the pitcher
 * values take their numbers from DEFENSE_READY_TYPE, all 1001 or above, so the two ranges never
 * collide.
 */
namespace Gong.Mechanism
{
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
		/// <summary>
		/// This value is 14, not DEFENSE_READY_TYPE's Base_Hold_Ready of 100; only the pitcher
		/// values below share numbers with that enum.
		/// </summary>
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
		Go_Dugout,

		// The pitcher's variants of Look_Hit_Ball_Pitcher and Hustle_LineDrive_Pitcher, kept in the
		// behaviour's parameter and played as the animator's DefenseReadyType.
		Pitcher_Hustle_High = DEFENSE_READY_TYPE.Pitcher_LineDrive_Up1,
		Pitcher_Hustle_High_Left = DEFENSE_READY_TYPE.Pitcher_LineDrive_Up2,
		Pitcher_Hustle_Right = DEFENSE_READY_TYPE.Pitcher_LineDrive_Center1,
		Pitcher_Hustle_Right_Step = DEFENSE_READY_TYPE.Pitcher_LineDrive_Center2,
		Pitcher_Hustle_Left = DEFENSE_READY_TYPE.Pitcher_LineDrive_Center3,
		Pitcher_Hustle_Low_Right = DEFENSE_READY_TYPE.Pitcher_LineDrive_Down1,
		Pitcher_Hustle_Low_Left = DEFENSE_READY_TYPE.Pitcher_LineDrive_Down2,
		Pitcher_Hustle_Low_Step = DEFENSE_READY_TYPE.Pitcher_LineDrive_Down3,
		Pitcher_Look_Right_Start = DEFENSE_READY_TYPE.Pitcher_WatchHitBall_R1,
		Pitcher_Look_Right_End = DEFENSE_READY_TYPE.Pitcher_WatchHitBall_R2,
		Pitcher_Look_Right_Outfield_Start = DEFENSE_READY_TYPE.Pitcher_WatchHitBall_R_FLY,
		/// <summary>
		/// Takes the right-side default code 2000; Pitcher_Look_Outfield_Start_Right_Left takes the
		/// left-side default 2010.
		/// </summary>
		Pitcher_Look_Right_Start_Left = DEFENSE_READY_TYPE.Pitcher_WatchHitBall_R_Default,
		Pitcher_Look_Left_Start = DEFENSE_READY_TYPE.Pitcher_WatchHitBall_L1,
		Pitcher_Look_Left_End = DEFENSE_READY_TYPE.Pitcher_WatchHitBall_L2,
		Pitcher_Look_Outfield_Start = DEFENSE_READY_TYPE.Pitcher_WatchHitBall_L_FLY,
		Pitcher_Look_Outfield_Start_Right_Left = DEFENSE_READY_TYPE.Pitcher_WatchHitBall_L_Default,
		Pitcher_Turn_Back = DEFENSE_READY_TYPE.Pitcher_WatchHitBall_Front,
	}
}
