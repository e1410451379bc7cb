using AxisUtility;
using TcpProtocol.MyClub;

namespace MyClub
{
    /// <summary>
    /// The point kinds begin at 1 after None = 0, so an array indexed by this enum has slot 0 left
    /// unused.
    /// </summary>
    public enum GameMvpPointType
    {
        None = 0,

        /// <summary>
        /// 승리 point
        /// </summary>
        Win,

        /// <summary>
        /// 세이브 point
        /// </summary>
        Save,

        /// <summary>
        /// 홀드 point
        /// </summary>
        Hold,

        /// <summary>
        /// 아웃 point
        /// </summary>
        Out,

        /// <summary>
        /// 삼진 point
        /// </summary>
        SO,

        /// <summary>
        /// 안타 point
        /// </summary>
        Hit,

        /// <summary>
        /// 2루타 point
        /// </summary>
        _2B,

        /// <summary>
        /// 3루타 point
        /// </summary>
        _3B,

        /// <summary>
        /// 홈런 point
        /// </summary>
        HR,

        /// <summary>
        /// 타점 point
        /// </summary>
        RBI,

        /// <summary>
        /// 도루 point
        /// </summary>
        SB,

        /// <summary>
        /// Max is one past SB, so it can be used as the count of point types for sizing arrays or
        /// bounding loops.
        /// </summary>
        Max,
    }
}
