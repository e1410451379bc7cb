using System.Collections.Generic;

/// <summary>
/// Today's daily missions as the server last sent them (A_MISSION_DAILY_INFO): one item a slot,
/// the time until they are renewed, and what the next reset of the list costs (MissionDailyChange).
/// </summary>
public class DailyMission
{
    public class Item
    {
        public enum State
        {
            OnGoing,
            EligibleReward,
            Completed,
        }

        public int uiSlotNum { get; private set; }
        public int missionTID { get; private set; }
        public int taskCount { get; private set; }
        public int maxTaskCount { get; private set; }
        public bool isReadyReward { get; private set; }

        public State missionState { get; private set; }
        /// <summary> Percent of the task done, 0..100. </summary>
        public int progress { get; private set; }
        public DailyMissionTBLData missionTBLData { get; private set; }
        public DailyMissionRewardTBLData rewardTBLData { get; private set; }
        /// <summary> The reward items of the mission's reward row that name an item. </summary>
        public int rewardCount { get; private set; }

        public Item(int uiSlotNum, int missionTID, int taskCount, int maxTaskCount, bool isReadyReward)
        {
            this.uiSlotNum = uiSlotNum;
            this.missionTID = missionTID;
            this.taskCount = taskCount;
            this.maxTaskCount = maxTaskCount;
            this.isReadyReward = isReadyReward;
            Apply();
        }

        /// <summary> Reads the mission's rows and works out its state and progress. </summary>
        public void Apply()
        {
            missionTBLData = MissionDailyTBL.GetData(missionTID);
            rewardTBLData = MissionDailyRewardTBL.GetData(missionTID);

            rewardCount = 0;
            if (null != rewardTBLData)
            {
                foreach (DailyMissionRewardTBLData.RewardItem reward in rewardTBLData.rewardItemList)
                {
                    if (0 < reward.itemTID)
                        rewardCount++;
                }
            }

            progress = (0 >= maxTaskCount) ? 0 : System.Math.Min(100, taskCount * 100 / maxTaskCount);

            if (isReadyReward)
                missionState = State.EligibleReward;
            else if (0 < maxTaskCount && taskCount >= maxTaskCount)
                missionState = State.Completed;
            else
                missionState = State.OnGoing;
        }
    }

    /// <summary> What the next reset of the list costs. </summary>
    public class ResetInfo
    {
        public int resetCount;
        public MoneyType moneyType;
        public long useGold, useCash, useMileage;
    }

    readonly List<Item> missions = new List<Item>();
    System.DateTime renewTime = System.DateTime.MinValue;

    public int userLevel { get; private set; }
    public List<Item> sortMissionList { get; private set; }
    public ResetInfo missionResetInfo { get; private set; }

    public DailyMission()
    {
        sortMissionList = new List<Item>();
        missionResetInfo = new ResetInfo();
    }

    public bool isTodayExpire { get { return System.DateTime.Now >= renewTime; } }

    /// <summary> Starts a new list: the missions are renewed in nextTimeInterval seconds. </summary>
    public void SetDailyMissionInfo(int nextTimeInterval, int missionCount, int userLevel)
    {
        this.userLevel = userLevel;
        missions.Clear();
        renewTime = System.DateTime.Now.AddSeconds(nextTimeInterval);
    }

    public void AddMission(int uiSlotNum, int missionTID, int taskCount, int maxTaskCount, bool isReadyReward)
    {
        missions.Add(new Item(uiSlotNum, missionTID, taskCount, maxTaskCount, isReadyReward));
    }

    /// <summary>
    /// Re-reads every mission, orders them (rewards waiting first, then those going on, then the
    /// finished ones; by slot within each) and works out the next reset's price.
    /// </summary>
    public void Refresh()
    {
        foreach (Item item in missions)
            item.Apply();

        sortMissionList = new List<Item>(missions);
        sortMissionList.Sort((l, r) =>
        {
            int byState = Rank(l.missionState).CompareTo(Rank(r.missionState));
            return 0 != byState ? byState : l.uiSlotNum.CompareTo(r.uiSlotNum);
        });

        DailyMissionChangeTBLData change = MissionDailyChangeTBL.GetData(missionResetInfo.resetCount + 1);
        missionResetInfo.moneyType = null == change ? MoneyType.Gold : (MoneyType)change.moneyType;
        long price = null == change ? 0 : change.itemCount;
        missionResetInfo.useGold = MoneyType.Gold == missionResetInfo.moneyType ? price : 0;
        missionResetInfo.useCash = MoneyType.Cash == missionResetInfo.moneyType ? price : 0;
        missionResetInfo.useMileage = MoneyType.Mileage == missionResetInfo.moneyType ? price : 0;
    }

    static int Rank(Item.State state)
    {
        switch (state)
        {
            case Item.State.EligibleReward: return 0;
            case Item.State.OnGoing: return 1;
            default: return 2;
        }
    }

    public Item FindMissionBaseFromSlotNum(int uiSlotNum)
    {
        return missions.Find(x => x.uiSlotNum == uiSlotNum);
    }

    public Item FindMissionBaseFromTID(int missionTID)
    {
        return missions.Find(x => x.missionTID == missionTID);
    }

    public List<int> eligibleRewardSlotNumberList
    {
        get
        {
            var list = new List<int>();
            foreach (Item item in missions)
            {
                if (Item.State.EligibleReward == item.missionState)
                    list.Add(item.uiSlotNum);
            }
            return list;
        }
    }

    public bool isRemainReceiveReward { get { return missions.Exists(x => Item.State.EligibleReward == x.missionState); } }

    int freeResetCount { get { return Singleton<MissionDailyChangeTBL>.Inst.freeResetCount; } }
    int chargeResetCount { get { return Singleton<MissionDailyChangeTBL>.Inst.chargeResetCount; } }

    public int totalRemainReset { get { return System.Math.Max(0, freeResetCount + chargeResetCount - missionResetInfo.resetCount); } }

    /// <summary> Free resets left while there are any, else the paid ones left. </summary>
    public int currentRemainReset
    {
        get { return isAbleFreeReset ? freeResetCount - missionResetInfo.resetCount : totalRemainReset; }
    }

    public bool isAbleFreeReset { get { return missionResetInfo.resetCount < freeResetCount; } }
    public bool isAbleReset { get { return 0 < totalRemainReset; } }
}
