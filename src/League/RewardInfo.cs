/*
 * Pairs an expected-reward estimate with the rewards actually provided, creating both once so
 * holders can keep the references, and clears both together.
 */
using Manage;

using LeagueSeason;
using League;

namespace League
{
    public class RewardInfo
    {
        public ExpectedRewardInfo expectedRewardInfo { get; private set; }
        public ProvidedRewardInfo providedRewardInfo { get; private set; }

        public RewardInfo()
        {
            expectedRewardInfo = new ExpectedRewardInfo();
            providedRewardInfo = new ProvidedRewardInfo();
        }

        public void Clear()
        {
            expectedRewardInfo.Clear();
            providedRewardInfo.Clear();
        }
    }
}
