/*
 * Play situation codes HIT = 0 through CHANGE_OUT = 19, with Max = 20.
 */
namespace Match
{
	public enum GameSituationType
	{
		HIT = 0,
		HIT_2B,
		HIT_3B,
		HR,
		BB,
		HBP,
		SF,
		SAC,
		E,
		SB,
		CS,
		OOB,
		PKO,
		SO,
		GO,
		AO,
		GDP,
		TP,
		CHANGE_IN,
		CHANGE_OUT,

		Max
	}
}
