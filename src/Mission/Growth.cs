using System.Collections.Generic;

namespace Mission
{
    /// <summary>
    /// The growth missions of each season, done one after another in their order: those done are
    /// Complete, the first one not done is Doing (Reward once its count is reached), the rest Lock.
    /// </summary>
    public class Growth
    {
        readonly Dictionary<int, List<GrowthBase>> seasons = new Dictionary<int, List<GrowthBase>>();

        List<GrowthBase> GetSeason(int seasonTID)
        {
            List<GrowthBase> list;
            if (!seasons.TryGetValue(seasonTID, out list))
            {
                list = new List<GrowthBase>();
                List<MissionGrowData> rows = MissionGrowTBL.GetList(seasonTID);
                if (null != rows)
                {
                    foreach (MissionGrowData row in rows)
                        list.Add(new GrowthBase(row));
                }
                list.Sort((l, r) => l.orderBy.CompareTo(r.orderBy));
                seasons.Add(seasonTID, list);
            }
            return list;
        }

        public GrowthBase Find(int seasonTID, int tID)
        {
            return GetSeason(seasonTID).Find(x => x.tID == tID);
        }

        public void Set(int seasonTID, int tID, int count, bool isDone)
        {
            GrowthBase mission = Find(seasonTID, tID);
            if (null == mission)
                return;

            mission.count = count;
            mission.isDone = isDone;

            bool isAhead = false;
            foreach (GrowthBase m in GetSeason(seasonTID))
            {
                if (m.isDone)
                    m.state = GrowthState.Complete;
                else if (isAhead)
                    m.state = GrowthState.Lock;
                else
                {
                    m.state = (0 < m.maxCount && m.count >= m.maxCount) ? GrowthState.Reward : GrowthState.Doing;
                    isAhead = true;
                }
            }
        }

        /// <summary> The mission being done (or waiting for its reward); null when all are done or none has started. </summary>
        public GrowthBase GetDoing(int seasonTID)
        {
            return GetSeason(seasonTID).Find(x => GrowthState.Doing == x.state || GrowthState.Reward == x.state);
        }

        /// <summary> How many of the season's missions are done. </summary>
        public int GetDoingNo(int seasonTID)
        {
            return GetSeason(seasonTID).FindAll(x => GrowthState.Complete == x.state).Count;
        }

        public List<GrowthBase> GetMissions_Copy(int seasonTID)
        {
            return new List<GrowthBase>(GetSeason(seasonTID));
        }
    }
}
