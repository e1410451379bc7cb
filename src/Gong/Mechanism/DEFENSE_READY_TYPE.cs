/*
 * Ready poses with explicit codes grouped by range: catcher 11, fielders in the 20s, base holding
 * from 100, hit catch 201, pitcher line-drive catches from 1001 and pitcher ball-watching from
 * 2000.
 */
namespace Gong.Mechanism
{
	public enum DEFENSE_READY_TYPE
	{
		None,

		CatcherReady = 11,
		Infielder_Ready = 21,
		ThirdBase_Ready = 22,
		Outfielder_Ready = 23,

		Base_Hold_Ready = 100,
		FirstBase_Hold_To_Defense = 101,

		Hit_Catch_Ready = 201,

		/// <summary>
		/// Tens digit gives height: 100x up, 101x center, 102x down.
		/// </summary>
		Pitcher_LineDrive_Up1 = 1001,
		Pitcher_LineDrive_Up2 = 1002,
		Pitcher_LineDrive_Center1 = 1011,
		Pitcher_LineDrive_Center2 = 1012,
		Pitcher_LineDrive_Center3 = 1013,
		Pitcher_LineDrive_Down1 = 1021,
		Pitcher_LineDrive_Down2 = 1022,
		Pitcher_LineDrive_Down3 = 1023,

		/// <summary>
		/// Right side is 200x and left 201x; FIELD_FORMATION_BEHAVIOUR takes these numbers, so they
		/// must not change.
		/// </summary>
		Pitcher_WatchHitBall_R_Default = 2000,
		Pitcher_WatchHitBall_R1 = 2001,
		Pitcher_WatchHitBall_R2 = 2002,
		Pitcher_WatchHitBall_R_FLY = 2005,
		Pitcher_WatchHitBall_L_Default = 2010,
		Pitcher_WatchHitBall_L1 = 2011,
		Pitcher_WatchHitBall_L2 = 2012,
		Pitcher_WatchHitBall_L_FLY = 2015,
		Pitcher_WatchHitBall_Front = 2020,
	}
}
