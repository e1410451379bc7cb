namespace MyClub
{
	/// <summary>
	/// Staff type byte of a club's staff list in packets; 0 is the head coach (as
	/// OnRead_A_STAFF_MYCLUB reads it).
	/// </summary>
	public enum MyStaffPrivilege
	{
		HeadCoach = 0,
	}
}
