/*
 * Holds one tutoring level's cost and success probability; succeess divides the stored value by
 * 1,000,000, so 50,000,000 gives 50.
 */
using UnityEngine;

public class MyClubTutoringData
{
	public int cardKindTID;
	public int level;
	public int needPoint;
	public long successProb;

	public int succeess
	{
		get
		{
			return GetProb();
		}
	}

	private int GetProb()
	{
		if (successProb <= 0)
            return 0;

		return (int)(successProb / 1000000L);
	}
}
