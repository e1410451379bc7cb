/*
 * Describes one club staff entry with its type, grade, cost, duration, rate and resources.
 */
using UnityEngine;

public class MyClubStaffConstData 
{
	public enum Type
	{
		None	= 0,
		Farm	= 1,
		Scouter = 2,
		Trainer = 3,
	}

	public enum Grade
	{
		None	= 0,
		Low		= 1,
		Middle	= 2,
		High	= 3,
	}

	public int TID;
	public Type type;
	public Grade grade;
	public int moneyType;
	public int moneyValue;
	public int expireTime;
	public int nRate;
	public int effTarget;
	public string rescBg;
	public string rescIcon;
	public int stringID;

	public double rate
	{
		get
		{
			return ConvertRate();
		}
	}

	/// <summary>
	/// Converts the percentage column to a fraction; for example, nRate 25 gives 0.25, and zero or
	/// a negative value gives 0.
	/// </summary>
	double ConvertRate()
	{
		if(0 < nRate)
		{
			return nRate * 0.01;
		}

		return 0;
	}
}
