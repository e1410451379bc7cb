// Replies of a club card's own pages (J5's player detail, J15's promote pages): its versus record,
// exp up, upgrade, lock, condition recovery, skill level up, and cards changed into training or
// skill points, each written in the order Net.GProtocol's OnRecv_A_MYCLUB_CARD_* reads it.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    static partial class MyClubReplies
    {
        /// <summary> The condition row every club card has (PlayerCondition), as the club info gives it. </summary>
        const int ConditionTID = 1;

        static int[] ClubRow(Card card) => Tables.Rows("PlayerMyClub").FirstOrDefault(r => r[0] == card.playerTID);    // card, exp table, TP, max trainings
        static int KindOf(Card card) => Tables.Rows("Player").FirstOrDefault(r => r[0] == card.playerTID)?[4] ?? 0;

        static int MaxTrainings(Card card) => ClubRow(card)?[3] ?? 0;

        /// <summary> The exp that fills the card's bar at its training count (PlayerExp by its exp table; none before the first training). </summary>
        static int MaxExp(Card card)
        {
            int[] club = ClubRow(card);
            int[] exp = club == null ? null : Tables.Rows("PlayerExp").FirstOrDefault(r => r[0] == club[1]);
            return exp == null || card.trainLevel < 1 || card.trainLevel + 1 >= exp.Length ? 0 : exp[card.trainLevel + 1];
        }

        internal static Card CardOf(Account a, int cardUID) => a.cards.FirstOrDefault(c => c.itemTID == cardUID);

        /// <summary> A new card as the scout, the trade and a card pack give it: the card, its condition, its three skill slots. </summary>
        internal static Body NewCard(Body b, Card card) =>
            b.I32(card.itemTID).I32(card.playerTID).I32(ConditionTID).I32(card.skills[0]).I32(card.skills[1]).I32(card.skills[2]);

        /// <summary>
        /// The card's versus records, a record a versus type (3 action, 4 highlight): the card's record
        /// kept from the type's matches (VersusRecord, as the versus info sends it), its games with the
        /// placement matches of the type played while it is in the lineup (the placement's end reports
        /// no player records).
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_CARD_RECORD_VERSUS)]
        static void CardRecordVersus(Session s, Req req)
        {
            int cardUID = req.I32(), isPitcher = req.Byte();
            Club c = ClubOf(s.account);
            bool inLineup = c.lineup.Any(l => l.card == cardUID);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(cardUID).U8(isPitcher).U8(2);
            foreach (int type in new[] { Action, Highlight })
            {
                VersusRecord v = VersusOf(s.account, type);
                int[] kept = (isPitcher == 1 ? v.pitchers : v.batters).GetValueOrDefault(cardUID) ?? new int[PitcherValues];
                b.U8(type).I16(kept[0] + (inLineup ? PlacementsOf(c, type).Count : 0));
                for (int i = 1; i < (isPitcher == 1 ? PitcherValues : BatterValues); i++) b.I16(kept[i]);
            }
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_RECORD_VERSUS, b);
        }

        /// <summary> Exp bought with TP: the asked grade's share (MyClubEXPIncrease: grade, %) of the bar, while the bar is not full. </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_CARD_EXPUP)]
        static void CardExpUp(Session s, Req req)
        {
            int cardUID = req.I32(), grade = req.Byte();
            Account a = s.account;
            Card card = CardOf(a, cardUID);
            int[] row = Tables.Rows("MyClubEXPIncrease").FirstOrDefault(r => r[1] == grade);
            int max = card == null ? 0 : MaxExp(card);
            int tp = row == null ? 0 : (int)System.Math.Round(max * row[2] * 0.01);
            if (card == null || tp <= 0 || card.exp >= max || a.myClubTP < tp)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_EXPUP, new Body().I32(Refused));
                return;
            }
            a.myClubTP -= tp;
            card.exp = System.Math.Min(max, card.exp + tp);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_EXPUP, new Body().I32((int)ReturnCode.S_SUCCESS).I32(cardUID).I32(card.exp).I32(tp).I64(a.myClubTP));
        }

        /// <summary>
        /// A card at its last training whose kind may grow (MyClubPlayerPromteDefine) is upgraded by the
        /// asked type (MyClubPromote rows of its kind: money type, price, the grown kind by its chance in
        /// millionths): paid, it becomes its player's card of the grown kind where the tables have one,
        /// its training starts over and it gets the skill slots of a new card.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_CARD_UPGRADE)]
        static void CardUpgrade(Session s, Req req)
        {
            int cardUID = req.I32(), type = req.Byte();
            Account a = s.account;
            Card card = CardOf(a, cardUID);
            int kind = card == null ? 0 : KindOf(card);
            var rows = Tables.Rows("MyClubPromote").Where(r => r[0] == kind && r[1] == type).ToList();
            bool able = Tables.Rows("MyClubPlayerPromteDefine").Any(r => r[0] == kind && r[1] == 1);
            if (card == null || !able || rows.Count == 0 || card.trainLevel < MaxTrainings(card) || a.Money(rows[0][2]) < rows[0][3])
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_UPGRADE, new Body().I32(Refused));
                return;
            }
            a.Money(rows[0][2]) -= rows[0][3];
            long roll = (long)(random.NextDouble() * rows.Sum(r => (long)r[6]));
            int[] got = rows.Last();
            foreach (int[] r in rows)
                if ((roll -= r[6]) < 0) { got = r; break; }
            string[] player = Tables.Cells("Player").First(r => r[0] == card.playerTID.ToString());
            card.playerTID = Tables.Cells("Player").Where(r => r[1] == player[1] && r[4] == got[5].ToString()).Select(r => int.Parse(r[0])).DefaultIfEmpty(card.playerTID).First();
            card.trainLevel = card.exp = card.conditionUp = 0;
            card.trainedStats = new int[DetailStats];
            card.skills = State.NewSkills(card.playerTID);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(cardUID).I32(card.playerTID).I32(ConditionTID).U8(card.skills.Length);
            for (int i = 0; i < card.skills.Length; i++) b.U8(i).I32(card.skills[i]);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_UPGRADE, b.I32(0).I32(0).I64(a.gold).I64(a.cash));     // no chemistry
        }

        /// <summary> The asked cards of the account are locked or unlocked; the reply lists them. </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_CARD_LOCK)]
        static void CardLock(Session s, Req req)
        {
            int isLock = req.Byte();
            var cards = Enumerable.Range(0, req.Byte()).Select(_ => CardOf(s.account, req.I32())).Where(c => c != null).ToList();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(isLock).U8(cards.Count);
            foreach (Card card in cards)
            {
                card.isLock = isLock == 1;
                b.I32(card.itemTID);
            }
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_LOCK, b);
        }

        /// <summary>
        /// Condition recovery items (an item's serial is its TID) raise the asked cards to the asked
        /// condition: the steps over today's condition of their row (PlayerCondition: Sunday first).
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_CARD_CONDITION_RECOVERY)]
        static void CardConditionRecovery(Session s, Req req)
        {
            int invenUID = req.I32(), count = req.I32(), condition = req.Byte();
            Account a = s.account;
            var cards = Enumerable.Range(0, req.Byte()).Select(_ => CardOf(a, req.I32())).ToList();
            int today = Tables.Rows("PlayerCondition").First(r => r[0] == ConditionTID)[4 + (int)System.DateTime.Now.DayOfWeek];
            bool isItem = Tables.Rows("Item").Any(r => r[0] == invenUID && r[5] == 52);        // ItemEffectType.Condition
            if (!isItem || count < 1 || !a.items.TryGetValue(invenUID, out long had) || had < count || cards.Contains(null) || condition <= today)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_CONDITION_RECOVERY, new Body().I32(Refused));
                return;
            }
            LobbyReplies.Take(a, invenUID, count);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(invenUID).I32(count).U8(condition).U8(cards.Count);
            foreach (Card card in cards)
            {
                card.conditionUp = System.Math.Max(card.conditionUp, condition - today);
                b.I32(card.itemTID).U8(card.conditionUp);
            }
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_CONDITION_RECOVERY, b.I32(0));       // no gold spent
        }

        /// <summary>
        /// A skill's next level (MyClubPlayerSkillList's next TID) for skill points (MyClubTutoring by the
        /// card's kind and the next level: points, chance in millionths): paid, and learnt if the chance
        /// holds.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_CARD_SKILL_LEVELUP)]
        static void CardSkillLevelUp(Session s, Req req)
        {
            int cardUID = req.I32(), slot = req.Byte();
            Account a = s.account;
            Card card = CardOf(a, cardUID);
            int skill = card == null || slot >= card.skills.Length ? 0 : card.skills[slot];
            int[] row = Tables.Rows("MyClubPlayerSkillList").FirstOrDefault(r => r[0] == skill);     // TID, group, ..., level (9), ..., next TID (23)
            int[] tutor = row == null ? null : Tables.Rows("MyClubTutoring").FirstOrDefault(r => r[0] == KindOf(card) && r[1] == row[9] + 1);
            if (row == null || row[23] <= 0 || tutor == null || a.myClubSP < tutor[2])
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_SKILL_LEVELUP, new Body().I32(Refused));
                return;
            }
            a.myClubSP -= tutor[2];
            bool learnt = random.Next(100000000) < tutor[3];
            if (learnt) card.skills[slot] = row[23];
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_SKILL_LEVELUP, new Body().I32((int)ReturnCode.S_SUCCESS).I32(cardUID).U8(slot)
                .I32(skill).I32(row[23]).I32(tutor[2]).Bool(learnt).I32(card.skills[slot]).I64(a.gold).I64(a.cash).I32(a.myClubSP));
        }

        /// <summary> The asked cards, the account's, out of the lineup and storage (as the trade takes them) and unlocked; null when one is not. </summary>
        static List<Card> CardsToChange(Session s, Req req)
        {
            var kept = Kept(s.account);
            var cards = Enumerable.Range(0, req.I16()).Select(_ => CardOf(s.account, req.I32())).ToList();
            return cards.Count == 0 || cards.Any(x => x == null || x.isLock || kept.Contains(x.itemTID)) ? null : cards;
        }

        static Body Changed(Body b, List<Card> cards, Account a)
        {
            b.I16(cards.Count);
            foreach (Card card in cards)
            {
                RemoveCard(a, card);
                b.I32(card.itemTID);
            }
            return b;
        }

        /// <summary> Cards changed into training points, each its kind's range (MyClubTrainer: kind, staff, least, most). </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_CARD_CHANGE_TRAINING)]
        static void CardChangeTraining(Session s, Req req)
        {
            Account a = s.account;
            List<Card> cards = CardsToChange(s, req);
            var ranges = cards?.Select(x => Tables.Rows("MyClubTrainer").FirstOrDefault(r => r[0] == KindOf(x))).ToList();
            if (cards == null || ranges.Contains(null))
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_CHANGE_TRAINING, new Body().I32(Refused));
                return;
            }
            int reward = ranges.Sum(r => random.Next(r[2], r[3] + 1));
            a.myClubTP += reward;
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_CHANGE_TRAINING, Changed(new Body().I32((int)ReturnCode.S_SUCCESS).I32(reward).I64(a.myClubTP), cards, a));
        }

        /// <summary> Cards with skills changed into skill points: their kind's and skill count's (MyClubMentoring) points, no bonus. </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_CARD_CHANGE_SKILLPOINT)]
        static void CardChangeSkillPoint(Session s, Req req)
        {
            Account a = s.account;
            List<Card> cards = CardsToChange(s, req);
            var rows = cards?.Select(x => Tables.Rows("MyClubMentoring").FirstOrDefault(r => r[0] == KindOf(x) && r[2] == x.skills.Count(k => k > 0))).ToList();
            if (cards == null || rows.Contains(null))
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_CHANGE_SKILLPOINT, new Body().I32(Refused));
                return;
            }
            int reward = rows.Sum(r => r[1] + r[3]);
            a.myClubSP += reward;
            s.Send(PROTOCOL_TYPE.A_MYCLUB_CARD_CHANGE_SKILLPOINT, Changed(new Body().I32((int)ReturnCode.S_SUCCESS).I32(reward).I32(0).I32(a.myClubSP), cards, a));
        }
    }
}
