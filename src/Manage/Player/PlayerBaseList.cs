namespace Manage.Player
{
    using System.Collections.Generic;
    using UnityEngine;

    using System;
    /// <summary>
    /// 플레이어 리스트(1군, 2군, 퓨처스 선수의 관리 리스트)
    /// </summary>
    public class PlayerBaseList
    {
        #region Constructors and Destructors
        /// <summary>
        /// Capacity is at least 25 whatever is passed in.
        /// </summary>
        public PlayerBaseList(int capacity = 50) { cards = new List<PlayerBase>(Mathf.Max(25, capacity)); }
        #endregion

        #region Properties
        /// <summary>
        /// 캐리어스팀의 로스터에 있는 멤버중 1군이나 2군 리스트
        /// </summary>
        public List<PlayerBase> cards { get; private set; }

        /// <summary>
        /// 카드리스트의 카운트
        /// </summary>
        public int cardCount { get { return cards.Count; } }

        /// <summary>
        /// 인덱스 접근
        /// </summary>
        public PlayerBase this[int index] { get { return cards[index]; } }
        #endregion

        public void Cleanup() { cards.Clear(); }

        public bool AddCard(PlayerBase card)
        {
            // A null card is rejected without a log, and the method returns false.
            if (card == null)
            {
                return (false);
            }

            var finded = FindCard(card.cardUID);
            // cardUID must be unique in the list. A duplicate is logged with both template ids and
            // not added.
            if (finded != null)
            {
                Debug.LogErrorFormat("[CARD] card is exists! {0}, Org({1}), New({2})", card.cardUID, finded.cardTID, card.cardTID);
                return (false);
            }

            cards.Add(card);

            return (true);
        }

        /// <summary>
        /// 카드를 생성하는 메서드(서버에서 받아온 로스터데이터로만 만든다)
        /// </summary>
        /// <param name="uID"></param>
        /// <param name="TID"></param>
        /// <param name="rosterNo"></param>
        /// <param name="idx"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public PlayerBase BuildCard(int uID, int TID, int rosterNo, int idx, PlayerPosition pos)
        {
            // Unlike AddCard, this adds without checking for an existing card with the same uID.
            var card = PlayerFactory.BuildNewCard(TID);
            if (card == null)
            {
                Debug.LogErrorFormat("[CARD] build is failed! ({0},{1})", uID, TID);
                // Breaks into an attached debugger, because a template id that cannot be built
                // points to bad roster data.
                Debug.DebugBreak();

                return (null);
            }

            card.cardUID = uID;
            card.rosterNO = rosterNo;
            card.SetIndex(idx);
            card.SetPosition(pos);
            cards.Add(card);

            return (card);
        }

        /// <summary>
        /// 고유아이디(uniqueID)와 일치하는게 있으면 제거
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <returns></returns>
        public PlayerBase RemoveCard(int uniqueID)
        {
            PlayerBase card = null;
            // Removes only the first match.
            for (int i = 0; i < cards.Count; i++)
            {
                card = cards[i];

                if (card.cardUID == uniqueID)
                {
                    cards.Remove(card);
                    return (card);
                }
            }

            return (null);
        }

        /// <summary>
        /// UID가 일치하는 카드를 찾는다.
        /// </summary>
        /// <param name="UID"></param>
        /// <returns></returns>
        public PlayerBase FindCard(int UID)
        {
            for (int i = 0; i < cards.Count; ++i)
            {
                if (cards[i].cardUID == UID)
                {
                    return (cards[i]);
                }
            }

            return (null);
        }

        /// <summary>
        /// TID가 일치하는 카드를 찾는다.
        /// </summary>
        /// <param name="TID"></param>
        /// <returns></returns>
        public PlayerBase FindCardByTID(int TID)
        {
            for (int i = 0; i < cards.Count; ++i)
            {
                if (cards[i].cardTID == TID)
                {
                    return (cards[i]);
                }
            }

            return (null);
        }

        /// <summary>
        /// 라인업 번호로 플레이어카드 찾는다.(나중에 화면의 0번 타순 누르면 라인업 번호 0번 찾아오려구)
        /// </summary>
        /// <param name="lineupIndex"></param>
        /// <param name="isPitcher"></param>
        /// <returns></returns>
        public PlayerBase FindCardByLineupIndex(int lineupIndex, bool isPitcher)
        {
            for (int i = 0; i < cards.Count; ++i)
            {
                // Batters and pitchers reuse the same slot numbers, so the pitcher flag is needed
                // to tell which one is meant.
                if (cards[i].slotIndex == lineupIndex && isPitcher == cards[i].isPitcher)
                {
                    return (cards[i]);
                }
            }

            return (null);
        }

        /// <summary>
        /// 특정 고유아이디가 1군리스트에 있는지 검사 
        /// </summary>
        /// <param name="uID"></param>
        /// <returns></returns>
        public bool IsLineup(int uID)
        {
            // Roster 1 means first-team members only. GetPlayers returns null when there are none,
            // hence the null check.
            var list = GetPlayers(Player.Utility.IsPlayer, 1, true);
            if (list != null)
            {
                foreach (var item in list)
                {
                    if (item.cardUID == uID)
                    {
                        return (true);
                    }
                }
            }

            return (false);
        }

        /// <summary>
        /// 라인업 인덱스로 1군 리스트에 있는지 검사
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="pos"></param>
        /// <param name="isPitcher"></param>
        /// <returns></returns>
        public bool IsLineup(int idx, PlayerPosition pos, bool isPitcher)
        {
            var list = GetPlayers(Player.Utility.IsPlayer, 1, true);
            if (list != null)
            {
                foreach (var item in list)
                {
                    // For pitchers only the index counts. For batters a match on batting index or
                    // on fielding position is enough, unless pos is Max, which turns off the
                    // position check.
                    if (isPitcher)
                    {
                        if (item.pitcherIndex == idx)
                        {
                            return (true);
                        }
                    }
                    else
                    {
                        if (item.batterIndex == idx)
                        {
                            return (true);
                        }
                        else
                        {
                            if (pos != PlayerPosition.Max)
                            {
                                if (item.batterPosition == pos)
                                {
                                    return (true);
                                }
                            }
                        }

                    }
                }
            }

            return (false);
        }

        /// <summary>
        /// 라인업에 이미 플레이어가 있는지 찾는다.
        /// </summary>
        /// <param name="playerTID"></param>
        /// <returns></returns>
        public bool IsDuplicate(int playerTID)
        {
            for (int i = 0; i < cards.Count; ++i)
            {
                if (cards[i].playerTID == playerTID)
                {
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// 원하는 조건에 해당하는 인스턴스들 리스트에 담아주기(기존의 리스트 주어졌을 경우 이걸로 처리)
        /// </summary>
        /// <param name="isEqualCard"></param>
        /// <param name="resList"></param>
        public void GetPlayers(Func<PlayerBase, bool> isEqualCard, ref List<PlayerBase> resList)
        {
            // Creates the list only when none is given. An existing list is added to, not cleared.
            if (resList == null)
            {
                resList = new List<PlayerBase>(cards.Count);
            }

            foreach (var card in cards)
            {
                if (isEqualCard.Invoke(card))
                {
                    resList.Add(card);
                }
            }
        }

		/// <summary>
		/// 원하는 조건에 해당하는 인스턴스 리스트에 담아주기(새로 리턴하여 처리)
		/// </summary>
		/// <param name="isEqualCard"></param>
		/// <param name="roster"></param>
		/// <param name="isInclude"></param>
		/// <returns></returns>
		public List<PlayerBase> GetPlayers(Func<PlayerBase, bool> isEqualCard, int roster, bool isInclude = true)
        {
            var resList = new List<PlayerBase>(cards.Count);
            foreach (var card in cards)
            {
                if (isEqualCard.Invoke(card)
                    && isInclude == card.IsIncludeToRoster(roster))
                {
                    resList.Add(card);
                }
            }

            // Returns null instead of an empty list when nothing matches, so callers must check
            // for null.
            return ((resList != null && resList.Count > 0) ? resList : null);
        }
    }
}
