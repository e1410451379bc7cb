/*
 * Builds a team record from the team list table, either by team TID or by a group TID that is
 * first resolved to its team TID; a missing table row yields null.
 */
namespace Unit
{
    public class TeamUnit
    {
        public int teamTID = 0;

        public int teamGroupTID = 0;
        public int year = 0;

        public static TeamUnit BuildByGroupTID(int teamGroupTID)
        {
            TeamListData data = TeamListTBL.GetDataByTeamGroupTID(teamGroupTID);
            if (null == data) return null;

            return Build(data.teamTID);
        }

        public static TeamUnit Build(int teamTID)
        {
            TeamUnit teamUnit = new TeamUnit();

            // 0일 경우 초기화.
            if (0 == teamTID)
            {
                teamUnit.teamTID = 0;

                teamUnit.teamGroupTID = 0;
                teamUnit.year = 0;
            }
            else
            {
                TeamListData data = TeamListTBL.GetData(teamTID);
                if (null == data) return null;

                teamUnit.teamTID = data.teamTID;

                teamUnit.teamGroupTID = data.teamGroupTID;
                // Year is the TID with its last two digits dropped by integer division, e.g.
                // 201803 gives 2018.
                teamUnit.year = data.teamTID / 100;
            }

            return teamUnit;
        }
    }
}
