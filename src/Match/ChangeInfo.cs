using UnityEngine;

namespace Match
{
    /// <summary>
    /// Records one substitution: the player coming in, the player going out, and whether it is a
    /// player change or a position change.
    /// </summary>
    public class ChangeInfo
    {
        public ChangeInfo(Player _in, Player _out, ChangeType _type)
        {
            inPlayer = _in;
            outPlayer = _out;
            changeType = _type;
        }

        public Player inPlayer { get; set; }
        public Player outPlayer { get; set; }
        public ChangeType changeType { get; set; }

        /// <summary>
        /// Comparison for List.Sort that puts an incoming pitcher, then any PlayerChange entry,
        /// ahead of the rest. Only the left item is checked, so it never returns 0, even for the
        /// same item.
        /// </summary>
        public static int SortDefense(ChangeInfo left, ChangeInfo right)
        {
            if (left.inPlayer.actorPosition == E_PLAYER_POSITION.ePP_P)
                return -1;
            if(left.changeType == ChangeType.PlayerChange)
                return -1;

            return 1;
        }

        /// <summary>
        /// Puts an entry whose incoming player is at the batter position first. Only the left item
        /// is checked, so the order of two such entries is not stable.
        /// </summary>
        public static int SortOffense(ChangeInfo left, ChangeInfo right)
        {
            if (left.inPlayer.actorPosition == E_PLAYER_POSITION.ePP_BATTER)
                return -1;

            return 1;
        }

        public enum ChangeType
        {
            None,               //기본
            PlayerChange,       //선수교체
            PositionChange,     //수비변경
        }
    }
}
