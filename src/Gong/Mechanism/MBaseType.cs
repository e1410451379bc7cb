namespace Gong.Mechanism
{
	/// <summary>
	/// Base1 to BaseH are 1 to 4. Relay and CutMan are throw targets that are not bases.
	/// </summary>
	public enum MBaseType
	{
		None = 0,
		Base1,
		Base2,
		Base3,
		BaseH,
		HomeBase = BaseH,
		Relay,
		NullBase = Relay,	// first value past the four bases
		CutMan,
		Max
	}
}
