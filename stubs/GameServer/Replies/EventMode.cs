// Replies of the event mode championship (J18): creating a custom room, the room list page by
// page, the room search by options, a room's info and its PIN check, entry by room number, joining
// a room (its fee; the members told), and the championship server's address, read by Net.GProtocol.OnRecv_A_CHAMP_*;
// and the championship server itself (PROTOCOL_TYPE_CHX), a second listener of this program on
// 127.0.0.1: joining a room, its info, the tournament's start and schedule, the match start (a
// match between two members is played on the match server, EventMode.Match.cs) and result, an
// invite, the tournament's end and its reward. Each server state has a room opened by the second
// account that this stand-in holds (MyClubReplies.Rival; PIN 4321, two entrants): it readies for its matches.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class EventModeReplies
    {
        const int Custom = 1;   // ChampMode.Custom

        const int Wait = 1, Tournament = 3, Reward = 4;  // ChampState
        const int MatchWait = 0, MatchPlaying = 1, MatchEnd = 2;   // MatchState

        const int RivalPin = 4321;

        class Room
        {
            public int id, password, inning, entry, cost, playerType, state = Wait, round;
            public string name;
            public Account manager;
            public readonly List<Member> members = new List<Member>();
            public readonly List<Game> games = new List<Game>();
            public readonly Dictionary<int, System.DateTime> roundStarts = new Dictionary<int, System.DateTime>();
            public readonly System.DateTime made = System.DateTime.Now;
            // The entry option (ChampionshipEntryOption: tID, entryMin, entryMax, maxRound, align).
            public int[] Entry => Tables.Rows("ChampionshipEntryOption").First(r => r[0] == entry);
            // The cost option (ChampionshipCostOption: tID, guestCostType (MoneyType: 0 gold, 1 cash), guestCost, align).
            public int[] Cost => Tables.Rows("ChampionshipCostOption").First(r => r[0] == cost);
            public Member BySeed(int seed) => members.FirstOrDefault(m => m.seed == seed);
        }

        /// <summary>A member of a room (held: an account of this stand-in, which readies for its matches).</summary>
        class Member { public Account account; public Session session; public int seed, round; public bool held, ready; }

        class Game { public int round, no, state, top, bot, topScore, botScore, win; public uint matchID; }

        static Server champ;

        static readonly Dictionary<State, List<Room>> rooms = new Dictionary<State, List<Room>>();

        /// <summary>The room each account entered last (its info given, or joined on the championship server): the one its championship connection's room info is of.</summary>
        static readonly Dictionary<Account, Room> entered = new Dictionary<Account, Room>();

        /// <summary>The state's rooms; on the first ask the held account opens its room (first options of each table, its PIN).</summary>
        static List<Room> RoomsOf(State state)
        {
            if (!rooms.TryGetValue(state, out List<Room> list))
            {
                rooms[state] = list = new List<Room>();
                Account rival = MyClubReplies.Rival(state);
                var room = new Room { id = 1, name = "RivalCup", password = RivalPin, inning = 1, entry = 1, cost = 1, playerType = 1, manager = rival };
                room.members.Add(new Member { account = rival, held = true });
                list.Add(room);
            }
            return list;
        }

        static Room RoomOf(Session s, int id) => RoomsOf(s.state).FirstOrDefault(r => r.id == id);

        /// <summary>The room's fee is paid from the account (false when it has too little).</summary>
        static bool Pay(Account a, Room room)
        {
            int[] cost = room.Cost;
            if (a.Money(cost[1]) < cost[2]) return false;
            a.Money(cost[1]) -= cost[2];
            return true;
        }

        [Handles(PROTOCOL_TYPE.R_CHAMP_CREATE)]
        static void Create(Session s, Req req)
        {
            Room room = new Room { name = req.Str() };
            bool secret = req.Bool();
            int password = req.I32();
            room.password = secret ? password : 0;
            room.inning = req.I32(); room.entry = req.I32(); room.cost = req.I32(); room.playerType = req.I32();
            room.manager = s.account;
            if (InRoom(s) != null) { s.Send(PROTOCOL_TYPE.A_CHAMP_CREATE, new Body().I32((int)ReturnCode.S_CHAMP_WRONG_CHAMP_STATE)); return; }
            if (!Pay(s.account, room)) { s.Send(PROTOCOL_TYPE.A_CHAMP_CREATE, new Body().I32(Refused)); return; }
            List<Room> list = RoomsOf(s.state);
            room.id = list.Max(r => r.id) + 1;
            list.Add(room);
            int[] cost = room.Cost;
            s.Send(PROTOCOL_TYPE.A_CHAMP_CREATE, new Body().I32((int)ReturnCode.S_SUCCESS).I32(room.id)
                .I32(cost[1] == 1 ? cost[2] : 0).I32(cost[1] == 0 ? cost[2] : 0).I64(s.account.gold).I64(s.account.cash));
        }

        [Handles(PROTOCOL_TYPE.R_CHAMP_DEFAULT_LIST)]
        static void List(Session s, Req req)
        {
            int start = req.I32(), count = req.I32();
            List<Room> all = RoomsOf(s.state);
            List<Room> page = Page(all, start, count);
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(start).I32(all.Count - (start - 1) - page.Count).I32(all.Count).U8(page.Count);
            foreach (Room r in page) Write(body, r);
            s.Send(PROTOCOL_TYPE.A_CHAMP_DEFAULT_LIST, body);
        }

        /// <summary>Rooms whose options match the searched ones (an option of 0 or less matches any).</summary>
        [Handles(PROTOCOL_TYPE.R_CHAMP_SEARCH)]
        static void Search(Session s, Req req)
        {
            int start = req.I32(), count = req.I32();
            int playerType = req.I32(), inning = req.I32(), entry = req.I32(), cost = req.I32();
            List<Room> all = RoomsOf(s.state);
            List<Room> found = all.Where(r => Match(playerType, r.playerType) && Match(inning, r.inning) && Match(entry, r.entry) && Match(cost, r.cost)).ToList();
            List<Room> page = Page(found, start, count);
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(start).I32(start + page.Count - 1).I32(found.Count).I32(page.Count)
                .I32(all.Count).I32(found.Count).I32(page.Count).U8(page.Count);
            foreach (Room r in page) Write(body, r);
            s.Send(PROTOCOL_TYPE.A_CHAMP_SEARCH, body);
        }

        static bool Match(int wanted, int value) => wanted <= 0 || wanted == value;

        // start is 1-based, as the client sends it.
        static List<Room> Page(List<Room> list, int start, int count) => list.Skip(System.Math.Max(0, start - 1)).Take(System.Math.Max(0, count)).ToList();

        static Body Write(Body body, Room r)
        {
            return body.I32(r.id).U8(Custom).U8(r.state).Str(r.name).Bool(r.password > 0).I32(r.password).I32(r.round).I32(r.members.Count)
                .I32(r.manager.id).U8(0).Str(r.manager.name).I32(r.manager.emblemTID).I32(r.manager.skinTID).I64(r.manager.exp)
                .I32(r.inning).I32(r.entry).I32(r.cost).I32(r.playerType).I32(SecondsLeft(r));
        }

        /// <summary>
        /// A room's seconds left: a waiting room's of its recruiting (ChampionshipDefine's ChampionshipRecruitTime, minutes, from the room's making),
        /// a tournament's of its round (the inning option's intervalTime, minutes, from the round's start), else 0.
        /// </summary>
        static int SecondsLeft(Room r) =>
            r.state == Wait ? Left(r.made, Tables.Rows("ChampionshipDefine")[8][0]) : r.state == Tournament ? Left(r.roundStarts[r.round], RoundMinutes(r)) : 0;

        static int Left(System.DateTime from, int minutes) => System.Math.Max(0, minutes * 60 - (int)(System.DateTime.Now - from).TotalSeconds);

        // The inning option's intervalTime (ChampionshipInningOption: tID, versusKind, inning, intervalTime, ...).
        static int RoundMinutes(Room r) => Tables.Rows("ChampionshipInningOption").First(x => x[0] == r.inning)[3];

        /// <summary>
        /// A room's info and members, to enter it: a secret room's PIN must be the one sent. A room whose tournament is on
        /// is entered by its members on its championship server alone (the client draws a bracket from that server only),
        /// and an ended one by no one.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_CHAMP_JOININFO)]
        static void JoinInfo(Session s, Req req)
        {
            Room room = RoomOf(s, req.I32());
            int password = req.I32();
            if (room == null || room.state == Reward || room.state != Wait && InRoom(s) != room) { s.Send(PROTOCOL_TYPE.A_CHAMP_JOININFO, new Body().I32((int)ReturnCode.S_CHAMP_NOT_BUILD_IN_CONFIG)); return; }
            if (room.password > 0 && password != room.password) { s.Send(PROTOCOL_TYPE.A_CHAMP_JOININFO, new Body().I32(Refused)); return; }
            entered[s.account] = room;
            Body body = Write(Ok(), room).U8(room.members.Count);
            foreach (Member m in room.members) MemberInfo(body, m.account);
            s.Send(PROTOCOL_TYPE.A_CHAMP_JOININFO, body);
        }

        /// <summary>Entry by room number: whether the room asks for a PIN.</summary>
        [Handles(PROTOCOL_TYPE.R_CHAMP_SECRET_CHECK)]
        static void SecretCheck(Session s, Req req)
        {
            Room room = RoomOf(s, req.I32());
            s.Send(PROTOCOL_TYPE.A_CHAMP_SECRET_CHECK, room == null ? new Body().I32((int)ReturnCode.S_CHAMP_NOT_BUILD_IN_CONFIG)
                : Ok().I32(room.id).U8(room.password > 0 ? 1 : 0));
        }

        /// <summary>
        /// The account becomes a member of a waiting room with a free seat, paying its fee (a member joins again, without one);
        /// not while its championship connection is in another room.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_CHAMP_JOIN)]
        static void Join(Session s, Req req)
        {
            Room room = RoomOf(s, req.I32());
            bool member = room != null && room.members.Any(m => m.account == s.account);
            int code = room == null ? (int)ReturnCode.S_CHAMP_NOT_BUILD_IN_CONFIG
                : room.state != Wait || (InRoom(s) ?? room) != room ? (int)ReturnCode.S_CHAMP_WRONG_CHAMP_STATE
                : !member && room.members.Count >= room.Entry[2] ? (int)ReturnCode.ChmpFull : 0;
            if (code == 0 && !member)
            {
                if (!Pay(s.account, room)) code = Refused;
                else AddMember(room, s.account);
            }
            if (code != 0) { s.Send(PROTOCOL_TYPE.A_CHAMP_JOIN, new Body().I32(code)); return; }
            s.Send(PROTOCOL_TYPE.A_CHAMP_JOIN, Ok().I32(room.id).I32(room.entry).I32(room.cost).I64(s.account.gold).I64(s.account.cash));
        }

        /// <summary>The room, its tournament not ended, that the account's championship connection is in (null when none).</summary>
        static Room InRoom(Session s) =>
            RoomsOf(s.state).FirstOrDefault(r => r.state != Reward && r.members.Any(m => m.account == s.account && m.session?.closed == false));

        /// <summary>A new member of the room: the members on the championship server are told (E_CHAMP_JOIN, its member info).</summary>
        static Member AddMember(Room room, Account a)
        {
            ToAll(room, PROTOCOL_TYPE_CHX.E_CHAMP_JOIN, MemberInfo(new Body(), a));
            Member m = new Member { account = a };
            room.members.Add(m);
            return m;
        }

        /// <summary>The championship server's address: its listener on this machine, started at the first ask (one for each server state).</summary>
        [Handles(PROTOCOL_TYPE.R_CHAMP_SERVER_CONFIG)]
        static void ServerConfig(Session s, Req req)
        {
            champ = Listener(champ, s.state, Champ);
            s.Send(PROTOCOL_TYPE.A_CHAMP_SERVER_CONFIG, new Body().I32((int)ReturnCode.S_SUCCESS).StrA("127.0.0.1").I16(champ.Port));
        }

        /// <summary>A listener of this program on 127.0.0.1 for the state, speaking another protocol (a new one for a new state).</summary>
        static Server Listener(Server server, State state, System.Action<Session, ushort, Req> protocol)
        {
            if (server != null && server.state == state) return server;
            server?.Stop();
            server = new Server(state, 0) { protocol = protocol };
            server.Start();
            return server;
        }

        static void Send(Session s, PROTOCOL_TYPE_CHX type, Body body) => s.Send((ushort)type, body.ToArray());

        static void ToAll(Room room, PROTOCOL_TYPE_CHX type, Body body)
        {
            foreach (Member m in room.members) if (m.session != null) Send(m.session, type, body);
        }

        static Body Ok() => new Body().I32((int)ReturnCode.S_SUCCESS);

        /// <summary>
        /// The club's cards and lineup for the room's roster, as the club keeps them (a club with no
        /// lineup yet gets its team's, as the club's page does).
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_CHAMP_USER_MYCLUB_INFO)]
        static void MyClubInfo(Session s, Req req)
        {
            Account a = s.account;
            var lineup = MyClubReplies.TeamOf(s.state, a);
            Body body = Ok().U8(MyClubReplies.TeamGroupOf(a)).I32(a.patchTID).I32(a.uniformTID).I16(a.cards.Count);
            foreach (Card c in a.cards) MyClubReplies.ClubCard(body, c);
            body.U8(lineup.Count);
            foreach (var (card, position, order) in lineup) body.I32(card).U8(position).U8(order);
            s.Send(PROTOCOL_TYPE.A_CHAMP_USER_MYCLUB_INFO, body.U8(0));     // no staff
        }

        static Body F64(Body body, System.DateTime t) => body.I64(System.BitConverter.DoubleToInt64Bits(t.ToOADate()));

        static Body MemberInfo(Body body, Account a) =>
            F64(body.I32(a?.id ?? 0).U8(0).Str(a?.name).I32(a?.emblemTID ?? 0).I32(a?.skinTID ?? 0).I64(a?.exp ?? 0).U8(a == null ? 0 : 1).I32(0), System.DateTime.Now);

        static Body Games(Body body, Room room)
        {
            body.U8(room.games.Count);
            foreach (Game g in room.games)
                body.I32(g.round).I32(g.no).U8(g.state).U8(0).I32(g.top).I32(g.bot).I16(g.topScore).I16(g.botScore).I16(0).I16(0).I32(g.win);
            return body;
        }

        static Body Seeds(Body body, Room room)
        {
            body.U8(room.members.Count);
            foreach (Member m in room.members) body.I32(m.account.id).I32(m.round).I32(m.seed);
            return body;
        }

        /// <summary>The championship server's requests, read as GProtocol's OnSend_* write them.</summary>
        static void Champ(Session s, ushort type, Req req)
        {
            Room room = RoomsOf(s.state).FirstOrDefault(r => r.members.Any(m => m.session == s));
            Member me = room?.members.First(m => m.session == s);
            System.Console.WriteLine($"[champ] {(PROTOCOL_TYPE_CHX)type} from {s.account?.name ?? "(no account)"}");
            switch ((PROTOCOL_TYPE_CHX)type)
            {
                // The device's account joins the room (a member while a seat is free).
                case PROTOCOL_TYPE_CHX.R_USER_JOIN:
                    {
                        string device = req.StrA();
                        int id = req.I32();
                        s.account = s.state.accounts.FirstOrDefault(a => a.deviceID == device);
                        room = RoomsOf(s.state).FirstOrDefault(r => r.id == id);
                        if (room == null || s.account == null) { Send(s, PROTOCOL_TYPE_CHX.A_USER_JOIN, new Body().I32((int)ReturnCode.S_CHAMP_NOT_BUILD_IN_CONFIG)); return; }
                        // The account's connection is in this room only.
                        foreach (Member m in RoomsOf(s.state).SelectMany(r => r.members).Where(m => m.account == s.account)) m.session = null;
                        me = room.members.FirstOrDefault(m => m.account == s.account);
                        if (me == null && room.members.Count < room.Entry[2]) me = AddMember(room, s.account);
                        if (me != null) me.session = s;
                        entered[s.account] = room;
                        Send(s, PROTOCOL_TYPE_CHX.A_USER_JOIN, Ok().I32(room.id));
                    }
                    return;
                case PROTOCOL_TYPE_CHX.R_CHAMP_INFO:
                    {
                        room = entered[s.account];
                        Body body = Ok().U8(room.state);
                        Write(body, room);
                        body.U8(room.members.Count);
                        foreach (Member m in room.members) MemberInfo(body, m.account).I32(m.seed).I32(m.round).Bool(m.ready);
                        Games(body, room).U8(room.roundStarts.Count);
                        foreach (var t in room.roundStarts) F64(body.I32(t.Key), t.Value);
                        Send(s, PROTOCOL_TYPE_CHX.A_CHAMP_INFO, body);
                        // An owner that this stand-in holds starts the tournament once its room is full and the last member has the room's info.
                        if (room.state == Wait && room.members.Count == room.Entry[2] && room.members.Any(m => m.held && m.account == room.manager))
                            StartTournament(room);
                    }
                    return;
                // The owner's forced start (test 2); a connection in no room (the start sent before its join) has none to start.
                case PROTOCOL_TYPE_CHX.R_CHAMP_TEST:
                    if (room == null) { Send(s, PROTOCOL_TYPE_CHX.A_CHAMP_TEST, new Body().I32((int)ReturnCode.S_CHAMP_NOT_BUILD_IN_CONFIG)); return; }
                    if (req.Byte() != 2) { Send(s, PROTOCOL_TYPE_CHX.A_CHAMP_TEST, Ok()); return; }
                    Send(s, PROTOCOL_TYPE_CHX.A_CHAMP_TEST, Ok());
                    StartTournament(room);
                    return;
                // A member ready for its match: against an empty seat it wins unearned; with the other
                // member ready too, their match is made on the match server.
                case PROTOCOL_TYPE_CHX.R_CHAMP_MATCH_START:
                    {
                        me.ready = req.Byte() != 0;
                        Send(s, PROTOCOL_TYPE_CHX.A_CHAMP_MATCH_START, Ok().Bool(me.ready));
                        foreach (Member m in room.members.Where(m => m != me && m.session != null))
                            Send(m.session, PROTOCOL_TYPE_CHX.E_CHAMP_CHAMGE_READY_STATE, new Body().I32(me.account.id).Bool(me.ready));
                        Game g = room.games.FirstOrDefault(x => x.round == room.round && (x.top == me.seed || x.bot == me.seed) && x.state == MatchWait);
                        Member other = g == null ? null : room.BySeed(g.top == me.seed ? g.bot : g.top);
                        if (me.ready && g != null && other == null) Result(room, g, me.seed);
                        else if (me.ready && g != null && other.ready) MakeMatch(s.state, room, g);
                    }
                    return;
                // Back to a match in play: its match on the match server.
                case PROTOCOL_TYPE_CHX.R_CHAMP_MATCH_CONTINUE:
                    {
                        Game g = room?.games.FirstOrDefault(x => x.round == room.round && (x.top == me.seed || x.bot == me.seed) && x.state == MatchPlaying);
                        Send(s, PROTOCOL_TYPE_CHX.A_CHAMP_MATCH_CONTINUE, g == null ? new Body().I32((int)ReturnCode.S_CHAMP_NOT_STARTED_CHAMP_TOURNAMENT)
                            : Ok().I32((int)g.matchID).StrA("127.0.0.1").I16(matchServer.Port));
                    }
                    return;
                // An invite to another account: it must be one, and the waiting room must have a seat for it.
                case PROTOCOL_TYPE_CHX.R_CHAMP_INVITE:
                    {
                        int id = req.I32();
                        int code = s.state.accounts.All(a => a.id != id) ? (int)ReturnCode.S_CHAMP_NOT_BUILD_IN_CONFIG
                            : room.state != Wait ? (int)ReturnCode.S_CHAMP_WRONG_CHAMP_STATE
                            : room.members.Count >= room.Entry[2] ? (int)ReturnCode.ChmpFull : 0;
                        Send(s, PROTOCOL_TYPE_CHX.A_CHAMP_INVITE, code != 0 ? new Body().I32(code) : Ok().I32(id));
                    }
                    return;
                // The finished tournament's reward (paid at its end, Result).
                case PROTOCOL_TYPE_CHX.R_CHAMP_TOURNAMENT_REWARD:
                    {
                        Game final = room.games.Last();
                        Body body = Ok().I32(me.round).I32(40000001).I32((int)Prize(room, me.seed)).I32(room.entry).I32(room.cost).I32(0);
                        foreach (int seed in new[] { final.win, final.win == final.top ? final.bot : final.top })
                            MemberInfo(body, room.BySeed(seed)?.account).I32(room.games.Count(x => x.win == seed)).I32(0).I32(room.games.Count(x => x.state == MatchEnd && x.win != seed && (x.top == seed || x.bot == seed)));
                        Send(s, PROTOCOL_TYPE_CHX.A_CHAMP_TOURNAMENT_REWARD, body);
                    }
                    return;
            }
        }

        /// <summary>A member's reward, by its seed, once the tournament has ended: its rank's share of the pooled fees (ChampionshipCustomResultRank rate, in percent), in gold.</summary>
        static long Prize(Room room, int seed)
        {
            Game final = room.games.Last();
            int rank = final.win == seed ? 1 : final.top == seed || final.bot == seed ? 2 : 0;
            int[] share = Tables.Rows("ChampionshipCustomResultRank").FirstOrDefault(r => r[0] == Custom && r[1] == room.cost && r[2] == rank);
            return share == null ? 0 : (long)(room.members.Count * room.Cost[2] * (share[3] * 0.01));
        }

        /// <summary>The tournament starts: seeds in joining order, a bracket of 2^maxRound seeds; the members this stand-in holds are ready.</summary>
        static void StartTournament(Room room)
        {
            int rounds = room.Entry[3];
            for (int i = 0; i < room.members.Count; i++) { room.members[i].seed = i + 1; room.members[i].round = 1; room.members[i].ready = room.members[i].held; }
            for (int r = 1; r <= rounds; r++)
                for (int n = 1; n <= 1 << (rounds - r); n++)
                    room.games.Add(new Game { round = r, no = n, top = r == 1 ? 2 * n - 1 : 0, bot = r == 1 ? 2 * n : 0 });
            room.state = Tournament;
            StartRound(room, 1, PROTOCOL_TYPE_CHX.E_CHAMP_TOURNAMENT_START);
        }

        /// <summary>A round starts: games of two empty seats end at once (the top one goes on); the members get the schedule.</summary>
        static void StartRound(Room room, int round, PROTOCOL_TYPE_CHX type)
        {
            room.round = round;
            room.roundStarts[round] = System.DateTime.Now;
            foreach (Game g in room.games.Where(x => x.round == round && room.BySeed(x.top) == null && room.BySeed(x.bot) == null).ToList()) Result(room, g, g.top);
            Body body = new Body().I32(round).I32(Left(room.roundStarts[round], RoundMinutes(room)));
            if (type == PROTOCOL_TYPE_CHX.E_CHAMP_TOURNAMENT_START) body.U8(room.state);
            F64(Games(Seeds(body, room), room), room.roundStarts[round]);
            ToAll(room, type, body);
        }

        /// <summary>A game's result: the winner goes on to the next round's game; the last game ends the tournament, its members paid their rewards.</summary>
        static void Result(Room room, Game g, int winSeed)
        {
            g.win = winSeed;
            g.state = MatchEnd;
            int rounds = room.Entry[3];
            Member winner = room.BySeed(winSeed);
            if (winner != null) winner.round = g.round + 1;
            foreach (Member m in room.members.Where(m => m.seed == g.top || m.seed == g.bot)) m.ready = m.held;
            Game next = room.games.FirstOrDefault(x => x.round == g.round + 1 && x.no == (g.no + 1) / 2);
            if (next != null) { if (g.no % 2 == 1) next.top = winSeed; else next.bot = winSeed; }
            ToAll(room, PROTOCOL_TYPE_CHX.E_CHAMP_MATCH_RESULT, new Body().I32(g.round).I32(g.no).I32(winSeed).I32(g.win == g.top ? g.bot : g.top)
                .U8(0).I16(g.topScore).I16(g.botScore).I16(0).I16(0).I32(g.round + 1).I32((g.no + 1) / 2).U8((g.no + 1) % 2));
            if (room.games.Any(x => x.round == g.round && x.state != MatchEnd)) return;
            if (g.round < rounds) { StartRound(room, g.round + 1, PROTOCOL_TYPE_CHX.E_CHAMP_TOURNAMENT_UPDATE); return; }
            room.state = Reward;
            foreach (Member m in room.members) m.account.gold += Prize(room, m.seed);
            foreach (Member m in room.members) if (m.session != null) Send(m.session, PROTOCOL_TYPE_CHX.E_CHAMP_TOURNAMENT_END, new Body().Bool(m.seed == winSeed));
        }
    }
}
