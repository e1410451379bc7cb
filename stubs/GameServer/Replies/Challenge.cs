// Replies of the challenge (J19): the lobby (the daily contents of the client's content table,
// each with whether this account cleared it, and the week's content), the daily and the weekly
// tie-break's lobby, match start and match end, and the weekly's bought plays, read by
// Net.GProtocol.OnRecv_A_CHALLENGE_*.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Net;

namespace GameServer
{
    static class ChallengeReplies
    {
        // The daily contents each account has cleared, by account id.
        static readonly Dictionary<int, HashSet<int>> cleared = new Dictionary<int, HashSet<int>>();

        const int Daily = 1, Weekly = 2;    // Challenge.Mode
        const int AllUser = 2;              // Challenge.Achievement

        // The weekly tie-break of each account: its plays this week and those it bought, the
        // difficulty it has reached and the one its running match started at, and its points this week.
        class Week { public int plays, bought, reached = 1, started, points; }
        static readonly Dictionary<int, Week> weeks = new Dictionary<int, Week>();

        static Week WeekOf(Account a) => weeks.TryGetValue(a.id, out Week w) ? w : weeks[a.id] = new Week();

        /// <summary>A mode's contents' TIDs, from the table the client ships (tID, modeType, ...).</summary>
        static List<int> Contents(int mode)
        {
            if (!File.Exists(Tables.PathOf("ChallengeContentList"))) return new List<int>();
            return Tables.Cells("ChallengeContentList").Where(c => c.Length > 1 && int.Parse(c[1]) == mode).Select(c => int.Parse(c[0])).ToList();
        }

        /// <summary>The week's content: the table's first weekly one.</summary>
        static int WeekContent() => Contents(Weekly).FirstOrDefault();

        /// <summary>
        /// The week's achievement schedule, the first of ChallengeAchievementReward (scheduleTID,
        /// kind, group, count, rewards), and the kind of record its all-user achievement counts.
        /// </summary>
        static int Schedule() => File.Exists(Tables.PathOf("ChallengeAchievementReward")) ? Tables.Rows("ChallengeAchievementReward")[0][0] : 0;
        static int Kind() => Schedule() == 0 ? 0 : Tables.Rows("ChallengeAchievementReward").First(r => r[0] == Schedule() && r[2] == AllUser)[1];

        /// <summary>The plays a week earns points for (CHALLENGE_WEEKLY_GET_CP_PLAY_COUNT, the second cell of the common define).</summary>
        static int WeeklyPlays() => Tables.Rows("ChallengeCommonDefine")[0][1];

        /// <summary>Seconds until the week ends, on Monday 00:00 UTC (a guess: the tables hold no schedule).</summary>
        static int WeekLeft()
        {
            System.DateTime now = System.DateTime.UtcNow;
            return (int)(MyClubReplies.WeekOf(now).AddDays(7) - now).TotalSeconds;
        }

        /// <summary>The match's records as the client writes them: (Challenge.Record, value).</summary>
        static List<(int type, int value)> Records(Req req)
        {
            var records = new List<(int type, int value)>();
            int count = req.Byte();
            for (int i = 0; i < count; i++) records.Add((req.I32(), req.I32()));
            return records;
        }

        /// <summary>A content's match rewards (ChallengeMatchReward: tID, content, condition type, condition value, item, count).</summary>
        static List<int[]> Rewards(int contentTID) =>
            Tables.Rows("ChallengeMatchReward").Where(r => r.Length > 5 && r[1] == contentTID).Select(r => r.Skip(2).Take(4).ToArray()).ToList();

        /// <summary>A record earns its value in points only where the content's rewards name it (a Lose record earns nothing).</summary>
        static int Earned(List<int[]> rewards, (int type, int value) r) => r.value > 0 && rewards.Any(c => c[0] == r.type) ? r.value : 0;

        /// <summary>The first of the content's rewards whose condition the records reached, or null.</summary>
        static int[] Reached(List<int[]> rewards, List<(int type, int value)> records) =>
            rewards.FirstOrDefault(c => records.Any(x => x.type == c[0] && x.value >= c[1]));

        [Handles(PROTOCOL_TYPE.R_CHALLENGE_LOBBY_ENTER)]
        static void Lobby(Session s, Req req)
        {
            cleared.TryGetValue(s.account.id, out HashSet<int> done);
            List<int> daily = Contents(Daily);
            Week week = WeekOf(s.account);
            // The all-user achievement: the points all accounts earned this week.
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(Schedule()).I32(s.account.challengePoint)
                .I32(WeekContent()).I32(WeekContent() > 0 ? WeekLeft() : 0).I32(week.points).I32(s.state.accounts.Sum(a => WeekOf(a).points))
                .I32(week.plays - week.bought).I32(WeeklyPlays()).U8(daily.Count);
            foreach (int tid in daily) body.I32(tid).Bool(done != null && done.Contains(tid));
            body.U8(0);
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_LOBBY_ENTER, body);
        }

        /// <summary>The main menu's challenge page: the week's schedule and content, the account's points this week, and the five accounts with the most challenge points.</summary>
        [Handles(PROTOCOL_TYPE.R_CHALLENGE_MAIN_ENTER)]
        static void MainEnter(Session s, Req req)
        {
            List<Account> top = s.state.accounts.OrderByDescending(a => a.challengePoint).Take(5).ToList();
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(Schedule()).I32(WeekContent()).I32(top.IndexOf(s.account) + 1).I32(WeekOf(s.account).points).U8(top.Count);
            for (int i = 0; i < top.Count; i++) body.I32(top[i].id).I32(i + 1).Str(top[i].name);
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_MAIN_ENTER, body);
        }

        [Handles(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER)]
        static void DailyLobby(Session s, Req req)
        {
            req.I32();
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_DAILY_LOBBY_ENTER, new Body().I32((int)ReturnCode.S_SUCCESS));
        }

        [Handles(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_START)]
        static void DailyStart(Session s, Req req)
        {
            req.I32();
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_DAILY_INGAME_START, new Body().I32((int)ReturnCode.S_SUCCESS));
        }

        /// <summary>
        /// A match that reached one of the content's reward conditions (a win) clears it; its first
        /// clear gives that reward's item and the points the records earned. The flag the client
        /// reads is the content's cleared state.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_DAILY_INGAME_END)]
        static void DailyEnd(Session s, Req req)
        {
            int contentTID = req.I32();
            var records = Records(req);
            List<int[]> rewards = Rewards(contentTID);
            int[] reached = Reached(rewards, records);
            if (!cleared.TryGetValue(s.account.id, out HashSet<int> done))
                cleared[s.account.id] = done = new HashSet<int>();
            bool firstClear = reached != null && done.Add(contentTID);
            int total = firstClear ? records.Sum(r => Earned(rewards, r)) : 0;
            if (firstClear)
            {
                s.account.challengePoint += total;
                LobbyReplies.Give(s.account, reached[2], reached[3]);
            }

            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(contentTID).Bool(done.Contains(contentTID))
                .I32(firstClear ? reached[2] : 0).I32(firstClear ? reached[3] : 0).U8(records.Count);
            foreach (var r in records) body.I32(r.type).I32(r.value).I32(firstClear ? Earned(rewards, r) : 0);
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_DAILY_INGAME_END, body);
        }

        [Handles(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER)]
        static void WeeklyLobby(Session s, Req req)
        {
            req.I32();
            int rank = s.state.accounts.Count(a => WeekOf(a).points > WeekOf(s.account).points) + 1;
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_WEEKLY_LOBBY_ENTER, new Body().I32((int)ReturnCode.S_SUCCESS).I32(rank).I32(WeekOf(s.account).reached));
        }

        /// <summary>A match takes a play; the client sets its first count as the plays (less those bought) and its second as the maximum.</summary>
        [Handles(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START)]
        static void WeeklyStart(Session s, Req req)
        {
            req.I32();
            int difficulty = req.I32();
            req.I32();
            Week week = WeekOf(s.account);
            week.started = difficulty;
            week.plays++;
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_START, new Body().I32((int)ReturnCode.S_SUCCESS).I32(week.plays - week.bought).I32(WeeklyPlays()));
        }

        /// <summary>
        /// A play bought for the week (read by GProtocol.OnRecv_A_CHALLENGE_WEEKLY_BUY_PLAY_COUNT): the
        /// content's price (ChallengeContentAttribute's playCountBuyType and playCountBuyPrice) is paid
        /// from the account, too little money refused; the plays counted (less those bought), the money
        /// type and what is left of it.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_CHALLENGE_WEEKLY_BUY_PLAY_COUNT)]
        static void BuyPlay(Session s, Req req)
        {
            int contentTID = req.I32();
            int[] content = Tables.Rows("ChallengeContentAttribute").First(r => r[0] == contentTID);
            Account a = s.account;
            Week week = WeekOf(a);
            bool paid = a.Money(content[8]) >= content[9];
            Body body = new Body().I32((int)(paid ? ReturnCode.S_SUCCESS : ReturnCode.E_NOT_ENOUGH_MONEY));
            if (paid)
            {
                a.Money(content[8]) -= content[9];
                week.bought++;
                body.I32(week.plays - week.bought).I32(content[8]).I64(a.Money(content[8]));
            }
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_WEEKLY_BUY_PLAY_COUNT, body);
        }

        /// <summary>
        /// A won match (one that reached a reward condition of the content: ChallengeMatchReward) at
        /// the reached difficulty opens the next; within the week's plays that earn points, the
        /// points its records earned go to the week and the account, and the reward reached is given.
        /// </summary>
        [Handles(PROTOCOL_TYPE.R_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END)]
        static void WeeklyEnd(Session s, Req req)
        {
            int contentTID = req.I32();
            var records = Records(req);
            Week week = WeekOf(s.account);
            List<int[]> rewards = Rewards(contentTID);
            int[] reached = Reached(rewards, records);
            bool earns = week.plays <= WeeklyPlays();
            int total = earns ? records.Sum(r => Earned(rewards, r)) : 0;
            if (reached != null && week.started == week.reached) week.reached++;
            week.points += total;
            s.account.challengePoint += total;
            if (reached != null && earns) LobbyReplies.Give(s.account, reached[2], reached[3]);

            int[] reward = reached != null && earns ? reached : new int[4];
            // The achievement: the week's kind of record and what the match recorded of it.
            Body body = new Body().I32((int)ReturnCode.S_SUCCESS).I32(week.reached).I32(contentTID)
                .I32(Kind()).I32(records.Where(r => r.type == Kind()).Sum(r => r.value)).I32(reward[2]).I32(reward[3]).U8(records.Count);
            foreach (var r in records) body.I32(r.type).I32(r.value).I32(earns ? Earned(rewards, r) : 0);
            s.Send(PROTOCOL_TYPE.A_CHALLENGE_TIE_BREAK_WEEKLY_INGAME_END, body);
        }
    }
}
