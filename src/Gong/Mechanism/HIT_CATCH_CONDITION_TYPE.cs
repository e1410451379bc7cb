/*
 * Explicit catch-condition codes 1 to 27; the Min and Max pairs bound one value from both sides,
 * e.g. BallSpeedMin 6 and BallSpeedMax 7, and Max follows at 28.
 */
namespace Gong.Mechanism
{
	public enum HIT_CATCH_CONDITION_TYPE
	{
		None = 0,

		Front				= 1,
		Back				= 2,
		ForeHand			= 3,
		BackHand			= 4,
		InFielder			= 5,
		BallSpeedMin		= 6,
		BallSpeedMax		= 7,
		Attribute			= 8,
		MinCatchTime		= 9,
		MaxCatchTime		= 10,
		DefenseStatMin		= 11,
		DefenseStatMax		= 12,
		SpeedRateMin		= 13,
		SpeedRateMax		= 14,
		IsFly				= 15,
		IsPitcher			= 16,
		IsCatcher			= 17,
		LineDriveForeHand	= 18,
		LineDriveCenter		= 19,
		LineDriveBackHand	= 20,
		BallHeightMin		= 21,
		BallHeightMax		= 22,
		IsEndMotionSituation= 23,
		IsEndMotionSituationOrInfielder = 24,
		MinRemainTime		= 25,
		MaxRemainTime		= 26,
		Random				= 27,

		Max
	}
}
