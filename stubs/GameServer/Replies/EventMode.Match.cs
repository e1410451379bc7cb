// Stand-in for the match server (SERVER_TYPE.ASERVER, PROTOCOL_TYPE_AX) of the championship and of
// the club's action versus: a third listener of this program on 127.0.0.1, at the address that
// E_MATCH_MATCHING_CHAMP and A_CHAMP_MATCH_CONTINUE (the championship) and E_MATCH_MATCHING and
// A_VERSUS_ACTION_Q_MATCH_CONTINUE (the versus action queue, MyClub.Versus.cs) name. It does not relay a game played between two clients
// (each side, an account this stand-in holds or a client, gets the board played here): it answers the path the client takes
// through the match server, read as Net.GProtocol and Match.MatchProtocol read it. The player joins
// (R_USER_JOIN) and gets the match (E_NETOWRKMATCH_MATCH_ENTER: the rules, both clubs' teams and
// lineups); the loaded game is told its start (E_MATCH_INFO, E_MATCH_STATUS); started, the game is
// played by this stand-in itself from the two lineups (a plate appearance is a hit when a roll falls
// under the batter's hitting against the pitcher's stats, PlayerStat), with no intro and no play
// from the client, and the board gets the innings' runs and the end; at the client's exit from the
// game the result and rewards (E_MATCH_GAME_RESULT), and the game's result to its mode (the
// championship's E_CHAMP_MATCH_RESULT, or the versus match recorded for both clubs).
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class EventModeReplies
    {
        // Match.MatchStatus and Match.MatchPlayerStatus as the client numbers them.
        const int StatusReady = 2, StatusStart = 3, StatusEnd = 26, StatusExit = 27;
        const int PlayerLoading = 3;
        // The match's rewards (guessed): account exp and each lineup player's exp, for a win and a loss.
        const int WinExp = 100, LoseExp = 50, PlayerExp = 10;

        /// <summary>
        /// A match on the match server: its id and innings, the teams, each side's session, each
        /// half-inning's runs once played; each team's two figures that the match's teams carry (the
        /// versus rank and point; none in the championship) and the mode's part of the result.
        /// </summary>
        internal class NetMatch
        {
            public uint id;
            public int innings;
            public Account away, home;
            public Session[] sessions = new Session[2];    // away's and home's
            public List<int>[] runs;    // away's and home's runs, an inning each
            public System.Func<Account, (int, int)> standing = a => (0, 0);
            public System.Action<Session, NetMatch> result;
        }

        static Server matchServer;
        static readonly Dictionary<uint, NetMatch> matches = new Dictionary<uint, NetMatch>();
        static uint lastMatchID;

        /// <summary>A match is made on the match server (its listener started for the state); the port it is at.</summary>
        internal static int NewMatch(State state, NetMatch m)
        {
            matchServer = Listener(matchServer, state, MatchServer);
            m.id = ++lastMatchID;
            matches[m.id] = m;
            return matchServer.Port;
        }

        /// <summary>Both members of a game are ready: the match is made on the match server, and the members in session are sent to it.</summary>
        static void MakeMatch(State state, Room room, Game g)
        {
            g.state = MatchPlaying;
            var match = new NetMatch { innings = Innings(room), away = room.BySeed(g.top).account, home = room.BySeed(g.bot).account, result = (s, m) => ChampResult(s, m, room, g) };
            int port = NewMatch(state, match);
            g.matchID = match.id;
            foreach (Member m in room.members.Where(m => m.session != null && (m.seed == g.top || m.seed == g.bot)))
                Send(m.session, PROTOCOL_TYPE_CHX.E_MATCH_MATCHING_CHAMP, new Body().I32((int)g.matchID).I32(m.account.id).StrA("127.0.0.1").I16(port));
        }

        static void Send(Session s, PROTOCOL_TYPE_AX type, Body body) => s.Send((ushort)type, body.ToArray());

        static int Innings(Room room) => Tables.Rows("ChampionshipInningOption").First(r => r[0] == room.inning)[2];

        /// <summary>The match's first and last innings: its play type's PlayTypeSetting row (code 1, 4 or 9, the innings asked), as the client's net game takes them.</summary>
        static (int first, int last) Span(NetMatch m)
        {
            int[] row = Tables.Rows("PlayTypeSetting").First(r => r[0] == m.innings);
            return (row[2], row[3]);
        }

        static int TeamTID(Account a) => Tables.Rows("TeamList").First(r => r[1] == MyClubReplies.TeamGroupOf(a))[0];

        /// <summary>The match server's requests and notices, read as GProtocol and MatchProtocol write them.</summary>
        static void MatchServer(Session s, ushort type, Req req)
        {
            NetMatch m = matches.Values.FirstOrDefault(x => x.sessions.Contains(s));
            switch ((PROTOCOL_TYPE_AX)type)
            {
                // The entrant's device and match: the match's rules and both teams.
                case PROTOCOL_TYPE_AX.R_USER_JOIN:
                    {
                        string device = req.StrA();
                        matches.TryGetValue((uint)req.I32(), out m);
                        s.account = s.state.accounts.FirstOrDefault(a => a.deviceID == device);
                        if (m == null || s.account == null || (s.account != m.away && s.account != m.home))
                        {
                            Send(s, PROTOCOL_TYPE_AX.A_USER_JOIN, new Body().I32((int)ReturnCode.S_CHAMP_NOT_BUILD_IN_CONFIG));
                            return;
                        }
                        System.Console.WriteLine($"[match] {m.id} joined by {s.account.name}");
                        m.sessions[s.account == m.away ? 0 : 1] = s;
                        Send(s, PROTOCOL_TYPE_AX.A_USER_JOIN, Ok());
                        Send(s, PROTOCOL_TYPE_AX.E_NETOWRKMATCH_MATCH_ENTER, Enter(s.state, m));
                    }
                    return;
                // The game loaded: it waits for the start.
                case PROTOCOL_TYPE_AX.N_PLAYER_STATUS:
                    if (m != null && req.Byte() == PlayerLoading) Send(s, PROTOCOL_TYPE_AX.E_MATCH_INFO, Board(m, StatusReady));
                    return;
                case PROTOCOL_TYPE_AX.N_MATCH_STATUS:
                    if (m == null) return;
                    switch (req.Byte())
                    {
                        case StatusReady: Send(s, PROTOCOL_TYPE_AX.E_MATCH_STATUS, new Body().U8(StatusStart)); break;
                        // Started: the game is played here (no intro), its board given, and its end.
                        case StatusStart:
                            m.runs ??= Play(m);
                            Send(s, PROTOCOL_TYPE_AX.E_MATCH_INFO, Board(m, StatusEnd));
                            Send(s, PROTOCOL_TYPE_AX.E_MATCH_STATUS, new Body().U8(StatusEnd));
                            break;
                        // The client left the game for its result page: the result and rewards, and the game's result to its mode.
                        case StatusExit:
                            m.runs ??= Play(m);
                            m.result(s, m);
                            break;
                    }
                    return;
            }
        }

        /// <summary>E_NETOWRKMATCH_MATCH_ENTER: the rules (the match's innings, the home team's stadium), the two teams, their lineups; no records, staff or play patterns.</summary>
        static Body Enter(State state, NetMatch m)
        {
            int innings = m.innings;
            int stadium = Tables.Rows("TeamList").First(r => r[0] == TeamTID(m.home))[5];
            Body b = new Body().U8(0).U8(0).U8(innings).U8(0).U8(0).U8(0)      // play type, end type, end inning, ball count, play type (Play), rule
                .I32(stadium).I32(1).I32(1).U8(0).U8(0).U8(1).U8(1).U8(0);      // stadium, weather, time; rest day, pattern, first inning, speed
            foreach (Account a in new[] { m.away, m.home })
            {
                var (first, second) = m.standing(a);
                b.I32(a.id).Str(a.name).I32(TeamTID(a)).I32(a.uniformTID).I32(0).I32(0).I32(0).I32(a.emblemTID).U8(0)
                 .U8(0).U8(0).I32(first).I32(second);                           // the starter's slot, formation; the two figures
            }
            foreach (Account a in new[] { m.away, m.home })
            {
                MyClubReplies.TeamOf(state, a);                                  // the club's team, made if it has none yet
                MyClubReplies.LineupPlayers(b, a);
            }
            for (int i = 0; i < 2 + 4 + 2 + 2; i++) b.U8(0);                   // change logs, season records, staff, recent games
            return b.U8(0).U8(0).U8(0);                                         // play pattern, situations
        }

        /// <summary>The played half-innings' runs (none before the game is played): a count, then inning, half (0 top, 1 bottom) and runs.</summary>
        static Body Halves(Body b, NetMatch m)
        {
            int first = Span(m).first;
            var halves = m.runs == null ? new List<(int, int, int)>()
                : m.runs[0].Select((r, i) => (first + i, 0, r)).Concat(m.runs[1].Select((r, i) => (first + i, 1, r))).ToList();
            b.I16(halves.Count);
            foreach (var (inning, half, r) in halves) b.U8(inning).U8(half).I16(r);
            return b;
        }

        /// <summary>E_MATCH_INFO: the board as it stands (the innings' runs once played), with the match's status.</summary>
        static Body Board(NetMatch m, int status)
        {
            int played = m.runs == null ? 0 : m.runs[0].Count, innings = Span(m).first + System.Math.Max(played, 1) - 1;
            bool bottom = m.runs != null && m.runs[1].Count == played;
            Body b = new Body().U8(0).U8(status).I32(0).I32(0).U8(0).U8(0)     // playing, pitch counts, batting orders
                .U8(bottom ? 1 : 0).U8(innings).U8(m.runs == null ? 0 : 3).U8(0).U8(0);
            Halves(b, m);
            for (int i = 0; i < 4 + 2; i++) b.U8(0);                           // records, changes
            for (int i = 0; i < 9; i++) b.I32(0);                               // runners, batters, pitchers
            return b.I32(0).I32(0);                                             // pauses
        }

        /// <summary>
        /// The game, played here: each team's nine batters in order against the other's starter; a
        /// plate appearance is a hit when a roll of 200 falls under 50 plus the batter's contact and
        /// impact less the pitcher's command and fastball (half of each), a homerun under an eighth
        /// of that; a hit moves each runner a base. The play type's innings (Span), a tie after the
        /// last left as the client's board ends it; no bottom half when the home team is ahead in the last.
        /// </summary>
        static List<int>[] Play(NetMatch m)
        {
            var roll = new System.Random((int)m.id);
            var stats = Tables.Rows("PlayerStat");
            int Stat(Account a, int card, int index) => stats.FirstOrDefault(r => r[0] == MyClubReplies.CardOf(a, card).playerTID)?[1 + index] ?? 0;
            var teams = new[] { m.away, m.home };
            var lineups = teams.Select(a => MyClubReplies.LineupOf(a)).ToArray();
            int[][] batters = lineups.Select(l => l.Where(p => p.position < SP && p.order < 9).OrderBy(p => p.order).Select(p => p.card).ToArray()).ToArray();
            int[] starters = lineups.Select(l => l.First(p => p.position == SP && p.order == 0).card).ToArray();
            var runs = new[] { new List<int>(), new List<int>() };
            int[] next = new int[2];
            var (first, innings) = Span(m);
            for (int inning = first; inning <= innings; inning++)
                for (int side = 0; side < 2; side++)
                {
                    if (side == 1 && inning >= innings && runs[1].Sum() > runs[0].Sum()) break;
                    int outs = 0, bases = 0, scored = 0;
                    while (outs < 3 && !(side == 1 && inning >= innings && runs[1].Sum() + scored > runs[0].Sum()))
                    {
                        int batter = batters[side][next[side]++ % batters[side].Length], pitcher = starters[1 - side];
                        int mark = 50 + (Stat(teams[side], batter, 0) + Stat(teams[side], batter, 2) - Stat(teams[1 - side], pitcher, 12) - Stat(teams[1 - side], pitcher, 14)) / 2;
                        int r = roll.Next(200);
                        if (r >= mark) { outs++; continue; }
                        if (r < mark / 8) { scored += 1 + (bases & 1) + (bases >> 1 & 1) + (bases >> 2 & 1); bases = 0; }
                        else { scored += bases >> 2 & 1; bases = (bases << 1 & 7) | 1; }
                    }
                    runs[side].Add(scored);
                }
            return runs;
        }

        /// <summary>
        /// E_MATCH_GAME_RESULT's part that both modes share, as OnRecv_E_MATCH_GAME_RESULT_CHAMP and
        /// _MYCLUB read it: the innings' runs, the teams' players, the rewards (exp to the account
        /// and its lineup, for a win or not) up to the account's exp.
        /// </summary>
        internal static Body Played(NetMatch m, Account a, bool won)
        {
            var lineup = MyClubReplies.LineupOf(a);
            int last = Span(m).first + m.runs[0].Count - 1;
            Body b = new Body().U8(0).U8(last).U8(0).U8(0).U8(m.runs[1].Count == m.runs[0].Count ? 1 : 0).U8(last).U8(a == m.away ? 0 : 1);
            Halves(b, m);
            foreach (Account t in new[] { m.away, m.home })
            {
                var l = MyClubReplies.LineupOf(t);
                b.U8(l.Count);
                foreach (var (card, position, order) in l)
                    MatchReplies.Slots(b.I32(MyClubReplies.CardOf(t, card).playerTID).I32(0), position, order);
            }
            for (int i = 0; i < 2 + 4; i++) b.U8(0);                           // changes, records
            b.I32(0).I32(0).I32(0).U8(0);                                       // win, loss, save pitchers; situations
            b.U8(lineup.Count);
            foreach (var (card, _, _) in lineup) b.I32(card).I32(PlayerExp);
            long exp = AccountExp(won);
            LobbyReplies.AddExp(a, exp);
            return b.I64(exp);
        }

        /// <summary>The account exp a match gives (a highlight versus match's too), for a win or not.</summary>
        internal static long AccountExp(bool won) => won ? WinExp : LoseExp;

        /// <summary>The account's balances that end E_MATCH_GAME_RESULT; the result is sent.</summary>
        internal static void SendResult(Session s, Body b)
        {
            Account a = s.account;
            Send(s, PROTOCOL_TYPE_AX.E_MATCH_GAME_RESULT, b.I64(a.gold).I64(a.cash).I64(a.mileage).I64(a.exp));
        }

        /// <summary>
        /// The game's result goes to the championship (the top seed wins a tie; the final's end pays
        /// the tournament's rewards), then the championship's result to the entrant: no points or
        /// rewards of the match, the balances with the tournament's reward; the game's end counted as
        /// the action match's (MyClubReplies.ActionResult).
        /// </summary>
        static void ChampResult(Session s, NetMatch m, Room room, Game g)
        {
            int away = m.runs[0].Sum(), home = m.runs[1].Sum();
            bool won = s.account == m.away ? away >= home : home > away;
            if (g.state == MatchPlaying)
            {
                g.topScore = away; g.botScore = home;
                Result(room, g, home > away ? g.bot : g.top);
            }
            SendResult(s, Played(m, s.account, won).I32(0).I32(0).I32(0).I32(0)   // match, division, total points; wins
                .U8(0).I32(0).U8(0).I32(0).U8(0).I32(0).U8(0));                  // result, division and record rewards; training exp
            LobbyReplies.CountGame(s.account.session, won && away != home);    // a tie the top seed takes is no game won
        }
    }
}
