// Stands in for the game server's part of the in-game missions (J12, J20): the missions that a played
// club game cleared, told at its end by the result's mission box (N_MISSION_OUTBREAK_REWARD, written by
// Net.GProtocol.OnSend_N_MISSION_OUTBREAK_REWARD: a count, then each mission's tID), are paid their
// MissionGamePlay row's reward (a MissionReward row, as the growth missions' rewards are). A notice:
// nothing is sent back.
using System.Linq;
using Net;

namespace GameServer
{
    static class InGameMissionReplies
    {
        [Handles(PROTOCOL_TYPE.N_MISSION_OUTBREAK_REWARD)]
        static void Reward(Session s, Req req)
        {
            for (int n = req.Byte(); n > 0; n--)
            {
                int tID = req.I32();
                // #tID modeType inning group difficulty desc type count givePercent rewardTID
                int[] mission = Tables.Rows("MissionGamePlay").FirstOrDefault(r => r[0] == tID);
                if (mission != null) GrowthReplies.Pay(s.account, mission[9]);
            }
        }
    }
}
