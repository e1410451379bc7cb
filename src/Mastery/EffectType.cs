namespace Mastery
{
	/// <summary>
	/// Max is the count of mastery effects.
	/// </summary>
	public enum EffectType
	{
		None = 0,

		AdviceOfScouter,			// 스카우터의 조언
		AdviceOfInstructor,			// 감독의 조언
		MasterOfNegotiation,		// 협상의 달인
		TaxSaving,					// 절세의 기적
		ShowMeTheMoney,				// Show me the money
		AdviceOfVeteran,			// 노장의 조언

		Max
	}
}
