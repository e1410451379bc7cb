namespace Gong.Mechanism
{
	/// <summary>
	/// Line-drive poses start at 3000, so they stay clear of the HUSTLE_CATCH_PARAMETA ranges.
	/// </summary>
	public enum LINEDRIVE_CATCH_PARAMETER
	{
		FOREHAND_HIGH = 3000,
		FOREHAND_CENTER = 3001,
		FOREHAND_LOW = 3002,
		BACKHAND_HIGH = 3003,
		BACKHAND_CENTER = 3004,
		BACKHAND_LOW = 3005,

		// By the catching hand: a right-hander catches forehand with the right hand and backhand
		// with the left, which are the motions above; a left-hander's are their mirror images.
		FORE_HIGH_RIGHT_HAND = FOREHAND_HIGH,
		FORE_CENTER_RIGHT_HAND = FOREHAND_CENTER,
		FORE_LOW_RIGHT_HAND = FOREHAND_LOW,
		BACK_HIGH_LEFT_HAND = BACKHAND_HIGH,
		BACK_CENTER_LEFT_HAND = BACKHAND_CENTER,
		BACK_LOW_LEFT_HAND = BACKHAND_LOW,
		FORE_HIGH_LEFT_HAND = 3006,
		FORE_CENTER_LEFT_HAND = 3007,
		FORE_LOW_LEFT_HAND = 3008,
		BACK_HIGH_RIGHT_HAND = 3009,
		BACK_CENTER_RIGHT_HAND = 3010,
		BACK_LOW_RIGHT_HAND = 3011,
	}
}
