namespace Gong.Mechanism
{
	/// <summary>
	/// Format : E_RUN_TYPE + E_RUN_TYPE_DIR
	/// </summary>
	public enum DEFENSE_RUN_TYPE
	{
		/// <summary>
		/// Speeds step by 10. PitcherFast is 130, that is 100 plus Fast.
		/// </summary>
		None,

		Slow = 10,
		Normal = 20,
		Fast = 30,
		Step = 40,

		PitcherFast = 130,
	}
}
