/*
 * Holds the daily challenge entries and tracks which of them is active. Initialize adds one
 * DailyBase per Mode.Daily record returned by Challenge.Utility and leaves no entry active.
 * SetDailyContent then picks the active entry by tID, and Set attaches per-entry progress
 * (DailyContentInfo) to the matching entry. The rest of the source declares small value types for
 * challenge state: main menu info, weekly rank, weekly schedule, achievement and play-count
 * progress, and weekly rewards.
 */
using UnityEngine;


namespace Challenge
{
    public class DailyBase : ContentBase
    {
        /// <summary>
        /// Stays default (contentTID 0, no reward received) until Set is called.
        /// </summary>
        public DailyContentInfo info { get; private set; }
        public DailyBase(ChallengeContentData contentData) : base(Challenge.Utility.GetContentData(contentData))
        {
        }

        public void Set(DailyContentInfo info)
        {
            this.info = info;
        }
    }

    public class DailyContentList : ContentList<DailyBase>
    {
        public DailyBase activeContent { get; private set; }
        /// <summary>
        /// Returns 0 instead of dereferencing a null activeContent when nothing is active.
        /// </summary>
        public int activeContentTID => (false == isVaild) ? 0 : activeContent.attribute.tID;
        public bool isVaild => (null != activeContent);

        public DailyContentList() : base()
        {
        }

        public override void Initialize()
        {
            var contents = Challenge.Utility.GetContentList(Mode.Daily);
            // With no Mode.Daily records, nothing is added and activeContent keeps its prior
            // value.
            if(null == contents)
            {
                return;
            } 

            foreach(var content in contents)
            {
                Add(new DailyBase(content));
            }

            // 일단 init에서는 기본 active 타겟은 없다
            this.activeContent = null;
        }


        /// <summary>
        /// With the default -1, the search matches only an entry whose tID is -1. Calling with no
        /// argument therefore usually clears the active entry and returns false.
        /// </summary>
        public bool SetDailyContent(int tID = -1)
        {
            // 하루 제한 컨텐츠 타겟을 잡아준다
            DailyBase target = null;
            GetData(tID, out target);
            this.activeContent = target;
            return (null != this.activeContent);
        }

        /// <summary>
        /// Returns false and changes nothing when state.contentTID is not in the list, for example
        /// before Initialize has loaded the entries.
        /// </summary>
        public bool Set(DailyContentInfo state)
        {
            DailyBase data;
            if (false == GetData(state.contentTID, out data))
            {
                return false;
            }

            data.Set(state);
            return true;
        }
    }


    public struct MainMenuInfo
    {
        public int tID;
        public int rank;
        public int achieveValue;

        public MainMenuInfo(int tID, int rank, int achieveValue)
        {
            this.tID = tID;
            this.rank = rank;
            this.achieveValue = achieveValue;
        }

        /// <summary>
        /// Only a positive tID counts as valid, so a default MainMenuInfo with tID 0 is invalid.
        /// </summary>
        public bool isValid => (0 < tID);
    }


	public struct UserInfo
	{
        public int weeklyRank;
        public int weeklyRankValue { get; private set; }

        /// <summary>
        /// UserInfo is a struct, so this changes only the copy it is called on. A value read from a
        /// property or a list must be written back for the change to stick.
        /// </summary>
        public void SetWeeklyRankPoint(int point)
        {
            weeklyRankValue = point;
        }
    }

    public struct WeeklyScheduleState
    {
        public int scheduleID;
        public int achievementKind;
        public ExpireTimer expireTimer;

        public WeeklyScheduleState(int scheduleID, int achievementKind, ExpireTimer expireTimer)
        {
            this.scheduleID = scheduleID;
            this.achievementKind = achievementKind;
            this.expireTimer = expireTimer;
        }
    }

    public struct AchievementState
    {
        public Achievement type;
        public int curr;
        public int max;

        public AchievementState(Achievement type, int curr, int max)
        {
            this.type = type;
            this.curr = curr;
            this.max = max;
        }

        public static AchievementState empty => default(AchievementState);
    }

    /// <summary>
    /// remainPlayCount is max minus current: current 3 and max 5 give 2 plays left, and isAblePlay
    /// is true. The result goes negative when current exceeds max. empty has both at 0, so it
    /// reports that no play is possible.
    /// </summary>
    public struct PlayCountState
    {
        public int current;
        public int max;

        public PlayCountState(int current, int max)
        {
            this.current = current;
            this.max = max;
        }

        /// <summary>
        /// 플레이 가능여부
        /// </summary>
        public bool isAblePlay => current < max;

        /// <summary>
        /// 남은 플레이 회수
        /// </summary>
        public int remainPlayCount => max - current;

        public static PlayCountState empty => default(PlayCountState);
    }

    #region Daily
    public struct DailyContentInfo
    {
        public int contentTID;
        public bool isReciveReward;

        public DailyContentInfo(int contentTID, bool isReciveReward)
        {
            this.contentTID = contentTID;
            this.isReciveReward = isReciveReward;
        }
    }
    #endregion Daily


    #region Weekly
    public struct WeeklyAchievementReward
    {
        public readonly int itemTID;
        public readonly int itemValue;

        public WeeklyAchievementReward(int itemTID, int itemValue)
        {
            this.itemTID = itemTID;
            this.itemValue = itemValue;
        }
    }
    #endregion Weekly
}
