// Replies of the club's card trade (J15's recruit): three or more cards outside the lineup traded
// for a card picked by the odds of the cards' trade point, picked again while retries last, then
// taken into the club; each written in the order Net.GProtocol's OnRecv_A_MYCLUB_COMBINATE* reads it.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class MyClubReplies
    {
        /// <summary> A trade waiting for its card to be taken, by account: the card picked, the retries left and the traded cards' point. </summary>
        static readonly Dictionary<Account, (int card, int retries, int point)> trades = new Dictionary<Account, (int, int, int)>();

        static (int card, int retries, int point) TradeOf(Account a) => trades.TryGetValue(a, out var t) ? t : (0, 0, 0);

        /// <summary> The trade page's state: a card waiting (grade ticket 1, its card) or none, and the retries left. </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_INFO)]
        static void CombinateInfo(Session s, Req req)
        {
            var (card, retries, _) = TradeOf(s.account);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_COMBINATE_INFO, new Body().I32((int)ReturnCode.S_SUCCESS)
                .U8(card > 0 ? 1 : 0).U8(0).U8(retries).I32(card));
        }

        /// <summary>
        /// Traded cards' trade point: each card's kind point (MyClubPlayerKindCombinatePoint) and
        /// training (MyClubTrainingCombinatePoint, and its count), as MyClub.Utility.CalcTradePoint
        /// counts them less the cards' stats, which the stand-in does not know.
        /// </summary>
        static int TradePoint(List<Card> cards)
        {
            int[][] players = Tables.Rows("Player");     // card TID, player, group, class, kind, ...
            int point = 0;
            foreach (Card c in cards)
            {
                int[] p = players.FirstOrDefault(r => r[0] == c.playerTID);
                point += Tables.Rows("MyClubPlayerKindCombinatePoint").Where(r => p != null && r[0] == p[4]).Select(r => r[1]).FirstOrDefault()
                    + Tables.Rows("MyClubTrainingCombinatePoint").Where(r => r[0] == c.trainLevel).Select(r => r[1]).FirstOrDefault() + c.trainLevel;
            }
            return point;
        }

        /// <summary> A card for a trade point: the point's odds (MyClubCombinatePlayerKindProb: point range, class, kind, odds), of those with a player that the club does not hold (Held, as the scout's), then a player of that class and kind at random. </summary>
        static int TradeCard(Account a, int point)
        {
            int[][] players = Tables.Rows("Player");
            var held = Held(a);
            List<int[]> Fit(int[] o) => players.Where(r => r[3] == o[2] && r[4] == o[3] && !held.Contains(r[1])).ToList();
            var odds = Tables.Rows("MyClubCombinatePlayerKindProb").Where(r => r[0] <= point && point <= r[1] && Fit(r).Count > 0).ToList();
            foreach (int[] o in Pick(odds, r => r[4]))
            {
                var fit = Fit(o);
                if (fit.Count > 0) return fit[random.Next(fit.Count)][0];
            }
            return 0;
        }

        /// <summary>
        /// Three or more of the club's cards outside its lineup and storage traded (gone) for a
        /// card that waits to be taken; paid (TradeCost's money, TradeValue, and the chosen
        /// option's, MyClubCombinationOption: TID, name, on, money type, price) from three cards on.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_COMBINATE)]
        static void Combinate(Session s, Req req)
        {
            Account a = s.account;
            var uids = Enumerable.Range(0, req.Byte()).Select(_ => req.I32()).ToList();
            int option = req.Byte();
            var kept = Kept(a);
            var cards = a.cards.Where(c => uids.Contains(c.itemTID) && !kept.Contains(c.itemTID)).ToList();
            int[] optionRow = Tables.Rows("MyClubCombinationOption").FirstOrDefault(r => r[0] == option && r[2] == 1);
            int moneyType = Define(MyClubCommonDefineData.TradeCost);
            long price = Define(MyClubCommonDefineData.TradeValue) + (optionRow == null ? 0 : optionRow[4]);
            int point = TradePoint(cards);
            int card = cards.Count >= 3 ? TradeCard(a, point) : 0;
            if (TradeOf(a).card > 0 || uids.Distinct().Count() != cards.Count || card == 0 || (option != 0 && optionRow == null)
                || a.Money(moneyType) < price)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_COMBINATE, new Body().I32(Refused));
                return;
            }
            a.Money(moneyType) -= price;
            foreach (Card c in cards) RemoveCard(a, c);
            trades[a] = (card, Define(MyClubCommonDefineData.ReTradeResultCount), point);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(cards.Count);
            foreach (Card c in cards) b.I32(c.itemTID);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_COMBINATE, b.U8(1).U8(0).I32(card).I32(card).I32(0).I64(a.gold).I64(a.cash));
        }

        /// <summary> The waiting trade's card picked again from the same odds, paid (ReTradeCost's money, ReTradeValue), while retries last. </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_RETRY)]
        static void CombinateRetry(Session s, Req req)
        {
            Account a = s.account;
            var (card, retries, point) = TradeOf(a);
            int moneyType = Define(MyClubCommonDefineData.ReTradeCost);
            long price = Define(MyClubCommonDefineData.ReTradeValue);
            int again = card > 0 && retries > 0 ? TradeCard(a, point) : 0;
            if (again == 0 || a.Money(moneyType) < price)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_COMBINATE_RETRY, new Body().I32(Refused));
                return;
            }
            a.Money(moneyType) -= price;
            trades[a] = (again, retries - 1, point);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_COMBINATE_RETRY, new Body().I32((int)ReturnCode.S_SUCCESS)
                .I32(again).U8(retries - 1).I32((int)price).I32(0).I64(a.gold).I64(a.cash));
        }

        /// <summary> The waiting trade's card joins the club's cards (outside its lineup). </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_COMBINATE_RECRUIT)]
        static void CombinateRecruit(Session s, Req req)
        {
            Account a = s.account;
            var (card, _, _) = TradeOf(a);
            if (card == 0)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_COMBINATE_RECRUIT, new Body().I32(Refused));
                return;
            }
            trades.Remove(a);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_COMBINATE_RECRUIT, NewCard(new Body().I32((int)ReturnCode.S_SUCCESS), s.state.AddCard(a, card)));
        }
    }
}
