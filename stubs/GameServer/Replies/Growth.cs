// Replies of the growth missions (J9): the account's missions sent after its login (E_LOAD_MISSION_GROW,
// read by Net.GProtocol.OnRecv_E_LOAD_MISSION_GROW), each step taken on one (E_PROGRESS_MISSION_GROW)
// and the reward of a season's mission done (R_MISSION_GROW_REWARD, read by OnRecv_A_MISSION_GROW_REWARD).
// The missions are the client's MissionGrow rows, done one after another within a season: a row's
// type is what the server counts (GrowthKind), its count how many, its rewardTID its MissionReward row.
// A mission is cleared when its reward is taken.
using System.Collections.Generic;
using System.Linq;
using Net;

namespace GameServer
{
    /// <summary> What a growth mission counts (MissionGrow's type column). </summary>
    public enum GrowthKind
    {
        DailyReward = 1,        // a daily mission's reward received
        AchievementReward = 2,  // an achievement step's reward received
        EmblemEquip = 3,        // an emblem equipped
    }

    /// <summary> One growth mission of an account: its row and how far it is. </summary>
    public class GrowthState
    {
        public int seasonTID, tID, orderBy, kind, goal, rewardTID, count;
        public bool cleared;
    }

    static class GrowthReplies
    {
        static readonly Dictionary<Account, List<GrowthState>> growth = new Dictionary<Account, List<GrowthState>>();

        /// <summary> The account's missions, from the MissionGrow rows, in their order; none started. </summary>
        public static List<GrowthState> Missions(Account a)
        {
            if (!growth.TryGetValue(a, out List<GrowthState> list))
            {
                // #tID seasonTID orderBy titleID descID type typeValue count rewardTID sceneType
                list = Tables.Rows("MissionGrow")
                    .Select(r => new GrowthState { tID = r[0], seasonTID = r[1], orderBy = r[2], kind = r[5], goal = r[7], rewardTID = r[8] })
                    .OrderBy(m => m.seasonTID).ThenBy(m => m.orderBy).ToList();
                growth[a] = list;
            }
            return list;
        }

        /// <summary> The season's mission being done: its first not cleared. </summary>
        static GrowthState Current(Account a, int seasonTID) => Missions(a).FirstOrDefault(m => m.seasonTID == seasonTID && !m.cleared);

        static Body Write(Body b, GrowthState m) => b.I32(m.seasonTID).I32(m.tID).I32(m.count).Bool(m.cleared).Bool(m.cleared);

        /// <summary> The E_LOAD_MISSION_GROW event that follows a login. </summary>
        public static Body Load(Account a)
        {
            List<GrowthState> list = Missions(a);
            var b = new Body().U8(list.Count);
            foreach (GrowthState m in list) Write(b, m);
            return b;
        }

        /// <summary> n more of a kind: each season's mission being done, if it counts that kind, goes on (up to its count) and is told. </summary>
        public static void Count(Session s, GrowthKind kind, int n)
        {
            if (n <= 0) return;
            foreach (int season in Missions(s.account).Select(m => m.seasonTID).Distinct().ToList())
            {
                GrowthState m = Current(s.account, season);
                if (m == null || m.kind != (int)kind || m.count >= m.goal) continue;
                m.count = System.Math.Min(m.goal, m.count + n);
                s.Send(PROTOCOL_TYPE.E_PROGRESS_MISSION_GROW, Write(new Body(), m));
            }
        }

        /// <summary> The season's mission being done, once its count is reached, is cleared and pays its MissionReward row (money and account exp). </summary>
        [Handles(PROTOCOL_TYPE.R_MISSION_GROW_REWARD)]
        static void Reward(Session s, Req req)
        {
            Account a = s.account;
            GrowthState m = Current(a, req.I32());
            int[] reward = null;
            if (m == null || m.count < m.goal || (reward = Pay(a, m.rewardTID)) == null)
            {
                s.Send(PROTOCOL_TYPE.A_MISSION_GROW_REWARD, new Body().I32((int)ReturnCode.E_STRING_INVAILED));
                return;
            }
            m.cleared = true;
            int itemTID = reward[1], itemCount = reward[2];
            long exp = reward[3] > 0 ? reward[4] : 0;
            bool money = itemTID == 1 || itemTID == 2 || itemTID == 4;
            s.Send(PROTOCOL_TYPE.A_MISSION_GROW_REWARD, new Body().I32((int)ReturnCode.S_SUCCESS)
                .I32(m.tID).I32(m.seasonTID).I32(m.tID).I32(m.count).Bool(true).Bool(true).I64(exp)
                .I64(itemTID == 1 ? itemCount : 0).I64(itemTID == 2 ? itemCount : 0).I64(itemTID == 4 ? itemCount : 0)
                .I64(a.exp).I64(a.gold).I64(a.cash).I64(a.mileage)
                .I32(money ? 0 : itemTID).I32(money ? 0 : itemCount));
        }

        /// <summary> A mission's reward paid: its MissionReward row's money or item, and account exp; the row, or null when there is none. </summary>
        internal static int[] Pay(Account a, int rewardTID)
        {
            // #tID itemTID itemCount expType expValue
            int[] reward = Tables.Rows("MissionReward").FirstOrDefault(r => r[0] == rewardTID);
            if (reward == null) return null;
            LobbyReplies.AddExp(a, reward[3] > 0 ? reward[4] : 0);
            LobbyReplies.Give(a, reward[1], reward[2]);
            return reward;
        }
    }
}
