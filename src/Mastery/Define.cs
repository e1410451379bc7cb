/*
 * Holds the mastery tooltip timing constants and the plain data holders that carry mastery info,
 * level-up results and reset results between callers.
 */
namespace Mastery
{
    public class Define
    {
        //숙력도 툴팁이 나타나는 기준 타임.
        public const float MASTERY_DESCRIPTION_TOOLTIP_POP_TIME = 0.3f;
        //숙력도 툴팁이 나타나기 전까지의 딜레이.
        public const float MASTERY_DESCRIPTION_TOOLTIP_POP_DELAY = 0.1f;
    }
}

namespace Mastery
{
    public class InfoCacheData
    {
        /// <summary>
        /// MasteryManager.CacheMasteryInfo reads slots 0, 1 and 2 as the MyClub, League and
        /// Roleplaying remaining points, so it needs at least three entries.
        /// </summary>
        public int[] arr_masteryPoint;
        public int myclubPoint;
        public int leaguePoint;
        public int upbringingPoint;

        public System.Collections.Generic.List<UserMasterySkillCustomKey> lstSkillCustomKey;
    }
}

namespace Mastery
{
    public class LevelupCacheData
    {
        public int masteryTID;
        public int nextMasteryLevel;
        public int[] arr_masteryPoint;
    }
}

namespace Mastery
{
    public class ResetCacheData
    {
        public int page;
        public int point;
        public MoneyType costType;
        public long costValue;
    }
}
