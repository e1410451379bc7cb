namespace League.Auto
{
	/// <summary>
	/// Auto league steps. The summaries name the AOS code handled for each.
	/// </summary>
	public enum Step
	{
		None,
		/// <summary>
		/// AutoLeague.OnEvent(AOSCode == eAOS.collectCoinBonus)
		/// </summary>
		Entry,
		/// <summary>
		/// AutoLeague.OnStepEvent(AOSCode == eAOS.matchCheck)
		/// </summary>
		RoundCheck,
		/// <summary>
		/// AutoLeague.OnStepEvent(AOSCode == eAOS.matchCheck)
		/// </summary>
		MatchCheck,
		/// <summary>
		/// AutoLeague.OnStepEvent(AOSCode == eAOS.matchMemberSet)
		/// </summary>
		MatchStart,
		/// <summary>
		/// AutoLeague.OnStepEvent(AOSCode == eAOS.autoMatchDuring), 
		/// </summary>
		MatchDoing,
		/// <summary>
		/// AutoLeague.OnStepEvent(AOSCode == eAOS.rewardMatchResult) 
		/// </summary>
		MatchResult,
		/// <summary>
		/// No handler is documented for this step.
		/// </summary>
		MatchResultEx,
		/// <summary>
		/// AutoLeague.OnStepEvent(AOSCode == eAOS.recordDataInput)
		/// </summary>
		NextRound,
		/// <summary>
		/// AutoLeague.OnStepEvent(AOSCode == eAOS.recordDataInput)
		/// </summary>
		Recharter
	}
}
