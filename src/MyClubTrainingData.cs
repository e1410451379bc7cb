using UnityEngine;

/// <summary>
/// Training cost row for a training type.
/// </summary>
public class MyClubTrainingData
{
	/// <summary>The type column: random training picks the stat, choice training lets the user pick it.</summary>
	public enum Type { Random = 1, Choice = 2 }

	public int tID;
	public int type;
	public int moneyType;
	public int moneyValue_1;
	public int moneyValue_2;
}
