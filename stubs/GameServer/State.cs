// The stand-in server's memory: accounts with their money, club, player cards and items, seeded at
// start. Nothing is written to disk; every start begins from the seed.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class Card
    {
        public int itemTID, playerTID, purchaseType, trainLevel, trainLevelBeforeReset;
        public bool isNew;
        /// <summary> The club card's training exp, lock, condition steps raised, trained stats (PlayerDetailStat order) and three skill slots (a skill TID, -1 a slot it lacks). </summary>
        public int exp, conditionUp;
        public bool isLock;
        public int[] trainedStats = new int[MyClubReplies.DetailStats], skills;
    }

    public class Account
    {
        public int id;
        /// <summary> The device that plays it; null for the seeded account until a device first logs in. </summary>
        public string deviceID;
        public string name;
        /// <summary> Its connection to the game server (the last login's): where the match server's game ends count its missions. </summary>
        public Session session;
        public int nameChangeCount;
        public long gold, cash, mileage, exp;
        public int emblemTID, skinTID, myClubTP, myClubSP, challengePoint;
        public bool myClubCreated, leagueCreated;
        public int patchTID, uniformTID;
        public List<int> auctionInterest = new List<int>();
        /// <summary> When the account was made (a friend's last time on: the stand-in's other players play no more after). </summary>
        public System.DateTime made = System.DateTime.Now;
        public List<Card> cards = new List<Card>();
        /// <summary> Item TID and count of the account's other items. </summary>
        public Dictionary<int, long> items = new Dictionary<int, long>();
        /// <summary> When an item with a period (a club's uniform or patch) runs out, by item TID. </summary>
        public Dictionary<int, System.DateTime> itemEnds = new Dictionary<int, System.DateTime>();

        /// <summary> The account's money of a MoneyType (0 gold, 1 cash, 2 mileage), to check or pay from. </summary>
        public ref long Money(int moneyType)
        {
            if (moneyType == 1) return ref cash;
            if (moneyType == 2) return ref mileage;
            return ref gold;
        }
    }

    public class State
    {
        public readonly List<Account> accounts = new List<Account>();
        public readonly Dictionary<int, Account> accountsByToken = new Dictionary<int, Account>();
        int nextAccountID = 2, nextCardTID = 1;     // account 1 is the client's computer team (COM)

        public Account NewAccount(string deviceID, string name)
        {
            var a = new Account { id = nextAccountID++, deviceID = deviceID, name = name, gold = 10000, cash = 100 };
            accounts.Add(a);
            return a;
        }

        public Card AddCard(Account a, int playerTID)
        {
            var c = new Card { itemTID = nextCardTID++, playerTID = playerTID, isNew = true, skills = NewSkills(playerTID) };
            a.cards.Add(c);
            return c;
        }

        static readonly System.Random random = new System.Random();

        /// <summary>
        /// A new card's skill slots: each slot the card has by its chance (PlayerMyClub's skillSlotPer)
        /// holds a first-level skill of its position (MyClubPlayerSkillList: pitcher, batter or all).
        /// </summary>
        public static int[] NewSkills(int playerTID)
        {
            int[] slots = { -1, -1, -1 };
            int[] club = Tables.Rows("PlayerMyClub").FirstOrDefault(r => r[0] == playerTID);
            int[] player = Tables.Rows("Player").FirstOrDefault(r => r[0] == playerTID);
            if (club == null || player == null) return slots;
            int posType = MyClubReplies.IsPitcher(playerTID) ? 1 : 2;
            var fit = Tables.Rows("MyClubPlayerSkillList").Where(r => r[9] == r[8] && (r[4] == 0 || r[4] == posType)).ToList();
            for (int i = 0; i < slots.Length; i++)
                if (random.Next(100) < club[4 + i])
                    slots[i] = fit.Count == 0 ? 0 : fit[random.Next(fit.Count)][0];
            return slots;
        }

        /// <summary> One account (its device is taken from the first login unless given), with a club, cards and items. </summary>
        public static State Seed(string deviceID = null)
        {
            var s = new State();
            Account a = s.NewAccount(deviceID, "Slugger");
            a.gold = 250000; a.cash = 1200; a.mileage = 300; a.exp = 4200;
            a.myClubTP = 30; a.myClubSP = 12; a.challengePoint = 5;
            a.myClubCreated = true;
            a.uniformTID = 601;                 // the home uniform worn; the away uniform and a patch held, for 30 days
            foreach (int item in new[] { 601, 602, 1001 }) { a.items[item] = 1; a.itemEnds[item] = System.DateTime.Now.AddDays(30); }
            // The club of the first team group: its players' cards in the team's starting lineup.
            MyClubReplies.TeamOf(s, a);
            foreach (Card c in a.cards) c.isNew = false;
            return s;
        }
    }
}
