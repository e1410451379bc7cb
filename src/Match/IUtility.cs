/*
 * Holds a single GameManager in a protected static field that every instance and subclass of
 * IUtility shares; it stays null until SetGameManager is called.
 */
namespace Match
{
    public class IUtility
    {
        //================================================================
        // 변수
        //================================================================
        protected static GameManager gameMgr = null;

        //================================================================
        // 생성자
        //================================================================
        public IUtility()
        {
        }

        //================================================================
        // 함수
        //================================================================
        public static void SetGameManager(GameManager gm)
        {
            // Replaces any earlier manager for all users at once; passing null clears it.
            gameMgr = gm;
        }
    }
}
