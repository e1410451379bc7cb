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
        /// ahead of the rest. Both items are ranked, so entries of equal rank compare as 0.
        /// </summary>
        public static int SortDefense(ChangeInfo left, ChangeInfo right)
        {
            int l = left.inPlayer.actorPosition == E_PLAYER_POSITION.ePP_P ? 0 : (left.changeType == ChangeType.PlayerChange ? 1 : 2);
            int r = right.inPlayer.actorPosition == E_PLAYER_POSITION.ePP_P ? 0 : (right.changeType == ChangeType.PlayerChange ? 1 : 2);

            return l.CompareTo(r);
        }

        /// <summary>
        /// Puts an entry whose incoming player is at the batter position first. Both items are
        /// checked, but the order of two such entries is not stable.
        /// </summary>
        public static int SortOffense(ChangeInfo left, ChangeInfo right)
        {
            int l = left.inPlayer.actorPosition == E_PLAYER_POSITION.ePP_BATTER ? 0 : 1;
            int r = right.inPlayer.actorPosition == E_PLAYER_POSITION.ePP_BATTER ? 0 : 1;

            return l.CompareTo(r);
        }

        public enum ChangeType
        {
            None,               //기본
            PlayerChange,       //선수교체
            PositionChange,     //수비변경
        }
    }
}
