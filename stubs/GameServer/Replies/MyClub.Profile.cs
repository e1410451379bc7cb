// Replies of the club's part of an account's profile (J10): its play board (R_ACCOUNT_PLAYBOARD_MYCLUB:
// the club's team, its season and its versus records) and play pattern (R_ACCOUNT_PLAYPATTERN_MYCLUB),
// each written in the order Net.GProtocol's OnRecv_A_ACCOUNT_* reads it. The stand-in keeps no
// records of how the user pitched and batted: those go as none.
using System.Collections.Generic;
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
            if (a == null)
            {
                s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_MYCLUB, new Body().I32((int)ReturnCode.E_MYCLUB_NEED_CREATE));
                return;
            }
            if (!a.myClubCreated)                               // no club: team 0 (the client's empty club panel), no figures
            {
                s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_MYCLUB, new Body().I32((int)ReturnCode.S_SUCCESS).I32(0).I32(0).U8(0)
                    .U8(0).U8(0).U8(0).U8(0).I32(0).U8(0).Bool(false).U8(0).U8(0).U8(0).U8(0));
                return;
            }
            TeamOf(s.state, a);                                 // a club made before gets the first team's lineup, as R_MYCLUB_INFO makes it
            Club c = ClubOf(a);
            int teamTID = TeamTIDOf(c);
            // The season: level, series, round, rank, wins, draws, losses (all 0 before one starts).
            int[] season = SeasonReplies.Board(a) ?? new int[7];
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(teamTID).I32(teamTID).U8(ClubOverall(a))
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

        /// <summary>
        /// The club's overall as the client's MyClubManager.mainRosterOverall makes it: the mean of its
        /// lineup cards' overalls (PlayerBase.overall: the mean of a pitcher's four pitching stats, of
        /// another's four batting ones), a stat the sum over the card's layers (PlayerBase.Status: the
        /// table's, its training's, its skills', the worn uniform's and patch's, the head coach's), each
        /// layer's the mean of its two detail stats (StatUnit); every mean rounded half away from zero.
        /// An equipment's or the coach's stats reach a card at a slot its lineup rule takes
        /// (MyClubLineupDefine: 14 fielders' slots, then 11 pitchers'), the coach's preferred effect
        /// a card of its team, its other effect the others (TeamHeadCoach).
        /// </summary>
        internal static int ClubOverall(Account a)
        {
            int Round(double v) => (int)System.Math.Round(v, System.MidpointRounding.AwayFromZero);
            int[] Row(string table, System.Func<int[], bool> which) => Tables.Rows(table).FirstOrDefault(which);
            bool Takes(int rule, bool pitcher, int order) => Row("MyClubLineupDefine", r => r[0] == rule) is int[] r && r[1 + (pitcher ? 14 : 0) + order] > 0;
            int[] coach = StaffOf(a).TryGetValue(0, out var hired) && hired.end > System.DateTime.Now ? Row("MyClubHeadCoachKind", r => r[0] == hired.tid) : null;
            var overalls = new List<int>();
            foreach (var (cardUID, _, order) in LineupOf(a))
            {
                Card card = CardOf(a, cardUID);
                bool pitcher = IsPitcher(card.playerTID);
                int[] skills = new int[DetailStats];
                foreach (int[] skill in card.skills.Select(tid => Row("MyClubPlayerSkillList", r => r[0] == tid)).Where(r => r != null))
                    for (int i = 15; i < 23; i += 3)
                        if (skill[i] >= 0 && skill[i + 1] >= 0) skills[skill[i]] += skill[i + 1];
                var layers = new List<int[]> { Row("PlayerStat", r => r[0] == card.playerTID).Skip(1).ToArray(), card.trainedStats, skills };
                foreach (int item in new[] { a.uniformTID, a.patchTID }.Where(t => t > 0))
                {
                    int[] effect = Row("MyClubUniformPatchEffect", r => r[0] == Row("Item", i => i[0] == item)[6]);
                    int[] stat = effect == null ? null : new[] { 1, 3 }.Where(i => Takes(effect[i], pitcher, order))
                        .Select(i => Row("MyClubUniformPatchStat", r => r[0] == effect[i + 1])).FirstOrDefault(r => r != null);
                    if (stat != null) layers.Add(stat.Skip(2).ToArray());
                }
                bool preferred = coach != null && Row("Player", r => r[0] == card.playerTID)[7] == Row("TeamList", r => r[0] == coach[3])[1];
                int[] coachEffect = coach == null ? null : Row("MyClubHeadCoachEffect", r => r[0] == coach[0] && r[1] == (preferred ? coach[5] : coach[6]));
                if (coachEffect != null && coachEffect.Skip(2).Take(3).Any(rule => rule >= 0 && Takes(rule, pitcher, order)))
                    layers.Add(Row("MyClubHeadCoachStat", r => r[0] == coachEffect[5]).Skip(1).ToArray());
                int first = pitcher ? 12 : 0;                           // P_Command_Normal, B_ContactHit: four pairs on
                overalls.Add(Round(Enumerable.Range(0, 4).Sum(k => layers.Sum(d => Round((d[first + 2 * k] + d[first + 2 * k + 1]) * 0.5))) / 4.0));
            }
            return overalls.Sum() > 0 ? Round((double)overalls.Sum() / overalls.Count) : 0;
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
