// Replies of the quick match (J16): the scene's info (roster time and bookmarked teams), adding
// or removing a bookmarked team, a match against the computer's result (its outcome, pitchers and
// the user's players' records kept), the records of each mode and the statistics by team, summed
// from the kept games, read by Net.GProtocol.OnRecv_A_QUICKMATCH_*.
using System;
using System.Collections.Generic;
using Net;

namespace GameServer
{
    static partial class QuickMatchReplies
    {
        /// <summary>The day the rosters were last updated: the quick match's schedule (QuickMatchSchedule) of that day applies.</summary>
        static readonly DateTime rosterUpdate = new DateTime(2026, 1, 5);

        // Each account's bookmarked teams, by account id.
        static readonly Dictionary<int, List<int>> bookmarks = new Dictionary<int, List<int>>();

        /// <summary>One played match, as the user's side saw it.</summary>
        class Game
        {
            public int mode, myTeamTID, oppTeamTID, myScore, oppScore, outcome;     // outcome: 0 win, 1 lose, 2 draw
            public int winPitcher, losePitcher, savePitcher;
            public bool home;
            public DateTime date;
            /// <summary>The user's team's records of the game: as many values a player as a pitcher's record has (the request writes 18 for a batter too).</summary>
            public List<short[]> batters = new List<short[]>(), pitchers = new List<short[]>();
        }

        /// <summary>The players' records of one game as the request writes them: a count, then each card's TID and values.</summary>
        static List<short[]> ReadRecords(Req req)
        {
            var list = new List<short[]>();
            for (int n = req.Byte(); n > 0; n--)
            {
                req.I32();
                var values = new short[PitcherValues];
                for (int j = 0; j < PitcherValues; j++) values[j] = req.I16();
                list.Add(values);
            }
            return list;
        }

        /// <summary>The sums of the games' records, pitchers' or batters', G the games (a team's record counts each game once).</summary>
        static int[] Sum(List<Game> list, Func<Game, List<short[]>> records)
        {
            var sum = new int[PitcherValues];
            foreach (Game g in list)
                foreach (short[] values in records(g))
                    for (int j = 0; j < PitcherValues; j++) sum[j] += values[j];
            sum[0] = list.Count;
            return sum;
        }

        static void Values(Body body, int[] values) { foreach (int v in values) body.I32(v); }

        // Each account's played matches, by account id.
        static readonly Dictionary<int, List<Game>> games = new Dictionary<int, List<Game>>();

        static List<Game> Games(Session s)
        {
            if (!games.TryGetValue(s.account.id, out List<Game> list))
                games[s.account.id] = list = new List<Game>();
            return list;
        }

        static long Date(DateTime d) => BitConverter.DoubleToInt64Bits(d.ToOADate());

        static List<int> Bookmarks(Session s)
        {
            if (!bookmarks.TryGetValue(s.account.id, out List<int> list))
                bookmarks[s.account.id] = list = new List<int>();
            return list;
        }

        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_INFO)]
        static void Info(Session s, Req req)
        {
            List<int> list = Bookmarks(s);
            // The roster update time goes as an OLE Automation date (a double).
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I64(Date(rosterUpdate))
                .I32(0).I32(0).I32(0).U8(list.Count);
            foreach (int tid in list) body.I32(tid);
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_INFO, body);
        }

        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_ADD)]
        static void AddBookmark(Session s, Req req)
        {
            int tid = req.I32();
            List<int> list = Bookmarks(s);
            if (!list.Contains(tid)) list.Add(tid);
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_FAVORITTEAM_ADD, new Body().I32((int)ReturnCode.S_SUCCESS).I32(tid));
        }

        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_FAVORITTEAM_REMOVE)]
        static void RemoveBookmark(Session s, Req req)
        {
            int tid = req.I32();
            Bookmarks(s).Remove(tid);
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_FAVORITTEAM_REMOVE, new Body().I32((int)ReturnCode.S_SUCCESS).I32(tid));
        }

        /// <summary>The result of a match against the computer is kept for the records; no points or gold are given.</summary>
        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_AI_MATCH_END)]
        static void AIMatchEnd(Session s, Req req)
        {
            req.Bytes(4);       // simulated, saved, rule, outing
            var g = new Game { mode = 0, date = DateTime.Now };
            g.home = req.Byte() == 1;
            g.myTeamTID = req.I32(); req.Byte(); g.oppTeamTID = req.I32();
            int homeScore = req.I16(), awayScore = req.I16();
            g.myScore = g.home ? homeScore : awayScore;
            g.oppScore = g.home ? awayScore : homeScore;
            g.outcome = req.Byte();
            g.winPitcher = req.I32(); g.losePitcher = req.I32(); g.savePitcher = req.I32();
            g.batters = ReadRecords(req);
            g.pitchers = ReadRecords(req);
            Games(s).Add(g);
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_AI_MATCH_END, new Body().I32((int)ReturnCode.S_SUCCESS).U8(g.outcome).I32(0)
                .U8(0).I32(0).U8(0).I32(0).I32(0).I32(0).I32(0).I64(s.account.gold).I64(s.account.cash).I64(s.account.mileage));
            LobbyReplies.CountGame(s, g.outcome == 0);
        }

        /// <summary>
        /// A mode's wins, draws and losses (the order in which the client hands them to
        /// QuickMatchManager.SetMatchRecord as win, draw, lose), the user's pitchers' and batters'
        /// records summed over the mode's games, and its games, latest first.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_RECORD)]
        static void Record(Session s, Req req)
        {
            int mode = req.Byte(), page = req.I32();
            List<Game> list = Games(s).FindAll(g => g.mode == mode);
            list.Reverse();
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).U8(mode).I32(mode).I32(list.FindAll(g => g.outcome == 0).Count)
                .I32(list.FindAll(g => g.outcome == 2).Count).I32(list.FindAll(g => g.outcome == 1).Count);
            int sections = list.Count > 0 ? 1 : 0;
            body.U8(sections);
            if (sections > 0) Values(body.U8(mode), Sum(list, g => g.pitchers));
            body.U8(sections);
            if (sections > 0) Values(body.U8(mode), Sum(list, g => g.batters));
            body.U8(list.Count);
            foreach (Game g in list)
                body.I32(page).U8(g.home ? 1 : 0).I32(g.myTeamTID).I32(0).I32(g.oppTeamTID).Str(s.account.name)
                    .I16(g.myScore).I16(g.oppScore).U8(g.outcome).I32(g.winPitcher).I32(g.losePitcher).I32(g.savePitcher).I64(Date(g.date));
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_RECORD, body);
        }

        /// <summary>Wins, draws and losses by team, with its pitchers' and batters' records summed: the account's own, and all accounts'.</summary>
        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_STATISTICS)]
        static void Statistics(Session s, Req req)
        {
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I64(Date(DateTime.Now));
            ByTeam(body, Games(s));
            ByTeam(body, AllGames());
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_STATISTICS, body);
        }

        /// <summary>The main menu's quick match page: all accounts' wins, draws and losses by team.</summary>
        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_MAININFO)]
        static void MainInfo(Session s, Req req)
        {
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS);
            ByTeam(body, AllGames());
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_MAININFO, body);
        }

        static List<Game> AllGames()
        {
            var all = new List<Game>();
            foreach (List<Game> list in games.Values) all.AddRange(list);
            return all;
        }

        static void ByTeam(Body body, List<Game> list)
        {
            var teams = new List<int>();
            foreach (Game g in list) if (!teams.Contains(g.myTeamTID)) teams.Add(g.myTeamTID);
            body.U8(teams.Count);
            foreach (int tid in teams)
            {
                List<Game> played = list.FindAll(g => g.myTeamTID == tid);
                body.I32(tid).I32(played.FindAll(g => g.outcome == 0).Count).I32(played.FindAll(g => g.outcome == 2).Count)
                    .I32(played.FindAll(g => g.outcome == 1).Count);
                Values(body, Sum(played, g => g.pitchers));
                Values(body, Sum(played, g => g.batters));
            }
        }
    }
}
