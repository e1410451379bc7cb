// Replies of my club's season (J12): start a season at a level with the club's team, its info
// (series, round, the user's team), the teams' standings, the team records and the round results,
// each written in the order Net.GProtocol's OnRecv_A_SEASON_* reads it. The schedule is the
// season level's SeasonSchedule table, as the client builds it.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static class SeasonReplies
    {
        class Season
        {
            public int level, teamTID, series = 1, round = 1;     // series 1: the pennant race
            /// <summary> The season's teams and their win, draw and loss counts. </summary>
            public Dictionary<int, int[]> teams = new Dictionary<int, int[]>();
        }

        static readonly Dictionary<int, Season> seasons = new Dictionary<int, Season>();

        static Season SeasonOf(Session s) => seasons.TryGetValue(s.account.id, out Season season) ? season : null;

        [Handles(PROTOCOL_TYPE.R_SEASON_START)]
        static void Start(Session s, Req req)
        {
            req.Byte();
            var season = new Season { level = req.Byte(), teamTID = req.I32() };
            // SeasonSchedule: difficult, round, match, home team, away team, ...
            foreach (int[] r in Tables.Rows("SeasonSchedule_01").Where(r => r[0] == season.level))
                foreach (int team in new[] { r[3], r[4] })
                    season.teams[team] = new int[3];
            seasons[s.account.id] = season;
            s.Send(PROTOCOL_TYPE.A_SEASON_START, new Body().I32((int)ReturnCode.S_SUCCESS));
        }

        [Handles(PROTOCOL_TYPE.R_SEASON_INFO)]
        static void Info(Session s, Req req)
        {
            Season season = SeasonOf(s);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(0);                    // reward
            if (season == null)
                b.U8(0).U8(0).I32(0);                                                   // no series: none in play
            else
                b.U8(season.level).U8(season.series).I32(season.teamTID);
            b.U8(season?.round ?? 0).U8(0).U8(0).U8(0).U8(0).U8(0).U8(0).U8(0).U8(0);  // round, series wins, scores, game counts
            s.Send(PROTOCOL_TYPE.A_SEASON_INFO, b);
        }

        [Handles(PROTOCOL_TYPE.R_SEASON_INFO_TEAM)]
        static void InfoTeam(Session s, Req req)
        {
            Season season = SeasonOf(s);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(season.teams.Count);
            foreach (var (team, wdl) in season.teams)
                b.I32(team).U8(team == season.teamTID ? 1 : 0).U8(wdl[0]).U8(wdl[1]).U8(wdl[2]);
            s.Send(PROTOCOL_TYPE.A_SEASON_INFO_TEAM, b);
        }

        [Handles(PROTOCOL_TYPE.R_SEASON_INFO_RECORD)]
        static void InfoRecord(Session s, Req req)
        {
            int[] wdl = SeasonOf(s).teams[SeasonOf(s).teamTID];
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(wdl[0]).I32(wdl[2]).I32(wdl[1]);
            for (int i = 0; i < 36; i++) b.I32(0);                                      // the team's pitching and batting totals
            b.U8(0).U8(0).U8(0).U8(0);                                                  // no team or player records yet
            s.Send(PROTOCOL_TYPE.A_SEASON_INFO_RECORD, b);
        }

        const int SP = 10, PositionMax = 13;                                  // PlayerPosition

        /// <summary> The round's game (the club's own if it plays in the round) starts: both teams' season lineups. </summary>
        [Handles(PROTOCOL_TYPE.R_SEASON_MATCH_START)]
        static void MatchStart(Session s, Req req)
        {
            Season season = SeasonOf(s);
            int playType = req.Byte(), itemUID = req.I32();
            var round = Tables.Rows("SeasonSchedule_01").Where(r => r[0] == season.level && r[1] == season.round).ToList();
            int[] game = round.FirstOrDefault(r => r[3] == season.teamTID || r[4] == season.teamTID) ?? round[0];
            int home = game[3], away = game[4];
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(playType).U8(away == season.teamTID ? 0 : 1)
                .I32(1).I32(1).U8(20)                                                   // weather, time, temperature
                .I32(0).I32(0).I32(0).I32(0).I32(itemUID).I32(0)                        // staff, the item used
                .I32(away).I32(home).U8(0).U8(0);
            foreach (int team in new[] { away, home })
            {
                // SeasonLineup: team, card, batting order, position, ...
                var lineup = Tables.Rows("SeasonLineup").Where(r => r[0] == team).ToList();
                b.U8(lineup.Count);
                foreach (int[] p in lineup)
                {
                    bool pitcher = p[3] >= SP;                                         // starter, reliever, closer
                    b.I32(p[1]).I32(p[1]).I32(0).U8(0).U8(0).U8(0).U8(0)
                        .U8(pitcher ? p[3] : PositionMax).U8(pitcher ? p[2] : 0).U8(pitcher ? PositionMax : p[3]).U8(pitcher ? 0 : p[2]);
                    for (int i = 0; i < 21; i++) b.U8(0);                                // training slots
                    b.I32(0).I32(0).I32(0);                                             // attributes
                }
            }
            b.U8(0).U8(0);                                                              // staff of each team
            s.Send(PROTOCOL_TYPE.A_SEASON_MATCH_START, b);
        }

        [Handles(PROTOCOL_TYPE.R_SEASON_INFO_ROUND)]
        static void InfoRound(Session s, Req req)
        {
            s.Send(PROTOCOL_TYPE.A_SEASON_INFO_ROUND, new Body().I32((int)ReturnCode.S_SUCCESS).I16(0));
        }
    }
}
