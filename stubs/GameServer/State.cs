// The stand-in server's memory: accounts with their money, club, player cards and items, seeded at
// start. Nothing is written to disk; every start begins from the seed.
using System.Collections.Generic;

namespace GameServer
{
    public class Card
    {
        public int itemTID, playerTID, purchaseType, trainLevel, trainLevelBeforeReset;
        public bool isNew;
    }

    public class Account
    {
        public int id;
        /// <summary> The device that plays it; null for the seeded account until a device first logs in. </summary>
        public string deviceID;
        public string name;
        public int nameChangeCount;
        public long gold, cash, mileage, exp;
        public int emblemTID, skinTID, myClubTP, myClubSP, challengePoint;
        public bool myClubCreated, leagueCreated;
        public int patchTID, uniformTID;
        public List<int> auctionInterest = new List<int>();
        public List<Card> cards = new List<Card>();
        /// <summary> Item TID and count of the account's other items. </summary>
        public Dictionary<int, long> items = new Dictionary<int, long>();
        /// <summary> When an item with a period (a club's uniform or patch) runs out, by item TID. </summary>
        public Dictionary<int, System.DateTime> itemEnds = new Dictionary<int, System.DateTime>();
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
            var c = new Card { itemTID = nextCardTID++, playerTID = playerTID, isNew = true };
            a.cards.Add(c);
            return c;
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
            foreach (int playerTID in new[] { 100001, 100002, 100003, 100004, 100005, 100006, 100007, 100008, 100009, 100010 })
                s.AddCard(a, playerTID).isNew = false;
            return s;
        }
    }
}
