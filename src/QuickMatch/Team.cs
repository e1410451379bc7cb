/*
 * Describes one quick match side: its team ID, whether it is the local team, its home or away
 * field, and its roster, uniform, starter and emblem. The roster stays null until MakeRoster
 * builds it from teamTID.
 */
namespace QuickMatch
{	
	public class Team
	{
		//********************************************
		// 빠른 경기 구단 정보.
		//********************************************		
		public int		teamTID;
		public bool		isMyTeam;	// 로컬 구단인지 여부

		public FieldType fieldType;

        public Roster roster;
		public int uniformTID;
		public int starter;
		public int emblemTID;

		//------------------------------------------------
		public Team(FieldType fieldType, bool bMyTeam)
		{
			this.teamTID = 0;
			this.isMyTeam = bMyTeam;
			this.fieldType = fieldType;
			this.roster = null;
		}

		//------------------------------------------------
		public bool isAway
		{
			get { return this.fieldType == FieldType.Away; }
		}

		//------------------------------------------------
		public bool MakeRoster()
		{
			// The roster goes in by ref so the factory can create or replace it. Set teamTID
			// first, because the constructor leaves it at 0.
			return RosterFactory.BuildRoster_QuickMatch(ref this.roster, this.teamTID);
		}
	}
}
