/*
 * Throw condition codes 1 to 21; codes 15 to 18 name the four bases as targets, and Max follows at
 * 22.
 */
namespace Gong.Mechanism
{
	public enum THROW_CONDITION_TYPE
	{
		None = 0,
		Front = 1,
		Back = 2,
		ForeHand = 3,
		BackHand = 4,
		InFielder = 5,
		DistMin = 6,
		DistMax = 7,
		TargetBase = 8,
		Attribute = 9,
		DefenseStatMin = 10,
		DefenseStatMax = 11,
		CatchMotion = 12,
		ThrowType = 13,
		CatchRun = 14,
		//타겟 베이스 셋팅
		Base1 = 15,
		Base2 = 16,
		Base3 = 17,
		BaseH = 18,

		Random = 19,
		ThrowCatchType = 20,
		HitCatchType = 21,

		Max
	}
}
