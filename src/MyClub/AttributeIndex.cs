namespace MyClub
{
	/// <summary>
	/// A club card's skill slots, 0 to Max - 1 (MyClubInfo.Attributes holds three).
	/// </summary>
	public enum AttributeIndex
	{
		Max = 3,
	}
}
