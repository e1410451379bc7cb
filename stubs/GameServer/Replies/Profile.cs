// Replies of the profile box (J10), each written in the order Net.GProtocol's OnRecv_A_ACCOUNT_* reads
// it: an account's play board and play pattern of the quick match and the league (R_ACCOUNT_PLAYBOARD_*,
// R_ACCOUNT_PLAYPATTERN_*; the club's are in MyClub.Profile.cs), its mastery points (earned with its
// levels, UserLevel's columns) and skills (R_ACCOUNT_PLAYBOARD_MASTERY), their level-ups and page resets
// (R_ACCOUNT_MASTERY_LEVELUP, R_MASTERY_PAGE_RESET) and the emblem and skin it wears (R_ACCOUNT_EQUIP_EMBLEM, _SKIN). An
// account's emblems, skins and mastery are kept here, seeded on its first ask, and sent after its login.
// The stand-in keeps no records of how the user pitched and batted (zones, directions), nor the teams'
// overall, which the client never sends: those go as none and 0.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    /// <summary> An account's emblems and skins besides the defaults (owned ones), and its mastery: a level each page (club, league, role-playing), and its skills (list TID, level). </summary>
    public class Profile
    {
        public List<int> emblems, skins;
        public int[] masteryLevels;
        public List<(int listTID, int level)> masterySkills = new List<(int, int)>();
    }

    static class ProfileReplies
    {
        static readonly Dictionary<Account, Profile> profiles = new Dictionary<Account, Profile>();

        /// <summary> The account's profile: two emblems (UserEmblemList 2, 3) and a skin (UserSkinList 1) besides the defaults, the mastery pages' levels. </summary>
        public static Profile Of(Account a)
        {
            if (!profiles.TryGetValue(a, out Profile p))
                profiles[a] = p = new Profile
                {
                    emblems = new List<int> { 2, 3 }, skins = new List<int> { 1 },
                    masteryLevels = new[] { 2, 1, 1 },
                };
            return p;
        }

        /// <summary> The account a profile's request asks about (its account ID). </summary>
        public static Account Asked(Session s, Req req)
        {
            int id = req.I32();
            return s.state.accounts.FirstOrDefault(x => x.id == id);
        }

        /// <summary> The account's emblems and skins as the login's E_LOAD_GAMEINFO lists them (TID, owned, new, days, seconds left). </summary>
        public static Body WriteEquips(Body b, Account a)
        {
            foreach (List<int> owned in new[] { Of(a).emblems, Of(a).skins })
            {
                b.U8(owned.Count);
                foreach (int tid in owned) b.I32(tid).Bool(true).Bool(false).I16(0).I32(0);
            }
            return b;
        }

        /// <summary> The mastery pages' levels and points, then the skills (account, list TID, level), as the login and R_ACCOUNT_PLAYBOARD_MASTERY send them. </summary>
        public static Body WriteMastery(Body b, Account a)
        {
            Profile p = Of(a);
            WritePages(b, a);
            b.U8(p.masterySkills.Count);
            foreach ((int listTID, int level) in p.masterySkills) b.I32(a.id).I32(listTID).I32(level);
            return b;
        }

        [Handles(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_MASTERY)]
        static void Mastery(Session s, Req req)
        {
            req.I32();          // the page asked; every page goes
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_MASTERY, WriteMastery(new Body().I32((int)ReturnCode.S_SUCCESS), s.account));
        }

        /// <summary> The mastery pages' count, then each page's level and points. </summary>
        static Body WritePages(Body b, Account a)
        {
            b.U8(Of(a).masteryLevels.Length);
            for (int i = 0; i < Of(a).masteryLevels.Length; i++) b.I32(Of(a).masteryLevels[i]).I32(Points(a, i));
            return b;
        }

        /// <summary>
        /// A page's points: its UserLevel column (getMCPoint, getLMPoint, getPMPoint for club, league, role-playing) over
        /// the levels the account's exp has reached (as UserLevelTBL.GetLevel counts them: a level is reached once the exp
        /// of those before it is), less the UserMasterySkill rows its learned skills' levels took.
        /// </summary>
        static int Points(Account a, int page)
        {
            int[][] levels = Tables.Rows("UserLevel");
            return levels.Where((r, i) => levels.Take(i).Sum(x => (long)x[1]) <= a.exp).Sum(r => r[4 + page])
                - Of(a).masterySkills.Where(k => Tables.Rows("UserMasteryList").Any(r => r[0] == k.listTID && Page(r[1]) == page))
                    .Sum(k => Tables.Rows("UserMasterySkill").Where(r => r[1] == k.listTID && r[2] <= k.level).Sum(r => r[3]));
        }

        /// <summary> The page (club, league, role-playing) whose points a Mastery.Type (MyClub 1, League 3, Roleplaying 4) spends; -1 for one with none (Challenge). </summary>
        static int Page(int type) => System.Array.IndexOf(new[] { 1, 3, 4 }, type);

        /// <summary>
        /// A mastery skill (its UserMasteryList TID) raised from the level asked, the account's, to the next: that
        /// UserMasterySkill row's points are paid from its type's page; no next row, another level, no page or too few
        /// points refused. The skill's new level, then every page's level and points.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_ACCOUNT_MASTERY_LEVELUP)]
        static void MasteryLevelUp(Session s, Req req)
        {
            int gameIndex = req.I32(), listTID = req.I32(), level = req.I32();
            Profile p = Of(s.account);
            int[] list = Tables.Rows("UserMasteryList").FirstOrDefault(r => r[0] == listTID);
            int[] next = Tables.Rows("UserMasterySkill").FirstOrDefault(r => r[1] == listTID && r[2] == level + 1);
            int page = list == null ? -1 : Page(list[1]);
            if (level != p.masterySkills.FirstOrDefault(k => k.listTID == listTID).level || next == null || page < 0 || Points(s.account, page) < next[3])
            {
                s.Send(PROTOCOL_TYPE.A_ACCOUNT_MASTERY_LEVELUP, new Body().I32(Refused));
                return;
            }
            p.masterySkills.RemoveAll(k => k.listTID == listTID);
            p.masterySkills.Add((listTID, level + 1));
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_MASTERY_LEVELUP, WritePages(new Body().I32((int)ReturnCode.S_SUCCESS).I32(gameIndex).I32(listTID).I32(level + 1), s.account));
        }

        /// <summary>
        /// A mastery page (its Mastery.Type) reset for its UserMasteryReset row's price: its skills are dropped and
        /// the points they took go back to the page; no row, no page, no skill learned or too little money refused.
        /// The money type paid in, the money left, the page's points and the page.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MASTERY_PAGE_RESET)]
        static void MasteryReset(Session s, Req req)
        {
            int type = req.I32(), page = Page(type);
            Account a = s.account;
            Profile p = Of(a);
            int[] price = Tables.Rows("UserMasteryReset").FirstOrDefault(r => r[0] == type);
            var learned = p.masterySkills.Where(k => Tables.Rows("UserMasteryList").Any(r => r[0] == k.listTID && r[1] == type)).ToList();
            ReturnCode code = price == null || page < 0 || learned.Count == 0 ? (ReturnCode)Refused
                : a.Money(price[1]) < price[2] ? ReturnCode.E_NOT_ENOUGH_MONEY : ReturnCode.S_SUCCESS;
            var b = new Body().I32((int)code);
            if (code == ReturnCode.S_SUCCESS)
            {
                a.Money(price[1]) -= price[2];
                p.masterySkills.RemoveAll(learned.Contains);
                b.I32(price[1]).I32((int)a.Money(price[1])).I32(Points(a, page)).I32(type);
            }
            s.Send(PROTOCOL_TYPE.A_MASTERY_PAGE_RESET, b);
        }

        [Handles(PROTOCOL_TYPE.R_ACCOUNT_EQUIP_EMBLEM)]
        static void EquipEmblem(Session s, Req req)
        {
            int tid = req.I32();
            bool ok = Equip(s, PROTOCOL_TYPE.A_ACCOUNT_EQUIP_EMBLEM, tid, Of(s.account).emblems, Tables.Rows("UserEmblemList").Where(r => r[0] == 0));
            if (ok) s.account.emblemTID = tid;
            if (ok) GrowthReplies.Count(s, GrowthKind.EmblemEquip, 1);
        }

        [Handles(PROTOCOL_TYPE.R_ACCOUNT_EQUIP_SKIN)]
        static void EquipSkin(Session s, Req req)
        {
            int tid = req.I32();
            // The default skin is the UserSkinList row of kind 0.
            if (Equip(s, PROTOCOL_TYPE.A_ACCOUNT_EQUIP_SKIN, tid, Of(s.account).skins, Tables.Rows("UserSkinList").Where(r => r[2] == 0)))
                s.account.skinTID = tid;
        }

        /// <summary> An owned one (or the default) is worn, kept with no time limit; another is refused. </summary>
        static bool Equip(Session s, PROTOCOL_TYPE answer, int tid, List<int> owned, IEnumerable<int[]> defaults)
        {
            bool ok = owned.Contains(tid) || defaults.Any(r => r[0] == tid);
            var b = new Body().I32((int)(ok ? ReturnCode.S_SUCCESS : ReturnCode.E_STRING_INVAILED));
            if (ok) b.I32(tid).Bool(true).I16(0).I32(0);
            s.Send(answer, b);
            return ok;
        }

        [Handles(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_QUICKMATCH)]
        static void QuickMatchBoard(Session s, Req req)
        {
            List<(int mode, int outcome)> games = QuickMatchReplies.Outcomes(Asked(s, req));
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(games.Count(g => g.outcome == 0)).U8(QuickMatchModes);
            for (int mode = 0; mode < QuickMatchModes; mode++)    // QuickMatch.Type: against the computer, a random user, a friend
                b.U8(mode).I32(games.Count(g => g.mode == mode && g.outcome == 0)).I32(games.Count(g => g.mode == mode && g.outcome == 2))
                 .I32(games.Count(g => g.mode == mode && g.outcome == 1));
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_QUICKMATCH, b);
        }
        const int QuickMatchModes = 3;

        /// <summary> The quick match's wins; no pitching, batting or pattern records are kept. </summary>
        [Handles(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_QUICKMATCH)]
        static void QuickMatchPattern(Session s, Req req)
        {
            List<(int mode, int outcome)> games = QuickMatchReplies.Outcomes(Asked(s, req));
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYPATTERN_QUICKMATCH, new Body().I32((int)ReturnCode.S_SUCCESS)
                .I32(games.Count(g => g.outcome == 0)).U8(0).U8(0).U8(0).U8(0));
        }

        /// <summary> The league's team, level, series, rank and won-drawn-lost; an account with no league gets the not-created success and blank figures. </summary>
        [Handles(PROTOCOL_TYPE.R_ACCOUNT_PLAYBOARD_LEAGUE)]
        static void LeagueBoard(Session s, Req req)
        {
            int[] l = LeagueReplies.Board(Asked(s, req));
            var b = new Body().I32((int)(l == null ? ReturnCode.S_ACCOUNT_PLAYBOARD_NOT_CREATED_LEAGUE : ReturnCode.S_SUCCESS));
            l ??= new int[8];
            int series = l[3];
            b.I32(0).I32(l[0]).U8(0).U8(l[1]).U8(l[2]).U8(series).U8(l[4])
             .Bool(series >= PostSeasonC && series <= SeriesResult).U8(l[5]).U8(l[6]).U8(l[7]).I32(0).I64(0);
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYBOARD_LEAGUE, b);
        }

        /// <summary> Whether the account has a league, its team's wins and its pitching and batting totals (18 each, as the league's records give them). </summary>
        [Handles(PROTOCOL_TYPE.R_ACCOUNT_PLAYPATTERN_LEAGUE)]
        static void LeaguePattern(Session s, Req req)
        {
            Account a = Asked(s, req);
            int[] l = LeagueReplies.Board(a);
            int[][] records = LeagueReplies.TeamRecords(a) ?? new[] { new int[PitcherValues], new int[PitcherValues] };
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(l?[5] ?? 0).Bool(l != null);
            foreach (int[] r in records) foreach (int v in r) b.I32(v);
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_PLAYPATTERN_LEAGUE, b.U8(0).U8(0));
        }
    }

    static partial class QuickMatchReplies
    {
        /// <summary> The account's quick matches: mode and outcome (0 win, 1 lose, 2 draw). </summary>
        internal static List<(int mode, int outcome)> Outcomes(Account a) =>
            a != null && games.TryGetValue(a.id, out List<Game> list) ? list.Select(g => (g.mode, g.outcome)).ToList() : new List<(int, int)>();
    }

    static partial class LeagueReplies
    {
        /// <summary> The account's league: team, level, division (0), series, the team's rank in the standings (Ranked), wins, draws, losses; null when it has none. </summary>
        internal static int[] Board(Account a)
        {
            if (a == null || !leagues.TryGetValue(a.id, out League l)) return null;
            int[] st = l.standings[l.teamTID];
            return new[] { l.teamTID, 0, l.level, l.series, Ranked(l).IndexOf(l.teamTID) + 1, st[1], st[2], st[3] };
        }

        /// <summary> The account's team's pitching and batting totals over its cards; null when it has no league. </summary>
        internal static int[][] TeamRecords(Account a)
        {
            if (a == null || !leagues.TryGetValue(a.id, out League l)) return null;
            return new[] { l.pitching, l.batting }.Select(records => Totals(l, records, l.teamTID)).ToArray();
        }

        /// <summary> A team's totals of its cards' records. </summary>
        static int[] Totals(League l, Dictionary<int, int[]> records, int team) =>
            Enumerable.Range(0, PitcherValues).Select(i => records.Where(r => TeamOf(l, r.Key) == team).Sum(r => r.Value[i])).ToArray();
    }

    static partial class SeasonReplies
    {
        /// <summary> The account's club season: level, series, round, the team's rank in the standings (the teams Ahead of it), wins, draws, losses; null when none was started. </summary>
        internal static int[] Board(Account a)
        {
            if (a == null || !seasons.TryGetValue(a.id, out Season season)) return null;
            int[] wdl = season.teams[season.teamTID];
            int rank = 1 + season.teams.Values.Count(t => Ahead(t, wdl));
            return new[] { season.level, season.series, season.round, rank, wdl[0], wdl[1], wdl[2] };
        }
    }
}
