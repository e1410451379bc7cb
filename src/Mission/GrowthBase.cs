namespace Mission
{
    /// <summary>
    /// One growth mission of a season (a MissionGrow row) with the account's progress on it.
    /// </summary>
    public class GrowthBase
    {
        public GrowthBase(MissionGrowData mission)
        {
            this.mission = mission;
            state = GrowthState.Lock;
        }

        public MissionGrowData mission { get; private set; }
        public MissionRewardData reward { get { return MissionRewardTBL.GetData(mission.rewardTID); } }

        public int tID { get { return mission.tID; } }
        public int orderBy { get { return mission.orderBy; } }
        public int maxCount { get { return mission.count; } }

        public int count { get; set; }
        /// <summary> Done and its reward taken, as the server says. </summary>
        public bool isDone { get; set; }
        public GrowthState state { get; set; }
    }
}
