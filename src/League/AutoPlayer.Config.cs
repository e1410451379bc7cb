/*
 * Serializable settings for one auto-play run, editable in the Unity inspector through
 * LeagueAutoTool. delayTicks is in milliseconds, and setting isPlayHRDerby or isPlayAllStar makes
 * IsBreak stop at those events.
 */
namespace League
{
    namespace Auto
    {
        [System.Serializable]
        public class Config
        {
            public bool matchResult = false;
            public LeagueSeason.SeriesType seriesType = LeagueSeason.SeriesType.PennantRace;
            public int maxPlayCount = 2;
            public long delayTicks = 500;
            public float timeScale = 3.0f;
            public float resultViewTime = 2.0f;
            public bool isNextRound = true;
            public bool isPlayHRDerby = true;
            public bool isPlayAllStar = true;
        }
    }
}
