/*
 * Serializable tag-end outcomes with spaced codes 100, 200 and 300: defense, turn end, inning end.
 */
using System;

namespace Gong.Mechanism
{
	[Serializable]
	public enum TAG_END_ACT
	{
		Defense		= 100,
		
		TurnEnd		= 200,
		InningEnd	= 300
	}
}
