/*
 * Three code groups reuse 0 to 3, so members such as InOutFielder_Nomatter and
 * FrontBackDir_Nomatter are equal; read a value only within its group.
 */
namespace Gong.Mechanism
{
	public enum MOTION_DATA_COMMON_DEFINE
	{
		InOutFielder_Nomatter = 0,
		InOutFielder_In = 1,
		InOutFielder_Out = 2,

		FrontBackDir_Nomatter = 0,
		FrontBackDir_Front = 1,
		FrontBackDir_Back = 2,
		FrontBackDir_No = 3,

		ForeBackHandDir_Nomatter = 0,
		ForeBackHandDir_Fore = 1,
		ForeBackHandDir_Back = 2,
		ForeBackHandDir_No = 3,
	}
}
