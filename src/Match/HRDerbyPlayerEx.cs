namespace Match
{
	/// <summary>
	/// A home run derby entrant: the player with the team he bats for, and whether the user controls him.
	/// </summary>
	public class HRDerbyPlayerEx
	{
		public class Entry
		{
			public int teamID;
			public PlayerBase player;
		}

		public Entry player;
		public bool isUserCtrl;
	}
}
