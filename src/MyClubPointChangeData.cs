/*
 * Holds one point-change rule: its type, a min-max value pair and a string ID.
 */
using UnityEngine;

public class MyClubPointChangeData
{
	public enum Type
	{
		CardKind = 1,
		Overall = 2,
	}

	public int tID;
	public Type type;
	public int valueMin;
	public int valueMax;
	public int stringID;
}
