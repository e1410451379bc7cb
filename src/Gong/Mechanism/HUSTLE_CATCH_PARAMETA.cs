/*
 * Infield poses 101 to 109 run low, center, high within front, forehand and backhand; outfield
 * dives start at 2000.
 */
namespace Gong.Mechanism
{
	// 도우미UI에 시각화할 이름
	public enum HUSTLE_CATCH_PARAMETA
	{
		// 캐치 자세
		// 내야수
		FRONT_LOW = 100 + 1,
		FRONT_CENTER = 100 + 2,
		FRONT_HIGH = 100 + 3,
		FOREHAND_LOW = 100 + 4,
		FOREHAND_CENTER = 100 + 5,
		FOREHAND_HIGH = 100 + 6,
		BACKHAND_LOW = 100 + 7,
		BACKHAND_CENTER = 100 + 8,
		BACKHAND_HIGH = 100 + 9,

		//외야수
		FOREHAND_DIVING = 2000 + 0,
		BACKHAND_DIVING = 2000 + 1
	}
}
