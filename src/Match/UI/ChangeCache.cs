/*
 * Holds the shared state of one substitution screen: the chosen outgoing (src) and incoming (dst)
 * player, pause flags and a control flag. It also offers shortcut properties that read the current
 * game, change manager and teams from Instance.gameMgr on every access. The list and compare UIs
 * read this shared object instead of keeping their own selection.
 */
using Match;

namespace Match.UI
{
    public class ChangeCache
    {
        public PlayerChangeData     srcData;
        public PlayerChangeData     dstData;

        public bool                 isMyPause;
        public bool                 isOtherPause;

        public bool                 isControl;

        public ChangeCache()
        {
            srcData = null;
            dstData = null;

            // A new cache starts with control enabled and with neither side chosen.
            isControl = true;
        }

        // 상대 팀만 일시정지인 경우 true
        public bool isWait { get { return !isMyPause && isOtherPause; } }

        // 교체선수가 유효한 경우 true.
        public bool isSrcValid { get { return !(srcData == null || srcData.player == null); } }
        public bool isDstValid { get { return !(dstData == null || dstData.player == null); } }

        // 맞교체 가능한 경우 true.
        public bool isChangeable { get { return isSrcValid && isDstValid; } }

        // Manager.
        public GameManager gameMgr { get { return Instance.gameMgr; } }
        /// <summary>
        /// This is evaluated on each access, so it follows the live game state rather than a stored
        /// snapshot.
        /// </summary>
        public ChangeManager changeMgr { get { return gameMgr.gameAct.change.manager; } }

        // team.
        public bool isOffense { get { return offenseTeam.isMyTeam; } }
        public Team offenseTeam { get { return gameMgr.attackTeam; } }
        public Team defenseTeam { get { return gameMgr.defenseTeam; } }

        /// <summary>
        /// My team is whichever side isOffense says is mine.
        /// </summary>
        public Team myTeam { get { return isOffense ? offenseTeam : defenseTeam; } }

        public void Reset()
        {
            // The first main player becomes the src and the dst is cleared, so mainPlayers must
            // not be empty.
            srcData = changeMgr.mainPlayers[0];
            dstData = null;
        }
    }
}
