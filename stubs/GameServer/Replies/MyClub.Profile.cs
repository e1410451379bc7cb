// Replies of the club's part of an account's profile (J10): its play board (R_ACCOUNT_PLAYBOARD_MYCLUB:
// the club's team, its season and its versus records) and play pattern (R_ACCOUNT_PLAYPATTERN_MYCLUB),
// each written in the order Net.GProtocol's OnRecv_A_ACCOUNT_* reads it. The stand-in keeps no
// overall of the team nor records of how the user pitched and batted: those go as 0 and none.
using System.Linq;
using Net;

namespace GameServer
{
    static partial class MyClubReplies
    {
        [Handles(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_MYCLUB)]
        static void PlayBoard(Session s, Req req)
        {
            Account a = ProfileReplies.Asked(s, req);
            if (a == null || !a.myClubCreated)
            {
                s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_MYCLUB, new Body().I32((int)ReturnCode.E_MYCLUB_NEED_CREATE));
                return;
            }
            TeamOf(s.state, a);                                 // a club made before gets the first team's lineup, as R_MYCLUB_INFO makes it
            Club c = ClubOf(a);
            int teamTID = TeamTIDOf(c);
            // The season: level, series, round, rank, wins, draws, losses (all 0 before one starts).
            int[] season = SeasonReplies.Board(a) ?? new int[7];
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(teamTID).I32(teamTID).U8(0)
                .U8(0).U8(season[0]).U8(season[1]).U8(season[2]).I32(0)
                .U8(season[3]).Bool(season[1] >= PostSeasonC && season[1] <= SeriesResult)
                .U8(season[4]).U8(season[5]).U8(season[6]);
            // Each versus type's record; its rank and point once its placement matches are played.
            int placements = Define(MyClubCommonDefineData.VERSUS_PLACEMENT_MATCH_MAX_COUNT);
            b.U8(2);
            foreach (int type in new[] { Action, Highlight })
            {
                var played = PlacementsOf(c, type);
                bool ranked = played.Count >= placements;
                b.U8(type).I32(played.Count(p => p.result == 0)).I32(played.Count(p => p.result == 2)).I32(played.Count(p => p.result == 1))
                 .I32(ranked ? RankOf(s.state, a, type) : 0).I32(ranked ? Points(a, type) : 0).I32(0);
            }
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_MYCLUB, b);
        }

        /// <summary> Whether the account has a club and the club's wins (its season's and its versus matches'); no pitching, batting or pattern records are kept. </summary>
        [Handles(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_MYCLUB)]
        static void PlayPattern(Session s, Req req)
        {
            Account a = ProfileReplies.Asked(s, req);
            bool created = a != null && a.myClubCreated;
            int wins = !created ? 0 : (SeasonReplies.Board(a)?[4] ?? 0) + new[] { Action, Highlight }.Sum(t => PlacementsOf(ClubOf(a), t).Count(p => p.result == 0));
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(wins).Bool(created);
            for (int i = 0; i < 36; i++) b.I32(0);
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYPATTERN_MYCLUB, b.U8(0).U8(0));
        }
    }
}
