using UnityEngine;

/// <summary>
/// Training cost row for a training type.
/// </summary>
public class MyClubTrainingData
{
	public int tID;
	public int type;
	public int moneyType;
	public int moneyValue_1;
	public int moneyValue_2;
}
