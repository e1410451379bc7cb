/*
 * Championship participant data. User holds account, display and bracket fields that callers fill
 * in. Team keeps a team group id and a team id, and each setter derives the other through
 * Manage.Utility. Reward and ChampRecord carry no behaviour. User works out its level from
 * experience through UserLevelTBL, and it is the local player when its accountID matches the
 * UserInfo singleton.
 */
using System;

namespace EventMode
{
    namespace Championship
    {
        public class User
        {
            public User()
            {
            }

            public int accountID { get; set; }
            public int accountDivision { get; set; }
            public string accountName { get; set; }
            public int emblemTID { get; set; }
            public int skinTID { get; set; }
            public long accountExp { get; set; }
            public int seedNo { get; set; }
            public int roundNo { get; set; }
            public bool isViewer { get; set; }
            public int connectState { get; set; }
            public int loginSec { get; set; }
            public DateTime joinTime { get; set; }
            public bool isReady { get; set; }

            /// <summary>
            /// Computed from accountExp on every read, so it follows the experience value and needs
            /// no separate update.
            /// </summary>
            public int accountLV { get { return UserLevelTBL.GetLevel(accountExp); } }
            /// <summary>
            /// Write-only: takes an OLE Automation date number and stores it as joinTime.
            /// UserList.Sort compares users by converting joinTime back the same way.
            /// </summary>
            public double joinDate { set { joinTime = DateTime.FromOADate(value); } }
            /// <summary>
            /// Compared against the UserInfo singleton at each read; UserList.GetUser relies on
            /// this to pick the local player.
            /// </summary>
            public bool isUser { get { return accountID == Singleton<UserInfo>.Inst.accountID; } }

            /// <summary>
            /// Clears identity, display and experience fields only. seedNo, roundNo, connectState,
            /// loginSec, joinTime and isReady keep their values.
            /// </summary>
            public virtual void Reset()
            {
                accountID = 0;
                accountDivision = 0;
                accountName = null;
                emblemTID = 0;
                skinTID = 0;
                accountExp = 0;
                isViewer = false;
            }
        }

        public class Team
        {
            public Team()
            {
            }

            public int teamGroupTID { get; private set; }
            public int teamTID { get; private set; }
            public Roster teamRoster { get; set; }

            public void Reset()
            {
                teamGroupTID = 0;
                teamTID = 0;
                teamRoster = null;
            }

            /// <summary>
            /// The setters are private, so these two methods and Reset are the way to change the
            /// ids; each one fills in the matching partner id so both stay consistent.
            /// </summary>
            public void SetTeamGroupTID(int teamGroupTID)
            {
                this.teamGroupTID = teamGroupTID;
                this.teamTID = Manage.Utility.GetTeamTIDFromTeamGroupTID(teamGroupTID);
            }

            public void SetTeamTID(int teamTID)
            {
                this.teamGroupTID = Manage.Utility.GetTeamGroupTIDFromTeamTID(teamTID);
                this.teamTID = teamTID;
            }
        }

        public class Reward
        {
            public Reward()
            {
            }
        }

        public class ChampRecord
        {
            public ChampRecord()
            {
            }

            public int winCount { get; private set; }
            public int loseCount { get; private set; }
        }
    }
}
