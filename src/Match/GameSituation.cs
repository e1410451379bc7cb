using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /** 
     * @file 
     * @brief 게임 상황정보 저장(게임 결과 및 결과화면용)
     */

    /// <summary>
    /// 타석 중 발생한 상황을 저장하기 위한 클래스
    /// </summary>
    public class GameSituation
    {
        /// <summary> 상황 리스트 </summary>
        List<GameSituationInfo> lstInfo;
        int index;

        /// <summary> 호출 코드, 생성 인자에 의해 리스트 용량 지정 </summary>
        public GameSituation(int capacity = 0)
        {
            index = 0;
            // Capacity is never below 16.
            lstInfo = new List<GameSituationInfo>(Mathf.Max(16, capacity));
        }

        /// <summary> 리스트에 저장된 갯수 </summary>
        public int count { get { return lstInfo.Count; } }

        /** 
         * @brief 상황을 인덱스로 접근
         * @var
         * 접근할 상황의 인덱스
         * @return null
         * 인덱스 범위가 벗어난 경우(입력 인덱스 오류)
         * @return GameSituationInfo
         * 해당 인덱스의 상황 데이터
         */
        public GameSituationInfo this[int index]
        {
            // Out-of-range indexes return null instead of throwing.
            get { return 0 > index || index >= count ? null : lstInfo[index]; }
        }

        /// <summary> 상황정보에서 사용한 리스트의 메모리를 초기화 </summary>
        public void Initialize()
        {
            index = 0;
            lstInfo.Clear();
        }

        /// <summary> 리스트를 초기화하고, 가비지 컬렉터에의해 메모리 정리가 되도록 호출 </summary>
        public void Destroy()
        {
            index = 0;
            lstInfo.Clear();
        }

        public GameSituation Clone()
        {
            GameSituation gSit = new GameSituation();
            // The copied counter is raised to the maximum again as the cloned entries are added
            // with their existing sequences.
            gSit.index = index;

            foreach (GameSituationInfo info in lstInfo)
                gSit.Happend(info.Clone());

            return gSit;
        }

        /// <summary>
        /// Null is ignored. A positive sequence is kept and raises the counter; zero or negative is
        /// replaced with the next number. Duplicate sequences are allowed, and the list keeps
        /// insertion order until Sort is called.
        /// </summary>
        public void Happend(GameSituationInfo info)
        {
            if (info != null)
            {
                if (0 < info.sequence)
                    index = Mathf.Max(index, info.sequence);
                else
                    info.sequence = ++index;

                lstInfo.Add(info);
            }
        }

        /// <summary> 발생 순서에 따라 정렬함 </summary>
        public void Sort()
        {
            if (1 < lstInfo.Count)
            {
                lstInfo.Sort(GameSituationInfo.CompareBySequence);
            }
        }

        /// <summary>
        /// 특정 선수가 발생시킨 순서 뒤에서부터 이닝 타입에 매칭되는 정보 반환
        /// </summary>
        /// <param name="cardTID">카드 식별자</param>
        /// <param name="inningType">검색 조건으로 사용할 이닝 타입(이닝 타입이 다르면 검색 조건 미포함)</param>
        /// <returns>검색 조건에 맞는 가장 뒤 순서의 상황 데이터</returns>
        public GameSituationInfo FindFromDesc(int cardTID, InningType inningType)
        {
            // Scans from the end, so the most recently added match is returned; this is the latest
            // by sequence only if the list is sorted.
            for (int i = (count - 1); 0 <= i; --i)
            {
                if (lstInfo[i].cardTID == cardTID && lstInfo[i].inningType == inningType)
                    return lstInfo[i];
            }

            return null;
        }

        /// <summary>
        /// 특정 이닝(inning, inningType)에 발생한 정보들만 따로 리스트에 넣어서 반환
        /// </summary>
        /// <param name="inning">검색 조건으로 사용할 이닝 수</param>
        /// <param name="inningType">검색 조건으로 사용할 이닝 타입(말/초)</param>
        /// <returns>검색 조건에 맞는 상황 데이터 리스트(오른차순으로 sequence를 정렬해서 반환함)</returns>
        public List<GameSituationInfo> GetListByInning(int inning, InningType inningType)
        {
            List<GameSituationInfo> lstResult = new List<GameSituationInfo>();
            // Results are collected in reverse and then sorted ascending by sequence.
            for (int i = (count - 1); 0 <= i; --i)
            {
                if (lstInfo[i].inning == inning && lstInfo[i].inningType == inningType)
                    lstResult.Add(lstInfo[i]);
            }

            if (0 < lstResult.Count)
                lstResult.Sort(GameSituationInfo.CompareBySequence);

            return lstResult;
        }

        public List<GameSituationInfo> GetListByCardTID(int cardTID, InningType inningType)
        {
            List<GameSituationInfo> lstResult = new List<GameSituationInfo>();
            for (int i = 0; i < count; ++i)
            {
                if (lstInfo[i].cardTID == cardTID && lstInfo[i].inningType == inningType)
                    lstResult.Add(lstInfo[i]);
            }

            if (0 < lstResult.Count)
                lstResult.Sort(GameSituationInfo.CompareBySequence);

            return lstResult;
        }

        public List<GameSituationInfo> GetListByType(GameSituationType type, InningType inningType)
        {
            List<GameSituationInfo> lstResult = new List<GameSituationInfo>();
            for (int i = 0; i < count; ++i)
            {
                if (lstInfo[i].situation == type && lstInfo[i].inningType == inningType)
                    lstResult.Add(lstInfo[i]);
            }

            if (0 < lstResult.Count)
                lstResult.Sort(GameSituationInfo.CompareBySequence);

            return lstResult;
        }
    }
}
