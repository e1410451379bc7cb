/*
 * Plain data holder describing one team for match loading: identifiers, name, uniform choices, a
 * user-team flag and its player list.
 */
using System.Collections.Generic;

namespace Match
{
    public class xTeamLoadData
    {
        public int userID;

        public int emblemTID;

        public int teamTID;

        public string teamName;

        public bool isUserTeam;

        public int countryCode;

        public int teamUniformTID;

        public int awayUniformTID;

        public int homeUniformTID;

        public int starter;

        public List<xPlayerData> players;
    }
}
