/*
 * Plain data for one league difficulty, with an enchant-buff check and an ordering by difficulty
 * number.
 */
using UnityEngine;

public class LeagueSettingDifficult
{
	public int difficult;
	public string difficultName;
	public int descStringID;
	public int aiSensitive;
	public int playerEnchant;
	public AddStatData[] playerAddStat;
	public int gameCount;
	public string gameCountString;
	public double rewardRate;
	public int openTerms;
	public int openTermsStringID;
	public int openTermsValue;
	public int homerunStadiumID;
	public string difficultIconName;
	public bool isHasPostSeason;
	public int aiTeamDeck;

	public int enchantValue;
	public int limitMaxEnchant;

	public LeagueSettingDifficult()
	{
		// Holds one slot per PlayerDetailStat value, indexed by that enum.
		playerAddStat = new AddStatData[(int)PlayerDetailStat.Max];
	}

	/// <summary>
	/// True only when enchantValue and limitMaxEnchant are both positive; for example, 5 and 0 give
	/// false.
	/// </summary>
	public bool isValidEnchantBuff
	{
		get
		{
			return (0 >= enchantValue || 0 >= limitMaxEnchant) ? false : true;
		}
	}

	/// <summary>
	/// Sorts ascending by difficult.
	/// </summary>
	public static int Compare(LeagueSettingDifficult left, LeagueSettingDifficult right)
	{
		if (left.difficult < right.difficult)
			return -1;
		
		if (left.difficult > right.difficult)
			return 1;
		
		return 0;
	}
}
