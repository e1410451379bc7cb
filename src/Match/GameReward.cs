using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 경기 종료 후 보상 데이터
    /// 각 레벨링 유닛은 돌발 보상이 있을 수 있으므로 따로 추가해서 관리
    /// 오브 젝트들은 각 레벨링 유닛(선수 / 콤보 / 알 / 뽑기) 별로 하나씩만 있으면 되지만
    /// 슈팅은 여러 개가 같은 선수에 적립될 수 있으므로 리스트로 필요함
    /// </summary>
    public class GameReward
    {
        public GameReward() { }

        #region fields & properties
        /// <summary> 이벤트 골드 비율 </summary>
        public double eventGoldRate { get; private set; }
        /// <summary> 이벤트 경험치 비율 </summary>
        public double eventExpRate { get; private set; }

        /// <summary> 경기 포인트 </summary>
        public int matchPoint { get; private set; }
        /// <summary> 접속 포인트 </summary>
        public int activePoint { get; private set; }
        /// <summary> 돌발 경험치 - 돌발 이벤트에 따라 바뀌므로 기존 포인트마다의 보너스 경험치를 주지 않는다. </summary>
        public int additionPoint { get; private set; }
        /// <summary> 미션 포인트 </summary>
        public int missionPoint { get; private set; }
        /// <summary> MVP 경험치 </summary>
        public int mvpPoint { get; private set; }
        /// <summary> 합계 경험치 </summary>
        public int totalPoint { get { return matchPoint + activePoint + missionPoint + mvpPoint; } }

        /// <summary> 뽑기 </summary>
        public ItemUnitEx pickItem { get; private set; }
        /// <summary> 슈팅 </summary>
        public ItemUnits decoItems { get; private set; }
        /// <summary> 콤보 </summary>
        public ItemUnitEx comboItem { get; private set; }

        /// <summary> 행동력 </summary>
        public int actionPoint { get; private set; }

        /// <summary> 경험치가 하나라도 오른 선수리스트(카드타입, 포지션, TID, 레벨링정보 등) </summary>
        public List<EXP> addExpList { get; private set; }

        /// <summary>
        /// 경험치 정보 (AddReward에서 선수 포지션 체크해서 정보를 넣음)
        /// AddPlayerExp() 에서 무조건 선수 포지션 체크 안하고 생성해서 UnitBar에서 포지션 체크하도록 변경
        /// </summary>
        public class EXP
        {
            public int uID;
            public int TID;
            public int cardKind;
            public int position;
            public int addExp;
            public int totalExp;
            public int index; //!< 레벨링 UI순서(미리 리스트를 만들 수 없어서 미리 보낸 데이터를 정렬하기위해)
            public EXP(PlayerBase player, int _addExp, int _totalExp, int _index)
            {
                uID = player.cardUID;
                TID = player.cardTID;
                cardKind = player.cardKindTID;
                position = (int)player.mainPosition;
                addExp = _addExp;
                totalExp = _totalExp;
                index = _index;

                pBase = player; //!< EXP가 생성되는 곳에서 player가 존재하므로 앞으로는 Player를 참고해서 작성할 것
            }

            public int prevExp { get { return totalExp - addExp; } }

            public PlayerBase pBase { get; private set; } //!< EXP의 대부분의 멤버가 player에 종속되므로 포지션 stat 비교등 player에 따라 달라지는 것들은
            //!< 모두 pBase를 참고시킨다(포지션, stat 기본소유능력비교등)

            public static int CompareByIndex(EXP left, EXP right)
            {
                if (left.index > right.index) return +1;
                if (left.index < right.index) return -1;
                return 0; 
            }
        }
        #endregion

        #region Apply
        /// <summary>
        /// Event rates reset to 1 (no bonus). Deco items and the exp list become null, so
        /// NewDecoItems and NewPlayerExp must be called before their Add methods.
        /// </summary>
        public void Clear()
        {
            eventGoldRate = 1d;
            eventExpRate = 1d;

            matchPoint = 0;
            activePoint = 0;
            additionPoint = 0;
            missionPoint = 0;
            mvpPoint = 0;

            pickItem = new ItemUnitEx();
            decoItems = null;
            comboItem = new ItemUnitEx();
            actionPoint = 0;

            addExpList = null;
        }

        /// <summary>
        /// Shallow copy: the item objects and exp list are shared with the target.
        /// </summary>
        public void CopyTo(GameReward obj)
        {
            obj.eventGoldRate = this.eventGoldRate;
            obj.eventExpRate = this.eventExpRate;

            obj.matchPoint = this.matchPoint;
            obj.activePoint = this.activePoint;
            obj.additionPoint = this.additionPoint;
            obj.missionPoint = this.missionPoint;
            obj.mvpPoint = this.mvpPoint;

            obj.pickItem = this.pickItem;
            obj.decoItems = this.decoItems;
            obj.comboItem = this.comboItem;
            obj.actionPoint = this.actionPoint;

            obj.addExpList = this.addExpList;
        }

        /// <summary>
        /// Rates are given as percent, e.g. 150 gives 1.5.
        /// </summary>
        public void SetEventRate(int goldRate, int expRate)
        {
            eventGoldRate = goldRate * 0.01;
            eventExpRate = expRate * 0.01;
        }

        /// <summary>
        /// Despite the name, each call replaces the previous values rather than adding to them.
        /// </summary>
        public void AddRewardPoint(int match, int active, int addition)
        {
            matchPoint = match;
            activePoint = active;
            additionPoint = addition;
        }

        public void AddRewardPointEx(int mission, int mvp)
        {
            missionPoint = mission;
            mvpPoint = mvp;
        }

        public void SetPickItem(int iID, int count)
        {
            pickItem = new ItemUnitEx(iID, count);
        }

        public void NewDecoItems(int count)
        {
            decoItems = new ItemUnits(count);
        }

        /// <summary>
        /// Entries with a non-positive id or count are ignored.
        /// </summary>
        public void AddDecoItem(int iID, int count)
        {
            if (0 < iID && 0 < count)
            {
                decoItems.Add(new ItemUnitEx(iID, count));
            }
        }

        public void SetComboItem(int iID, int count)
        {
            comboItem = new ItemUnitEx(iID, count);
        }

        public void AddActionPoint(int point)
        {
            actionPoint = point;
        }

        public void NewPlayerExp(int count)
        {
            addExpList = new List<EXP>(count);
        }
        
        /// <summary> 요청사항으로 인해 Player를 전달인자로 받음 </summary>
        public void AddPlayerExp(PlayerBase player, int addExp, int totalExp, int index = 0)
        {
            // Throws if NewPlayerExp was not called after Clear.
            addExpList.Add(new EXP(player, addExp, totalExp, index));
        }
        #endregion
    }
}
