// Replies of my club (J11, J13, J15): create the club from the chosen team group, the club's main menu
// figures and its full info (cards, lineup, staff, equipment), the versus
// lobby's info and the placement matches' results, each written in the order Net.GProtocol's
// OnRecv_A_* reads it.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class MyClubReplies
    {
        /// <summary> The club's own state, by account id (the shared State has only the created flag). </summary>
        class Club
        {
            public int teamGroup;
            public int highestRank, gradeLv = 1;
            /// <summary> Per versus type (3 action, 4 highlight): the club's point. </summary>
            public int[] points = new int[5];
            /// <summary> The versus type the club waits for a match in (0 none), the search's extensions and the action match's innings. </summary>
            public int queued, tries, innings;
            /// <summary> Per versus type (3 action, 4 highlight): the placement matches played. </summary>
            public Dictionary<int, List<Placement>> placements = new Dictionary<int, List<Placement>>();
            /// <summary> The lineup: card item TID, position and batting order. </summary>
            public List<(int card, int position, int order)> lineup = new List<(int, int, int)>();
            /// <summary> The cards in storage (the farm); the others outside the lineup are in the inventory. </summary>
            public List<int> storage = new List<int>();
            /// <summary> The sizes of the inventory and the storage, grown by their MyClubInventory rows. </summary>
            public short invenMax = InvenMax, storageMax = StorageMax;
        }

        /// <summary> The club's cards become the chosen team group's starting lineup (MyClubCreateTeamLineup). </summary>
        static void MakeTeam(State state, Account a, Club c, int teamGroup)
        {
            c.teamGroup = teamGroup;
            int teamTID = TeamTIDOf(c);
            a.cards.Clear();
            c.lineup.Clear();
            c.storage.Clear();
            foreach (int[] r in Tables.Rows("MyClubCreateTeamLineup").Where(r => r[0] == teamTID))
                c.lineup.Add((state.AddCard(a, r[2]).itemTID, r[4], r[3]));
        }

        class Placement
        {
            public int opTeamTID;
            public byte result;     // Match.MatchResult: 0 win, 1 lose, 2 draw
            public short awayScore, homeScore;
        }

        static List<Placement> PlacementsOf(Club c, int type)
        {
            if (!c.placements.TryGetValue(type, out List<Placement> list))
                c.placements[type] = list = new List<Placement>();
            return list;
        }

        static readonly Dictionary<Account, Club> clubs = new Dictionary<Account, Club>();

        const short InvenMax = 100, StorageMax = 30;

        internal static List<(int card, int position, int order)> LineupOf(Account a) => ClubOf(a).lineup;

        internal static int TeamGroupOf(Account a) => ClubOf(a).teamGroup;

        /// <summary> The cards the club keeps, its lineup's and its storage's (card item TIDs): the others are in its inventory. </summary>
        static List<int> Kept(Account a) => LineupOf(a).Select(l => l.card).Concat(StorageOf(a)).ToList();

        /// <summary> A card leaves the club: its cards, its lineup and its storage. </summary>
        static void RemoveCard(Account a, Card card)
        {
            Club c = ClubOf(a);
            a.cards.Remove(card);
            c.lineup.RemoveAll(l => l.card == card.itemTID);
            c.storage.Remove(card.itemTID);
        }

        /// <summary> The club's lineup; a club that has none gets the team group's (a club made before: the first team's). </summary>
        internal static List<(int card, int position, int order)> TeamOf(State state, Account a, int teamGroup = 1)
        {
            Club c = ClubOf(a);
            if (c.lineup.Count == 0)
                MakeTeam(state, a, c, teamGroup);
            return c.lineup;
        }
        static Club ClubOf(Account a)
        {
            if (!clubs.TryGetValue(a, out Club c))
                clubs[a] = c = new Club();
            return c;
        }

        [Handles(PROTOCOL_TYPE.R_MYCLUB_CREATE)]
        static void Create(Session s, Req req)
        {
            int teamGroup = req.Byte();
            Account a = s.account;
            a.myClubCreated = true;
            MakeTeam(s.state, a, ClubOf(a), teamGroup);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CREATE, new Body().I32((int)ReturnCode.S_SUCCESS).U8(teamGroup));
        }

        [Handles(PROTOCOL_TYPE.R_MYCLUB_MAININFO)]
        static void MainInfo(Session s, Req req)
        {
            Account a = s.account;
            Club c = ClubOf(a);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(c.gradeLv).I32(RankOf(s.state, a)).I32(c.highestRank);
            // The ranking and the growth ranking: the clubs ahead of this one (by point, as RankOf ranks them), best first.
            var ahead = Ranked(s.state).TakeWhile(x => x != a).Take(5).ToList();
            for (int list = 0; list < 2; list++)
            {
                b.U8(ahead.Count);
                for (int i = 0; i < ahead.Count; i++)
                    b.I32(ahead[i].id).Str(ahead[i].name).I32(i + 1);
            }
            s.Send(PROTOCOL_TYPE.A_MYCLUB_MAININFO, b);
        }

        [Handles(PROTOCOL_TYPE.R_MYCLUB_INFO)]
        static void Info(Session s, Req req)
        {
            Account a = s.account;
            if (a == null || !a.myClubCreated)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_INFO, new Body().I32((int)ReturnCode.E_MYCLUB_NEED_CREATE));
                return;
            }
            Club c = ClubOf(a);
            TeamOf(s.state, a);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(c.teamGroup).I64(a.myClubTP).I32(a.myClubSP)
                .I16(c.invenMax).I16(c.storageMax)
                .I32(RankOf(s.state, a, Action)).I32(RankOf(s.state, a, Highlight))  // the action and highlight ranks
                .I32(a.patchTID).I32(a.uniformTID);
            b.I16(a.cards.Count);
            foreach (Card card in a.cards) ClubCard(b, card);
            Lineup(b, a);
            Storage(b, a);
            Staff(b, a);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_INFO, b);
        }

        /// <summary> The club's lineup as its info and another club's lineup give it: its count, then each card, position and batting order. </summary>
        static void Lineup(Body b, Account a)
        {
            var lineup = LineupOf(a);
            b.U8(lineup.Count);
            foreach (var (card, position, order) in lineup)
                b.I32(card).U8(position).U8(order);
        }

        [Handles(PROTOCOL_TYPE.R_VERSUS_LOBBY_INFO)]
        static void VersusLobbyInfo(Session s, Req req)
        {
            int type = req.Byte();
            Club c = ClubOf(s.account);
            List<Placement> played = PlacementsOf(c, type);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(0).U8(VersusOf(s.account, type).made != null ? 1 : 0)   // no season change; a match of the type made and not yet ended is in play
                .I32(1).U8(type)                                // season no, type
                .I32(RankOf(s.state, s.account, type)).I32(Points(s.account, type))   // rank, rank point
                .I32(0).I32(0);
            VersusRecord v = VersusOf(s.account, type);
            foreach (byte result in new byte[] { 0, 2, 1 })    // wins, draws, losses
                b.I32(Games(s.account, type, result));
            for (int i = 0; i < 5; i++) b.I32(0);
            Records(Records(b, v.pitchers), v.batters);         // the players' records of the type's matches
            Recent(b, v.matches.TakeLast(RecentMax));          // the recent matches
            b.U8(played.Count);
            for (int i = 0; i < played.Count; i++)
                b.I32(i + 1).U8(played[i].result).I32(played[i].opTeamTID).I16(played[i].awayScore).I16(played[i].homeScore);
            s.Send(PROTOCOL_TYPE.A_VERSUS_LOBBY_INFO, b);
        }

        /// <summary> The placement match's game info (the client reads past it): the club's team, then the computer's. </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_MATCH_START)]
        static void PlacementMatchStart(Session s, Req req)
        {
            int type = req.Byte();
            Account a = s.account;
            int teamTID = TeamTIDOf(ClubOf(a));
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(type).I32(0).I32(0).I32(0).U8(0);
            foreach (var (tid, name) in new[] { (teamTID, a.name), (0, "COM") })
            {
                b.I32(tid).Str(name);
                for (int i = 0; i < 6; i++) b.I32(0);           // RBI, wins, losses, draws, attendance, homeruns
                b.U8(1).U8(0).I64(0);                           // level, difficulty, exp
                for (int i = 0; i < 6; i++) b.I32(0);           // skill point, powers, moral, defences
                for (int i = 0; i < 5; i++) b.U8(0);            // recent games, players, staff, pitcher and batter records
            }
            s.Send(PROTOCOL_TYPE.A_VERSUS_PLACEMENT_MATCH_START, b);
        }

        /// <summary> The club waits in the action queue for a match of the innings asked (MyClubVersusKindInning), matched at once when an opponent is found (ActionMatch). </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_JOIN)]
        static void VersusQJoin(Session s, Req req)
        {
            Club c = ClubOf(s.account);
            int inning = req.Byte();
            int[] kind = Tables.Rows("MyClubVersusKindInning").FirstOrDefault(r => r[0] == inning && r[1] == Action);
            if (kind == null)
            {
                s.Send(PROTOCOL_TYPE.A_VERSUS_ACTION_Q_JOIN, new Body().I32(Refused));
                return;
            }
            c.innings = kind[2];
            c.tries = req.Byte();
            c.queued = Action;
            s.Send(PROTOCOL_TYPE.A_VERSUS_ACTION_Q_JOIN, new Body().I32((int)ReturnCode.S_SUCCESS));
            ActionMatch(s);
        }

        /// <summary> The search reaches the next section of the club's grade (MyClubVersusGradePoint: type, point range, five sections); 0 with no grade. </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_ACTION_Q_EXTEND)]
        static void VersusQExtend(Session s, Req req)
        {
            Club c = ClubOf(s.account);
            int point = Points(s.account, Action);
            int[] grade = Tables.Rows("MyClubVersusGradePoint").FirstOrDefault(r => r[1] == Action && r[5] <= point && point <= r[6]);
            int section = grade == null ? 0 : grade[9 + System.Math.Min(++c.tries, 4)];
            s.Send(PROTOCOL_TYPE.A_VERSUS_ACTION_Q_EXTEND, new Body().I32(c.queued == 0 ? Refused : (int)ReturnCode.S_SUCCESS).I32(section));
            ActionMatch(s);
        }

        /// <summary> The club leaves the type's queue; refused once its match is made (out of the queue with a match to play). </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_Q_CANCEL)]
        static void VersusQCancel(Session s, Req req)
        {
            int type = req.Byte();
            Club c = ClubOf(s.account);
            bool made = c.queued != type && VersusOf(s.account, type).made != null;
            c.queued = 0;
            s.Send(PROTOCOL_TYPE.A_VERSUS_Q_CANCEL, made ? new Body().I32(Refused) : new Body().I32((int)ReturnCode.S_SUCCESS).U8(type));
        }

        /// <summary> The clubs' ranking of a versus type by point (then account), one page of 20. </summary>
        [Handles(PROTOCOL_TYPE.R_VERSUS_USER_TOP_RANK)]
        static void VersusTopRank(Session s, Req req)
        {
            int rankType = req.Byte(), type = req.Byte(), page = req.I32();
            var ranked = Ranked(s.state, type);
            Club mine = ClubOf(s.account);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(rankType).U8(type)
                .I32(mine.teamGroup).I32(ranked.IndexOf(s.account) + 1).I32(Points(s.account, type));
            var shown = ranked.Skip((page - 1) * 20).Take(20).ToList();
            b.U8(shown.Count);
            foreach (Account x in shown)
                b.I32(x.id).I32(ranked.IndexOf(x) + 1).Str(x.name).U8(ClubOf(x).teamGroup).I32(x.emblemTID).I32(Points(x, type));
            s.Send(PROTOCOL_TYPE.A_VERSUS_USER_TOP_RANK, b);
        }

        [Handles(PROTOCOL_TYPE.R_VERSUS_PLACEMENT_MATCH_END)]
        static void PlacementMatchEnd(Session s, Req req)
        {
            int type = req.Byte();
            int myField = req.I32();                            // FieldType: 0 away, 1 home
            int opTeamTID = req.I32();
            short away = req.I16(), home = req.I16();
            int mine = myField == 0 ? away : home, theirs = myField == 0 ? home : away;
            var p = new Placement { opTeamTID = opTeamTID, awayScore = away, homeScore = home,
                                    result = (byte)(mine > theirs ? 0 : mine < theirs ? 1 : 2) };
            List<Placement> played = PlacementsOf(ClubOf(s.account), type);
            played.Add(p);
            s.Send(PROTOCOL_TYPE.A_VERSUS_PLACEMENT_MATCH_END, new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(type).I32(played.Count).U8(p.result).I32(opTeamTID).I16(away).I16(home));
            LobbyReplies.CountGame(s, p.result == 0);
            // The last placement match sets the club's point (PointOf each result) and its rank.
            if (played.Count == Define(MyClubCommonDefineData.VERSUS_PLACEMENT_MATCH_MAX_COUNT))
            {
                Club c = ClubOf(s.account);
                c.points[type] = played.Sum(x => PointOf(x.result));
                s.Send(PROTOCOL_TYPE.E_VERSUS_PLACEMENT_RESULT, new Body().U8(type).I32(c.points[type]).I32(RankOf(s.state, s.account, type)));
            }
        }
    
        /// <summary>
        /// A card put up at auction: its seller, prices and the highest bidder; it waits until open,
        /// takes bids until end (the duration chosen at registering) and is then collected by each
        /// bidder (the card or the bid back) and its seller (the price or the card back).
        /// </summary>
        class Goods
        {
            public long tradeNo;
            public Account seller, buyer;
            public int sellType, cardUID, cardTID;
            public long startPrice, highPrice;
            public int bidCount;
            public Card card;
            public System.DateTime registered, open, end;
            /// <summary> Each bidder not yet collected, with the gold its last bid holds. </summary>
            public Dictionary<Account, long> bids = new Dictionary<Account, long>();
            public bool sellerDone;
            public bool isOpen => open <= System.DateTime.Now && !isEnded;
            public bool isEnded => end <= System.DateTime.Now;
        }

        static readonly Dictionary<State, List<Goods>> auctions = new Dictionary<State, List<Goods>>();
        static int BidMax => Define(MyClubCommonDefineData.AuctionBidMax);

        /// <summary>
        /// The goods up at auction; another club keeps a card of each sell type up (guessed: players
        /// of the tables, one to bid on from 500 gold, one to buy out at 800), for the shortest
        /// duration, and puts up another when one has ended.
        /// </summary>
        static List<Goods> AuctionOf(State state)
        {
            if (!auctions.TryGetValue(state, out List<Goods> list))
                auctions[state] = list = new List<Goods>();
            Account rival = Rival(state);
            foreach (var (sellType, cardTID, price) in new[] { (0, 10205, 500L), (1, 10301, 800L) })
                if (!list.Any(g => g.seller == rival && g.sellType == sellType && !g.isEnded))
                {
                    Card card = state.AddCard(rival, cardTID);
                    rival.cards.Remove(card);
                    var now = System.DateTime.Now;
                    list.Add(new Goods { tradeNo = list.Count == 0 ? 1 : list.Max(x => x.tradeNo) + 1, seller = rival, sellType = sellType, card = card, cardUID = card.itemTID,
                                         cardTID = cardTID, startPrice = price, registered = now, open = now,
                                         end = now.AddSeconds(Tables.Rows("MyClubAuctionRegisterCommission").Min(r => r[1])) });
                }
            return list;
        }

        /// <summary> The card's part of a goods entry: its stats block, the seconds to the bid's end and to its open (less than 0 once past). </summary>
        static Body Training(Body b, Goods g) => Stats(b, g.card).I32(SecondsTo(g.end)).I32(SecondsTo(g.open));

        static int SecondsTo(System.DateTime t) => (int)System.Math.Ceiling((t - System.DateTime.Now).TotalSeconds);

        [Handles(PROTOCOL_TYPE.R_AUCTION_REGIST_LIST)]
        static void AuctionRegistList(Session s, Req req)
        {
            var mine = AuctionOf(s.state).Where(g => g.seller == s.account && !g.sellerDone).ToList();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(mine.Count);
            foreach (Goods g in mine) Listed(b, g);
            s.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_LIST, b);
        }

        /// <summary> A goods entry with its buyer once it has one (ended), as the register and bid lists read it. </summary>
        static Body Listed(Body b, Goods g) =>
            Training(b.I64(g.tradeNo).U8(g.sellType).I32(g.seller.id).I64(g.startPrice).I32(g.bidCount)
                .I32(g.isEnded ? g.buyer?.id ?? 0 : 0).I64(g.highPrice).I32(g.cardTID).I32(0).U8(0).I32(0), g);    // the card, its training sub id, level, condition

        /// <summary> The goods this club bid on and has not collected. </summary>
        static List<Goods> BidsOf(State state, Account a) => AuctionOf(state).Where(g => g.bids.ContainsKey(a)).ToList();

        /// <summary> The bid page: the goods this club bid on, to collect once ended. </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_BID_LIST)]
        static void AuctionBidList(Session s, Req req)
        {
            var bids = BidsOf(s.state, s.account);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(BidMax - bids.Count).U8(BidMax).U8(bids.Count);
            foreach (Goods g in bids) Listed(b, g);
            s.Send(PROTOCOL_TYPE.A_AUCTION_BID_LIST, b);
        }

        /// <summary> A card followed or no longer: the account's interest cards (the login's game info gives them). </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_FAVORITE_PLAYER_ADD)]
        static void AuctionFavoriteAdd(Session s, Req req)
        {
            int cardTID = req.I32();
            List<int> interest = s.account.auctionInterest;
            bool added = !interest.Contains(cardTID) && interest.Count < Define(MyClubCommonDefineData.AuctionFavoriteMax);
            if (added) interest.Add(cardTID);
            s.Send(PROTOCOL_TYPE.A_AUCTION_FAVORITE_PLAYER_ADD, new Body().I32(added ? (int)ReturnCode.S_SUCCESS : Refused).I32(cardTID));
        }

        [Handles(PROTOCOL_TYPE.R_AUCTION_FAVORITE_PLAYER_REMOVE)]
        static void AuctionFavoriteRemove(Session s, Req req)
        {
            int cardTID = req.I32();
            bool removed = s.account.auctionInterest.Remove(cardTID);
            s.Send(PROTOCOL_TYPE.A_AUCTION_FAVORITE_PLAYER_REMOVE, new Body().I32(removed ? (int)ReturnCode.S_SUCCESS : Refused).I32(cardTID));
        }

        /// <summary> A card's register box: its start price (guessed: 100) and the start prices of the same card up now (0 for none). </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO)]
        static void AuctionRegistInfo(Session s, Req req)
        {
            int cardTID = req.I32(), cardUID = req.I32();
            var prices = AuctionOf(s.state).Where(g => g.cardTID == cardTID).Select(g => g.startPrice).DefaultIfEmpty().ToList();
            s.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_INFO, new Body().I32((int)ReturnCode.S_SUCCESS).I32(cardTID).I32(cardUID)
                .I64(100).I64(prices.Min()).I64(prices.Max()).I64((long)prices.Average()));
        }

        [Handles(PROTOCOL_TYPE.R_AUCTION_REGIST)]
        static void AuctionRegist(Session s, Req req)
        {
            int cardUID = req.I32();
            long price = req.I64();
            int timeTID = req.Byte(), sellType = req.Byte();
            Account a = s.account;
            Card card = CardOf(a, cardUID);
            int[] time = Tables.Rows("MyClubAuctionRegisterCommission").FirstOrDefault(r => r[0] == timeTID);    // TID, seconds, commission %
            long commission = time == null ? 0 : price * time[2] / 100;
            bool full = AuctionOf(s.state).Count(g => g.seller == a && !g.sellerDone) >= Define(MyClubCommonDefineData.AuctionRegistMax);
            if (card == null || time == null || price <= 0 || a.gold < commission || full)
            {
                s.Send(PROTOCOL_TYPE.A_AUCTION_REGIST, new Body().I32(Refused));
                return;
            }
            RemoveCard(a, card);
            a.gold -= commission;
            List<Goods> list = AuctionOf(s.state);
            var now = System.DateTime.Now;
            var open = now.AddSeconds(Define(MyClubCommonDefineData.AuctionRegistrationWaitTime));
            var g = new Goods { tradeNo = list.Max(x => x.tradeNo) + 1, seller = a, sellType = sellType, card = card, cardUID = cardUID, cardTID = card.playerTID, startPrice = price,
                                registered = now, open = open, end = open.AddSeconds(time[1]) };
            list.Add(g);
            s.Send(PROTOCOL_TYPE.A_AUCTION_REGIST, new Body().I32((int)ReturnCode.S_SUCCESS).I64(g.tradeNo).I32(cardUID).I64(commission).I64(a.gold));
        }

        /// <summary> The auction's first page: every other club's goods. </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_DEFAULT_LIST)]
        static void AuctionDefaultList(Session s, Req req)
        {
            GoodsList(s, PROTOCOL_TYPE.A_AUCTION_DEFAULT_LIST, null, new List<int>(), req.I32());
        }

        [Handles(PROTOCOL_TYPE.R_AUCTION_SEARCH)]
        static void AuctionSearch(Session s, Req req) => Found(s, req, PROTOCOL_TYPE.A_AUCTION_SEARCH);

        /// <summary> The interest page: the goods of the club's interest cards (the asked ones). </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_FAVORITE_SEARCH)]
        static void AuctionFavoriteSearch(Session s, Req req) => Found(s, req, PROTOCOL_TYPE.A_AUCTION_FAVORITE_SEARCH);

        static void Found(Session s, Req req, PROTOCOL_TYPE reply)
        {
            var cards = Enumerable.Range(0, (ushort)req.I16()).Select(_ => req.I32()).ToList();
            var types = Enumerable.Range(0, req.Byte()).Select(_ => (int)req.Byte()).ToList();
            GoodsList(s, reply, cards, types, req.I32());
        }

        /// <summary> The open goods of the asked cards (all when null) and sell types, not the asker's own, one page. </summary>
        static void GoodsList(Session s, PROTOCOL_TYPE reply, List<int> cards, List<int> types, int page)
        {
            var found = AuctionOf(s.state).Where(g => g.isOpen && g.seller != s.account && (cards == null || cards.Contains(g.cardTID))
                && (types.Count == 0 || types.Contains(g.sellType))).ToList();
            var bids = BidsOf(s.state, s.account);
            var top = bids.Where(g => g.isOpen && g.buyer == s.account).ToList();     // the open goods whose top bid is the club's, with its bid
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(found.Count).I32(1).I32(page)
                .U8(BidMax - bids.Count).U8(BidMax).U8(top.Count);
            foreach (Goods g in top) b.I64(g.tradeNo).I64(g.bids[s.account]);
            b.U8(found.Count);
            foreach (Goods g in found)
                Training(b.I64(g.tradeNo).U8(g.sellType).I32(g.seller.id).I64(g.startPrice).I32(g.bidCount).I64(g.highPrice)
                    .I32(g.cardTID).I32(0).U8(0).I32(0), g);          // the card, its training sub id, level, condition
            s.Send(reply, b);
        }

        /// <summary> One goods for the bid box: the card's price range (guessed: its start price to ten times it), the goods, its card. </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_GOODS_INFO)]
        static void AuctionGoodsInfo(Session s, Req req)
        {
            long tradeNo = req.I64();
            Goods g = AuctionOf(s.state).FirstOrDefault(x => x.tradeNo == tradeNo);
            if (g == null)
            {
                s.Send(PROTOCOL_TYPE.A_AUCTION_GOODS_INFO, new Body().I32(Refused));
                return;
            }
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I64(g.startPrice).I64(g.startPrice * 10).I64(g.startPrice)
                .I64(g.tradeNo).U8(g.sellType).I32(g.seller.id).I64(g.startPrice).I32(g.bidCount).I32(g.buyer?.id ?? 0).I64(g.highPrice)
                .I32(g.cardTID).I32(g.cardUID).U8(0).I32(0);    // the card, its training sub id, its condition
            s.Send(PROTOCOL_TYPE.A_AUCTION_GOODS_INFO, Training(b, g).I64(g.startPrice));
        }

        /// <summary>
        /// A bid on open goods over the highest (and at least the start price) holds the gold and
        /// becomes the highest; the ones outbid get theirs back when they collect.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_BID)]
        static void AuctionBid(Session s, Req req)
        {
            long tradeNo = req.I64(), price = req.I64();
            Account a = s.account;
            Goods g = AuctionOf(s.state).FirstOrDefault(x => x.tradeNo == tradeNo);
            long held = g != null && g.bids.TryGetValue(a, out long h) ? h : 0;
            bool full = g != null && !g.bids.ContainsKey(a) && BidsOf(s.state, a).Count >= BidMax;
            if (g == null || !g.isOpen || g.sellType != 0 || g.seller == a || price < g.startPrice || price <= g.highPrice || a.gold + held < price || full)
            {
                s.Send(PROTOCOL_TYPE.A_AUCTION_BID, new Body().I32(Refused));
                return;
            }
            a.gold += held - price;                             // a raised bid holds the new price in place of the old
            g.bids[a] = price;
            g.buyer = a; g.highPrice = price; g.bidCount++;
            int bids = BidsOf(s.state, a).Count;
            s.Send(PROTOCOL_TYPE.A_AUCTION_BID, new Body().I32((int)ReturnCode.S_SUCCESS).I64(tradeNo).I64(price)
                .U8(BidMax - bids).U8(BidMax).I32(g.cardTID).I64(a.gold));
        }

        /// <summary> The detail stats a card is trained in (PlayerDetailStat). </summary>
        internal const int DetailStats = 21;
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// A club card as the club's info and the championship's roster list it: the card, gain state,
        /// lock, training sub id and level, condition and its steps raised, stamina used, fatigue,
        /// last update time (0.0), then its stats block.
        /// </summary>
        internal static Body ClubCard(Body b, Card card) =>
            Stats(b.I32(card.itemTID).I32(card.playerTID).U8(card.isNew ? 1 : 0).U8(card.isLock ? 1 : 0).I32(0).U8(card.trainLevel)
                .I32(ConditionTID).U8(card.conditionUp).U8(0).U8(0).I64(0), card);

        /// <summary> A card's stats block: its trained stats, a byte each, and its three skill slots. </summary>
        static Body Stats(Body b, Card card)
        {
            foreach (int stat in card.trainedStats) b.U8(stat);
            foreach (int skill in card.skills) b.I32(skill);
            return b;
        }

        /// <summary>
        /// A training of a card whose exp bar is full (MyClubTraining by type: 1 combined, 2 chosen;
        /// money type, price, the detail stat's extra price): paid, the training counted up, its exp
        /// spent and a detail stat raised: the chosen one, else one of the chosen stat's
        /// (MyClubTrainingStat), else (combined) one of the card's kind at random (as the client's
        /// detail pages split them: a batter's hitting, running and fielding stats 0-11, a
        /// pitcher's fielding and pitching stats 8-19).
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_CARD_TRAINING)]
        static void CardTraining(Session s, Req req)
        {
            int cardUID = req.I32(), type = req.Byte(), stat = req.Byte(), detailStat = req.Byte();
            Account a = s.account;
            Card card = CardOf(a, cardUID);
            int[] row = Tables.Rows("MyClubTraining").FirstOrDefault(r => r[1] == type);
            bool chosen = type == 2 && detailStat < DetailStats;
            var ofStat = Tables.Rows("MyClubTrainingStat").Where(r => type == 2 && r[0] == stat).Select(r => r[2]).ToList();
            long cost = row == null ? 0 : row[3] + (chosen ? row[4] : 0);
            if (card == null || row == null || a.Money(row[2]) < cost || card.exp < MaxExp(card) || card.trainLevel >= MaxTrainings(card))
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_TRAINING, new Body().I32(Refused));
                return;
            }
            a.Money(row[2]) -= cost;
            if (!chosen) detailStat = ofStat.Count > 0 ? ofStat[random.Next(ofStat.Count)] : random.Next(12) + (IsPitcher(card.playerTID) ? 8 : 0);
            card.trainedStats[detailStat]++;
            card.trainLevel++;
            card.exp = 0;
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_TRAINING, new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(type).I32(cardUID).U8(detailStat).U8(card.trainLevel)
                .I32(0).I64(a.myClubTP).I32(0).I32(a.myClubSP).I64(a.gold).I64(a.cash));    // no TP used, no ruby
            LobbyReplies.CountDaily(s, DailyKind.Training, 1);
        }

        /// <summary> The scout's offer, by account: per open farm slot (MyClubFarmPlayerSlot) a group and kind by their odds (MyClubFarmPlayerProb), a player of them at random, and whether it was bought. </summary>
        static readonly Dictionary<Account, Dictionary<int, (int card, bool bought)>> scouts = new Dictionary<Account, Dictionary<int, (int, bool)>>();
        static readonly Dictionary<Account, System.DateTime> scoutEnds = new Dictionary<Account, System.DateTime>();
        const int ScoutPrice = 1000, ScoutSeconds = 86400;     // guessed: a day's offer at 1,000 gold

        /// <summary> The account's offer; once its day is over, a new one for the same slots. </summary>
        static Dictionary<int, (int card, bool bought)> ScoutOf(Account a)
        {
            if (!scouts.TryGetValue(a, out var offer) || scoutEnds[a] <= System.DateTime.Now)
            {
                var slots = offer?.Keys.ToList() ?? Tables.Rows("MyClubFarmPlayerSlot").Where(r => r[1] == 1).Select(r => r[0]).ToList();
                scouts[a] = offer = new Dictionary<int, (int, bool)>();
                scoutEnds[a] = System.DateTime.Now.AddSeconds(ScoutSeconds);
                foreach (int slot in slots)
                    Scout(a, offer, slot);
            }
            return offer;
        }

        /// <summary> The players the club holds: in its lineup, storage or inventory, or as its trade's card waiting. </summary>
        static List<int?> Held(Account a) => a.cards.Select(c => c.playerTID).Append(TradeOf(a).card).Select(tid => Tables.Rows("Player").FirstOrDefault(r => r[0] == tid)?[1]).ToList();

        /// <summary> A slot's player: of the slot's groups and kinds with a player that the club does not hold (Held), one by their odds, and a player of it at random (none when no player fits). </summary>
        static void Scout(Account a, Dictionary<int, (int card, bool bought)> offer, int slot)
        {
            var held = Held(a);
            List<int[]> Fit(int[] prob) => Tables.Rows("Player").Where(r => r[2] == prob[2] && r[4] == prob[3] && !held.Contains(r[1])).ToList();    // card TID, player, group, class, kind
            foreach (int[] prob in Pick(Tables.Rows("MyClubFarmPlayerProb").Where(r => r[1] == slot && Fit(r).Count > 0).ToList(), r => r[4]))
            {
                var fit = Fit(prob);
                offer[slot] = (fit[random.Next(fit.Count)][0], false);
            }
        }

        [Handles(PROTOCOL_TYPE.R_MYCLUB_SCOUT_INFO)]
        static void ScoutInfo(Session s, Req req)
        {
            var offer = ScoutOf(s.account);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(SecondsTo(scoutEnds[s.account])).U8(0).U8(offer.Count);
            foreach (var (slot, o) in offer)
                b.U8(slot).I32(o.card).U8(o.bought ? 1 : 0).U8(0).I64(ScoutPrice);      // gold
            s.Send(PROTOCOL_TYPE.A_MYCLUB_SCOUT_INFO, b);
        }

        /// <summary> A closed slot opened for its price (MyClubFarmPlayerSlot: slot, open, money type, price), with a player of its own. </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_SCOUT_SLOTEXTEND)]
        static void ScoutSlotExtend(Session s, Req req)
        {
            int slot = req.Byte();
            Account a = s.account;
            var offer = ScoutOf(a);
            int[] row = Tables.Rows("MyClubFarmPlayerSlot").FirstOrDefault(r => r[0] == slot);
            if (row == null || offer.ContainsKey(slot) || a.Money(row[2]) < row[3])
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_SCOUT_SLOTEXTEND, new Body().I32(Refused));
                return;
            }
            Scout(a, offer, slot);
            if (!offer.TryGetValue(slot, out var o))
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_SCOUT_SLOTEXTEND, new Body().I32(Refused));
                return;
            }
            a.Money(row[2]) -= row[3];
            s.Send(PROTOCOL_TYPE.A_MYCLUB_SCOUT_SLOTEXTEND, new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(slot).I32(o.card).U8(0).I64(ScoutPrice).I32(0).I32(0).I64(a.gold).I64(a.cash));    // recruited in gold; no tries, no period
        }

        /// <summary> The slot's player, paid in gold, joins the club's cards (not the lineup). </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_SCOUT_RECRUIT)]
        static void ScoutRecruit(Session s, Req req)
        {
            int slot = req.Byte();
            Account a = s.account;
            var offer = ScoutOf(a);
            if (!offer.TryGetValue(slot, out var o) || o.bought || a.gold < ScoutPrice)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_SCOUT_RECRUIT, new Body().I32(Refused));
                return;
            }
            a.gold -= ScoutPrice;
            offer[slot] = (o.card, true);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_SCOUT_RECRUIT, NewCard(new Body().I32((int)ReturnCode.S_SUCCESS).U8(slot), s.state.AddCard(a, o.card))
                .I32(ScoutSeconds).I32(0).I64(a.gold).I64(a.cash));
            LobbyReplies.CountAchievement(s, AchievementKind.ScoutRecruit);
        }

        /// <summary> The staff of the asked type and grade (MyClubStaff), paid in its money, for its time. </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_STAFF_RECRUIT)]
        static void StaffRecruit(Session s, Req req)
        {
            int type = req.Byte(), grade = req.Byte();
            Account a = s.account;
            int[] staff = Tables.Rows("MyClubStaff").FirstOrDefault(r => r[1] == type && r[2] == grade);    // TID, type, grade, money type, price, seconds
            if (staff == null || a.Money(staff[3]) < staff[4])
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_STAFF_RECRUIT, new Body().I32(Refused));
                return;
            }
            a.Money(staff[3]) -= staff[4];
            Hire(a, type, staff[0], staff[5]);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_STAFF_RECRUIT, new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(type).I32(staff[0]).U8(0).I32(staff[5]).I32(0).I32(0).I64(a.gold).I64(a.cash));
        }
    }
}
