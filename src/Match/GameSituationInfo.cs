using UnityEngine;

namespace Match
{
    /** 
     * @file 
     * @brief 게임 상황정보 저장(게임 결과 및 결과화면용)
     */

    /// <summary>
    /// 게임 상황 정보, 상황에 따라 저장되는 정보가 달라져서 저장 필드의 의미는 상황에 따라 달라질 수 있음
    /// 기본적인 값
    /// 현재 이닝 정보, 이닝 타입, 선수 카드 식별자
    /// </summary>
    public class GameSituationInfo
    {
        public int            sequence; //!< 발생 순서
        public int            inning; //!< 발생 이닝
        public InningType     inningType; //!< 발생 이닝 타입(말/초)
        public int            cardTID; //!< 발생 원인
        public GameSituationType situation; //!< 발생 상황

        public PlayerPosition position; //!< 포지션 별 인덱스로 사용됨(포수, 금수비)
        public int            index; //!< 배열 인덱스로 사용되거나(루상인덱스)
        public int            overall; //!< 오버롤 수치 / !<슈퍼볼파워 발생 차수
        /// <summary>
        /// The meaning of these three fields depends on the situation type.
        /// </summary>
        public int            extraValue; //!< 출루 - 발생 루 / 킬링포스 - 죽은 루 / 금수비(ball listner) 네트 안에 들어갔는지(0.0f)/아니면(1.0f) / killed kind

        public GameSituationInfo() { }

        public GameSituationInfo Clone()
        {
            GameSituationInfo info = new GameSituationInfo();
            info.sequence = sequence;
            info.inning = inning;
            info.inningType = inningType;
            info.cardTID = cardTID;
            info.situation = situation;

            info.position = position;
            info.index = index;
            info.overall = overall;
            info.extraValue = extraValue;

            return info;
        }

        /// <summary>
        /// This hides object.ToString rather than overriding it, so calls through an object
        /// reference do not reach it.
        /// </summary>
        public string ToString()
        {
            return string.Format("{0} : {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}",
                sequence, inning, inningType, cardTID, situation, position, index, overall, extraValue);
        }

        public static int CompareBySequence(GameSituationInfo left, GameSituationInfo right)
        {
            if (left.sequence > right.sequence)
                return +1;
            else if (left.sequence < right.sequence)
                return -1;

            return 0;
        }
    }
}
