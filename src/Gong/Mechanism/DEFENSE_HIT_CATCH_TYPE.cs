namespace Gong.Mechanism
{
	/// <summary>
	/// None is 0. The Fly and Ground groups run in the same order, Easy, Hard, Diving, Linedrive,
	/// so each Ground value is its Fly value plus 4.
	/// </summary>
	public enum DEFENSE_HIT_CATCH_TYPE
	{
		None = 0,

		Fly_Easy,                   // 쉬운 플라이
		Fly_Hard,                   // 어려운 플라이
		Fly_Diving,                 // 다이빙 플라이
		Fly_Linedrive,              // 라인드라이브

		Ground_Easy,                // 쉬운 땅볼
		Ground_Hard,                // 어려운 땅볼
		Ground_Diving,              // 다이빙 땅볼
		Ground_Linedrive,           // 라인드라이브
	}
}
