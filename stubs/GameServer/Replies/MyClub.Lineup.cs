// Replies of the club's lineup screen (J4): a card brought into the lineup from the inventory or the
// storage (R_MYCLUB_LINEUP_REGIST_FROM_INVEN, _FROM_FARM), two lineup cards' fielding positions
// swapped (R_MYCLUB_POSITION_SWAP) and the optimizer's lineup taken (R_MYCLUB_LINEUP_AUTOSETTING),
// each written in the order Net.GProtocol's OnRecv_A_* reads it.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class MyClubReplies
    {
        /// <summary> A pitcher's card: its main position (Player) is P, SP, RP or CP. </summary>
        internal static bool IsPitcher(int cardTID)
        {
            int main = Tables.Rows("Player").First(r => r[0] == cardTID)[9];
            return main == 1 || main >= SP && main < PositionMax;
        }

        static bool IsPitcher(Account a, int cardUID) => IsPitcher(CardOf(a, cardUID).playerTID);

        [Handles(PROTOCOL_TYPE.R_MYCLUB_LINEUP_REGIST_FROM_INVEN)]
        static void LineupFromInven(Session s, Req req) => Regist(s, req, PROTOCOL_TYPE.A_MYCLUB_LINEUP_REGIST_FROM_INVEN, false);

        [Handles(PROTOCOL_TYPE.R_MYCLUB_LINEUP_REGIST_FROM_FARM)]
        static void LineupFromFarm(Session s, Req req) => Regist(s, req, PROTOCOL_TYPE.A_MYCLUB_LINEUP_REGIST_FROM_FARM, true);

        /// <summary>
        /// A card from outside the lineup (the inventory, or the storage) takes a lineup card's order and
        /// position, as the client's Roster.SwapPlayer does, and the lineup card goes where it came from;
        /// a pitcher only takes a pitcher's place and a batter a batter's.
        /// </summary>
        static void Regist(Session s, Req req, PROTOCOL_TYPE reply, bool fromStorage)
        {
            int inUID = req.I32(), outUID = req.I32();
            Account a = s.account;
            Club c = ClubOf(a);
            int i = c.lineup.FindIndex(l => l.card == outUID);
            bool outside = CardOf(a, inUID) != null && c.lineup.All(l => l.card != inUID) && c.storage.Contains(inUID) == fromStorage;
            if (i < 0 || !outside || IsPitcher(a, inUID) != IsPitcher(a, outUID))
            {
                s.Send(reply, new Body().I32(Refused));
                return;
            }
            var (_, position, order) = c.lineup[i];
            c.lineup[i] = (inUID, position, order);
            if (fromStorage) c.storage[c.storage.IndexOf(inUID)] = outUID;
            s.Send(reply, new Body().I32((int)ReturnCode.S_SUCCESS).I32(inUID).U8(order).U8(position).I32(outUID));
        }

        /// <summary> Two batters of the lineup swap their fielding positions (their batting orders stay). </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_POSITION_SWAP)]
        static void PositionSwap(Session s, Req req)
        {
            int src = req.I32(), dst = req.I32();
            List<(int card, int position, int order)> lineup = ClubOf(s.account).lineup;
            int i = lineup.FindIndex(l => l.card == src), j = lineup.FindIndex(l => l.card == dst);
            if (i < 0 || j < 0 || src == dst || IsPitcher(s.account, src) || IsPitcher(s.account, dst))
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_POSITION_SWAP, new Body().I32(Refused));
                return;
            }
            var (a, b) = (lineup[i], lineup[j]);
            lineup[i] = (a.card, b.position, a.order);
            lineup[j] = (b.card, a.position, b.order);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_POSITION_SWAP, new Body().I32((int)ReturnCode.S_SUCCESS)
                .I32(src).U8(a.order).U8(b.position).I32(dst).U8(b.order).U8(a.position));
        }

        /// <summary> The lineup and storage that the client's optimizer made, taken when every card is the club's and none is listed twice. </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_LINEUP_AUTOSETTING)]
        static void LineupAutoSetting(Session s, Req req)
        {
            var lineup = Enumerable.Range(0, req.Byte()).Select(_ => (card: req.I32(), order: (int)req.Byte(), position: (int)req.Byte())).ToList();
            var storage = Enumerable.Range(0, req.Byte()).Select(_ => req.I32()).ToList();
            Account a = s.account;
            var cards = lineup.Select(l => l.card).Concat(storage).ToList();
            if (cards.Distinct().Count() != cards.Count || cards.Any(uid => CardOf(a, uid) == null) || storage.Count > ClubOf(a).storageMax)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_LINEUP_AUTOSETTING, new Body().I32(Refused));
                return;
            }
            Club c = ClubOf(a);
            c.lineup = lineup.Select(l => (l.card, l.position, l.order)).ToList();
            c.storage = storage;
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(c.lineup.Count);
            foreach (var (card, position, order) in c.lineup) b.I32(card).U8(order).U8(position);
            b.U8(c.storage.Count);
            foreach (int card in c.storage) b.I32(card);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_LINEUP_AUTOSETTING, b);
        }
    }
}
