/*
 * Holds the settings for one match, copied in by DataLoader and read through DataManager. Reset
 * restores the defaults used before each load: first inning 1, last inning Config.gameMaxInning,
 * weather and time ids 1, and designated hitter on. Every other field Reset touches becomes zero,
 * Normal, All or false.
 */
namespace Match
{
    public class SetInfo
    {
        public int gameNo { get; set; }
        public int seasonNo { get; set; }

        public GameLevel gameLevel { get; set; }
        public BallCountRule gameRule { get; set; }
        public PlayStyle playStyle { get; set; }

        public int passInning { get; set; }

        public int stadiumTID { get; set; }
        public int weatherTID { get; set; }
        public int timeTID { get; set; }
        public float temperature { get; set; }
        
        
        public int startInning { get; set; }
        public int endInning { get; set; }
        public InningType startInningType { get; set; }
        public bool isWithDH { get; set; }
        public bool isTieBreaking { get; set; }
        public bool isPlacementMatch { get; set; }
        
        public SetInfo() { }

        public void Reset()
        {
            gameNo = 0;
            seasonNo = 0;

            gameLevel = GameLevel.Normal;
            gameRule = BallCountRule.Normal;
            
            // DataManager's mission setup keys off startInning, so only the values 1, 6 and 9
            // yield missions.
            startInning = 1;
            endInning = Config.gameMaxInning;
            playStyle = PlayStyle.All;
            passInning = 0;

            stadiumTID = 0;
            weatherTID = 1;
            timeTID = 1;
            temperature = 0f;
            isWithDH = true;
            isTieBreaking = false;
            isPlacementMatch = false;
        }
    }
}
