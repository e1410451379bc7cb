/*
 * Runtime state of weekly challenge contents: each WeeklyBase wraps one content row with its
 * achievement, play count and schedule state, and WeeklyContentList holds all weekly rows and
 * tracks the one chosen as active. SetWeeklyContent must be called before the list's Set overloads
 * or derived properties do anything, since they all go through activeContent.
 */
namespace Challenge
{
    public class WeeklyBase : ContentBase
    {
        public WeeklyScheduleState  schedule;
        public AchievementState     my;
        public AchievementState     allUser;
        public PlayCountState       playCount;

        /// <summary>
        /// The base gets a Content built by joining the row with its attribute row.
        /// </summary>
        public WeeklyBase(ChallengeContentData ContentData) :
            base(Utility.GetContentData(ContentData))
        {
            Initialize();
        }

        private void Initialize()
        {
            my = new AchievementState();
            allUser = new AchievementState();
            // The play count starts at 0 used out of the attribute's base count.
            playCount = new PlayCountState(0, attribute.basePlayCount);
            schedule = new WeeklyScheduleState();
        }

        public void Set(AchievementState state)
        {
            // States of any other achievement type are ignored.
            switch (state.type)
            {
                case Achievement.My: my = state; break;
                case Achievement.AllUser: allUser = state; break;
            }
        }

        public void Set(PlayCountState state) { playCount = state; }
        public void Set(WeeklyScheduleState state) { schedule = state; }
    }

    public class WeeklyContentList : ContentList<WeeklyBase>
    {
        public WeeklyBase activeContent { get; private set; }
        /// <summary>
        /// Each derived property returns 0 while no content is active.
        /// </summary>
        public int scheduleID { get { return isVaild ? activeContent.schedule.scheduleID : 0; } }
        public int activeContentTID { get { return isVaild ? activeContent.attribute.tID : 0; } }
        public int achievementKind { get { return isVaild ? activeContent.schedule.achievementKind : 0; } }
        public bool isVaild { get { return activeContent != null; } }

        public override void Initialize()
        {
            // A null table result leaves the list empty; otherwise one WeeklyBase is added per
            // weekly row.
            var contentDatas = Utility.GetContentList(Mode.Weekly);
            if (contentDatas == null)
            {
                return;
            }

            foreach (var v in contentDatas)
            {
                Add(new WeeklyBase(v));
            }
        }

        public bool SetWeeklyContent(int tID)
        {
            WeeklyBase weekly = null;

            // An unknown tID returns false and keeps the previous active content.
            if (false == GetData(tID, out weekly))
            {
                return false;
            }

            activeContent = weekly;
            return activeContent != null;
        }

        /// <summary>
        /// Each Set overload forwards to the active content and returns false when none is active,
        /// dropping the state.
        /// </summary>
        public bool Set(WeeklyScheduleState state)
        {
            if (isVaild == false)
                return false;

            activeContent.Set(state);

            return true;
        }

        public bool Set(AchievementState state)
        {
            if (isVaild == false)
                return false;

            activeContent.Set(state);

            return true;
        }

        public bool Set(PlayCountState state)
        {
            if (isVaild == false)
                return false;

            activeContent.Set(state);

            return true;
        }
    }
}
