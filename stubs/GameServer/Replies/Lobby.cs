// Replies of the lobby's screens (J3..J10): the daily missions (R_MISSION_DAILY_INFO,
// R_MISSION_DAILY_RECV_REWARD), read by Net.GProtocol.OnRecv_A_MISSION_DAILY_*. Each account's
// missions are kept here, seeded on its first request.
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

    static class LobbyReplies
    {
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
            var b = new Body().I32((int)ReturnCode.S_SUCCESS).I32(SecondsToMidnight()).U8(UserLevel).U8(list.Count);
            foreach (DailyMissionState m in list)
                b.U8(m.slot).I32(m.missionTID).I32(m.count).I32(m.goal).Bool(m.ready);
            s.Send(PROTOCOL_TYPE.A_MISSION_DAILY_INFO, b);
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
        }

        /// <summary> Money items (ItemTBL: 1 gold, 2 cash, 4 mileage) go to the account's money, others to its items. </summary>
        static void Give(Account a, int itemTID, long count)
        {
            switch (itemTID)
            {
                case 1: a.gold += count; break;
                case 2: a.cash += count; break;
                case 4: a.mileage += count; break;
                default: a.items[itemTID] = (a.items.TryGetValue(itemTID, out long had) ? had : 0) + count; break;
            }
        }

        static int SecondsToMidnight() => (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
    }
}
