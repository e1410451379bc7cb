// Replies of the club's auction (J14) beside the lists, register and bid in MyClub.cs: a register
// cancelled while it waits, a buyout, the ended goods collected by their seller and bidders, the
// number of goods up, the trade history of each side and the weekly hot issues, each written in
// the order Net.GProtocol's OnRecv_A_AUCTION_* reads it. A card that joins the club or comes back is
// in the club's info sent after the reply (A_MYCLUB_INFO, whose handler takes it on any page).
using System;
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class MyClubReplies
    {
        /// <summary> A value of the club's common table (one row, a column each MyClubCommonDefineData). </summary>
        static int Define(MyClubCommonDefineData column) => Tables.Rows("MyClubCommonDefine")[0][(int)column];

        /// <summary> A trade ended and collected, as the history lists it (AuctionHistory). </summary>
        class Trade
        {
            public int sellType, cardTID, state;    // state: 1 bought or sold, 0 not
            public long price;
            public double date;
        }

        static readonly Dictionary<Account, List<Trade>> boughtTrades = new Dictionary<Account, List<Trade>>(), soldTrades = new Dictionary<Account, List<Trade>>();

        static List<Trade> HistoryOf(Dictionary<Account, List<Trade>> history, Account a)
        {
            if (!history.TryGetValue(a, out List<Trade> list))
                history[a] = list = new List<Trade>();
            return list;
        }

        static void Record(Dictionary<Account, List<Trade>> history, Account a, Goods g, long price, bool done) =>
            HistoryOf(history, a).Add(new Trade { sellType = g.sellType, cardTID = g.cardTID, price = price, state = done ? 1 : 0, date = DateTime.Now.ToOADate() });

        /// <summary> The card's part of a collected goods: its card, training sub id, condition, its stats block. </summary>
        static Body Collected(Body b, Goods g) => Stats(b.I32(g.cardTID).I32(g.cardUID).U8(0).I32(0), g.card);

        static Goods GoodsOf(State state, long tradeNo) => AuctionOf(state).FirstOrDefault(g => g.tradeNo == tradeNo);

        /// <summary> Goods still waiting to open are taken back by their seller: the card returns. </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_REGIST_CANCEL)]
        static void AuctionRegistCancel(Session s, Req req)
        {
            Goods g = GoodsOf(s.state, req.I64());
            if (g == null || g.seller != s.account || DateTime.Now >= g.open)
            {
                s.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_CANCEL, new Body().I32(Refused));
                return;
            }
            AuctionOf(s.state).Remove(g);
            s.account.cards.Add(g.card);
            s.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_CANCEL, new Body().I32((int)ReturnCode.S_SUCCESS).I64(g.tradeNo).I32(g.cardUID));
            Info(s, req);
        }

        /// <summary>
        /// Open buyout goods bought at their price, with the buyout's fee (AuctionImmediatelyRecruitCost's
        /// money type, 10 for none, and AuctionImmediatelyRecruitValue): the card joins the buyer's at
        /// once and the goods end, for their seller to collect.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_BUYOUT)]
        static void AuctionBuyout(Session s, Req req)
        {
            long tradeNo = req.I64(), price = req.I64();
            Account a = s.account;
            Goods g = GoodsOf(s.state, tradeNo);
            int feeType = Define(MyClubCommonDefineData.AuctionImmediatelyRecruitCost);
            long fee = feeType == 10 ? 0 : Define(MyClubCommonDefineData.AuctionImmediatelyRecruitValue);
            if (g == null || !g.isOpen || g.sellType != 1 || g.seller == a || price != g.startPrice || a.gold < price
                || (fee > 0 && a.Money(feeType) < fee + (feeType == 0 ? price : 0)))
            {
                s.Send(PROTOCOL_TYPE.A_AUCTION_BUYOUT, new Body().I32(Refused));
                return;
            }
            a.gold -= price;
            if (fee > 0) a.Money(feeType) -= fee;
            g.buyer = a; g.highPrice = price; g.bidCount++;
            g.end = DateTime.Now;
            a.cards.Add(g.card);
            Record(boughtTrades, a, g, price, true);
            s.Send(PROTOCOL_TYPE.A_AUCTION_BUYOUT, new Body().I32((int)ReturnCode.S_SUCCESS).I64(tradeNo).I32(g.cardTID)
                .I64(g.cardUID).I32(0).I32(0).I32(0).I64(a.gold).I64(a.cash).I64(a.mileage));      // the card, its value, training level, condition
            Info(s, req);
        }

        /// <summary>
        /// The seller collects ended goods: sold, the price less the sales commission
        /// (AuictionSalesCommissionRate, in percent); not sold, the card back.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_RECV_SELLER)]
        static void AuctionRecvSeller(Session s, Req req)
        {
            Account a = s.account;
            Goods g = GoodsOf(s.state, req.I64());
            if (g == null || g.seller != a || !g.isEnded || g.sellerDone)
            {
                s.Send(PROTOCOL_TYPE.A_AUCTION_RECV_SELLER, new Body().I32(Refused));
                return;
            }
            g.sellerDone = true;
            bool sold = g.buyer != null;
            long commission = sold ? g.highPrice * Define(MyClubCommonDefineData.AuictionSalesCommissionRate) / 100 : 0;
            long reward = sold ? g.highPrice - commission : 0;
            if (sold) a.gold += reward;
            else a.cards.Add(g.card);
            Record(soldTrades, a, g, g.highPrice, sold);
            s.Send(PROTOCOL_TYPE.A_AUCTION_RECV_SELLER, Collected(new Body()
                .I32((int)(sold ? ReturnCode.S_AUCTION_SOLD_SUCCESS_RECV : ReturnCode.S_AUCTION_SOLD_FAIL_RECV))
                .I64(g.tradeNo).I64(g.highPrice).I64(commission).I64(reward), g));
            if (!sold) Info(s, req);
        }

        /// <summary> A bidder collects ended goods: the highest, the card; the others, their bid's gold back. </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_RECV_BIDDER)]
        static void AuctionRecvBidder(Session s, Req req)
        {
            Account a = s.account;
            Goods g = GoodsOf(s.state, req.I64());
            if (g == null || !g.isEnded || !g.bids.TryGetValue(a, out long price))
            {
                s.Send(PROTOCOL_TYPE.A_AUCTION_RECV_BIDDER, new Body().I32(Refused));
                return;
            }
            g.bids.Remove(a);
            bool won = g.buyer == a;
            if (won) a.cards.Add(g.card);
            else a.gold += price;
            Record(boughtTrades, a, g, price, won);
            s.Send(PROTOCOL_TYPE.A_AUCTION_RECV_BIDDER, Collected(new Body()
                .I32((int)(won ? ReturnCode.S_AUCTION_BUY_SUCCESS_RECV : ReturnCode.S_AUCTION_BUY_FAIL_RECV))
                .I64(g.tradeNo).U8(won ? 1 : 0).I64(price), g));
            if (won) Info(s, req);
        }

        /// <summary> The number of goods the club has up (registered and not collected). </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT)]
        static void AuctionRegistCount(Session s, Req req) =>
            s.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_COUNT, new Body().I32((int)ReturnCode.S_SUCCESS)
                .I32(AuctionOf(s.state).Count(g => g.seller == s.account && !g.sellerDone)));

        [Handles(PROTOCOL_TYPE.R_AUCTION_HISTORY_BUY)]
        static void AuctionHistoryBuy(Session s, Req req) => History(s, PROTOCOL_TYPE.A_AUCTION_HISTORY_BUY, boughtTrades);

        [Handles(PROTOCOL_TYPE.R_AUCTION_HISTORY_REGIST)]
        static void AuctionHistoryRegist(Session s, Req req) => History(s, PROTOCOL_TYPE.A_AUCTION_HISTORY_REGIST, soldTrades);

        /// <summary> The account's collected trades of one side, the latest first. </summary>
        static void History(Session s, PROTOCOL_TYPE reply, Dictionary<Account, List<Trade>> history)
        {
            var list = HistoryOf(history, s.account).AsEnumerable().Reverse().Take(byte.MaxValue).ToList();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(list.Count);
            foreach (Trade t in list)
                b.U8(t.sellType).I32(t.cardTID).I64(t.price).U8(t.state).I64(BitConverter.DoubleToInt64Bits(t.date));
            s.Send(reply, b);
        }

        /// <summary> The Monday that starts the day's week, and a day as the tables write it (yyyyMMdd). </summary>
        internal static DateTime WeekOf(DateTime day) => day.Date.AddDays(-(((int)day.DayOfWeek + 6) % 7));
        static int Ymd(DateTime day) => day.Year * 10000 + day.Month * 100 + day.Day;

        /// <summary>
        /// The hot issues of the week the asked number of weeks before this one, as its schedule
        /// (MyClubAuctionHotIssueSchedule: start, end, year, month, week, four issue types) names
        /// them: for each of its three shown types, the card that led the goods registered that week.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_AUCTION_RECV_HOT_ISSUE_PLAYER)]
        static void AuctionHotIssue(Session s, Req req)
        {
            DateTime start = WeekOf(DateTime.Now).AddDays(-7 * req.Byte());
            int[] schedule = Tables.Rows("MyClubAuctionHotIssueSchedule").FirstOrDefault(r => r[0] == Ymd(start));
            if (schedule == null)
            {
                s.Send(PROTOCOL_TYPE.A_AUCTION_RECV_HOT_ISSUE_PLAYER, new Body().I32(Refused));
                return;
            }
            var week = AuctionOf(s.state).Where(g => start <= g.registered && g.registered < start.AddDays(7)).ToList();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(Ymd(start)).I32(Ymd(DateTime.Now)).U8(1).U8(3);
            for (int i = 0; i < 3; i++)
            {
                int type = schedule[5 + i];
                var (card, value) = HotIssue(s.state, type, week);
                b.U8(type).I32(card).I64(value);
            }
            s.Send(PROTOCOL_TYPE.A_AUCTION_RECV_HOT_ISSUE_PLAYER, b);
        }

        /// <summary>
        /// The card that leads one hot issue (MyClubAuctionHotIssueScene.HotIssueType) among a week's
        /// goods, with its figure; no card (0) when none has any.
        /// </summary>
        static (int card, long value) HotIssue(State state, int type, List<Goods> week)
        {
            var soldGoods = week.Where(g => g.isEnded && g.buyer != null);
            IEnumerable<(int card, long value)> ranked = type switch
            {
                1 => week.Select(g => (g.cardTID, (long)g.bidCount)),                                               // most bids
                2 => soldGoods.Select(g => (g.cardTID, g.highPrice)),                                              // highest price
                3 => soldGoods.GroupBy(g => g.cardTID).Select(x => (x.Key, (long)x.Count())),                      // most sold
                4 => week.Select(g => g.cardTID).Distinct()
                         .Select(c => (c, (long)state.accounts.Count(x => x.auctionInterest.Contains(c)))),        // most followed
                _ => week.GroupBy(g => g.cardTID).Select(x => (x.Key, (long)x.Count())),                           // most registered
            };
            return ranked.Where(r => r.value > 0).OrderByDescending(r => r.value).FirstOrDefault();
        }
    }
}
