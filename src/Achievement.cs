using System.Collections.Generic;

/// <summary>
/// The achievement board: root categories hold branch categories (AchievementCategory), a branch
/// holds one item a group of steps (Achievement), each at the step the account works on now. The
/// server sends, by group, the steps rewarded and the count reached.
/// </summary>
public class Achievement
{
    public class ItemPacket
    {
        public int achievementGroup;
        public int rewardStep;
        public int clearCount;
    }

    public class RewardSerialize
    {
        public class AchievementInfo
        {
            public int group;
            public int step;
        }
        public List<AchievementInfo> lstAchievementInfo;
    }

    public class RewardPacket
    {
        public class AchievementInfo
        {
            public int group;
            public int step;
        }
        public class RewardInfo
        {
            public int rewardItemTID;
            public int rewardItemCount;
        }
        public List<AchievementInfo> lstAchievementInfo;
        public List<RewardInfo> lstRewardInfo;
    }

    public class Item
    {
        public AchievementTBLData tblData { get; private set; }
        public MissionItem.State state { get; private set; }
        public long clearCount { get; private set; }
        public List<Item> lstSubItem { get; internal set; }
        public List<ItemUnitEx> lstReward { get; private set; }

        public Item(AchievementTBLData tblData, long clearCount, int rewardStep)
        {
            Set(tblData, clearCount, rewardStep);
        }

        /// <summary> The item at that step and count (the board built again keeps its items, so one held, an alarm's, stays the board's). </summary>
        internal void Set(AchievementTBLData tblData, long clearCount, int rewardStep)
        {
            this.tblData = tblData;
            this.clearCount = clearCount;
            if (tblData.step <= rewardStep)
                state = MissionItem.State.CompleteLock;
            else if (clearCount >= tblData.countMax)
                state = MissionItem.State.Clear;
            else
                state = 0 < clearCount ? MissionItem.State.Unlock : MissionItem.State.Lock;

            lstReward = new List<ItemUnitEx>();
            AchievementRewardTBLData reward = AchievementRewardTBL.GetData(tblData.rewardTID);
            if (null != reward && null != reward.lstRewardDatas)
            {
                foreach (AchievementRewardTBLData.RewardData r in reward.lstRewardDatas)
                    lstReward.Add(new ItemUnitEx(r.rewardItemTID, r.rewardCount));
            }
        }

        public int step { get { return tblData.step; } }
        public string title { get { return StringTBL.GetString(tblData.titleID); } }
        public string description { get { return StringTBL.GetString(tblData.detailStringID); } }
        public long maxCount { get { return tblData.countMax; } }
        public long currentCountClampMax { get { return System.Math.Min(clearCount, maxCount); } }
        public int percentage { get { return 0 >= maxCount ? 0 : (int)(currentCountClampMax * 100 / maxCount); } }
        public int moveSceneTID { get { return tblData.linkType; } }

        /// <summary> Taken as rewarded while its reward is asked for. </summary>
        public void CompleteLock()
        {
            state = MissionItem.State.CompleteLock;
        }
    }

    public class Branch
    {
        public AchievementCategoryTBLData tblData;
        public List<Item> lstItem = new List<Item>();
        public string title { get { return StringTBL.GetString(tblData.titleID); } }

        public bool IsExistsAchivements(MissionItem.State state)
        {
            return lstItem.Exists(x => x.state == state);
        }
    }

    public class Root
    {
        public AchievementCategoryTBLData tblData;
        public List<Branch> lstBranch = new List<Branch>();
        public string title { get { return StringTBL.GetString(tblData.titleID); } }

        public List<int> GetBranchIndexsWithExistsAchivements(MissionItem.State state)
        {
            var indexs = new List<int>();
            for (int i = 0; i < lstBranch.Count; i++)
            {
                if (lstBranch[i].IsExistsAchivements(state))
                    indexs.Add(i);
            }
            return indexs;
        }
    }

    /// <summary> By group: the last step rewarded and the count reached. </summary>
    readonly Dictionary<int, ItemPacket> progress = new Dictionary<int, ItemPacket>();

    /// <summary> By group: its item on the board, kept from one build to the next. </summary>
    readonly Dictionary<int, Item> itemByGroup = new Dictionary<int, Item>();

    public List<Root> lstRoot { get; private set; }

    /// <summary> The board from the tables at once (made after they load), no progress known yet. </summary>
    public Achievement()
    {
        Build();
    }

    public void SetItems(List<ItemPacket> lstItemPacket)
    {
        foreach (ItemPacket packet in lstItemPacket)
            progress[packet.achievementGroup] = packet;
        Build();
    }

    /// <summary> The rewarded steps move their groups on to the next step. </summary>
    public void CompleteAchievement(RewardPacket rewardPacket)
    {
        foreach (RewardPacket.AchievementInfo info in rewardPacket.lstAchievementInfo)
        {
            ItemPacket packet;
            if (!progress.TryGetValue(info.group, out packet))
                progress[info.group] = packet = new ItemPacket { achievementGroup = info.group };
            packet.rewardStep = System.Math.Max(packet.rewardStep, info.step);
        }
        Build();
    }

    /// <summary> Builds the board from the tables: in each branch, one item a group, at its first step not rewarded (the last when all are). </summary>
    void Build()
    {
        lstRoot = new List<Root>();
        AchievementCategoryTBL categories = Singleton<AchievementCategoryTBL>.Inst;
        List<AchievementTBLData> rows = Singleton<AchievementTBL>.Inst.lst;
        foreach (AchievementCategoryTBLData rootData in categories.lstRootCategory)
        {
            var root = new Root { tblData = rootData };
            foreach (AchievementCategoryTBLData branchData in categories.lstBranchCategory.FindAll(x => x.parentTID == rootData.TID))
            {
                var branch = new Branch { tblData = branchData };
                var groups = new List<int>();
                foreach (AchievementTBLData row in rows)
                {
                    if (row.subCategoryTID == branchData.TID && !groups.Contains(row.group))
                        groups.Add(row.group);
                }
                foreach (int group in groups)
                {
                    ItemPacket packet;
                    progress.TryGetValue(group, out packet);
                    int rewardStep = null == packet ? 0 : packet.rewardStep;
                    long count = null == packet ? 0 : packet.clearCount;
                    List<AchievementTBLData> steps = rows.FindAll(x => x.subCategoryTID == branchData.TID && x.group == group);
                    steps.Sort((l, r) => l.step.CompareTo(r.step));
                    AchievementTBLData current = steps.Find(x => x.step > rewardStep) ?? steps[steps.Count - 1];
                    Item item;
                    if (itemByGroup.TryGetValue(group, out item))
                        item.Set(current, count, rewardStep);
                    else
                        itemByGroup[group] = item = new Item(current, count, rewardStep);
                    item.lstSubItem = steps.FindAll(x => x != current).ConvertAll(x => new Item(x, count, rewardStep));
                    branch.lstItem.Add(item);
                }
                root.lstBranch.Add(branch);
            }
            lstRoot.Add(root);
        }
    }

    IEnumerable<Item> items
    {
        get
        {
            foreach (Root root in lstRoot)
                foreach (Branch branch in root.lstBranch)
                    foreach (Item item in branch.lstItem)
                        yield return item;
        }
    }

    /// <summary> The board's item of that group holding that step: at that step, or with it among its group's other steps (the row the board shows). </summary>
    public Item FindItem(int group, int step)
    {
        foreach (Item item in items)
        {
            if (item.tblData.group == group && (item.step == step || item.lstSubItem.Exists(x => x.step == step)))
                return item;
        }
        return null;
    }

    /// <summary> Items on the board, those whose reward waits (bronze) and those all done (platinum). </summary>
    public void GetItemCount(out int currentCount, out int bronzeCount, out int platinumCount)
    {
        currentCount = bronzeCount = platinumCount = 0;
        foreach (Item item in items)
        {
            currentCount++;
            if (MissionItem.State.Clear == item.state) bronzeCount++;
            if (MissionItem.State.CompleteLock == item.state) platinumCount++;
        }
    }
}
