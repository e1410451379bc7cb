/*
 * Holds one object for each mission kind, all made in the constructor, and passes growth mission
 * calls on to Growth by season TID and mission TID.
 */
using Mission;

/// <summary>
/// The account's missions, one part a kind: the daily missions, the growth missions and the
/// achievements.
/// </summary>
public class MissionManager : Singleton<MissionManager>
{
    public DailyMission dailyMission { get; private set; }
    public Growth gorwthMission { get; private set; }
    public Achievement achievement { get; private set; }

    public MissionManager()
    {
        dailyMission = new DailyMission();
        gorwthMission = new Growth();
        achievement = new Achievement();
    }

    public void Setting_Growth(int seasonTID, int tID, int count, bool isDone)
    {
        gorwthMission.Set(seasonTID, tID, count, isDone);
    }

    /// <summary>
    /// Growth gives Reward only to a season's first mission not yet done, once its count reaches
    /// its target. An unknown TID gives false.
    /// </summary>
    public bool IsRewardGrowth(int seasonTID, int tID)
    {
        GrowthBase mission = gorwthMission.Find(seasonTID, tID);
        return null != mission && GrowthState.Reward == mission.state;
    }

    public GrowthBase GetGrowthDoing(int seasonTID)
    {
        return gorwthMission.GetDoing(seasonTID);
    }
}
