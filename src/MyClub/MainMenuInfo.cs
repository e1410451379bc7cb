namespace MyClub
{
	/// <summary>The club's figures and rank lists shown on the game's main menu (R_MYCLUB_MAININFO).</summary>
	public class MainMenuInfo
	{
		public int myActionRank { get; private set; }
		public int myHighlightRank { get; private set; }
		public int teamGradeLv { get; private set; }
		public int myOverall { get { return Singleton<MyClubManager>.Inst.mainRosterOverall; } }

		public MainMenu.RankerEx rankers { get; private set; }

		public MainMenuInfo()
		{
			rankers = new MainMenu.RankerEx();
		}

		public void SetMyInfo(int myRank, int myHighestRank, int gradeLv)
		{
			myActionRank = myRank;
			myHighlightRank = myHighestRank;
			teamGradeLv = gradeLv;
		}
	}
}
