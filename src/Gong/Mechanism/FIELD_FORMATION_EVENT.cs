/*
 * Events that drive fielder formations: pitching and steals, the hit ball and its catch, throw
 * decisions, throws and their catches, runner moves between bases, and game start and inning end.
 */
namespace Gong.Mechanism
{
	public enum FIELD_FORMATION_EVENT
	{
		None,
		PitcherThrow_Ready,
		Pitcher_Hold,
		Pitcher_ThrowMotion_Start,
		Runner_Steal,
		Steal_Defense,
		Wild_Pitch,
		Batter_Hit,
		Batter_Hit_Rewind,
		Hit_Ball_Expect_Done,
		Hit_Ball_Catch,
		Hit_Ball_Catcher_Arrive_Position,
		Throw_Decision, // 누구에게 송구할 것인지 판정한 후 정보 뿌림
		Throw_Ball_Start,
		Throw_Ball_After,
		Throw_Ball_Catch,
		Throw_Ball_Catch_Miss,
		Defender_Run_To_Base,
		Runner_Reach_Base,
		Runner_Start_To_Base,
		Runner_Back_To_Base,
		Base_Empty,
		Game_Start,
		Inning_End
	}
}
