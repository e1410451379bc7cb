// Replies of my club's versus (J13): the highlight and action queues, which make a match with another
// club that the stand-in holds (the search widens over the club's grade's sections,
// MyClubVersusGradePoint, at each ask; an action match is played on the match server's stand-in,
// EventMode.Match.cs), a match left in play continued from the lobby (a highlight match as its turn
// ends and skips left it, an action match back on the match server), the matches' ends (both
// clubs' records, points and ranks), and the match
// history pages of the record box, its all-time records and its Top5 players by their records; the
// clubs' rank by point; another club's lineup (a rank row's, a championship room member's). Each is
// written in the order Net.GProtocol's OnRecv_A_VERSUS_* and OnRecv_E_MATCH_* read it.
using System;
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class MyClubReplies
    {
        const int Action = 3, Highlight = 4;      // MyClub.VersusType
        const int RecentMax = 5, HistoryPage = 10, TopRankPage = 5;
        const int VersusMatching = 3;       // E_MATCH_MATCHING's kind: a club versus match

        /// <summary> A versus match of a club: its opponent, its field (0 away, 1 home), the scores, its result (Match.MatchResult: 0 win, 1 lose, 2 draw), the point it gained, and when it was played. </summary>
        class Versus
        {
            public Account opponent;
            public int field, point;
            public byte result;
            public short away, home;
            public DateTime date;
            /// <summary> A highlight match made: the away and home starters' slots, and the game as its turn ends and skips leave it; an action match made: its match on the match server and the server's port. </summary>
            public int[] starters;
            public LeagueReplies.Game play;
            public uint matchID;
            public int port;
        }

        /// <summary> A club's matches of a versus type, the one made and not yet played, and its players' records (card, then the record's values). </summary>
        class VersusRecord
        {
            public readonly List<Versus> matches = new List<Versus>();
            public Versus made;
            public readonly Dictionary<int, int[]> batters = new Dictionary<int, int[]>(), pitchers = new Dictionary<int, int[]>();
        }

        static readonly Dictionary<(Account, int), VersusRecord> versus = new Dictionary<(Account, int), VersusRecord>();

        static VersusRecord VersusOf(Account a, int type)
        {
            if (!versus.TryGetValue((a, type), out VersusRecord v))
                versus[(a, type)] = v = new VersusRecord();
            return v;
        }

        /// <summary> The club's point of a versus type; of both (type 0), for its rank on the club's main menu. </summary>
        static int Points(Account a, int type) => type == 0 ? ClubOf(a).points.Sum() : ClubOf(a).points[type];

        /// <summary> The clubs by point of a versus type (of both: 0), best first (then by account). </summary>
        static List<Account> Ranked(State state, int type = 0) =>
            state.accounts.Where(x => x.myClubCreated).OrderByDescending(x => Points(x, type)).ThenBy(x => x.id).ToList();

        /// <summary> The club's place by point of a versus type (of both: 0); its best place of both is kept. </summary>
        static int RankOf(State state, Account a, int type = 0)
        {
            Club c = ClubOf(a);
            int rank = Ranked(state, type).IndexOf(a) + 1;
            if (type == 0) c.highestRank = c.highestRank == 0 ? rank : Math.Min(c.highestRank, rank);
            return rank;
        }

        static int TeamTIDOf(Club c) => Tables.Rows("TeamList").First(r => r[1] == c.teamGroup)[0];

        /// <summary> The grade row of a versus type that the point falls in (MyClubVersusGradePoint: tid, type, kind, name, string, min and max point, icon, start point, five search sections). </summary>
        static int[] GradeOf(int type, int point) => Tables.Rows("MyClubVersusGradePoint").First(r => r[1] == type && r[5] <= point && point <= r[6]);

        /// <summary>
        /// The stand-in's second account, "Rival", with a club of the second team group's lineup, made
        /// on the first ask: the versus queues' other club, the championship room's host and the
        /// auction's other seller.
        /// </summary>
        internal static Account Rival(State state)
        {
            Account rival = state.accounts.FirstOrDefault(x => x.deviceID == "rival");
            if (rival != null)
                return rival;
            rival = state.NewAccount("rival", "Rival");
            rival.myClubCreated = true;
            MakeTeam(state, rival, ClubOf(rival), 2);
            return rival;
        }

        /// <summary> A queue's opponent: the first other club (by rank) of a grade within the club's first tries + 1 search sections of the type, or none. </summary>
        static Account Opponent(State state, Account a, int type, int tries)
        {
            Rival(state);
            var sections = GradeOf(type, Points(a, type)).Skip(9).Take(Math.Min(tries, 4) + 1).ToList();
            return Ranked(state, type).FirstOrDefault(x => x != a && sections.Contains(GradeOf(type, Points(x, type))[0]));
        }

        /// <summary> A club's lineup as a game's player list: its count, then each card (its player, training, position and order). </summary>
        internal static Body LineupPlayers(Body b, Account t)
        {
            var lineup = ClubOf(t).lineup;
            b.U8(lineup.Count);
            foreach (var (card, position, order) in lineup)
            {
                Card c = CardOf(t, card);
                SeasonReplies.MatchPlayer(b, card, c.playerTID, 0, c.trainLevel, ConditionTID, position, order, c.trainedStats);
            }
            return b;
        }

        /// <summary>
        /// The highlight queue, asked again at each wait with the tries so far: the club's opponent
        /// (Opponent), or the match making goes on. A match made: the club's field, the stadium (the
        /// home team's), both teams (account, name, team, uniform, equipment, emblem, country,
        /// starter's slot, rank, point), their players, staff, recent matches and players' records.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_Q_JOIN)]
        static void HighlightQJoin(Session s, Req req)
        {
            int tries = req.Byte();
            Account a = s.account;
            Account op = Opponent(s.state, a, Highlight, tries);
            ClubOf(a).queued = op == null ? Highlight : 0;
            if (op == null)
            {
                s.Send(PROTOCOL_TYPE.A_VERSUS_HIGHLIGHT_Q_JOIN, new Body().I32((int)ReturnCode.S_VERSUS_HIGHLIGHT_MATCHING_FAIL));
                return;
            }
            VersusRecord mine = VersusOf(a, Highlight);
            mine.made = new Versus { opponent = op, field = mine.matches.Count % 2, play = new LeagueReplies.Game() };     // away and home by turns
            mine.made.play.Begin(1);                                                     // played in highlight
            Account[] teams = mine.made.field == 0 ? new[] { a, op } : new[] { op, a };
            mine.made.starters = teams.Select(t => VersusOf(t, Highlight).matches.Count % 5).ToArray();   // the starters in turn
            int homeTeam = TeamTIDOf(ClubOf(teams[1]));
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(mine.made.field)
                .I32(Tables.Rows("TeamList").First(r => r[0] == homeTeam)[5])            // the home team's ground
                .I32(0).I32(0).U8(0);                                                    // wait times, no match to continue
            foreach (Account t in teams)
                b.I32(t.id).Str(t.name).I32(TeamTIDOf(ClubOf(t))).I32(t.uniformTID).I32(0).I32(0).I32(0)
                 .I32(t.emblemTID).U8(0).U8(mine.made.starters[Array.IndexOf(teams, t)])
                 .I32(RankOf(s.state, t, Highlight)).I32(Points(t, Highlight));
            foreach (Account t in teams)
                LineupPlayers(b, t);
            b.U8(0).U8(0);                                                               // no staff
            foreach (Account t in new[] { teams[1], teams[0] })                          // the home team's recent matches first
            {
                var recent = VersusOf(t, Highlight).matches.TakeLast(RecentMax).ToList();
                b.U8(recent.Count);
                foreach (Versus m in recent)
                    b.U8(m.field).I32(TeamTIDOf(ClubOf(t))).I32(TeamTIDOf(ClubOf(m.opponent))).I16(m.away).I16(m.home).U8(m.result).I64(Date(m));
            }
            foreach (Account t in teams)
                Records(Records(b, VersusOf(t, Highlight).batters), VersusOf(t, Highlight).pitchers);
            s.Send(PROTOCOL_TYPE.A_VERSUS_HIGHLIGHT_Q_JOIN, b);
        }

        /// <summary> Players' records: how many, then each card and its values (as many as a pitcher's record has). </summary>
        internal static Body Records(Body b, Dictionary<int, int[]> records)
        {
            b.U8(records.Count);
            foreach (var (card, values) in records)
            {
                b.I32(card);
                for (int i = 0; i < PitcherValues; i++) b.I16(i < values.Length ? values[i] : 0);
            }
            return b;
        }

        /// <summary> Recent matches, as the lobby and the match history read them: the club's field, an unread count, the opponent (account, team, name), the scores, the result, the point gained, the date. </summary>
        static void Recent(Body b, IEnumerable<Versus> matches)
        {
            var list = matches.ToList();
            b.U8(list.Count);
            foreach (Versus m in list)
                b.U8(m.field).I32(0).I32(m.opponent.id).I32(TeamTIDOf(ClubOf(m.opponent))).Str(m.opponent.name)
                 .I16(m.away).I16(m.home).U8(m.result).I32(m.point).I64(Date(m));
        }

        /// <summary> The club's games of a versus type with a result (0 win, 1 lose, 2 draw): its placement matches' and its matches'. </summary>
        static int Games(Account a, int type, byte result) =>
            PlacementsOf(ClubOf(a), type).Count(p => p.result == result) + VersusOf(a, type).matches.Count(m => m.result == result);

        /// <summary> The club's winning streak in its matches of a versus type. </summary>
        static int Streak(VersusRecord v) => v.matches.AsEnumerable().Reverse().TakeWhile(x => x.result == 0).Count();

        /// <summary> A match's date as the client's double: days since 1970. </summary>
        static long Date(Versus m) => BitConverter.DoubleToInt64Bits((m.date - DateTime.UnixEpoch).TotalDays);

        /// <summary> The point a result gives (guessed, as the placement matches': 3 a win, 1 a draw). </summary>
        static int PointOf(byte result) => result == 0 ? 3 : result == 2 ? 1 : 0;

        /// <summary>
        /// The match made of a versus type is over: it counts for both clubs (the opponent's result
        /// the other way), and each club's point moves by its result.
        /// </summary>
        static Versus Recorded(Account a, int type, short away, short home, byte result)
        {
            VersusRecord mine = VersusOf(a, type);
            Versus m = mine.made;
            mine.made = null;
            m.away = away; m.home = home; m.result = result; m.point = PointOf(result); m.date = DateTime.UtcNow;
            mine.matches.Add(m);
            byte theirs = (byte)(result == 2 ? 2 : 1 - result);
            VersusOf(m.opponent, type).matches.Add(new Versus { opponent = a, field = 1 - m.field, away = away, home = home, result = theirs, point = PointOf(theirs), date = m.date });
            ClubOf(m.opponent).points[type] += PointOf(theirs);
            ClubOf(a).points[type] += m.point;
            return m;
        }

        /// <summary>
        /// The highlight match made is over: it is recorded (Recorded), the club's players' records
        /// of it add up, and the account gains its exp as from an action match (AccountExp). The
        /// reply: no card exp, the club's rank, the point gained, its point within its grade, the
        /// point gained in all (the reward box adds the point before, as the action result's), its
        /// point, the result, no rewards, the club's winning streak, its money and its exp.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_MATCH_END)]
        static void HighlightMatchEnd(Session s, Req req)
        {
            req.Byte(); req.Byte(); req.Byte(); req.Byte();                              // game type, result, exit code, continues
            int field = req.Byte();
            short away = req.I16(), home = req.I16();
            byte result = req.Byte();
            req.I32(); req.I32(); req.I32();                                             // the winning, losing and saving pitchers
            Account a = s.account;
            VersusRecord mine = VersusOf(a, Highlight);
            if (mine.made == null || mine.made.field != field)
            {
                s.Send(PROTOCOL_TYPE.A_VERSUS_HIGHLIGHT_MATCH_END, new Body().I32(Refused));
                return;
            }
            foreach (var (records, values) in new[] { (mine.batters, BatterValues), (mine.pitchers, PitcherValues) })
                for (int n = req.Byte(); n > 0; n--)
                {
                    int card = req.I32();
                    if (!records.TryGetValue(card, out int[] total)) records[card] = total = new int[values];
                    for (int i = 0; i < values; i++) total[i] += req.I16();
                }
            Versus m = Recorded(a, Highlight, away, home, result);
            LobbyReplies.AddExp(a, EventModeReplies.AccountExp(result == 0));
            int point = Points(a, Highlight);
            int rank = RankOf(s.state, a, Highlight), streak = Streak(mine);
            s.Send(PROTOCOL_TYPE.A_VERSUS_HIGHLIGHT_MATCH_END, new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(0).I32(rank).I32(m.point).I32(point - GradeOf(Highlight, point)[5]).I32(m.point).I32(point)
                .U8(result == 0 ? 1 : 0).I32(0).I64(0).U8(0).I32(0).U8(0).I32(0)
                .I64(streak).U8(0).I64(a.gold).I64(a.cash).I64(a.mileage).I64(a.exp));
            LobbyReplies.CountGame(s, result == 0);
        }

        /// <summary> The highlight match's turn ends (its end too) and skips, kept for its continue as the league's game's (LeagueReplies.TurnEnded, Skipped). </summary>
        [Handles(PROTOCOL_TYPE.N_VERSUS_HIGHLIGHT_INGAME_TURNEND)]
        static void HighlightTurnEnd(Session s, Req req)
        {
            LeagueReplies.Game play = VersusOf(s.account, Highlight).made?.play;
            if (play != null) LeagueReplies.TurnEnded(play, req);
        }

        [Handles(PROTOCOL_TYPE.N_VERSUS_HIGHLIGHT_INGAME_SKIPPED)]
        static void HighlightSkipped(Session s, Req req)
        {
            LeagueReplies.Game play = VersusOf(s.account, Highlight).made?.play;
            if (play != null) LeagueReplies.Skipped(play, req);
        }

        /// <summary>
        /// Back to the highlight match left in play (the lobby's question): the stadium (the home team's ground;
        /// no weather or time, as its making gave none), the game mode, the club's field, starter, team, emblem
        /// and uniform (no staff), the opponent's account, name, team, emblem, country, starter, rank, point and
        /// uniform (no staff), each side's pitch count and batter, no hold condition, the count, both teams'
        /// players and staff as its making gave them, then where its turn ends and skips left it as the league's
        /// continue gives it (LeagueReplies.Left); none made is refused.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_HIGHLIGHT_MATCH_CONTINUE)]
        static void HighlightMatchContinue(Session s, Req req)
        {
            Account a = s.account;
            Versus m = VersusOf(a, Highlight).made;
            if (m == null)
            {
                s.Send(PROTOCOL_TYPE.A_VERSUS_HIGHLIGHT_MATCH_CONTINUE, new Body().I32(Refused));
                return;
            }
            Account op = m.opponent;
            Account[] teams = m.field == 0 ? new[] { a, op } : new[] { op, a };
            int[] t = m.play.turn;
            var b = new Body().I32((int)ReturnCode.S_SUCCESS)
                .I32(Tables.Rows("TeamList").First(r => r[0] == TeamTIDOf(ClubOf(teams[1])))[5]).I32(0).I32(0).U8(0)
                .U8(m.field).U8(m.starters[m.field]).I32(TeamTIDOf(ClubOf(a))).I32(a.emblemTID).I32(a.uniformTID).I32(0).I32(0).I32(0)
                .I32(op.id).Str(op.name).I32(TeamTIDOf(ClubOf(op))).I32(op.emblemTID).U8(0).U8(m.starters[1 - m.field])
                .I32(RankOf(s.state, op, Highlight)).I32(Points(op, Highlight)).I32(op.uniformTID).I32(0).I32(0).I32(0)
                .I32(m.play.pitchCount[0]).I32(m.play.pitchCount[1]).U8(m.play.batterIndex[0]).U8(m.play.batterIndex[1]).U8(0).U8(0)
                .U8(t[1]).U8(t[0]).U8(t[2]).U8(t[3]).U8(t[4]);
            foreach (Account x in teams)
                LineupPlayers(b, x);
            s.Send(PROTOCOL_TYPE.A_VERSUS_HIGHLIGHT_MATCH_CONTINUE, LeagueReplies.Left(b.U8(0).U8(0), m.play));
        }

        /// <summary>
        /// Back to the action match left in play (the lobby's question): the club is sent to its match on the
        /// match server, as the championship's continue does (the match, the server's address); none made is refused.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_MATCH_CONTINUE)]
        static void ActionMatchContinue(Session s, Req req)
        {
            Versus m = VersusOf(s.account, Action).made;
            s.Send(PROTOCOL_TYPE.A_VERSUS_ACTION_Q_MATCH_CONTINUE, m == null ? new Body().I32(Refused)
                : new Body().I32((int)ReturnCode.S_SUCCESS).I32((int)m.matchID).StrA("127.0.0.1").I16(m.port));
        }

        /// <summary>
        /// The action queue, asked at the join and at each extension with the tries so far: with an
        /// opponent (Opponent), the match is made on the match server for the innings asked, the club
        /// away and home by turns, and the club is sent to it (E_MATCH_MATCHING: the match, its kind,
        /// the server's address); the teams it enters carry their rank and point.
        /// </summary>
        static void ActionMatch(Session s)
        {
            Account a = s.account;
            Club c = ClubOf(a);
            Account op = c.queued == Action ? Opponent(s.state, a, Action, c.tries) : null;
            if (op == null)
                return;
            c.queued = 0;
            VersusRecord mine = VersusOf(a, Action);
            mine.made = new Versus { opponent = op, field = mine.matches.Count % 2 };
            Account[] teams = mine.made.field == 0 ? new[] { a, op } : new[] { op, a };
            var match = new EventModeReplies.NetMatch { innings = c.innings, away = teams[0], home = teams[1],
                standing = t => (RankOf(s.state, t, Action), Points(t, Action)), result = ActionResult };
            int port = mine.made.port = EventModeReplies.NewMatch(s.state, match);
            mine.made.matchID = match.id;
            s.Send(PROTOCOL_TYPE.E_MATCH_MATCHING, new Body().I32((int)match.id).U8(VersusMatching).StrA("127.0.0.1").I16(port));
        }

        /// <summary>
        /// The action match played on the match server, at the club's exit from it: recorded for both
        /// clubs (Recorded; no players' records: the stand-in plays no pitch), and the result's
        /// points: the point gained (all of it applied, in all) and the club's point now; no rewards.
        /// The game's end counts for the daily missions, a win for the achievements, told on the
        /// account's game-server connection, where the client reads them.
        /// </summary>
        static void ActionResult(Session s, EventModeReplies.NetMatch m)
        {
            Account a = s.account;
            short away = (short)m.runs[0].Sum(), home = (short)m.runs[1].Sum();
            int lead = a == m.away ? away - home : home - away;
            byte result = (byte)(lead > 0 ? 0 : lead < 0 ? 1 : 2);
            VersusRecord mine = VersusOf(a, Action);
            Versus v = mine.made != null ? Recorded(a, Action, away, home, result) : mine.matches.Last();
            EventModeReplies.SendResult(s, EventModeReplies.Played(m, a, result == 0)
                .I32(v.point).I32(v.point).I32(v.point).I32(Points(a, Action))
                .U8(0).I32(0).U8(0).I32(0).U8(0).I32(0).I64(0).U8(0));     // result, all-inning and record rewards, extra; no missions
            LobbyReplies.CountGame(a.session, result == 0);
        }

        /// <summary>
        /// A player's figure of a Top5 record (the record box's filter: a pitcher's ERA, strikeouts,
        /// hits by batters faced and quality starts; a batter's AVG, homeruns, OBP and RBI) from his
        /// versus record (PitcherRecord.Type, BatterRecord.Type order) as the client's RecordCalc
        /// counts it, none where its count is 0, and whether less is better. The client reads the
        /// figure as an int: a rate goes without its point (ERA in hundredths, averages in thousandths).
        /// </summary>
        static (double? value, bool lower) TopFigure(bool pitcher, int recordType, int[] r)
        {
            int ab = Math.Max(0, r[1] - r[2] - r[10] - r[11]), hits = r[3] + r[4] + r[5] + r[6], on = ab + r[10] + r[11] + r[2];
            switch (pitcher ? recordType : recordType + 4)
            {
                case 0: return (r[1] > 0 ? r[9] * 2700.0 / r[1] : null, true);
                case 1: return (r[10], false);
                case 2: return (r[5] > 0 ? r[7] * 1000.0 / r[5] : null, true);
                case 3: return (r[13], false);
                case 4: return (ab > 0 ? hits * 1000.0 / ab : null, false);
                case 5: return (r[6], false);
                case 6: return (on > 0 ? (hits + r[10] + r[11]) * 1000.0 / on : null, false);
                default: return (r[7], false);
            }
        }

        [Handles(PROTOCOL_TYPE.R_VERSUS_PLAYER_PITCHER_TOP_RANK)]
        static void PitcherTopRank(Session s, Req req) => TopRank(s, req, true);

        [Handles(PROTOCOL_TYPE.R_VERSUS_PLAYER_BATTER_TOP_RANK)]
        static void BatterTopRank(Session s, Req req) => TopRank(s, req, false);

        /// <summary>
        /// A page of a versus type's best pitchers or batters by a record, over every club's players'
        /// records (TopFigure), best first: each one's club, rank, club name, card, team group,
        /// emblem and figure.
        /// </summary>
        static void TopRank(Session s, Req req, bool pitcher)
        {
            int type = req.Byte(), recordType = req.Byte(), page = Math.Max(1, req.I32());
            var ranked = s.state.accounts.Where(x => x.myClubCreated)
                .SelectMany(t => (pitcher ? VersusOf(t, type).pitchers : VersusOf(t, type).batters)
                    .Select(r => (t, card: CardOf(t, r.Key), f: TopFigure(pitcher, recordType, r.Value))))
                .Where(x => x.card != null && x.f.value != null).OrderBy(x => x.f.lower ? x.f.value : -x.f.value)
                .Skip((page - 1) * TopRankPage).Take(TopRankPage).ToList();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(type).U8(recordType).I32(page).U8(ranked.Count);
            int rank = (page - 1) * TopRankPage;
            foreach (var (t, card, f) in ranked)
                b.I32(t.id).I32(++rank).Str(t.name).I32(card.playerTID).U8(ClubOf(t).teamGroup).I32(t.emblemTID).I32((int)Math.Round(f.value.Value));
            s.Send(pitcher ? PROTOCOL_TYPE.A_VERSUS_PLAYER_PITCHER_TOP_RANK : PROTOCOL_TYPE.A_VERSUS_PLAYER_BATTER_TOP_RANK, b);
        }

        /// <summary>
        /// Another club's lineup box (a rank row's, a championship room member's): the account asked
        /// (its id, exp, team group, name, emblem, uniform and patch with their effects), its lineup's
        /// cards (card, player, condition and its steps raised, stamina used, then the stats block),
        /// its lineup, its staff (type, TID, level; the client keeps the head coach), each versus
        /// type's record (wins, draws, losses, point, winning streak, best point: a point never falls;
        /// last season's rank: there was none) and no players' records (the client drops them). An
        /// account with no club has no cards and no lineup; one the server does not hold is refused.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_USER_LINEUP)]
        static void UserLineup(Session s, Req req)
        {
            Account t = ProfileReplies.Asked(s, req);
            if (t == null)
            {
                s.Send(PROTOCOL_TYPE.A_VERSUS_USER_LINEUP, new Body().I32(Refused));
                return;
            }
            if (t.myClubCreated) TeamOf(s.state, t);
            var cards = LineupOf(t).Select(l => CardOf(t, l.card)).ToList();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(t.id).I64(t.exp).U8(ClubOf(t).teamGroup).Str(t.name).I32(t.emblemTID);
            foreach (int item in new[] { t.uniformTID, t.patchTID })
                b.I32(item).I32(item > 0 ? Tables.Rows("Item").First(r => r[0] == item)[6] : 0);     // the item's effect (itemEffectValue)
            b.U8(cards.Count);
            foreach (Card card in cards)
                Stats(b.I32(card.itemTID).I32(card.playerTID).I32(ConditionTID).U8(card.conditionUp).U8(0), card);
            Lineup(b, t);
            var staff = StaffOf(t).Where(x => x.Value.end > DateTime.Now).ToList();
            b.U8(staff.Count);
            foreach (var (type, (tid, _)) in staff)
                b.U8(type).I32(tid).U8(0);
            b.U8(2);
            foreach (int type in new[] { Action, Highlight })
                b.U8(type).I32(Games(t, type, 0)).I32(Games(t, type, 2)).I32(Games(t, type, 1))
                 .I32(Points(t, type)).I32(Streak(VersusOf(t, type))).I32(Points(t, type)).I32(0);
            s.Send(PROTOCOL_TYPE.A_VERSUS_USER_LINEUP, b.U8(0).U8(0));
        }

        /// <summary> A page of the club's matches of a versus type, the latest first; the last page says so in its code. </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_RECORD_MATCH_HISTORY)]
        static void MatchHistory(Session s, Req req)
        {
            int type = req.Byte(), page = Math.Max(1, req.I32());
            var matches = VersusOf(s.account, type).matches.AsEnumerable().Reverse().ToList();
            bool last = page * HistoryPage >= matches.Count;
            var b = new Body().I32((int)(last ? ReturnCode.S_PAGE_IS_LASTPAGE : ReturnCode.S_SUCCESS)).U8(type).I32(page);
            Recent(b, matches.Skip((page - 1) * HistoryPage).Take(HistoryPage));
            s.Send(PROTOCOL_TYPE.A_VERSUS_RECORD_MATCH_HISTORY, b);
        }

        /// <summary>
        /// The club's all-time record of a versus type (the record box's all-time view): its games'
        /// wins, draws and losses (Games), its longest winning streak in its matches, and the team's
        /// pitching and batting (its players' records summed, its games the most any one played); the
        /// same for each season played (the stand-in's one, 1, once a game is played); then each
        /// pitcher's and batter's record. Each record goes as a pitcher's count of 32-bit values.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_RECORD_TOTAL)]
        static void RecordTotal(Session s, Req req)
        {
            int type = req.Byte();
            Account a = s.account;
            VersusRecord v = VersusOf(a, type);
            int best = v.matches.Aggregate((run: 0, best: 0), (x, m) => m.result == 0 ? (x.run + 1, Math.Max(x.best, x.run + 1)) : (0, x.best)).best;
            Body Values(Body b, int[] values) { for (int i = 0; i < PitcherValues; i++) b.I32(i < values.Length ? values[i] : 0); return b; }
            int[] Team(Dictionary<int, int[]> records, int values) => Enumerable.Range(0, values)
                .Select(i => i == 0 ? records.Values.Select(r => r[0]).DefaultIfEmpty().Max() : records.Values.Sum(r => r[i])).ToArray();
            Body Totals(Body b) => Values(Values(b.I32(Games(a, type, 0)).I32(Games(a, type, 2)).I32(Games(a, type, 1)).I32(best),
                Team(v.pitchers, PitcherValues)), Team(v.batters, BatterValues));
            var body = Totals(new Body().I32((int)ReturnCode.S_SUCCESS).U8(type));
            bool played = new byte[] { 0, 1, 2 }.Any(r => Games(a, type, r) > 0);
            body.U8(played ? 1 : 0);
            if (played) Totals(body.I32(1));
            foreach (var records in new[] { v.pitchers, v.batters })
            {
                body.U8(records.Count);
                foreach (var (card, values) in records)
                    Values(body.I32(card), values);
            }
            s.Send(PROTOCOL_TYPE.A_VERSUS_RECORD_TOTAL, body);
        }
    }
}
