namespace Gong.Mechanism
{
	/// <summary>
	/// The numbered comments equal the enum values. BatterFlyOut is an alias of HardOutfieldFly
	/// (6), not a new value. EasyInfieldGround therefore still gets 7.
	/// </summary>
	public enum HITBALL_CATCH_TYPE
	{
		None,
		EasyInfieldFly,			// 01.내야 Fly 안전처리, 안전캐치 소화 가능
		HardInfieldFly,			// 02.내야 Fly	바운드 캐치, 안전캐치 소화 불가능
		InfieldLineDrive,		// 03.내야 LineDrive 라인드라이브 캐치
		EasyOutfieldFly_Short,	// 04.외야 Fly	플라이-단타 캐치, 펜스까지 1초 늦게 도달
		EasyOutfieldFly_Long,	// 05.외야 Fly	플라이-2타 캐치
		HardOutfieldFly,		// 06.외야 Fly	폭발력필요 플라이 캐치
		/// <summary>
		/// Alias with the same value 6. ToString on 6 may return either name.
		/// </summary>
		BatterFlyOut = HardOutfieldFly,
		EasyInfieldGround,		// 07.내야 Ground	쉬움
		HardInfieldGround,		// 08.내야 Ground	폭발력필요
		InfieldGroundHit,		// 09.내야 Ground	못잡고 안타
		OutfieldHit_Short,		// 10.외야 Ground	단타 안타
		OutfieldHit_Long,		// 11.외야 Ground	2타 안타
		HomeRun,				// 12.홈런
		WildPitch,				// 13.폭투
	}
}
