// Replies of the lobby's screens (J3..J10): the daily missions (R_MISSION_DAILY_INFO,
// R_MISSION_DAILY_RECV_REWARD, R_MISSION_DAILY_RECV_RESET, read by Net.GProtocol.OnRecv_A_MISSION_DAILY_*; E_MISSION_DAILY_CLEAR) and the mail box
// (R_MAILITEM_LIST, R_MAILITEM_RECV, read by OnRecv_A_MAILITEM_*; each level an account's exp reaches mails its gift, AddExp), the inventory's items (R_INVENTORY_ITEM_USE) and the achievements
// (R_MISSION_ACHIEVEMENT_INFO, R_MISSION_ACHIEVEMENT_REWARD; E_MISSION_ACHIEVEMENT_CLEAR), the profile and the name change
// (R_ACCOUNT_GAMEINFO, R_ACCOUNT_CHANGE_NAME), the shop (R_SHOP_LIST, R_SHOP_ELEMENT, R_SHOP_BUY) and
// the friends (R_FRIEND_INFO, R_FRIEND_LIST, R_FRIEND_REQUEST_RECV_LIST, R_FRIEND_REQUEST_SEND_LIST, R_FRIEND_SEARCH, R_FRIEND_REQUEST_SEND,
// R_FRIEND_REQUEST_RECV_CONFIRM, R_FRIEND_REQUEST_RECV_DENY, R_FRIEND_REQUEST_SEND_CANCEL, R_FRIEND_GIFT_SEND, R_FRIEND_REMOVE), the club's lineup (R_MYCLUB_LINEUP_SWAP). Each account's missions, mails and
// achievements are kept here, seeded on its first request.
using System;
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    /// <summary> One daily mission of an account: its slot, its row (MissionDaily), how far it is, and its reward. </summary>
    public class DailyMissionState
    {
        public int slot, missionTID, count, goal;
        public bool rewarded;
        /// <summary> Item TID and count of each reward, as the client's MissionDailyReward row of the mission gives them. </summary>
        public (int itemTID, long count)[] rewards;
        public bool ready => count >= goal && !rewarded;
    }

    /// <summary> What a daily mission counts (MissionDaily's missionType column). </summary>
    public enum DailyKind
    {
        GameEnd = 1,            // a game played to its end
        Training = 2,           // a player trained
        FriendGift = 3,         // a gift sent to a friend
    }

    /// <summary> What an achievement counts (Achievement's type column). </summary>
    public enum AchievementKind
    {
        GameWon = 1,            // a game won
        ScoutRecruit = 2,       // a player recruited by the scout
    }

    /// <summary> One mail: an amount of one item, kept remainSec more seconds. </summary>
    public class Mail
    {
        public int uid, type, itemTID, remainSec;
        public long count;
    }

    /// <summary> Goods of the shop: a kind and tab, what it sells, its price in one money (MoneyType: 0 gold, 1 cash, 3 a real-money charge), its tag (ShopTag, 0 none). </summary>
    public class Goods
    {
        public int shopUID, kind, category, moneyType, itemTID, itemCount, price, tag;
    }

    /// <summary> One achievement group of an account: the steps rewarded and the count reached. </summary>
    public class AchievementState
    {
        public int group, rewardStep, clearCount;
    }

    static class LobbyReplies
    {
        /// <summary> The count each step of a group asks for and its rewards, as the client's Achievement and AchievementReward rows give them. </summary>
        static readonly Dictionary<(int group, int step), (int countMax, (int itemTID, long count)[] rewards)> achievementSteps =
            new Dictionary<(int, int), (int, (int, long)[])>
            {
                { (1, 1), (10, new[] { (1, 1000L) }) },
                { (1, 2), (50, new[] { (1, 3000L), (2, 20L) }) },
                { (2, 1), (1, new[] { (1, 1000L) }) },
            };
        static readonly Dictionary<Account, List<AchievementState>> achievements = new Dictionary<Account, List<AchievementState>>();

        public static List<AchievementState> Achievements(Account a)
        {
            if (!achievements.TryGetValue(a, out List<AchievementState> list))
            {
                list = new List<AchievementState>
                {
                    new AchievementState { group = 1, rewardStep = 0, clearCount = 12 },
                    new AchievementState { group = 2, rewardStep = 0, clearCount = 0 },
                };
                achievements[a] = list;
            }
            return list;
        }

        [Handles(PROTOCOL_TYPE.R_MISSION_ACHIEVEMENT_INFO)]
        static void AchievementInfo(Session s, Req req)
        {
            List<AchievementState> list = Achievements(s.account);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(list.Count);
            foreach (AchievementState x in list) b.I32(x.group).U8(x.rewardStep).I32(x.clearCount);
            s.Send(PROTOCOL_TYPE.A_MISSION_ACHIEVEMENT_INFO, b);
        }

        [Handles(PROTOCOL_TYPE.R_MISSION_ACHIEVEMENT_REWARD)]
        static void AchievementReward(Session s, Req req)
        {
            int n = req.Byte();
            var asked = new List<(int group, int step)>();
            for (int i = 0; i < n; i++) asked.Add((req.I32(), req.Byte()));

            // A step is rewarded when it is the group's next one and its count is reached.
            var done = new List<(int group, int step)>();
            var items = new List<(int itemTID, long count)>();
            foreach ((int group, int step) in asked)
            {
                AchievementState x = Achievements(s.account).FirstOrDefault(a => a.group == group);
                if (x == null || step != x.rewardStep + 1 || !achievementSteps.TryGetValue((group, step), out var row) || x.clearCount < row.countMax)
                    continue;
                x.rewardStep = step;
                done.Add((group, step));
                foreach ((int itemTID, long count) in row.rewards)
                {
                    Give(s.account, itemTID, count);
                    items.Add((itemTID, count));
                }
            }
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(done.Count);
            foreach ((int group, int step) in done) b.I32(group).U8(step);
            b.U8(items.Count);
            foreach ((int itemTID, long count) in items) b.I32(itemTID).I64(count);
            s.Send(PROTOCOL_TYPE.A_MISSION_ACHIEVEMENT_REWARD, b);
            GrowthReplies.Count(s, GrowthKind.AchievementReward, done.Count);
        }

        static readonly Dictionary<Account, List<Mail>> mails = new Dictionary<Account, List<Mail>>();
        static readonly Dictionary<Account, int> lastMailUIDs = new Dictionary<Account, int>();   // the last uid each account's mails were given

        /// <summary> The account's mails: gold, condition recovery items and a card pack. </summary>
        public static List<Mail> Mails(Account a)
        {
            if (!mails.TryGetValue(a, out List<Mail> list))
            {
                list = new List<Mail>
                {
                    new Mail { uid = 1, type = 1, itemTID = 1, count = 1000, remainSec = 7 * 86400 },
                    new Mail { uid = 2, type = 1, itemTID = 52, count = 2, remainSec = 7 * 86400 },
                    new Mail { uid = 3, type = 1, itemTID = 701, count = 1, remainSec = 3 * 86400 },
                };
                mails[a] = list;
                lastMailUIDs[a] = list.Count;
            }
            return list;
        }

        /// <summary> A mail of an amount of one item added to the account's mails (type: CommonMailType), its uid one above the last the account was given. </summary>
        internal static void Post(Account a, int type, int itemTID, long count)
        {
            List<Mail> list = Mails(a);
            list.Add(new Mail { uid = ++lastMailUIDs[a], type = type, itemTID = itemTID, count = count, remainSec = 7 * 86400 });
        }

        /// <summary>
        /// Exp added to the account; each level it reaches by it (UserLevel: as UserLevelTBL.GetLevel counts, a level is
        /// reached once the exp of those before it is) mails that row's gift (giftItemID, giftItemValue) as a reward mail.
        /// </summary>
        internal static void AddExp(Account a, long exp)
        {
            long before = a.exp, need = 0;
            a.exp += exp;
            foreach (int[] r in Tables.Rows("UserLevel"))
            {
                if (before < need && need <= a.exp) Post(a, 2, r[2], r[3]);
                need += r[1];
            }
        }

        [Handles(PROTOCOL_TYPE.R_MAILITEM_LIST)]
        static void MailList(Session s, Req req)
        {
            // The index is 1-based: the page asked starts at the index-th mail.
            int index = req.I32(), count = req.I32();
            List<Mail> list = Mails(s.account);
            List<Mail> page = list.Skip(Math.Max(0, index - 1)).Take(Math.Max(0, count)).ToList();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(index).I32(count).I32(list.Count).U8(page.Count);
            foreach (Mail m in page)
                b.I32(m.uid).U8(m.type).I32(m.itemTID).I64(m.count).I32(0).U8(0).I32(m.remainSec);
            s.Send(PROTOCOL_TYPE.A_MAILITEM_LIST, b);
        }

        [Handles(PROTOCOL_TYPE.R_MAILITEM_RECV)]
        static void MailReceive(Session s, Req req)
        {
            int n = req.Byte();
            var asked = new List<int>();
            for (int i = 0; i < n; i++) asked.Add(req.I32());
            Account a = s.account;
            List<Mail> list = Mails(a);
            List<Mail> got = list.Where(m => asked.Contains(m.uid)).ToList();
            List<int> failed = asked.Where(uid => !got.Any(m => m.uid == uid)).ToList();

            long gold = 0, cash = 0, mileage = 0;
            var items = new List<Mail>();
            foreach (Mail m in got)
            {
                list.Remove(m);
                Give(a, m.itemTID, m.count);
                switch (m.itemTID)
                {
                    case 1: gold += m.count; break;
                    case 2: cash += m.count; break;
                    case 4: mileage += m.count; break;
                    default: items.Add(m); break;
                }
            }

            var b = new Body().I32((int)ReturnCode.S_SUCCESS);
            b.U8(got.Count); foreach (Mail m in got) b.I32(m.uid);
            b.U8(failed.Count); foreach (int uid in failed) b.I32(uid);
            b.I64(gold).I64(cash).I64(mileage).I32(0).I64(0).I32(0);
            // An item stacks on the account's one stack of its row, whose UID is the row's TID.
            b.U8(items.Count);
            foreach (Mail m in items) b.I32(m.itemTID).I32(m.itemTID).I32((int)m.count).I32(0).I32(0);
            b.U8(0);                                    // cards
            b.U8(0);                                    // emblems
            b.U8(0);                                    // UI skins
            b.I64(a.gold).I64(a.cash).I64(a.mileage).I32(a.myClubSP).I64(a.myClubTP).I32(a.challengePoint);
            s.Send(PROTOCOL_TYPE.A_MAILITEM_RECV, b);
        }

        static readonly Random random = new Random();
        static int packsOpened;

        /// <summary>
        /// An item of the account used from the inventory (its serial is its TID), one whose Item row
        /// says usable (use method 1), as many as it holds: its count goes down. A card pack (effect
        /// type 9) gives its effect value of cards a pack, club cards (PlayerMyClub) at random, sent
        /// opened (E_CARDPACK_OPEN) before the use's answer; any other item is used up and answered
        /// not opened (the client then tells that it was used).
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_INVENTORY_ITEM_USE)]
        static void ItemUse(Session s, Req req)
        {
            int itemTID = req.I32(), count = req.I32();
            Account a = s.account;
            int[] item = Tables.Rows("Item").FirstOrDefault(r => r[0] == itemTID);     // TID, name, string, icons, effect type, effect value, storage, kind, use method
            if (item == null || item[9] != 1 || count <= 0 || !a.items.TryGetValue(itemTID, out long had) || had < count)
            {
                s.Send(PROTOCOL_TYPE.A_INVENTORY_ITEM_USE, new Body().I32((int)ReturnCode.E_STRING_INVAILED));
                return;
            }
            Take(a, itemTID, count);
            bool pack = item[5] == 9;
            int[][] clubCards = Tables.Rows("PlayerMyClub");
            var cards = Enumerable.Range(0, pack ? item[6] * count : 0).Select(_ => s.state.AddCard(a, clubCards[random.Next(clubCards.Length)][0])).ToList();
            if (pack)
            {
                var open = new Body().I32(++packsOpened).U8(cards.Count);
                foreach (Card c in cards) MyClubReplies.NewCard(open, c);
                s.Send(PROTOCOL_TYPE.E_CARDPACK_OPEN, open);
            }
            s.Send(PROTOCOL_TYPE.A_INVENTORY_ITEM_USE, new Body().I32((int)ReturnCode.S_SUCCESS)
                .I32(itemTID).I32(count).Bool(pack).I64(cards.Count).I64(0).I64(0).I64(0)             // opened or not, no money got
                .I32(0).I64(a.myClubTP).I32((int)(had - count)).I64(a.exp)
                .I64(a.gold).I64(a.cash).I64(a.mileage).I32(a.myClubSP).I64(a.myClubTP));
        }

        const int UserLevel = 1;
        static readonly Dictionary<Account, List<DailyMissionState>> dailyMissions = new Dictionary<Account, List<DailyMissionState>>();

        /// <summary> The account's missions: one done and waiting for its reward, one going on, one rewarded. </summary>
        public static List<DailyMissionState> DailyMissions(Account a)
        {
            if (!dailyMissions.TryGetValue(a, out List<DailyMissionState> list))
            {
                list = new List<DailyMissionState>
                {
                    new DailyMissionState { slot = 1, missionTID = 1, count = 3, goal = 3, rewards = new[] { (1, 500L) } },
                    new DailyMissionState { slot = 2, missionTID = 2, count = 1, goal = 5, rewards = new[] { (1, 300L), (2, 10L) } },
                    new DailyMissionState { slot = 3, missionTID = 3, count = 2, goal = 2, rewarded = true, rewards = new[] { (4, 50L) } },
                };
                dailyMissions[a] = list;
            }
            return list;
        }

        [Handles(PROTOCOL_TYPE.R_MISSION_DAILY_INFO)]
        static void DailyInfo(Session s, Req req)
        {
            List<DailyMissionState> list = DailyMissions(s.account);
            s.Send(PROTOCOL_TYPE.A_MISSION_DAILY_INFO, WriteMissions(new Body().I32((int)ReturnCode.S_SUCCESS).I32(SecondsToMidnight()).U8(UserLevel), list));
        }

        /// <summary> The missions' count, then each one's slot, row, count, goal and whether its reward waits. </summary>
        static Body WriteMissions(Body b, List<DailyMissionState> list)
        {
            b.U8(list.Count);
            foreach (DailyMissionState m in list)
                b.U8(m.slot).I32(m.missionTID).I32(m.count).I32(m.goal).Bool(m.ready);
            return b;
        }

        /// <summary>
        /// n more of a kind: each of the account's daily missions that counts it (its MissionDaily row's
        /// type) goes on, up to its goal; those that reach it are told (E_MISSION_DAILY_CLEAR, read by
        /// DataGlobalProtocol.OnRecv_E_MISSION_DAILY_CLEAR: their count, then each one's row).
        /// </summary>
        public static void CountDaily(Session s, DailyKind kind, int n)
        {
            var cleared = new List<int>();
            foreach (DailyMissionState m in DailyMissions(s.account))
            {
                if (m.count >= m.goal || Tables.Rows("MissionDaily").FirstOrDefault(r => r[0] == m.missionTID)?[3] != (int)kind) continue;
                m.count = Math.Min(m.goal, m.count + n);
                if (m.count == m.goal) cleared.Add(m.missionTID);
            }
            if (cleared.Count == 0) return;
            var b = new Body().U8(cleared.Count);
            foreach (int tid in cleared) b.I32(tid);
            s.Send(PROTOCOL_TYPE.E_MISSION_DAILY_CLEAR, b);
        }

        /// <summary>
        /// One more of a kind: each of the account's achievement groups that counts it (its Achievement
        /// rows' type) goes on; the steps whose count it reaches are told (E_MISSION_ACHIEVEMENT_CLEAR, read
        /// by DataGlobalProtocol.OnRecv_E_MISSION_ACHIEVEMENT_CLEAR: their count, then each one's group and step less one).
        /// </summary>
        public static void CountAchievement(Session s, AchievementKind kind)
        {
            var cleared = new List<(int group, int step)>();
            foreach (AchievementState x in Achievements(s.account))
            {
                if (Tables.Rows("Achievement").FirstOrDefault(r => r[2] == x.group)?[6] != (int)kind) continue;
                x.clearCount++;
                cleared.AddRange(achievementSteps.Keys.Where(k => k.group == x.group && achievementSteps[k].countMax == x.clearCount));
            }
            if (cleared.Count == 0) return;
            var b = new Body().U8(cleared.Count);
            foreach ((int group, int step) in cleared) b.U8(group).U8(step - 1);
            s.Send(PROTOCOL_TYPE.E_MISSION_ACHIEVEMENT_CLEAR, b);
        }

        /// <summary> A game played to its end: the daily games mission, and a game the club won the achievements. </summary>
        public static void CountGame(Session s, bool won)
        {
            CountDaily(s, DailyKind.GameEnd, 1);
            if (won) CountAchievement(s, AchievementKind.GameWon);
        }

        /// <summary> The resets of its daily missions each account has made (MissionDailyChange: a row a reset, in order). </summary>
        static readonly Dictionary<Account, int> dailyResets = new Dictionary<Account, int>();

        /// <summary>
        /// The daily missions changed (read by GProtocol.OnRecv_A_MISSION_DAILY_RESET): the account's next
        /// MissionDailyChange row (money type, price) is paid, none left or too little money refused; each
        /// slot takes the MissionDaily row after its own, from its start, with its goal and reward row.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MISSION_DAILY_RECV_RESET)]
        static void DailyReset(Session s, Req req)
        {
            Account a = s.account;
            dailyResets.TryGetValue(a, out int made);
            int[] change = Tables.Rows("MissionDailyChange").FirstOrDefault(r => r[0] == made + 1);
            ReturnCode code = change == null ? (ReturnCode)Refused : a.Money(change[1]) < change[2] ? ReturnCode.E_NOT_ENOUGH_MONEY : ReturnCode.S_SUCCESS;
            var b = new Body().I32((int)code);
            if (code == ReturnCode.S_SUCCESS)
            {
                dailyResets[a] = made + 1;
                a.Money(change[1]) -= change[2];
                int[][] rows = Tables.Rows("MissionDaily"), rewards = Tables.Rows("MissionDailyReward");
                List<DailyMissionState> list = DailyMissions(a);
                foreach (DailyMissionState m in list)
                {
                    int[] next = rows[(Array.FindIndex(rows, r => r[0] == m.missionTID) + 1) % rows.Length], reward = rewards.First(r => r[0] == next[0]);
                    (m.missionTID, m.count, m.goal, m.rewarded) = (next[0], 0, next[4], false);
                    m.rewards = new[] { (reward[1], (long)reward[2]), (reward[3], (long)reward[4]) }.Where(x => x.Item1 > 0).ToArray();
                }
                // The gold's or the cash's item TID (ItemTBL: 1, 2) where the reset was paid in it, its price and money type, the account's money.
                b.I32(change[2] > 0 && change[1] == 0 ? 1 : 0).I32(change[2] > 0 && change[1] == 1 ? 2 : 0).I32(change[2]).U8(change[1])
                 .I64(a.gold).I64(a.cash).I64(a.mileage);
                WriteMissions(b, list);
            }
            s.Send(PROTOCOL_TYPE.A_MISSION_DAILY_RECV_RESET, b);
        }

        [Handles(PROTOCOL_TYPE.R_MISSION_DAILY_RECV_REWARD)]
        static void DailyReward(Session s, Req req)
        {
            int n = req.Byte();
            var slots = new List<int>();
            for (int i = 0; i < n; i++) slots.Add(req.Byte());

            // Only the asked missions whose reward is waiting are rewarded; their items go to the account.
            List<DailyMissionState> done = DailyMissions(s.account).Where(m => slots.Contains(m.slot) && m.ready).ToList();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(done.Count);
            foreach (DailyMissionState m in done) b.U8(m.slot);
            b.U8(done.Count);
            foreach (DailyMissionState m in done)
            {
                m.rewarded = true;
                foreach ((int itemTID, long count) in m.rewards)
                {
                    Give(s.account, itemTID, count);
                    b.I32(itemTID).I64(count);
                }
            }
            s.Send(PROTOCOL_TYPE.A_MISSION_DAILY_RECV_REWARD, b);
            GrowthReplies.Count(s, GrowthKind.DailyReward, done.Count);
        }

        /// <summary> Money items (ItemTBL: 1 gold, 2 cash, 4 mileage) go to the account's money, others to its items. </summary>
        internal static void Give(Account a, int itemTID, long count)
        {
            switch (itemTID)
            {
                case 1: a.gold += count; break;
                case 2: a.cash += count; break;
                case 4: a.mileage += count; break;
                default: a.items[itemTID] = (a.items.TryGetValue(itemTID, out long had) ? had : 0) + count; break;
            }
        }

        /// <summary> Items used from the account's stack of their row (it holds that many); a stack used up goes, as the login would list it at 0. Returns the count left. </summary>
        internal static long Take(Account a, int itemTID, long count)
        {
            long left = a.items[itemTID] - count;
            if (left > 0) a.items[itemTID] = left; else a.items.Remove(itemTID);
            return left;
        }

        /// <summary> The profile of the account asked for (R_ACCOUNT_GAMEINFO), read by GProtocol.OnRecv_A_ACCOUNT_GAMEINFO. </summary>
        [Handles(PROTOCOL_TYPE.R_ACCOUNT_GAMEINFO)]
        static void GameInfo(Session s, Req req)
        {
            int id = req.I32();
            Account a = s.state.accounts.FirstOrDefault(x => x.id == id);
            var b = new Body().I32((int)(a == null ? ReturnCode.E_STRING_INVAILED : ReturnCode.S_SUCCESS));
            if (a != null)
                b.I32(a.id).U8(0).Str(a.name).I32(a.emblemTID).I32(a.skinTID).I64(a.exp)
                 .I32(Achievements(a).Count(x => x.rewardStep == achievementSteps.Keys.Count(k => k.group == x.group))).U8(a.myClubCreated ? 1 : 0).U8(a.myClubCreated ? MyClubReplies.ClubOverall(a) : 0)
                 .I32(0).I32(0).I32(0).I32(0).U8(0);     // challenge rank and targets, no versus grades
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_GAMEINFO, b);
        }

        /// <summary> A name change takes only the name that passed this session's last name check, so an empty name is refused. </summary>
        [Handles(PROTOCOL_TYPE.R_ACCOUNT_CHANGE_NAME)]
        static void ChangeName(Session s, Req req)
        {
            string name = req.Str();
            Account a = s.account;
            bool ok = !string.IsNullOrEmpty(name) && name == s.checkedName;
            var b = new Body().I32((int)(ok ? ReturnCode.S_SUCCESS : ReturnCode.E_STRING_INVAILED));
            if (ok)
            {
                a.name = name;
                a.nameChangeCount++;
                s.checkedName = null;
                b.Str(a.name).I32(a.nameChangeCount).I32(0).I32(0).I32(0).I64(a.gold).I64(a.cash).I64(a.mileage);
            }
            s.Send(PROTOCOL_TYPE.A_ACCOUNT_CHANGE_NAME, b);
        }

        static readonly Goods[] goods =
        {
            new Goods { shopUID = 101, kind = 1, category = 1, moneyType = 0, itemTID = 52, itemCount = 1, price = 1000, tag = 1 },
            new Goods { shopUID = 102, kind = 1, category = 1, moneyType = 3, itemTID = 2, itemCount = 100, price = 1200 },
            new Goods { shopUID = 103, kind = 1, category = 1, moneyType = 0, itemTID = 21, itemCount = 10, price = 5000, tag = 3 },
            new Goods { shopUID = 104, kind = 1, category = 2, moneyType = 1, itemTID = 701, itemCount = 1, price = 500, tag = 2 },
        };

        static Body WriteGoods(Body b, Goods g)
        {
            b.I32(g.shopUID).U8(0).U8(g.category).Str(Tables.Cells("Item").First(r => r[0] == g.itemTID.ToString())[1] + " x" + g.itemCount).Str("").I32(g.shopUID).I32(0).I32(0).I32(0).I32(0).I32(0)
             .U8(g.moneyType).I32(g.itemTID).U8(g.tag).U8(0).Str("");
            b.I32(g.itemTID).I32(g.itemCount).I32(g.price).I32(g.price).I32(0).I32(0);
            for (int i = 1; i < 3; i++) b.I32(0).I32(0).I32(0).I32(0).I32(0).I32(0);
            return b;
        }

        [Handles(PROTOCOL_TYPE.R_SHOP_LIST)]
        static void ShopList(Session s, Req req)
        {
            int kind = req.Byte();
            Goods[] list = goods.Where(g => g.kind == kind).ToArray();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(kind).U8(list.Length);
            foreach (Goods g in list) WriteGoods(b, g);
            s.Send(PROTOCOL_TYPE.A_SHOP_LIST, b);
        }

        [Handles(PROTOCOL_TYPE.R_SHOP_ELEMENT)]
        static void ShopElement(Session s, Req req)
        {
            int uid = req.I32();
            Goods g = goods.FirstOrDefault(x => x.shopUID == uid);
            var b = new Body().I32((int)(g == null ? ReturnCode.E_STRING_INVAILED : ReturnCode.S_SUCCESS));
            if (g != null) WriteGoods(b.I32(uid), g);
            s.Send(PROTOCOL_TYPE.A_SHOP_ELEMENT, b);
        }

        /// <summary> Goods priced in gold or cash are paid from the account; a real-money charge has no store here and answers unpaid. </summary>
        [Handles(PROTOCOL_TYPE.R_SHOP_BUY)]
        static void ShopBuy(Session s, Req req)
        {
            int uid = req.I32(), slot = req.Byte();
            Account a = s.account;
            Goods g = goods.FirstOrDefault(x => x.shopUID == uid);
            ReturnCode code = g == null || slot != 0 ? ReturnCode.E_STRING_INVAILED
                : g.moneyType != 0 && g.moneyType != 1 ? ReturnCode.E_BILLING_UNPAID
                : a.Money(g.moneyType) < g.price ? ReturnCode.E_NOT_ENOUGH_MONEY : ReturnCode.S_SUCCESS;
            var b = new Body().I32((int)code);
            if (code == ReturnCode.S_SUCCESS)
            {
                a.Money(g.moneyType) -= g.price;
                Give(a, g.itemTID, g.itemCount);
                b.I32(g.shopUID).U8(0).I32(g.itemTID).I32(g.itemCount).I32(0).I32(0).I32(0);
                bool money = g.itemTID == 1 || g.itemTID == 2 || g.itemTID == 4;
                b.U8(money ? 0 : 1);
                if (!money) b.I32(g.itemTID).I32(g.itemTID).I32(g.itemCount).I32(0).I32(0);     // the count gained, stacked on by the client
                b.U8(0).U8(0);                          // emblems, UI skins
                b.I32(0).I32(0).I32(0).I64(0).I64(0).I64(0).I32(0).I64(0);
                b.I64(a.gold).I64(a.cash).I64(a.mileage).I32(a.myClubSP).I64(a.myClubTP);
            }
            s.Send(PROTOCOL_TYPE.A_SHOP_BUY, b);
        }

        /// <summary> An account's friends, the requests it sent and those it got, by account id. </summary>
        static readonly Dictionary<int, (List<int> friends, List<int> sent, List<int> received)> friends = new Dictionary<int, (List<int>, List<int>, List<int>)>();

        /// <summary> When each request (from, to) was sent. </summary>
        static readonly Dictionary<(int from, int to), DateTime> requested = new Dictionary<(int, int), DateTime>();

        /// <summary> Three more players, seeded on the first ask: two asked to be this account's friend, one is recommended. </summary>
        static (List<int> friends, List<int> sent, List<int> received) Friends(State state, Account a)
        {
            if (!friends.TryGetValue(a.id, out var f))
            {
                Account asking = state.NewAccount("npc-" + a.id + "-1", "Pitcher" + a.id), other = state.NewAccount("npc-" + a.id + "-2", "Catcher" + a.id),
                        askingToo = state.NewAccount("npc-" + a.id + "-3", "Fielder" + a.id);
                f = friends[a.id] = (new List<int>(), new List<int>(), new List<int> { asking.id, askingToo.id });
                foreach (Account x in new[] { asking, askingToo })
                {
                    friends[x.id] = (new List<int>(), new List<int> { a.id }, new List<int>());
                    requested[(x.id, a.id)] = DateTime.Now;
                }
                friends[other.id] = (new List<int>(), new List<int>(), new List<int>());
            }
            return f;
        }

        /// <summary> The seconds a request has left to be answered: FriendDefine's SendLimitDay (its 7th row) in days from its sending. </summary>
        static int SecondsLeft(int from, int to) =>
            Math.Max(0, (int)(requested[(from, to)].AddDays(Tables.Rows("FriendDefine")[6][0]) - DateTime.Now).TotalSeconds);

        /// <summary> A player as GProtocol.OnRead_FRIEND_BASE reads one: id, level, name, emblem, style, exp, its login state (0: not on) and the seconds since it was last on. </summary>
        static Body FriendBase(Body b, Account a) => b.I32(a.id).U8(1).Str(a.name).I32(a.emblemTID).I32(0).I64(0).U8(0).I32((int)(DateTime.Now - a.made).TotalSeconds);

        [Handles(PROTOCOL_TYPE.R_FRIEND_INFO)]
        static void FriendInfo(Session s, Req req)
        {
            var f = Friends(s.state, s.account);
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(req.Byte());
            Requests(Requests(FriendList(b, s, f.friends), s, f.sent, true), s, f.received, false);
            // Recommended: the players who are none of these.
            List<Account> others = s.state.accounts.Where(x => x != s.account && !f.friends.Contains(x.id) && !f.sent.Contains(x.id) && !f.received.Contains(x.id)).ToList();
            b.U8(others.Count);
            foreach (Account x in others) FriendBase(b, x);
            s.Send(PROTOCOL_TYPE.A_FRIEND_INFO, b);
        }

        /// <summary> Requests sent or got: each player with the seconds left to answer. </summary>
        static Body Requests(Body b, Session s, List<int> ids, bool sent)
        {
            b.U8(ids.Count);
            foreach (int id in ids)
                FriendBase(b, s.state.accounts.First(x => x.id == id)).I32(sent ? SecondsLeft(s.account.id, id) : SecondsLeft(id, s.account.id));
            return b;
        }

        /// <summary> The friendship points each player's gifts gave another (from, to) and the day of the last gift. </summary>
        static readonly Dictionary<(int from, int to), (int points, DateTime day)> gifts = new Dictionary<(int, int), (int, DateTime)>();

        /// <summary> Friends: each player with the points of the gifts sent and got, whether one was sent and got today, no reward taken and the day's time left. </summary>
        static Body FriendList(Body b, Session s, List<int> ids)
        {
            b.U8(ids.Count);
            foreach (int id in ids)
            {
                gifts.TryGetValue((s.account.id, id), out var sent);
                gifts.TryGetValue((id, s.account.id), out var got);
                FriendBase(b, s.state.accounts.First(x => x.id == id)).I16(sent.points).I16(got.points)
                    .Bool(sent.day == DateTime.Today).Bool(got.day == DateTime.Today).I16(0).U8(0).U8(0).I32(SecondsToMidnight()).I32(0);
            }
            return b;
        }

        [Handles(PROTOCOL_TYPE.R_FRIEND_LIST)]
        static void FriendsList(Session s, Req req) =>
            s.Send(PROTOCOL_TYPE.A_FRIEND_LIST, FriendList(new Body().I32((int)ReturnCode.S_SUCCESS), s, Friends(s.state, s.account).friends));

        /// <summary>
        /// Gifts to the friends listed (a count, then each player and division): each one not given one today
        /// and below FriendDefine's FriendshipMax gets its FriendshipDayStack more points; none given is refused.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_FRIEND_GIFT_SEND)]
        static void FriendGift(Session s, Req req)
        {
            var f = Friends(s.state, s.account);
            int max = Tables.Rows("FriendDefine")[8][0], stack = Tables.Rows("FriendDefine")[9][0], given = 0;
            for (int i = req.Byte(); i > 0; i--)
            {
                int id = req.I32();
                req.Byte();                                 // division
                gifts.TryGetValue((s.account.id, id), out var g);
                if (!f.friends.Contains(id) || g.day == DateTime.Today || g.points >= max) continue;
                gifts[(s.account.id, id)] = (Math.Min(max, g.points + stack), DateTime.Today);
                given++;
            }
            s.Send(PROTOCOL_TYPE.A_FRIEND_GIFT_SEND, new Body().I32(given > 0 ? (int)ReturnCode.S_SUCCESS : Refused));
            CountDaily(s, DailyKind.FriendGift, given);
        }

        /// <summary> Friends removed (a count, then each player and division) on both sides with their gifts' points; each one removed with its division, none removed refused. </summary>
        [Handles(PROTOCOL_TYPE.R_FRIEND_REMOVE)]
        static void FriendRemove(Session s, Req req)
        {
            var f = Friends(s.state, s.account);
            var removed = new List<(int id, int division)>();
            for (int i = req.Byte(); i > 0; i--)
            {
                int id = req.I32(), division = req.Byte();
                if (!f.friends.Remove(id)) continue;
                friends[id].friends.Remove(s.account.id);
                gifts.Remove((s.account.id, id));
                gifts.Remove((id, s.account.id));
                removed.Add((id, division));
            }
            var b = new Body().I32(removed.Count > 0 ? (int)ReturnCode.S_SUCCESS : Refused).U8(removed.Count);
            foreach ((int id, int division) in removed) b.I32(id).U8(division);
            s.Send(PROTOCOL_TYPE.A_FRIEND_REMOVE, b);
        }

        [Handles(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_LIST)]
        static void FriendRequestsGot(Session s, Req req) =>
            s.Send(PROTOCOL_TYPE.A_FRIEND_REQUEST_RECV_LIST, Requests(new Body().I32((int)ReturnCode.S_SUCCESS), s, Friends(s.state, s.account).received, false));

        [Handles(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_LIST)]
        static void FriendRequestsSent(Session s, Req req) =>
            s.Send(PROTOCOL_TYPE.A_FRIEND_REQUEST_SEND_LIST, Requests(new Body().I32((int)ReturnCode.S_SUCCESS), s, Friends(s.state, s.account).sent, true));

        /// <summary> The players (not this one) whose names hold the text searched, as many as asked. </summary>
        [Handles(PROTOCOL_TYPE.R_FRIEND_SEARCH)]
        static void FriendSearch(Session s, Req req)
        {
            string name = req.Str();
            int type = req.I32(), count = req.I32();
            Friends(s.state, s.account);
            List<Account> found = s.state.accounts.Where(x => x != s.account && x.name.Contains(name) && friends.ContainsKey(x.id)).Take(count).ToList();
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).Str(name).I32(type).I32(count).I32(0).U8(found.Count);
            foreach (Account x in found) FriendBase(b, x);
            s.Send(PROTOCOL_TYPE.A_FRIEND_SEARCH, b);
        }

        /// <summary> A request goes to a player who is not a friend yet and has not been asked. </summary>
        [Handles(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND)]
        static void FriendRequest(Session s, Req req)
        {
            int id = req.I32();
            var f = Friends(s.state, s.account);
            bool ok = friends.TryGetValue(id, out var them) && id != s.account.id && !f.friends.Contains(id) && !f.sent.Contains(id);
            var b = new Body().I32((int)(ok ? ReturnCode.S_SUCCESS : ReturnCode.E_STRING_INVAILED));
            if (ok) { f.sent.Add(id); them.received.Add(s.account.id); requested[(s.account.id, id)] = DateTime.Now; b.I32(id).U8(1); }
            s.Send(PROTOCOL_TYPE.A_FRIEND_REQUEST_SEND, b);
        }

        /// <summary> Accepting a request got makes both players friends. </summary>
        [Handles(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_CONFIRM)]
        static void FriendAccept(Session s, Req req)
        {
            int id = req.I32();
            var f = Friends(s.state, s.account);
            bool ok = f.received.Remove(id);
            var b = new Body().I32((int)(ok ? ReturnCode.S_SUCCESS : ReturnCode.E_STRING_INVAILED));
            if (ok)
            {
                var them = friends[id];
                them.sent.Remove(s.account.id);
                f.friends.Add(id); them.friends.Add(s.account.id);
                b.I32(id).U8(1);
            }
            s.Send(PROTOCOL_TYPE.A_FRIEND_REQUEST_RECV_CONFIRM, b);
        }

        /// <summary> Refusing requests got (one, or all listed): each is dropped on both sides. </summary>
        [Handles(PROTOCOL_TYPE.R_FRIEND_REQUEST_RECV_DENY)]
        static void FriendDeny(Session s, Req req) => s.Send(PROTOCOL_TYPE.A_FRIEND_REQUEST_RECV_DENY, DropRequests(s, req, false));

        /// <summary> Cancelling requests sent (one, or all listed): each is dropped on both sides. </summary>
        [Handles(PROTOCOL_TYPE.R_FRIEND_REQUEST_SEND_CANCEL)]
        static void FriendCancel(Session s, Req req) => s.Send(PROTOCOL_TYPE.A_FRIEND_REQUEST_SEND_CANCEL, DropRequests(s, req, true));

        /// <summary> The requests listed (a count, then each player and division), sent or got, dropped on both sides: each one dropped with its level. </summary>
        static Body DropRequests(Session s, Req req, bool sent)
        {
            var f = Friends(s.state, s.account);
            var dropped = new List<int>();
            for (int i = req.Byte(); i > 0; i--)
            {
                int id = req.I32();
                req.Byte();                                 // division
                if ((sent ? f.sent : f.received).Remove(id)) { (sent ? friends[id].received : friends[id].sent).Remove(s.account.id); dropped.Add(id); }
            }
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).U8(dropped.Count);
            foreach (int id in dropped) b.I32(id).U8(1);
            return b;
        }

        /// <summary>
        /// Two cards of the club's lineup change places as the client's Roster.SwapPlayer does: their
        /// order, and their positions too for pitchers and where either is on the bench (order 9 on).
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_MYCLUB_LINEUP_SWAP)]
        static void LineupSwap(Session s, Req req)
        {
            int src = req.I32(), dst = req.I32();
            List<(int card, int position, int order)> lineup = MyClubReplies.LineupOf(s.account);
            int i = lineup.FindIndex(l => l.card == src), j = lineup.FindIndex(l => l.card == dst);
            if (i < 0 || j < 0 || src == dst)
            {
                s.Send(PROTOCOL_TYPE.A_MYCLUB_LINEUP_SWAP, new Body().I32((int)ReturnCode.E_STRING_INVAILED));
                return;
            }
            var (a, b) = (lineup[i], lineup[j]);
            bool positions = Pitcher(a.position) || a.order >= 9 || b.order >= 9;
            lineup[i] = (a.card, positions ? b.position : a.position, b.order);
            lineup[j] = (b.card, positions ? a.position : b.position, a.order);
            s.Send(PROTOCOL_TYPE.A_MYCLUB_LINEUP_SWAP, new Body().I32((int)ReturnCode.S_SUCCESS)
                .I32(src).U8(lineup[i].order).U8(lineup[i].position).I32(dst).U8(lineup[j].order).U8(lineup[j].position));
        }

        /// <summary> PlayerPosition's pitchers: SP, RP, CP. </summary>
        static bool Pitcher(int position) => position >= SP && position < PositionMax;

        static int SecondsToMidnight() => (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
    }
}
