using System.Collections.Generic;

namespace TeamSelect
{
    /// <summary> A team that can be chosen. </summary>
    public class TeamBase
    {
        public int teamTID;
        public int teamGroupTID;
    }

    /// <summary> The teams to choose from, and the one shown first (the first team when none). </summary>
    public class SetInfo
    {
        public List<TeamBase> lstTeams = new List<TeamBase>();
        public TeamBase startTeam;

        public void Reset()
        {
            lstTeams.Clear();
            startTeam = null;
        }
    }
}
