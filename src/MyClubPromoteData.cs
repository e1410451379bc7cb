/*
 * Holds one promotion row: card kind, type, cost, class, resulting card kind and a probability.
 */
using UnityEngine;

public class MyClubPromoteData
{
	public int cardKindTID;
	public int type;
	public int moneyType;
	public int moneyValue;
	public int classTID;
	public int growCardKindTID;
	public long getProb;
}
