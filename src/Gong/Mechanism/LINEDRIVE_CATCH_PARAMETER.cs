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
	}
}
