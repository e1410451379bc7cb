namespace Gong.Mechanism
{
	/// <summary>
	/// Callback that carries an AI_REPORT with a player position and a target base.
	/// </summary>
	public delegate void JudgeReport(AI_REPORT report, E_PLAYER_POSITION position, MBaseType targetBase);
}
