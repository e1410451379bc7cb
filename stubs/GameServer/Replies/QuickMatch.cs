// Replies of the quick match (J16): the scene's info (roster time and bookmarked teams), adding
// or removing a bookmarked team, a match against the computer's result, the records of each mode
// and the statistics by team, read by Net.GProtocol.OnRecv_A_QUICKMATCH_*.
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
            public bool home;
            public DateTime date;
        }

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
            Games(s).Add(g);
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_AI_MATCH_END, new Body().I32((int)ReturnCode.S_SUCCESS).U8(g.outcome).I32(0)
                .U8(0).I32(0).U8(0).I32(0).I32(0).I32(0).I32(0).I64(s.account.gold).I64(s.account.cash).I64(s.account.mileage));
        }

        /// <summary>A mode's count of games, wins and losses, and its games, latest first.</summary>
        [Handles(PROTOCOL_TYPE.R_QUICKMATCH_RECORD)]
        static void Record(Session s, Req req)
        {
            int mode = req.Byte(), page = req.I32();
            List<Game> list = Games(s).FindAll(g => g.mode == mode);
            list.Reverse();
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).U8(mode).I32(mode).I32(list.Count)
                .I32(list.FindAll(g => g.outcome == 0).Count).I32(list.FindAll(g => g.outcome == 1).Count)
                .U8(0).U8(0).U8(list.Count);
            foreach (Game g in list)
                body.I32(page).U8(g.home ? 1 : 0).I32(g.myTeamTID).I32(0).I32(g.oppTeamTID).Str(s.account.name)
                    .I16(g.myScore).I16(g.oppScore).U8(0).I32(0).I32(0).I32(0).I64(Date(g.date));
            s.Send(PROTOCOL_TYPE.A_QUICKMATCH_RECORD, body);
        }

        /// <summary>Wins, draws and losses by team: the account's own, and all accounts' (no player records are kept).</summary>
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
                for (int i = 0; i < 36; i++) body.I32(0);
            }
        }
    }
}
