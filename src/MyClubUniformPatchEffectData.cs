using UnityEngine;

/// <summary>
/// Uniform patch effects, always exactly two slots.
/// </summary>
public class MyClubUniformPatchEffectData
{
	public class Effect
	{
		public int targetTID;        // 증가 대상 선수 TID
		public int addStatTID;       // 증가 능력치 TID

		public bool isAbleEff
		{
			get
			{
				// True only for a positive target TID.
				return targetTID > 0;
			}
		}
	}

	public int tID;                  // 유니폼 패치 TID
	public Effect[] effects;
	public MyClubUniformPatchEffectData()
	{
		// Slots are created up front so the loader can assign fields without null checks.
		effects = new Effect[2];

		for (int i = 0; i < effects.Length; ++i)
		{
			effects[i] = new Effect();
		}
	}
}
